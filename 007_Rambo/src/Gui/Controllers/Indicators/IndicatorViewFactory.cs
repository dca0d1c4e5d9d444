/*
 * Creates and destroys indicator views inside one indicator container. The service container
 * arrives through SetContainer, and the GUI manager is looked up from it on every use. The
 * indicator container can be set only once and must be set before CreateIcon or DestroyIcon, which
 * dereference it. CreateIcon shows the view as a child of the container's transform, with an
 * optional view model, and adds it to the container. DestroyIcon removes a view from the container
 * and then closes it.
 */
using System;
using Rambo.Tutorial;
using Rambo.Social;
using Elravan.Common;
using Elravan.Gui;
using Elravan.SharedLogic;
using Elravan.Rambo.Resources;
using Elravan.Utils;
using Rambo.Services;
using Rambo.Services.ViewServices;
using UnityEngine;
using Object = UnityEngine.Object;
using lanvetor.rambo.gameData;
using Rambo.Gui;

namespace Rambo.Gui.Controllers.Indicators
{
    public class IndicatorViewFactory  : IContainerDependent
    {
        private BaseIndicatorContainer _indicatorContainer;
        private IServiceContainer _container;


        public IndicatorViewFactory()
        {}
        
        private IGuiManager GuiManager 
        {
            // The GUI manager is resolved on each access, so SetContainer must have been called
            // first.
            get { return _container.Use<IGuiManager>(); }
        }
        // ----------------------------------------------------------------------------------------------------------
        public void SetContainer(IServiceContainer container)
        {
            _container = container;
        }
        
        public void OnContainerSet()
        {}
        
        public void ShareContainer(IContainerDependent to)
        {
            // Gives another dependent the same service container.
            to.SetContainer(_container);
        }
        // ----------------------------------------------------------------------------------------------------------
        public void SetIndicatorsContainer(BaseIndicatorContainer indicatorContainer)
        {
            // A second call throws even when it passes the same container.
            if (_indicatorContainer != null)
            {
                throw new InvalidOperationException("IndicatorContainer already set");
            }
            _indicatorContainer = indicatorContainer;
        }
        
        public T CreateIcon<T>(BaseIndicatorViewModel viewModel = null) where T : IIndicatorView, IGuiView
        {
            var icon = GuiManager.ShowComponent<T>(_indicatorContainer.transform, viewModel);
            _indicatorContainer.AddIndicator(icon);
            return icon;
        }
        
        public void DestroyIcon(IIndicatorView indicator)
        {
            _indicatorContainer.RemoveIndicator(indicator);
            indicator.Close();
        }
    }
}
