using System;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    /// <summary>
    /// The icon of a unit type, with the mark of units whose abilities a mutator has changed and
    /// an optional info button.
    /// </summary>
    public class UnitIcon : MonoBehaviour
    {
        [SerializeField] private Icon _icon = new Icon();
        [SerializeField] private GameObject _mutatedMark = null;
        [SerializeField] private Button _infoButton = null;

        /// <summary>
        /// Without an info action the info button is hidden.
        /// </summary>
        public void Init(string icon, bool isMutatedAbilities, Action onInfo = null)
        {
            _icon.Load(icon);
            _mutatedMark.SetActive(isMutatedAbilities);

            _infoButton.onClick.RemoveAllListeners();
            _infoButton.gameObject.SetActive(onInfo != null);
            if (onInfo != null)
                _infoButton.onClick.AddListener(() => onInfo());
        }

        public void Desaturate()
        {
            _icon.Desaturate(true, this);
        }

        private void OnDestroy()
        {
            _icon.Dispose();
        }
    }
}
