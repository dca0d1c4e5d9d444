/*
 * Shows a hero reward in a wheel slot in one of two modes: a whole hero with a star badge picked
 * by fusion counter, or hero parts with an amount text. Show loads the hero icon and picks the
 * mode by whether fusionCounter is zero or above. SetHeroState switches which texts and badge are
 * visible.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Elravan.Resources;

namespace Rambo.Gui.Controllers.Lottery
{
    public class WheelHeroSlot : MonoBehaviour
    {
        /// <summary>
        /// Badge data for one fusion level; its index in _starSprites is the fusionCounter that
        /// selects it.
        /// </summary>
        [Serializable]
        public class StarsSpritesData
        {
            public Sprite StarSprite;

            public Color Color;

            public int StarCount;
        }

        [SerializeField]
        private Image _heroIcon;

        [SerializeField]
        private Text _amount;

        [SerializeField]
        private Image _star;

        [SerializeField]
        private Text _starsAmount;

        [SerializeField]
        private StarsSpritesData[] _starSprites;

        public void Show (string heroIconName, string amount = "", int fusionCounter = -1)
        {
            gameObject.SetActive(true);
            SetIcon (heroIconName, _heroIcon);

            // The default of -1 selects parts mode, where only the amount text is shown.
            if (fusionCounter >= 0) {
                ShowHero (fusionCounter);
            } else {
                ShowHeroParts(amount);
            }
        }

        public void Hide ()
        {
            gameObject.SetActive (false);
        }

        private void ShowHeroParts(string amount)
        {
            SetHeroState(false);
            _amount.text = amount;
        }

        private void ShowHero(int fusionCounter)
        {
            SetHeroState (true);
            // fusionCounter must be below the length of _starSprites.
            _star.sprite = _starSprites [fusionCounter].StarSprite;
            _starsAmount.color = _starSprites [fusionCounter].Color;
            _starsAmount.text = _starSprites [fusionCounter].StarCount.ToString();
        }

        /// <summary>
        /// Shows the star and star count in hero mode and hides the amount, and the reverse in
        /// parts mode, so only one mode is visible.
        /// </summary>
        private void SetHeroState(bool isHeroState)
        {
            _star.gameObject.SetActive(isHeroState);
            _starsAmount.gameObject.SetActive(isHeroState);
            _amount.gameObject.SetActive(!isHeroState);
        }

        private void SetIcon (string iconName, Image img)
        {
            // An empty name hides the hero icon; otherwise the icon is shown once the sprite
            // arrives.
            if (iconName != string.Empty)
                ResourceStorage.Instance.Get<Sprite> (iconName).GetAsset ((sprite) =>
                {
                    img.sprite = sprite;
                    img.gameObject.SetActive (true);
                });
            else
                img.gameObject.SetActive (false);
        }
    }
}
