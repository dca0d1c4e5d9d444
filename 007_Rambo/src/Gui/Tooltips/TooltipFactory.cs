/*
 * Opens a tooltip showing TContent through the GUI manager, building a fresh view model from the
 * optional delegate on every call.
 */
using System;
using Elravan.Common;
using Rambo.Gui.Controllers;
using Rambo.Gui.Data;
using Rambo.Services.ViewServices;

namespace Rambo.Gui.Tooltips {
    public sealed class TooltipFactory<TContent> : ITooltipFactory
        where TContent : ITooltipContentView {
        private readonly IGuiManager _guiManager;
        private readonly Func<IViewModel> _viewModelFactory;
        
        public TooltipFactory(IGuiManager guiManager, Func<IViewModel> viewModelFactory) {
            _guiManager = guiManager;
            _viewModelFactory = viewModelFactory;
        }

        public HelpTooltip Create() {
            // With no delegate, the view model passed on is null.
            var viewModel = _viewModelFactory?.Invoke();
            return _guiManager.ShowTooltip<TContent>(viewModel);
        }
    }
}
