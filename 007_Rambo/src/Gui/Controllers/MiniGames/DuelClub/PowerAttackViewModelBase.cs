/*
 * Drives a scrollable list of attack entries for the Duel Club power attack panels. On
 * initialization it builds the entries, a cost provider and a resource button, then selects a
 * default entry. Moving the selection pushes the entry's description, cost, button text and
 * enabled state outward. Subclasses decide whether a preview entry leads the list, and they set
 * the button sprite and the description value colour.
 */
using System;
using System.Collections.Generic;
using Elravan.Locale;
using Rambo.Gui.Controllers.Buttons;
using Rambo.Services.ModelServices.Events;
using UnityEngine;

namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    public abstract class PowerAttackViewModelBase : DuelClubViewModel
    {
        private AttackCostResourceDataProvider _cost;
        private List<AttackEntry> _entries;
        /// <summary>
        /// -1 means no entry is selected. It stays -1 when the list is empty, and CurrentEntry must
        /// not be read then.
        /// </summary>
        private int _currentIndex = -1;
        private string _opponentId;

        protected PowerAttackViewModelBase(IViewModelFactory factory) : base(factory)
        {
        }

        public ResourceButtonViewModel ButtonViewModel { get; private set; }
        public LocalizedString DescriptionText { get; private set; }
        /// <summary>
        /// Both flags read _entries, so they need OnInitialized first. With 3 entries, index 2
        /// makes CanScrollToNext false and index 0 makes CanScrollToPrev false. With no entries, -1
        /// makes both false.
        /// </summary>
        public bool CanScrollToNext { get { return _currentIndex < _entries.Count - 1; } }
        public bool CanScrollToPrev { get { return _currentIndex > 0; } }

        private AttackEntry CurrentEntry { get { return _entries[_currentIndex]; } }

        protected abstract bool IsPreviewRequired { get; }
        protected abstract string ButtonSpriteName { get; }
        protected abstract Color? DescriptionValueColor { get; }

        public void SetNextEntry()
        {
            ChangeEntry(_currentIndex + 1);
        }

        public void SetPrevEntry()
        {
            ChangeEntry(_currentIndex - 1);
        }

        /// <summary>
        /// Stores the id so that entries created later in CreateEntries receive it, passes it to
        /// entries that already exist, and refreshes the button's enabled state. Before
        /// initialization only the stored id changes.
        /// </summary>
        public void SetOpponentId(string opponentId)
        {
            _opponentId = opponentId;
            if (_entries != null)
            foreach (var entry in _entries)
            {
                entry.SetOpponentId(opponentId);
            }
            UpdateButton();
        }

        public void Launch()
        {
            CurrentEntry.Launch();
        }

        protected override void OnInitialized()
        {
            base.OnInitialized();
            _entries = CreateEntries();
            // The cost provider must exist before the button is built, because
            // CreateButtonViewModel adds it as a resource. The button must exist before SetEntry,
            // which writes its text and enabled state.
            _cost = new AttackCostResourceDataProvider(Model);

            ButtonViewModel = CreateButtonViewModel();
            
            Subscribe<ModifierGenerated>(OnModifierGenerated);
            Subscribe<ModifierRemoved>(OnModifierRemoved);

            // If there is no power attack entry, FindIndex returns -1, so the first entry is used,
            // and an empty list leaves no entry selected.
            if (_entries.Count > 0)
                SetEntry(Math.Max(0, GetDefaultEntryIndex()));
        }

        /// <summary>
        /// When required, the preview entry is added first, giving [preview, power1, power2, ...],
        /// so the default index is 1.
        /// </summary>
        private List<AttackEntry> CreateEntries()
        {
            var result = new List<AttackEntry>();
            if (IsPreviewRequired)
                result.Add(CreateEntry<PreviewAttackEntry>());
            var color = DescriptionValueColor;
            var powerEntryIds = Model.GetPowerAttackIds();
            foreach (var powerEntryId in powerEntryIds)
            {
                var entry = CreateEntry<PowerAttackEntry>();
                entry.SetPowerAttack(powerEntryId);
                entry.SetDescriptionValueColor(color);
                entry.SetOpponentId(_opponentId);
                result.Add(entry);
            }
            return result;
        }

        /// <summary>
        /// Entries are built with new rather than through the view model factory, so they get this
        /// view model's container and game id explicitly.
        /// </summary>
        private T CreateEntry<T>() where T : AttackEntry, new()
        {
            var result = new T();
            ShareContainer(result);
            result.SetGameId(GameId);
            return result;
        }

        private ResourceButtonViewModel CreateButtonViewModel()
        {
            var viewModel = CreateChildViewModel<ResourceButtonViewModel>();
            viewModel.AddResource(_cost);
            viewModel.SetButtonSpriteName(ButtonSpriteName);
            viewModel.ButtonClicked += OnButtonClicked;
            return viewModel;
        }

        private void OnButtonClicked(IButtonViewModel buttonViewModel)
        {
            Launch();
        }

        private void OnModifierGenerated(ModifierGenerated args)
        {
            UpdateButton();
        }

        private void OnModifierRemoved(ModifierRemoved args)
        {
            UpdateButton();
        }

        /// <summary>
        /// Modifier events and opponent changes only re-check the enabled state; the text and cost
        /// stay as SetEntry left them.
        /// </summary>
        private void UpdateButton()
        {
            if (ButtonViewModel == null || _currentIndex < 0) return;
            ButtonViewModel.SetIsEnabled(CurrentEntry.IsButtonEnabled);
        }


        private int GetDefaultEntryIndex()
        {
            return _entries.FindIndex(entry => entry is PowerAttackEntry); //Always prefer power attack
        }

        /// <summary>
        /// Moves out of range are ignored: at the last of 3 entries, index 3 fails the bound check
        /// and nothing changes.
        /// </summary>
        private void ChangeEntry(int nextIndex)
        {
            if (nextIndex < 0 || nextIndex >= _entries.Count)
                return;

            SetEntry(nextIndex);
        }

        /// <summary>
        /// The scroll flags are computed, so they are announced explicitly after the index changes,
        /// which lets the arrows update.
        /// </summary>
        private void SetEntry(int index)
        {
            _currentIndex = index;
            var entry = CurrentEntry;

            ChangeProperty(() => DescriptionText, entry.DescriptionText);
            _cost.SetAttackEntry(entry);

            ButtonViewModel.SetText(entry.ButtonText);
            ButtonViewModel.SetIsEnabled(entry.IsButtonEnabled);

            PropertyChanged(() => CanScrollToNext);
            PropertyChanged(() => CanScrollToPrev);
        }
    }
}
