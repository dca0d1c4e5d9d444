/*
 * Abstract view model that supplies the title, tooltip text, item list and scroll target a
 * ListDialogView binds to; subclasses give the values.
 */
using System.Collections.Generic;
using Elravan.Locale;

namespace Rambo.Gui.Controllers
{
    public abstract class ListDialogViewModel<TData> : ViewModelBase
    {
        #region Properties

        public abstract LocalizedString Title {get;}
        public abstract LocalizedString HelpTooltipText {get;}
        public abstract IList<TData> ItemsData {get;}
        public abstract TData TargetItemData {get;}

        #endregion

        #region Constructors

        protected ListDialogViewModel (IViewModelFactory factory) : base (factory)
        {
        }

        /// <summary>
        /// Raises a change only for ItemsData, so the bound view pushes the list into its carousel
        /// again without touching the title or target.
        /// </summary>
        public void Refresh ()
        {
            PropertyChanged(() => ItemsData);
        }

        #endregion
    }
}
