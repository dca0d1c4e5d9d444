/*
 * Declares the view service that opens, finds and closes GUI views: screens, dialogs, persistent
 * views, components and tooltips, plus short alerts, warnings and messages. Callers open a view by
 * type through the generic Show methods or the Type-based Show. They later look it up with TryGet
 * or GetAll and close it by type or in bulk. SetRoot and SetTopCanvas give the manager the scene
 * objects it works in. Changes are announced through OnGuiStackChanged, TopChanged,
 * PresentationModeChanged and OnBackButton.
 */
using System;
using System.Collections.Generic;

using Rambo.Common;
using Rambo.Gui.Canvases;

using Elravan.Common;
using Elravan.Gui;
using Elravan.Locale;

using UnityEngine;

namespace Rambo.Services.ViewServices
{
    public interface IGuiManager : IViewService
    {
        event Action<IGuiView, bool> OnGuiStackChanged;

        string LastOpenedGui { get; }
        List<string> OpenedGui { get; }
        bool IsPresentation { get; }
        TopCanvas TopCanvas { get; }
        
        void SetRoot(Transform root);
        void SetTopCanvas(TopCanvas topCanvas);

        event Action<bool> PresentationModeChanged;
        void SetPresentationMode(bool val);

        /// <summary>
        /// Differs from the Show methods in two ways: T must be a class, and it takes a DisplayMode
        /// (default DialogAddFront) and a parent Transform instead of a view model.
        /// </summary>
        T TryGetOrCreate<T>(DisplayMode mode = DisplayMode.DialogAddFront, bool clearSelection = true, Enum condition = null, Transform parent = null)
            where T : class, IGuiView;

        T ShowScreen<T>(bool clearSelection = true, IViewModel viewModel = null, Enum condition = null)
            where T : IGuiView;

        /// <summary>
        /// With closeOthers set, other dialogs are closed before this one is shown. canGoToShop
        /// and cacheInGuiManager are what some callers state about the dialog; the manager keeps
        /// every dialog it shows on its lists (TryGet finds it until it closes), and a dialog's
        /// way to the shop is its own cost check (SimpleDialog.InitCostCheck).
        /// </summary>
        T ShowDialog<T>(bool clearSelection = true, bool closeOthers = false, IViewModel viewModel = null, Enum condition = null,
            bool canGoToShop = false, bool cacheInGuiManager = false)
            where T : IGuiView;

        T ShowPersistent<T>(bool clearSelection = true, IViewModel viewModel = null, Enum condition = null, Transform parent = null)
            where T : IGuiView;

        T ShowComponent<T>(Transform parent, IViewModel viewModel = null, Enum condition = null)
            where T : IGuiView;

        /// <summary>
        /// Marked obsolete, so every call compiles with a warning. The generic overload puts
        /// viewModel before clearSelection, so positional arguments cannot be moved across
        /// unchanged.
        /// </summary>
        [Obsolete("Use ShowTooltip<T> instead")]
        Gui.Controllers.HelpTooltip ShowTooltip(bool clearSelection = true, IViewModel viewModel = null, Enum condition = null);

        Gui.Controllers.HelpTooltip ShowTooltip<TContent>(IViewModel viewModel = null, bool clearSelection = true, Enum condition = null)
            where TContent : Gui.Tooltips.ITooltipContentView;

        void ShowAlert(LocalizedString message);
        void ShowWarning(LocalizedString message, float delay = -1);
        void ShowMessage(LocalizedString message);
        void ShowConnection(bool connecting);

        void DisableBackButtonProcessing(bool value, int priority);

        void Close<T>() where T : IGuiView;
        bool HasOpenWindows();
        bool ModalWindowOpened();
        int GetCurrentMaxSortingOrder();

        event Action OnBackButton;
        event Action<IGuiView> TopChanged;

        void OnAndroidBackButtonPressed();

        IEnumerable<T> GetAll<T>() where T : class;
        T TryGet<T>() where T : class, IGuiView;
        void TryGet<T>(Action<T> callback) where T : class, IGuiView;
        IGuiView TryGet(Type typeToGet);
        /// <summary>
        /// Type-based counterpart for when the view type is known only at run time; its defaults
        /// match TryGetOrCreate (DialogAddFront, clearSelection true).
        /// </summary>
        IGuiView Show(Type guiType, IViewModel viewModel = null, DisplayMode mode = DisplayMode.DialogAddFront, bool clearSelection = true, Enum condition = null, Transform parent = null);

        void CloseAllImmediately();
        /// <summary>
        /// The parameter is spelled immidiately, and a named argument must use that exact spelling.
        /// </summary>
        void CloseAllExcept(IEnumerable<Type> excepts, bool immidiately = false, DisplayMode displayModeFlags = DisplayMode.All);

        void CloseAllDialogs();
        void CloseAllDialogsImmediately();

        void CloseAllTooltips();

        void DisableBackButtonProcessing(bool disable);
    }
}
