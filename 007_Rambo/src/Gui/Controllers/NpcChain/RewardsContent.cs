/*
 * Abstract base for NPC chain reward views. Init stores the listener and the event slot id, then
 * calls the OnInitialized hook, so derived classes can use EventSlotId, EventData and Score from
 * that point on. EventData and Score look up the event and its score by slot id in the shared
 * logic data on every access. ScrollToReceived moves the items container to the last received
 * milestone, and OnHeroClicked forwards hero clicks to the listener.
 */
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Controllers.NpcChain;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using Rambo.Utils;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.NpcChain
{
    public abstract class RewardsContent : GuiController
    {
        [SerializeField]
        protected RectTransform _itemsContainer;
        [SerializeField]
        protected SpritesMap _spritesMap;

        private IRewardsContentListener _listener;

        protected string EventSlotId { get; private set; }
        protected NpcChainsModel Model { get { return _dataCenter.NpcChainsModel; } }
        protected ChainEvent EventData { get { return _logic.Data.self.npcChains[EventSlotId]; } }
        protected NpcChainScore Score { get { return _logic.Data.self.npcChainScores[EventSlotId]; } }


        public abstract void Clear();

        public void Init(IRewardsContentListener listener, string eventSlotId)
        {
            _listener = listener;
            EventSlotId = eventSlotId;
            OnInitialized();
        }

        /// <summary>
        /// Hook run at the end of Init, after the listener and slot id are set.
        /// </summary>
        protected virtual void OnInitialized()
        {
        }

        public virtual string TitleKey
        {
            get { return null; }
        }

        protected void ScrollToReceived()
        {
            // When the first child is not a MilestoneItem, indices are shifted by one so that the
            // offset counts milestones only.
            var indexAdjustment = _itemsContainer.transform.childCount > 0 && _itemsContainer.transform.GetChild(0).gameObject.GetComponent<MilestoneItem>() == null ? 1 : 0;
            // Walks from the last child backwards, so the match is the last received milestone in
            // child order. If none is received, the position stays unchanged.
            for (var i = _itemsContainer.childCount - 1; i >= 0; --i)
            {
                var item = _itemsContainer.transform.GetChild(i).gameObject;
                var milestoneItem = item.GetComponent<MilestoneItem>();
                var horistontalGroup = _itemsContainer.gameObject.GetComponent<HorizontalLayoutGroup>();
                var paddingValue = horistontalGroup != null ? horistontalGroup.spacing * 2 : 0;

                if (milestoneItem == null)
                    continue;

                var milestoneItemWidth = milestoneItem.RectTransform().rect.width;
                if (milestoneItem.Received)
                {
                    // Example: with adjustment 1, i 4, width 100 and spacing 10, the padding is 20
                    // and x = -(4 - 1) * 120 = -360. The y position is kept.
                    _itemsContainer.anchoredPosition = new Vector2((-(i - indexAdjustment)) * (milestoneItemWidth + paddingValue), _itemsContainer.anchoredPosition.y);
                    break;
                }
            }
        }

        protected void OnHeroClicked(string defId)
        {
            if (_listener != null)
                _listener.HeroClicked(defId);
        }
    }
}
