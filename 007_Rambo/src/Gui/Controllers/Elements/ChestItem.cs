/*
 * Displays one chest entry with its icon, count, localized name and description. Init hides the
 * icon, requests the chest sprite asynchronously and fills the texts. OnLoaded then shows the icon
 * at the sprite's native size. OpenChest forwards a press to the OpenClicked event, and its
 * subscribers are dropped when the object is destroyed.
 */
using System;
using Elravan.Locale;
using Elravan.Resources;
using Rambo.Gui;
using Rambo.Gui.Data;
using UnityEngine;
using UnityEngine.UI;
using lanvetor.rambo.defData;

namespace Rambo.Gui.Controllers.Elements
{
    public class ChestItem : MarketElementBase
    {
        public event Action OpenClicked;

        #region Fields

        [SerializeField] private Text _name;
        [SerializeField] private Text _desc;
        [SerializeField] private Image _icon;
        [SerializeField] private Counter _counter;

        #endregion

        public void Init(ChestDef chest, int count)
        {
            // The icon stays hidden until OnLoaded runs, so no empty or earlier sprite is shown
            // while loading.
            _icon.enabled = false;

            var loader = ResourceStorage.Instance.Get<Sprite>(chest.icon);
            loader.GetAsset(OnLoaded);

            _counter.SetValue(count);
            _name.text = chest.name.Localize();
            _desc.text = chest.desc.Localize();
        }

        #region Setters

        void OnLoaded(Sprite sprite)
        {
            _icon.sprite = sprite;
            // SetNativeSize resizes the image to the loaded sprite's own dimensions.
            _icon.SetNativeSize();
            _icon.enabled = true;
        }

        #endregion

        public void OpenChest()
        {
            if (OpenClicked != null)
            {
                OpenClicked();
            }
        }

        private void OnDestroy()
        {
            // Clearing the event keeps the destroyed item from holding references to its
            // subscribers.
            OpenClicked = null;
        }
    }
}
