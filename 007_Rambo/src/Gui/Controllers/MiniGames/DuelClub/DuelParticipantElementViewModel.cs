/*
 * Turns one player's duel data into display values and right-panel items for a participant row.
 * Every read goes through GetFromData, which returns the type's default while no data is set, so
 * bindings may read before SetOpponentData runs. Setting new data rebuilds the right-panel list
 * and announces every property. The list holds energy for the local player or a score for others,
 * followed by a preview button. Preview and visit actions go to the game state manager.
 */
using System;
using System.Collections.Generic;
using Elravan.Common;
using Elravan.Locale;
using Rambo.Gui.Controllers.Buttons;
using Rambo.Models.Competition.DuelClub;
using Rambo.Social;

namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    public class DuelParticipantElementViewModel : DuelClubViewModel
    {
        private static class LocaleKey
        {
            public const string PreviewButton = "preview_base";
            public const string Level = "lvl_formatted";
            public const string PowerFormat = "duel_power_format";
        }
        
        private readonly List<IViewModel> _interactableModels = new List<IViewModel>();

        public DuelParticipantElementViewModel(IViewModelFactory factory) : base(factory)
        {
        }
        
        public DuelClubPlayerGameData PlayerData { get; private set; }

        public string Name => GetFromData(data => data.Name);
        /// <summary>
        /// Compares the row's user id with the local player's id; with no data this is false.
        /// </summary>
        public bool IsSelf=>GetFromData(data=>data.UserId==DataCenter.PlayerModel.PlayerId);

        /// <summary>
        /// The game model computes power from the player's modifier ids. With no data, the model is
        /// not called and the localizer receives the default value instead.
        /// </summary>
        public LocalizedString Power => LocaleKey.PowerFormat.Localize(GetFromData(data => Model.GetModifiersPower(data.Modifiers)));

        public IEnumerable<IViewModel> InteractableModels => _interactableModels;

        public void SetOpponentData(DuelClubPlayerGameData opponentData)
        {
            // A reference to the current player returns early, so re-initializing a row with the
            // same data keeps its existing child view models.
            if (PlayerData == opponentData)
                return;

            // The list is exposed by reference through InteractableModels, so it is refilled in
            // place instead of being replaced.
            _interactableModels.Clear();

            PlayerData = opponentData;
            
            // IsSelf reads PlayerData, so this check must come after the assignment above.
            if (IsSelf)
                _interactableModels.Add(CreateEnergyViewModel());
            else
                _interactableModels.Add(CreateScoreVM());
            
            _interactableModels.Add(CreatePreviewButton());
            
            // A single notification for all properties makes the view re-read every binding,
            // including the refilled InteractableModels.
            AllPropertiesChanged();
        }

        /// <summary>
        /// The stored level is shown plus one: a stored 0 displays as level 1, and with no data the
        /// default 0 also gives 1.
        /// </summary>
        public LocalizedString Level => LocaleKey.Level.Localize(GetFromData(data => data.Level) + 1);

        public string AvatarUrl => GetFromData(data => data.PictureUrl);

        public string[] Modifiers => GetFromData(data => data.Modifiers);

        private void OnPreviewButtonClicked(IButtonViewModel button)
        {
            // Other players open the opponent map preview by user id; the local player's row opens
            // the own-map preview for this game.
            if (!IsSelf)
                GameStateManager.DuelClubOpponentMapPreview(GameId, PlayerData.UserId);
            else
                GameStateManager.DuelClubOwnMapPreview(GameId);
        }

        private TextButtonViewModel CreatePreviewButton()
        {
            var button = CreateChildViewModel<TextButtonViewModel>();
            button.SetText(LocaleKey.PreviewButton.Localize());
            button.ButtonClicked += OnPreviewButtonClicked;
            return button;
        }

        private EnergyViewModel CreateEnergyViewModel()
        {
            var energyViewModel = CreateChildViewModel<EnergyViewModel>();
            energyViewModel.Initialize(GameId);
            return energyViewModel;
        }

        private DuelOpponentScoreViewModel CreateScoreVM()
        {
            var vm = CreateChildViewModel<DuelOpponentScoreViewModel>();
            // Passes the opponent's current score, the game-wide maximum score and the medal
            // sprite name; a score of 3 out of 5 then reads "3/5".
            vm.Init(Model.GetOpponentScore(GetFromData(d => d.UserId)), Model.GetMaxOpponentScore(),
                Model.GetMedalSpriteName());
            return vm;
        }
        
        private T GetFromData<T>(Func<DuelClubPlayerGameData, T> selector)
        {
            return PlayerData != null ? selector(PlayerData) : default;
        }

        public void VisitPlayer()
        {
            // An empty or null MapId means there is nothing to visit, so the request is ignored.
            if (string.IsNullOrEmpty(PlayerData.MapId))
                return;

            GameStateManager.MapVisitPreview(PlayerData.SelfMapId, PlayerData.UserId);
        }
    }
}
