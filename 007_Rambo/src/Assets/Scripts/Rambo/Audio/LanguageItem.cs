using System;
using Elravan.Locale;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Rambo.Audio
{
    /// <summary>
    /// One language of the options dialog's list, in its own script, marked when it is the current
    /// one.
    /// </summary>
    public class LanguageItem : MonoBehaviour
    {
        [SerializeField] private Text _nameText;
        [SerializeField] private GameObject _selectedMark;

        private LocaleInfo _locale;

        public event Action<LocaleInfo> OnSelectLanguage;

        public void Init(LocaleInfo locale, bool selected)
        {
            _locale = locale;
            _nameText.text = locale.Native;
            _selectedMark.SetActive(selected);
        }

        public void OnClicked()
        {
            if (OnSelectLanguage != null)
                OnSelectLanguage(_locale);
        }
    }
}
