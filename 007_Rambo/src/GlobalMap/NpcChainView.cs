/*
 * Map view for the NPC chain item. It shows or hides itself whenever the model reports an NPC
 * chain change, opens the NPC chain selection screen on click, and does no bubble updates.
 */
using Elravan.Common;
using Rambo.Gui.Controllers.NpcChain;
using Rambo.SharedLogic;
using Rambo.Utils;
using UnityEngine.EventSystems;

namespace Rambo.GlobalMap
{
    public class NpcChainView : GlobalMapItemView
    {
        /// <summary>
        /// The model must be an NpcChainMapItem. The immediate call syncs visibility without
        /// waiting for the first event.
        /// </summary>
        public override void Init(ISharedLogic logic, GlobalMapItem model, Services.ModelServices.IDataCenter dataCenter, Services.ViewServices.IGuiManager guiManager, ITickScheduler tickScheduler)
        {
            base.Init(logic, model, dataCenter, guiManager, tickScheduler);
            ((NpcChainMapItem)model).NpcChainChanged += OnNpcChainChanged;

            OnNpcChainChanged();
        }

        protected override void OnDispose()
        {
            ((NpcChainMapItem)_model).NpcChainChanged -= OnNpcChainChanged;

            base.OnDispose();
        }

        public override void OnPointerClick(BaseEventData eventData)
        {
            _guiManager.ShowScreen<NpcChainSelectScreen>().Init();
        }

        void OnNpcChainChanged()
        {
            gameObject.SetActive(((NpcChainMapItem)_model).IsVisible());
        }

        public override void UpdateBubble()
        {
        }
    }
}
