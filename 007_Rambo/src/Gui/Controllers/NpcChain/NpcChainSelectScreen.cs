/*
 * Shows a full-screen list of NPC chain events. Init brings the view to the front, hands the
 * shared ListAnimator to the content, builds the list and optionally scrolls to one event, then
 * watches the GUI stack. Any new top view other than a help tooltip closes this screen. Closing
 * brings back the main GUI, and disposal releases the content and the TopChanged handler.
 */
using UnityEngine;
using lanvetor.rambo.gameData;
using Rambo.Gui.Data;
using lanvetor.rambo.defData;

namespace Rambo.Gui.Controllers.NpcChain {
	[ResourceAttribute("Gui/NpcChain/NpcChainSelectScreen")]
	public class NpcChainSelectScreen : GuiController {
		private readonly ListAnimator _animator = new ListAnimator();

		[SerializeField] 
		private NpcChainSelectScreenContent _npcChainSelectScreenContent;


		public void Init(string itemToScrollId = null) {
			gameObject.transform.SetAsLastSibling();
			_npcChainSelectScreenContent.SetAnimator(_animator);
			ShareContainer(_npcChainSelectScreenContent);

			_npcChainSelectScreenContent.Init();
			if (!string.IsNullOrEmpty(itemToScrollId)) {
				_npcChainSelectScreenContent.ShowItem(itemToScrollId);
			}

			_guiManager.TopChanged += OnTopChanged;

			_guiManager.TryGet<ScreenMain>(_ => {
				_.HideInfoPanelsButtons();
			});
		}

		public void GoToNpcChain(string eventId) {
			GameStateManager.OpenNpcChainGlobalMap(eventId);
			Hide(true);
		}
		protected override void OnDispose() {
			if (_npcChainSelectScreenContent != null) {
				_npcChainSelectScreenContent.Dispose();
			}
			if (_guiManager != null) {
				_guiManager.TopChanged -= OnTopChanged;
			}
			base.OnDispose();
		}

		private void OnTopChanged(IGuiView top) {
			// Help tooltips may open on top of this screen without dismissing it; every other view
			// that becomes the top closes it.
			if (top is HelpTooltipView) {
				return;
			}

			Close();
		}

		protected override void OnClose() {
			GuiManagerTools.ShowGui(_guiManager, _dataCenter, _logic.Clan);
			base.OnClose();
		}

		public override bool OnAndroidBackButton() {
			Close();
			return true;
		}
	}
}
