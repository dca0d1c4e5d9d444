using System;
using System.Collections.Generic;
using System.Linq;
using Rambo.Gui;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Tutorial.Utilites;

namespace Rambo.Tutorial.Helpers
{
    /// <summary>
    /// The hero abilities and expertise card tutorials: they pick the hero to work on (the
    /// player's highest level hero), scroll the hero lists to it, skip the stage when the player
    /// has nothing to learn with (no ability card, no expertise to add), and wait for the hero's
    /// expertise level to rise. The stage script names the hero's button through the ability
    /// button processor's alias. It is made with the stage's map, camera and input helpers; the
    /// steps it runs need none of them.
    /// </summary>
    public class HeroAbilitiesTutorialHelper : BaseHelper
    {
        private readonly IGuiManager _guiManager;
        private readonly ISharedLogic _logic;
        private readonly AbilityTutorialButtonProcessor _buttonProcessor;
        private HeroModel _watchedHero;

        public HeroAbilitiesTutorialHelper(IGuiManager guiManager, IDataCenter dataCenter, ISharedLogic logic,
            AbilityTutorialButtonProcessor buttonProcessor, MapHelper mapHelper, CameraHelper cameraHelper,
            InputHelper inputHelper) : base(dataCenter)
        {
            _guiManager = guiManager;
            _logic = logic;
            _buttonProcessor = buttonProcessor;
        }

        [ActionHandler(TutorStartActionType.SetUpHeroForAbilitiesTutorial)]
        protected void SetUpHeroForAbilitiesTutorial(string value, Dictionary<string, string> additionalParams)
        {
            PickHero();
        }

        [ActionHandler(TutorStartActionType.SelectHeroForExpertiseCardTutorial)]
        protected void SelectHeroForExpertiseCardTutorial(string value, Dictionary<string, string> additionalParams)
        {
            PickHero();
            ScrollToHero();
        }

        [ActionHandler(TutorStartActionType.UnhighlightHeroForExpertiseCardTutorial)]
        protected void UnhighlightHeroForExpertiseCardTutorial(string value, Dictionary<string, string> additionalParams)
        {
            _buttonProcessor.HeroId = null;
        }

        [ActionHandler(TutorStartActionType.ScrollToHeroForAbilitiesTutorial)]
        protected void ScrollToHeroForAbilitiesTutorial(string value, Dictionary<string, string> additionalParams)
        {
            ScrollToHero();
        }

        /// <summary>
        /// Without an ability card there is nothing to put in a slot: the stage is skipped.
        /// </summary>
        [ActionHandler(TutorStartActionType.CheckAbilitiesTutorRequisition)]
        protected void CheckAbilitiesTutorRequisition(string value, Dictionary<string, string> additionalParams)
        {
            var cards = _logic.Data.self.heroAbilityCards;
            var hasCards = cards != null && cards.Values.Any(byLevel => byLevel != null && byLevel.Values.Any(count => count > 0));
            if (!hasCards || PickHero() == null)
            {
                _logic.Commands.SkipTutorStage();
            }
        }

        /// <summary>
        /// Without free expertise points there is no card to add: the stage is skipped.
        /// </summary>
        [ActionHandler(TutorStartActionType.CheckExpertiseAddRequisition)]
        protected void CheckExpertiseAddRequisition(string value, Dictionary<string, string> additionalParams)
        {
            if ((_logic.Data.self.freeExpertisePoints ?? 0) <= 0 || PickHero() == null)
            {
                _logic.Commands.SkipTutorStage();
            }
        }

        [SkipHandler(TutorSkipActionType.ExpertiseLevelGained)]
        protected void WaitExpertiseLevelGained(string value, Dictionary<string, string> additionalParams)
        {
            ClearSkipEvents();
            _watchedHero = PickHero();
            if (_watchedHero != null)
            {
                _watchedHero.ExpertiseLevelChanged += OnExpertiseLevelChanged;
            }
        }

        public override void ClearSkipEvents()
        {
            if (_watchedHero != null)
            {
                _watchedHero.ExpertiseLevelChanged -= OnExpertiseLevelChanged;
                _watchedHero = null;
            }
        }

        private HeroModel PickHero()
        {
            if (_buttonProcessor.HeroId.HasValue)
            {
                HeroModel picked;
                if (_dataCenter.HeroesModel.Heroes.TryGetValue(_buttonProcessor.HeroId.Value, out picked))
                    return picked;
            }

            var hero = _dataCenter.HeroesModel.Heroes.Values
                .Where(model => !model.RentData.IsRentable)
                .OrderByDescending(model => model.Data.level)
                .FirstOrDefault();
            _buttonProcessor.HeroId = hero != null ? (int?)hero.Data.heroId : null;
            return hero;
        }

        private void ScrollToHero()
        {
            if (!_buttonProcessor.HeroId.HasValue)
                return;

            var buttonName = SkillTutorialButtonProcessor.HeroButtonName(_buttonProcessor.HeroId.Value);
            foreach (var scrollable in _guiManager.GetAll<IScrollable>())
            {
                scrollable.ScrollTo(buttonName);
            }
        }

        private void OnExpertiseLevelChanged(int level)
        {
            ClearSkipEvents();
            FireSkipAction();
        }
    }
}
