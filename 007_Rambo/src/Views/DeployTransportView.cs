/*
 * Deploy transport building view. Its menu buttons depend on two model flags: clan war deploy and
 * troop templates. It shows the first TransportsCount transport objects inside the map object and
 * hides the others. It shows a troops bubble while templates are available and the item is not
 * selected. Model events registered in Init refresh transports, buttons and the bubble, and
 * OnDispose removes them.
 */
using System.Collections.Generic;
using Elravan.Common;
using Elravan.Gui;
using Elravan.Locale;
using Elravan.Log;
using Rambo.Gui.Canvases;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.Views.Behaviours;
using Rambo.Views.Transport;
using UnityEngine.Events;
using Rambo.Common;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Clans;
using Rambo.Gui.Controllers.TroopsTemplates;

namespace Rambo.Views
{
    public class DeployTransportView : Common.MapItemView<DeployTransportModel>
    {
        private TransportView[] _transports;

        /// <summary>
        /// Example: clan war off and templates on gives Info and TroopsManager; both on gives all
        /// three buttons; both off gives no buttons.
        /// </summary>
        protected override void AddMenuButtons(Dictionary<CanvasButtonType, UnityAction> buttons)
        {
            bool clanWar = _model.ClanDeployAvailable;
            bool clanTroops = _model.TroopsTemplatesAvailable;

            if (clanWar || clanTroops)
            {
                buttons.Add(CanvasButtonType.Info, OnInfoViewed);
            }
            
            if (clanWar)
            {
                buttons.Add(CanvasButtonType.StartBattle, OnStartBattleClicked);
            }

            if (clanTroops)
            {
                buttons.Add(CanvasButtonType.TroopsManager, ShowTroopsTemplatesDialog);
            }
        }

        /// <summary>
        /// WarChanged reruns OnMapObjectInited, so a war change refreshes both the transports and
        /// the bubble. All three subscriptions are removed in OnDispose.
        /// </summary>
        public override void Init(IMapItemModel model, ITickScheduler tickScheduler, IDataCenter dataCenter, IGuiManager guiManager, bool swappable)
        {
            base.Init(model, tickScheduler, dataCenter, guiManager, swappable);
            _model.WarChanged += OnMapObjectInited;
            _model.TransportsCountChanged += UpdateTransports;
            _model.TroopsTemplatesAvailabilityChanged += RefreshButtons;
        }

        /// <summary>
        /// The availability flag passed by the event is used directly for the bubble instead of
        /// reading it back from the model.
        /// </summary>
        private void RefreshButtons(bool available)
        {
            InitMenuButtons();
            UpdateTroopsBubble(available);
        }

        private void OnInfoViewed()
        {
            _guiManager.ShowDialog<DeployTransportDialog>();
        }

        void ShowTroopsTemplatesDialog()
        {
            var controller = _guiManager.ShowDialog<TroopsTemplatesDialog>();
            controller.ViewModel.Init();
        }

        void OnStartBattleClicked()
        {
            var controller = _guiManager.ShowDialog<ClanWarTroopDialog>();
            controller.ViewModel.Initialize();
        }

        protected override void OnMapObjectInited()
        {
            base.OnMapObjectInited();
            // Transports and the bubble are refreshed only once a map object exists.
            if (_mapObject != null)
            {
                UpdateTransports(_model.TransportsCount);
                UpdateTroopsBubble();
            }
        }

        /// <summary>
        /// The array is found once, including inactive children, and then reused. Example: with 3
        /// transports and count 2, transports 0 and 1 are shown and transport 2 is hidden; a count
        /// of 0 hides every transport.
        /// </summary>
        void UpdateTransports(int count)
        {
            _transports = _transports ?? _mapObject.GetComponentsInChildren<TransportView>(true);
            if (_transports != null)
            {
                for (int i = 0; i < _transports.Length; i++)
                {
                    _transports[i].gameObject.SetActive(i < count);
                }
            }
            else
            {
                Tracer.LogWarning("No transports found", TagType.Rambo);
            }
        }

        void UpdateTroopsBubble()
        {
            UpdateTroopsBubble(_model.TroopsTemplatesAvailable);
        }

        /// <summary>
        /// The bubble needs a menu manager. Clicking it calls SetSelected, and the refresh after
        /// selection then hides it.
        /// </summary>
        void UpdateTroopsBubble(bool available)
        {
            if (_menuManager != null)
            {
                if (available && !IsThisSelected)
                {
                    _menuManager.ShowInfoBubble(CanvasButtonType.TroopsManager, SetSelected);
                }
                else
                {
                    _menuManager.HideInfoBubble();
                }
            }
        }


        /// <summary>
        /// The base updates selection first, so the bubble check sees the new IsThisSelected value.
        /// </summary>
        public override void SwitchState(bool clear = false)
        {
            base.SwitchState(clear);
            UpdateTroopsBubble();
        }

        /// <summary>
        /// An empty string means this building shows no level text.
        /// </summary>
        protected override string GetObjectLevelText()
        {
            return string.Empty;
        }

        protected override string GetTimeProgressBarIcon()
        {
            return "deploy";
        }

        /// <summary>
        /// While a ticking state exists, the cooldown label replaces the model's own name.
        /// </summary>
        protected override string GetObjectNameText()
        {
            if (_model.TickingStateInfo != null)
            {
                return "clan_war_deploy_cooldown".Localize();
            }
            return _model.GetObjectNameText();
        }

        protected override void OnDispose()
        {
            _transports = null;
            _model.WarChanged -= OnMapObjectInited;
            _model.TransportsCountChanged -= UpdateTransports;
            _model.TroopsTemplatesAvailabilityChanged -= RefreshButtons;
            
            base.OnDispose();

        }
    }
}
