using System;
using Elravan.Locale;
using Rambo.Models;
using UnityEngine;

namespace Rambo.Gui.Controllers.PreviewScreens
{
    /// <summary>
    /// The preview of the base to take in a district on the first day of a clan war.
    /// </summary>
    [Resource("Gui/Preview/ScreenPreview")]
    public class ScreenClanWarFirstPeriodPreview : ScreenPreview<ScreenClanWarFirstPeriodPreviewViewModel>
    {
        private BackButtonType BackType { get { throw new NotSupportedException(); } set { _homeButton.Init(value); } }

        protected override void StartAttack()
        {
            ViewModel.TryAttack();
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            Bind(() => BackType, vm => vm.BackType);
        }
    }

    public class ScreenClanWarFirstPeriodPreviewViewModel : ScreenPreviewViewModel
    {
        /// <summary>
        /// Static like the map id, so Reinit finds the district again.
        /// </summary>
        private static int _districtId;

        public ScreenClanWarFirstPeriodPreviewViewModel(IViewModelFactory factory) : base(factory) { }

        /// <summary>
        /// The district's current base: the npc base named in its pending state.
        /// </summary>
        public void Init(int districtId, BackButtonType backType)
        {
            CanRefreshBindings = true;
            _districtId = districtId;
            BackType = backType;

            var currentMap = Logic.Data.self.clanWarFirstPeriod.districts[districtId].state.pending.currentMap;
            _mapId = currentMap.mapId;
            var npcBase = Logic.Defs.npcBases[_mapId];

            Init(npcBase.name.Localize(), npcBase.level, null, null);
            PropertyChanged(() => BackType);
        }

        public override void TryAttack()
        {
            GameStateManager.StartClanWarFirstPeriodBattle(_districtId);
        }

        public override void Reinit()
        {
            Init(_districtId, BackType);
        }
    }
}
