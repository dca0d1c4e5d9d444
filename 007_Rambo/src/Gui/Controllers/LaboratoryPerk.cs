/*
 * One perk cell with a localized title, an icon loaded asynchronously, and a progress bar toward
 * countMax that shows a check mark once the count reaches it. An optional countdown timer replaces
 * the progress bar while it runs. Init must run first, since it sets the bar's capacity and the
 * _countMax that SetCount compares against. The icon resource is disposed when the object is
 * destroyed.
 */
using System;
using System.Collections;
using Elravan.Locale;
using Elravan.Resources;
using Rambo.Gui.Controllers.Elements;
using Rambo.Utils;
using Rambo.Utils.GuiEffect;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    public class LaboratoryPerk : MonoBehaviour
    {
        [SerializeField]
        private Text _title;

        [SerializeField]
        private Image _icon;

        [SerializeField]
        private Image _check;

        [SerializeField]
        private ResourceProgresBar _progress;

        [SerializeField]
        private GameObject _timer;

        [SerializeField]
        private Text _timerText;

        [SerializeField]
        private Button _button;

        [SerializeField]
        private GameObject _throbber;

        [SerializeField]
        private IEnumerator _timerUpdate;
        
        [SerializeField]
        private int _countMax;
        
        

        private Elravan.Common.Resources.IResource<Sprite> _resource;

        //---------------------------------------------------------------------------------------------
        public void Init(string title, string icon, int countMax, UnityAction onClick)
        {
            // An empty title hides the text object rather than showing a blank label.
            if (!string.IsNullOrEmpty(title))
            {
                _title.text = title.Localize();
            }
            else
            {
                _title.gameObject.SetActive(false);
            }

            // The throbber stays visible until OnIconLoaded hides it and shows the icon.
            _resource = ResourceStorage.Instance.Get<Sprite>(icon);
            _resource.GetAsset(OnIconLoaded);
            _countMax = countMax;
            _progress.SetCapacity(countMax);
            if (onClick != null)
            {
                // Listeners accumulate: each Init call with a handler adds another one.
                _button.onClick.AddListener(onClick);
            }
        }

        //---------------------------------------------------------------------------------------------
        private void OnIconLoaded(Sprite s)
        {
            _icon.gameObject.SetActive(true);
            _icon.sprite = s;
            _throbber.gameObject.SetActive(false);
        }

        private void OnDestroy()
        {
            if (_resource != null)
            {
                _resource.Dispose();
            }
        }

        //---------------------------------------------------------------------------------------------
        public void SetCount(int count)
        {
            _progress.SetValue(count, true);
            if (count >= _countMax)
            {
                _check.gameObject.SetActive(true);
            }
        }

        //---------------------------------------------------------------------------------------------
        public void SetEnabled(bool value)
        {
            // A disabled perk shows its icon desaturated, and enabling it removes the effect.
            GuiEffect.DesaturateEnable(!value, _icon.gameObject, this);
        }

        //---------------------------------------------------------------------------------------------
        public void SetTimer(System.Func<long> timeLeft)
        {
            _timer.SetActive(true);
            _progress.gameObject.SetActive(false);

            // Stopping any earlier timer first means only one timer ticks at a time.
            this.StopBehaviourTimer(ref _timerUpdate);

            _timerUpdate = this.StartBehaviourTimer(
                1,
                true,
                () =>
                {
                    // Runs once per second and formats timeLeft as milliseconds.
                    _timerText.text = Converter.MsToFormatedString(timeLeft());
                }
                );

            // Advancing the enumerator once by hand runs its first step at once, without waiting
            // for the first tick.
            _timerUpdate.MoveNext();
        }

        //---------------------------------------------------------------------------------------------
        public void StopTimer()
        {
            _timer.SetActive(false);
            _progress.gameObject.SetActive(true);

            this.StopBehaviourTimer(ref _timerUpdate);
        }
    }
}
