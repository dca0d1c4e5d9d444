/*
 * Shows a duel base's icon and level text, each bound one-way from BaseViewModel; the bindable
 * getters return fixed values and only the setters act.
 */
using Elravan.Locale;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    [Resource("Gui/MiniGames/DuelClub/BaseView")]
    public class BaseView : GuiView<BaseViewModel>
    {
        #region Private fields

        [SerializeField] Text _levelText;
        [SerializeField] Icon _baseIcon;
        #endregion

        #region Bindable properties

        /// <summary>
        /// Setting the name loads that icon into _baseIcon through LoadImmediately.
        /// </summary>
        string BaseIconName
        {
            get { return null; }
            set { _baseIcon.LoadImmediately(value); }
        }

        LocalizedString LevelText
        {
            get { return default(LocalizedString); }
            set { _levelText.text = value; }
        }
        #endregion

        #region GuiView methods
        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            this.Bind(() => BaseIconName, vm => vm.BaseIconName);
            this.Bind(() => LevelText, vm => vm.LevelText);
        }
        #endregion
    }
}
