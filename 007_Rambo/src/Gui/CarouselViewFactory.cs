/*
 * Builds carousel items by having the GUI manager show a TView component under the given parent
 * transform. When a parent view model was supplied, the new view's model is linked to it before
 * the view is returned.
 */
using Rambo.Services.ViewServices;
using Elravan.Common;
using UnityEngine;

namespace Rambo.Gui
{
    public class CarouselViewFactory<TData, TView> : ICarouselFactory<TData> 
        where TView : IGuiView, ICarouselItem<TData>
    {
        private readonly IGuiManager _guiManager;
        private readonly IViewModel _parentViewModel;

        public CarouselViewFactory(IGuiManager guiManager, IViewModel parentViewModel)
        {
            _guiManager = guiManager;
            _parentViewModel = parentViewModel;
        }

        /// <summary>
        /// With this constructor the parent view model is null, so Create skips the SetParent step.
        /// </summary>
        public CarouselViewFactory(IGuiManager guiManager) : this(guiManager, null)
		{
		}

        public ICarouselItem<TData> Create(RectTransform parent)
        {
            var view = _guiManager.ShowComponent<TView>(parent, null, null);

			if (_parentViewModel != null)
			{
				view.GetViewModel().SetParent(_parentViewModel);
			}

            return view;
        }
    }
}
