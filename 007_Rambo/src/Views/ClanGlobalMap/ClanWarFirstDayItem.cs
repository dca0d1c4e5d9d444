/*
 * Clan war first-day district item on the global map. Init sets up its menu manager without
 * settings and creates the district view, forwarding the view's input to this provider's event
 * triggers. The view is filled as done or pending from the district state. A pending district
 * reads its base count from the difficulty def and the NPC base level from the current map.
 * Interactivity and highlighting go to the view, so Init must run first. Selection works like the
 * clan ships: other selections are switched off, and a camera drag hides the menu.
 */
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

using Rambo.Common;
using Rambo.Gui.Canvases;
using Rambo.Gui.Controllers.Clans;
using Rambo.Input;
using Rambo.Services.ModelServices;

using Rambo.Views.Behaviours;

namespace Rambo.Views.ClanGlobalMap
{
    public class ClanWarFirstDayItem : EventProvider
    {
        [UnityEngine.SerializeField]
        private ClanWarFirstDayItemMenuManager _menuManager;

        private WarFirstDayBaseElement _view;

        
        public void Init(
            int districtId,
            ClanWarFirstPeriodDistrict districtData,
            int levelIndex,
            DefData defs,
            IDataCenter dataCenter
        ) {
            _menuManager.Init(null, DynamicCanvas.Instance, transform);

            // Turns the district's difficulty string into the view's Difficulty value; the raw
            // string is also used below as the key into the difficulty defs.
            WarFirstDayBaseElement.Difficulty difficulty = WarFirstDayBaseElement.ParseDifficulty(districtData.difficulty);
            WarFirstDayBaseElement view = _menuManager.CreateView(districtId, dataCenter);
            // Routes the view's pointer events to this item's triggers, so clicking the view
            // selects the item.
            view.ProxyCallbacks(GetEventTriggerEntries());


            // A done district shows only its difficulty. Otherwise the state's pending branch
            // supplies the win count and current map.
            if (districtData.state.done.HasValue) {
                view.InitDone(difficulty);
            } else {
                var difficultyDef =
                    defs.clanWarFirstPeriodBases.levels[levelIndex].difficulties[districtData.difficulty];
                // The district's base count for this level and difficulty is shown as the number
                // of rounds.
                int maxRounds = difficultyDef.numBases;
                int levelNpcBase = defs.npcBases[districtData.state.pending.currentMap.mapId].level;
                view.InitPending(
                    difficulty,
                    maxRounds,
                    districtData.state.pending.winCount,
                    levelNpcBase);
            }

            // Assigned last; the methods below use _view and would hit null if called before Init.
            _view = view;
        }

        public void SetInteractable(bool value)
        {
            _view.SetInteractable(value);
        }

        public void Hilight()
        {
            _view.Hilight();
        }

        public void Unhilight()
        {
            _view.Unhilight();
        }

        #region EventProvider implementation

        public override void SwitchState(bool clear = false)
        {
            // Switches off another selected item first, so only one menu is open.
            if (Selected != null && Selected != this) {
                Selected.SwitchState();
            }

            base.SwitchState(clear);

            _menuManager.ShowMenu(IsThisSelected);

            // Subscribes to camera drags only while selected, so a drag closes this menu.
            if (IsThisSelected) {
                EventSystemManager.SetClickedObject(gameObject);
                CameraManager.Instance.ActiveGameCamera.DragStarted += OnDragStarted;
            }  else {
                CameraManager.Instance.ActiveGameCamera.DragStarted -= OnDragStarted;
            }
        }
        #endregion

        private void OnDestroy()
        {
            // Releases what the menu manager created, then drops the drag handler, which is
            // harmless if it was never added.
            _menuManager.Dispose();

            CameraManager.Instance.ActiveGameCamera.DragStarted -= OnDragStarted;
        }

        private void OnDragStarted()
        {
            _menuManager.ShowMenu(false);
        }
    }
}
