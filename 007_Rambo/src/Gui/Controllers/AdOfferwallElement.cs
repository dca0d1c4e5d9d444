/*
 * Shows one offerwall provider card: a localized title and description, the provider icon, and a
 * reward-ratio badge while a sale window is open. The content that creates the card passes shared
 * logic through SetEnvironment before Init, and the promotion time check reads it. The watch
 * button opens the offerwall placement for this card's provider.
 */
using System.Collections.Generic;
using Rambo.Ads;
using Rambo.Gui.Data;
using Elravan.Locale;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    public class AdOfferwallElement : MonoBehaviour, ICarouselItem<OfferwallElementData>
    {
        [SerializeField] private SpritesMap _spritesMap;
        [SerializeField] private Image _icon;
        [SerializeField] private Image _rewardRatio;
        [SerializeField] private Text _title;
        [SerializeField] private Text _description;

        private ISharedLogic _logic;
        /// <summary>
        /// Maps provider ids to locale key prefixes; two providers share the tasks texts.
        /// </summary>
        private Dictionary<string, string> _provaderlocales = new Dictionary<string, string>()
        {
            {"fyberOfferwall", "offerwall_tasks"},
            {"testVideoAd", "offerwall_tasks"},
            {"tapResearchOfferwall", "offerwall_surveys"},
        };
        
        public OfferwallElementData Data { get; private set; }
        public RectTransform Rect => transform as RectTransform;

        public void Init(OfferwallElementData data)
        {
            Data = data;
            // Unknown providers keep the texts already on the card. For "tapResearchOfferwall" the
            // keys are "offerwall_surveys_title" and "offerwall_surveys_desc".
            if (_provaderlocales.ContainsKey(data.AdProvider))
            {
                _title.text = (_provaderlocales[data.AdProvider] + "_title").Localize();
                _description.text = (_provaderlocales[data.AdProvider] + "_desc").Localize();
            }
            SetIcon(_icon, Data.AdProvider);
            if (Data.SaleData != null)
            {
                TrySetPromo();
            }
        }

        public void SetEnvironment(ISharedLogic logic)
        {
            _logic = logic;
        }

        private void TrySetPromo()
        {
            if (IsPromoActive())
            {
                _rewardRatio.gameObject.SetActive(true);
                // The badge sprite id is the ratio's string form, so a ratio of 2 looks up "2".
                SetIcon(_rewardRatio, Data.SaleData.rewardRatio.ToString());
            }
            else
            {
                _rewardRatio.gameObject.SetActive(false);
            }
        }

        private bool IsPromoActive()
        {
            var time = _logic.TimeProvider.GetTime();
            // The window is half-open: the promotion is active from startTime up to, but not
            // including, endTime.
            return time >= Data.SaleData.startTime && time < Data.SaleData.endTime;
        }

        private void SetIcon(Image icon, string id)
        {
            Sprite sprite = _spritesMap.GetSprite(id);
            // A missing sprite leaves the image unchanged. SetNativeSize resizes the image to fit
            // a new sprite.
            if (sprite != null)
            {
                icon.sprite = sprite;
                icon.SetNativeSize();
            }
        }

        public void Clear()
        {
        }

        public void Close()
        {
        }

        public void OnWatchButtonClicked()
        {
            // The placement shown is tied to this card's provider, and null is passed as the
            // second argument.
            AdsManager.Instance.ShowVideoAd(AdsManager.AdPlacements.Offerwall, null, Data.AdProvider);
        }
    }
}
