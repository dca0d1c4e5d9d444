/*
 * Supplies localized texts and a fixed character sprite name for the tracking dialog. It turns the
 * player's answer into a log line, a statistics event and one of two public events.
 */
using System;
using Elravan.Locale;
using Rambo.Statistic;
using Rambo.Statistic.Events;
using UnityEngine;

namespace Rambo.Gui.Controllers.AppleIDFA
{
    public class AppleIDFAViewModel : ViewModelBase
    {
        /// <summary>
        /// Both events start with empty delegates, so Accept and Denied can raise them with no
        /// subscribers and need no null check.
        /// </summary>
        public event Action OnAccepted = () => { };
        public event Action OnDenied = () => { };
        
        private const string TitleLocaleKey = "idfa_promo_title";
        private const string TermsLocaleKey = "idfa_promo_terms";
        private const string AcceptLocaleKey = "yes_button";
        private const string DeniedLocaleKey = "no_button";
        
        public AppleIDFAViewModel(IViewModelFactory factory) : base(factory)
        {

        }

        /// <summary>
        /// The invariant culture keeps the uppercasing the same whatever the device's culture
        /// settings are.
        /// </summary>
        public string TitleText => TitleLocaleKey.Localize().ToUpperInvariant();

        public string TermsText => TermsLocaleKey.Localize();

        public string AcceptText => AcceptLocaleKey.Localize();
        
        public string DeniedText => DeniedLocaleKey.Localize();

        public void Accept() {
            
            SendStatisticsEvent("idfaYes");
            OnAccepted();
        }

        public void Denied()
        {
           
            SendStatisticsEvent("idfaNo");
            OnDenied();
        }

        private void SendStatisticsEvent(string choice) {
            
            Debug.Log("IDFA ingame status: " + choice);
            
            ButtonClickEvent pairEvent;
            if (StatisticSystem.TryCreateEvent(out pairEvent))
            {
                // ReasonType carries "idfaYes" or "idfaNo", and the subtype matches the one in the
                // view's open-window event.
                pairEvent.ReasonType    = choice;
                pairEvent.ReasonSubType = IDFAWindowType.idfaCustom.ToString();
                StatisticSystem.SendEvent(pairEvent);
            }
        }

        public string CharacterSprite => "Escobar";

        public bool IsArabic() {

            // This is an exact, case-sensitive match on the locale name "Arabic".
            return Locale.Current.Name == "Arabic";
        }
    }
}
