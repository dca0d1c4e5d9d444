/*
 * Dialog that lists daily gift rewards bound to DailyGiftDialogViewModel. The view model's Gifts,
 * ShowVipBlock and CanCollectGifts values reach properties whose setters do the work: they rebuild
 * the reward list, toggle the VIP elements and lock the collect button. Their getters return fixed
 * values. OnCreate wires the buttons: collect asks the view model to collect and then closes the
 * dialog, and the VIP button opens the subscription window.
 */
using System.Collections.Generic;
using System.Linq.Expressions;

using Rambo.Gui.Controllers.ChestInfo;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Controllers.SubscriptionWindow;
using Rambo.Tutorial;

using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
	[Resource("Gui/DailyGiftDialog")]
	class DailyGiftDialog : GuiView<DailyGiftDialogViewModel>
	{
		[SerializeField] private DailyGiftRewardElement _elementPrefab;
        [SerializeField] private SpecialButton _okButton;
        [SerializeField] private Button _buyVipButton;
        [SerializeField] private Text _vipDescriptionText;
        [SerializeField] private Transform _rewardsParent;
		
        /// <summary>
        /// Each binding update clears the old reward elements before creating new ones, so the list
        /// is replaced rather than added to; the setter needs a non-null list because it reads
        /// Count.
        /// </summary>
        private List<GiftDescription> Gifts
        {
            get { return null; }
            set
            {
                ClearChilds();
                _rewardsParent.gameObject.SetActive(value.Count > 0);
                CreateGifts(value);
            }
        }
        
        private bool ShowVip
        {
            get { return false; }
            set => SetVipElementsActive(value);

        }
        
        private bool CanCollectSomething
        {
            get { return false; }
            set
            {
                // When nothing can be collected, the button is both desaturated and locked; when
                // gifts are available, both states are lifted.
                _okButton.Desaturate(!value, this, true);
                _okButton.Lock(!value, this);
            }

        }

        private void SetVipElementsActive(bool active)
        {
            _vipDescriptionText.gameObject.SetActive(active);
            _buyVipButton.gameObject.SetActive(active);
        }
		
		private void ClearChilds()
		{
			// Walks the children backwards and destroys each one; Unity delays Destroy until the
			// end of the current frame, so the children are still present while the loop runs.
			for (int i = _rewardsParent.childCount - 1; i >= 0; i--)
				Destroy(_rewardsParent.GetChild(i).gameObject);
        }
        
		private void CreateGifts(List<GiftDescription> gifts)
		{
			for (var i = 0; i < gifts.Count; i++)
			{
                var gift = gifts[i];
				var element = _elementPrefab.gameObject.InstantiateInParent<DailyGiftRewardElement>(_rewardsParent, false);

                element.Init(gift);
                // Only chest gifts get a click handler. The lambda captures the per-iteration gift
                // local, so each element opens the info for its own chest.
                if (gift.giftType == GiftDescription.GiftType.chest)
                {
                    element.AddButtonCallback(() => { OpenChestInfoWindow(gift);});                        
                }
			}
		}

        private void OpenChestInfoWindow(GiftDescription gift)
        {
            var chestInfo = GuiManager.ShowDialog<ChestInfoDialog>(true);
            // The second argument is true when the gift has no value or a value of zero.
            chestInfo.InitDailyGiftChest(gift.defId, (gift.value.HasValue == false || gift.value.Value == 0));
            
        }

        public override void OnCreate()
        {
            base.OnCreate();
            _okButton.onClick.AddListener(CollectButtonClicked);
            _buyVipButton.onClick.AddListener(BuyVipClicked);
        }

        /// <summary>
        /// Each view property is tied to a view model property, so changes in the view model run
        /// the setters above.
        /// </summary>
        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            Bind(() => Gifts, vm => vm.Gifts);
            Bind(() => ShowVip, vm => vm.ShowVipBlock);
            Bind(() => CanCollectSomething, vm => vm.CanCollectGifts);
        }
        
        private void CollectButtonClicked()
        {
            ViewModel.CollectReward();
            Close();
        }

        private void BuyVipClicked()
        {
            GuiManager.ShowDialog<SubscriptionWindowView>(true);
        }
	}
}
