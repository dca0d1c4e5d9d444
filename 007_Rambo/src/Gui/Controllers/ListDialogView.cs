/*
 * Abstract dialog view that shows a title, an optional help tooltip and a carousel of items, all
 * filled from a ListDialogViewModel through bindings. PrepareBindings connects four write-only
 * view properties to the view model, and the item list and scroll target are applied to the
 * carousel one frame after they change. The carousel is built in OnContainerSet with this view as
 * its item factory, so each item is made by the subclass's CreateItem. The back button closes only
 * this dialog; the close button closes every dialog through GuiManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Rambo.Gui;
using Rambo.Gui.Carousel;
using Elravan.Locale;

namespace Rambo.Gui.Controllers
{
    public abstract class ListDialogView<TData, TViewModel> : GuiView<TViewModel>, ICarouselFactory<TData> where TViewModel : ListDialogViewModel<TData>
    {
        [SerializeField]
        private Text _titleText;
        [SerializeField]
        private Button _closeButton;
        [SerializeField]
        private Button _backButton;
        [SerializeField]
        private ButtonHelpTooltip _helpTooltip;
        [SerializeField]
        private CarouselScroller _scroller;
        /// <summary>
        /// Stays null until OnContainerSet runs; the deferred callbacks in ItemsData and
        /// TargetItemData dereference it.
        /// </summary>
        private Carousel<TData> _carousel;

        /// <summary>
        /// Subclasses build one carousel item under the given parent; the carousel reaches it
        /// through the explicit ICarouselFactory.Create below.
        /// </summary>
        protected abstract ICarouselItem<TData> CreateItem (RectTransform parent);

        #region ICarouselFactory implementaion

        ICarouselItem<TData> ICarouselFactory<TData>.Create (RectTransform parent)
        {
            return CreateItem (parent);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The view properties are write-only targets for bindings, so every getter throws
        /// NotSupportedException.
        /// </summary>
        LocalizedString Title
        {
            get
            {
                throw new NotSupportedException ();
            }
            set
            {
                _titleText.text = value.ToUpper();
            }
        }

        LocalizedString HelpTooltipText
        {
            get
            {
                throw new NotSupportedException ();
            }
            set
            {
                // A null or empty tooltip text hides the tooltip object, but the text is still
                // passed to it.
                _helpTooltip.gameObject.SetActive(!string.IsNullOrEmpty(value));
                _helpTooltip.SetText(value);
            }
        }

        IList<TData> ItemsData 
        {
            get
            {
                throw new NotSupportedException ();
            }
            set
            {
                // The lambda captures the value given at set time, and that list is the one pushed
                // into the carousel on the next frame.
                this.WaitNextFrame (() =>
                {
                    _carousel.Update (value);
                });
            }
        }

        TData TargetItemData 
        {
            get
            {
                throw new NotSupportedException ();
            }
            set
            {
                // A null target skips scrolling and leaves the carousel where it is.
                if (value == null) return;

                this.WaitNextFrame (() =>
                {
                    _carousel.ScrollTo (value);
                });
                
            }
        }

        #endregion

        #region Handlers

        private void CloseAll ()
        {
            GuiManager.CloseAllDialogs ();
        }

        #endregion

        protected override void PrepareBindings ()
        {
            base.PrepareBindings ();

            Bind(() => Title, vm => vm.Title);
            Bind(() => HelpTooltipText, vm => vm.HelpTooltipText);
            Bind(() => ItemsData, vm => vm.ItemsData);
            Bind(() => TargetItemData, vm => vm.TargetItemData);
        }

        protected override void Start ()
        {
            base.Start();

            // Back calls Close for this view only, while the close button goes through CloseAll.
            _backButton.onClick.AddListener(Close);
            _closeButton.onClick.AddListener(CloseAll);
        }

        public override void OnContainerSet ()
        {
            base.OnContainerSet();

            _carousel = new Carousel<TData>(_scroller, this);
        }
    }
}
