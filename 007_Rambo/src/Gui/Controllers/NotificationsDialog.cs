/*
 * Dialog that asks the player to enable push notifications. Its title and body texts are
 * localized, and the body keys depend on the forHeadquater flag.
 */
using Elravan.Common;
using Elravan.Locale;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    [Resource("Gui/NotificationsDialog")]
    public class NotificationsDialog : GuiController
    {
        [SerializeField]
        private Text _title;
        [SerializeField]
        private Text[] _texts;
        [SerializeField]
        private Image _image;
        
        private System.Action _cb;
        
        public void Init(bool forHeadquater, System.Action yesCallback)
        {
            _cb = yesCallback;

            
            _title.text = "push_notifications".Localize().ToUpperInvariant();

            
            for (int i = 0; i < _texts.Length; i++)
            {
                // Keys are numbered from 1 per text slot: the first slot with forHeadquater true
                // uses push_notifications_text1_headquater.
                string strNum = "push_notifications_text" + (i + 1) + (forHeadquater ? "_headquater" : "_chest");
                _texts[i].text = strNum.Localize();
            }
            _image.SetLoadableSprite("notifications_icon");
        }
        
        /// <summary>
        /// Runs the callback, if one was given, before storing the enableNotifications preference
        /// and closing.
        /// </summary>
        public void OnYesClicked()
        {
            if (_cb != null)
                _cb.Invoke();
            PlayerPrefsExtended.SetBool("enableNotifications", true);

            Close();
        }
    }
}
