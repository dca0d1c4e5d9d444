using System;
using Rambo.Gui.Controllers.Elements;
using Rambo.Models;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    /// <summary>
    /// One speed-up offer of the clan ammo factory: so many factory ticks at once, the ammo they
    /// make and their price in real money. A tap hands the number of ticks to the dialog, which
    /// checks the storage and asks for confirmation.
    /// </summary>
    public class AmmoFactoryDialogItem : MonoBehaviour
    {
        [SerializeField] private Text _speedUpsCount;
        [SerializeField] private Text _ammo;
        [SerializeField] private PriceElement _price;
        [SerializeField] private SpritesMap _spritesMap;
        [SerializeField] private Button _button;

        private int _speedUps;

        public event Action<int> ButtonClicked;

        public void Init(PlayerResources cost, int ammo, int speedUpsCount)
        {
            _speedUps = speedUpsCount;
            _speedUpsCount.text = "x" + speedUpsCount;
            _ammo.text = "+" + Formatter.SplitNumber(ammo);
            _price.Init(_spritesMap.GetSprite(PlayerResources.Real), cost.GetResource(PlayerResources.Real), false);

            _button.onClick.RemoveListener(OnClicked);
            _button.onClick.AddListener(OnClicked);
        }

        private void OnClicked()
        {
            if (ButtonClicked != null)
                ButtonClicked(_speedUps);
        }

        private void OnDestroy()
        {
            _button.onClick.RemoveListener(OnClicked);
            ButtonClicked = null;
        }
    }
}
