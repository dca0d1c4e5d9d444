/*
 * Tracks and opens GUI views under one root transform. Each Show path logs the name, creates the
 * view through IViewFactory, reparents its RectTransform, attaches ViewCloseHandler, records it in
 * _allGuiList and _guiStack, and pushes its type name onto OpenedGui. Closing runs the other way:
 * a view's close reaches ViewCloseHandler, which unregisters the view, animates and destroys it,
 * shows the next hidden dialog again and refreshes the modal blocker. OnContainerSet must run
 * before SetRoot, and SetRoot before any back-button use, because each needs objects the earlier
 * call creates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Audio;
using Elravan.Auth;
using Elravan.Common;
using Elravan.Gui;
using Elravan.Locale;
using Elravan.Log;
using Rambo.Common;
using Rambo.Extension;
using Rambo.Gui.Canvases;
using Rambo.Gui.Controllers;
using Rambo.Gui.Tooltips;
using Rambo.Services.ViewServices;
using Rambo.Social;
using Rambo.Statistic;
using Rambo.Tutorial;
using Rambo.Views.Common;
using UnityEngine;

namespace Rambo.Gui
{
    public class GuiManager : ServiceBase, IGuiManager
    {
        private ViewModelFactory _viewModelFactory;
        private ModalBlockerActivator _modalBlockerActivator;

        /// <summary>
        /// _allGuiList holds every view registered through RegisterScreen or RegisterGui, oldest
        /// first; TryGet searches it, while GetAll, HasOpenWindows and the modal queries go to
        /// _guiStack.
        /// </summary>
        private readonly GuiStack _guiStack = new GuiStack();
        protected readonly List<DisplayVO> _allGuiList = new List<DisplayVO>();

        protected Transform _root { get; private set; }

        public GuiManager()
        {
            _guiStack.TopChanged += OnTopChanged;
            _guiStack.OnGuiStackChanged += GuiStackChanged;
        }

        public event Action<IGuiView, bool> OnGuiStackChanged;
        public event Action<IGuiView> TopChanged;
        /// <summary>
        /// Subscriptions go to the listener that SetRoot finds or creates, so adding or removing a
        /// handler before SetRoot throws NullReferenceException.
        /// </summary>
        public event Action OnBackButton
        {
            add { _backButtonListener.OnBackButton += value; }
            remove { _backButtonListener.OnBackButton -= value; }
        }

        private Elravan.Gui.BackButtonListener _backButtonListener;
        private TopCanvas _topCanvas;
        private int _priorityOfDisableBackButtonProcessing;

        /// <summary>
        /// ShowUi keeps OpenedGui newest first, so index 0 is the latest view; before any view is
        /// shown the list is null and this returns an empty string.
        /// </summary>
        public string LastOpenedGui
        {
            get
            {
                if (OpenedGui != null && OpenedGui.Count > 0)
                {
                    return OpenedGui[0];
                }
                return string.Empty;
            }
        }

        public TopCanvas TopCanvas => _topCanvas;

        public List<string> OpenedGui { get; private set; }

        /// <summary>
        /// SetRoot calls _modalBlockerActivator.SetRoot, so it fails with a null reference if this
        /// has not run first.
        /// </summary>
        public override void OnContainerSet()
        {
            _viewModelFactory = new ViewModelFactory();
            ShareContainer(_viewModelFactory);
            _modalBlockerActivator = new ModalBlockerActivator();
            ShareContainer(_modalBlockerActivator);
        }

        public void SetRoot(Transform root)
        {
            // Both collections are emptied without closing or destroying the views they held.
            _guiStack.Clear();
            _allGuiList.Clear();

            // Unsubscribing first keeps OnAndroidBackButtonPressed attached once even when the
            // same listener is found again under the new root.
            if (_backButtonListener != null)
                _backButtonListener.OnBackButton -= OnAndroidBackButtonPressed;

            _root = root;
            _modalBlockerActivator.SetRoot(root);

            _backButtonListener = _root.GetComponentInChildren<Elravan.Gui.BackButtonListener>();
            if (_backButtonListener == null)
            {
                var go = new GameObject();
                go.name = "BackButtonListener";
                go.transform.parent = _root;

                _backButtonListener = go.AddComponent<Elravan.Gui.BackButtonListener>();
            }

            _backButtonListener.OnBackButton += OnAndroidBackButtonPressed;
            // This takes effect only while the stored priority is 0 or lower, since the call
            // passes priority 0.
            DisableBackButtonProcessing(true, 0);
        }

        public void SetTopCanvas(TopCanvas topCanvas)
        {
            _topCanvas = topCanvas;
            ButtonsController.Instance.SetTopCanvas(_topCanvas);
        }

        /// <summary>
        /// Each view that the Contains predicate tests gets the back press and reports whether it
        /// handled it; when none returns true, OnAndroidBackButtonPressedAndNobodyCares runs.
        /// </summary>
        public void OnAndroidBackButtonPressed()
        {
            bool consumed = _guiStack.Contains(vo => vo.View.OnAndroidBackButton());

            if (!consumed)
                OnAndroidBackButtonPressedAndNobodyCares();
        }

        public event Action<bool> PresentationModeChanged;
        public bool IsPresentation { get; private set; }

        /// <summary>
        /// True turns off the active and preview cameras and the dynamic canvases, and false turns
        /// them back on; subscribers are told after the switch.
        /// </summary>
        public void SetPresentationMode(bool val)
        {
            IsPresentation = val;
            CameraManager.Instance.ActiveCamera.gameObject.SetActive(!val);
            CameraManager.Instance.PreviewCamera.gameObject.SetActive(!val);
            DynamicCanvas.Instance.SetCanvasesEnabled(!val);

            PresentationModeChanged?.Invoke(val);
        }

        public T ShowScreen<T>(bool clearSelection, IViewModel viewModel, Enum condition) where T : IGuiView
        {
            return (T)ShowScreenInner(typeof(T), clearSelection, viewModel, condition);
        }

        /// <summary>
        /// Screens replace each other: all current screens are closed with animation before the new
        /// one is created and registered.
        /// </summary>
        private IGuiView ShowScreenInner(Type screenType, bool clearSelection, IViewModel viewModel, Enum condition)
        {
            PrepareShow(screenType.Name, DisplayMode.Screen, clearSelection);
            Close(GuiExtensions.IsScreen, false);
            var screen = (IGuiView)Use<IViewFactory>().CreateView(screenType, viewModel,
                condition);
            RegisterScreen(InitView(screen, DisplayMode.Screen), screen);
            return ShowUi(screen);
        }

        public T ShowDialog<T>(bool clearSelection, bool closeOthers, IViewModel viewModel, Enum condition,
            bool canGoToShop = false, bool cacheInGuiManager = false)
            where T : IGuiView
        {
            return (T)ShowDialogInner(typeof(T), clearSelection,
                closeOthers ? DisplayMode.DialogCloseOthers : DisplayMode.DialogAddFront, viewModel, condition);
        }

        /// <summary>
        /// Existing dialogs are hidden first. DialogCloseOthers also closes them, while
        /// DialogAddFront leaves them hidden so that ViewCloseHandler can show the top one again
        /// when this dialog closes.
        /// </summary>
        private IGuiView ShowDialogInner(Type dialogType, bool clearSelection, DisplayMode mode, IViewModel viewModel, Enum condition)
        {
            PrepareShow(dialogType.Name, mode, clearSelection);
            foreach (var vo in _allGuiList.Where(GuiExtensions.IsDialog))
            {
                vo.View.Hide(true);
            }

            if (mode == DisplayMode.DialogCloseOthers)
            {
                Close(GuiExtensions.IsDialog, false);
            }

            var dialog = (IGuiView)Use<IViewFactory>().CreateView(dialogType, viewModel, condition);
            RegisterGui(InitView(dialog, mode));
            _modalBlockerActivator.UpdateModal(_guiStack);

            // Before audio bundles are loaded, the dialog opens silently.
            if (RamboAudioBundleLoader.Instance.HasLoadedBundles())
            {
                AudioSystem.Instance.PlaySound(AudioLibrary.Sound_open_window);
            }

            return ShowUi(dialog);
        }

        public T ShowPersistent<T>(bool clearSelection, IViewModel viewModel, Enum condition, Transform parent = null) where T : IGuiView
        {
            return (T)ShowPersistentInner(typeof(T), clearSelection, viewModel, condition, parent);
        }

        private IGuiView ShowPersistentInner(Type persistentType, bool clearSelection, IViewModel viewModel, Enum condition, Transform parent = null)
        {
            PrepareShow(persistentType.Name, DisplayMode.Persistent, clearSelection);
            var persistent = (IGuiView)Use<IViewFactory>().CreateView(persistentType, viewModel, condition);
            RegisterGui(InitView(persistent, DisplayMode.Persistent, parent));
            return ShowUi(persistent);
        }

        public T ShowComponent<T>(Transform parent, IViewModel viewModel, Enum condition) where T : IGuiView
        {
            return (T)ShowComponentInner(typeof(T), parent, viewModel, condition);
        }

        /// <summary>
        /// Components always pass false to PrepareShow, so showing one never clears the map
        /// selection.
        /// </summary>
        private IGuiView ShowComponentInner(Type type, Transform parent, IViewModel viewModel, Enum condition)
        {
            PrepareShow(type.Name, DisplayMode.Component, false);
            var component = (IGuiView)Use<IViewFactory>().CreateView(type, viewModel, condition);
            RegisterGui(InitView(component, DisplayMode.Component, parent));
            return ShowUi(component);
        }

        public HelpTooltip ShowTooltip<TContent>(IViewModel viewModel, bool clearSelection, Enum condition) where TContent : ITooltipContentView
        {
            return ShowTooltip(typeof(TContent), clearSelection, viewModel, condition);
        }

        /// <summary>
        /// Builds two views: a HelpTooltip container with a fresh HelpTooltipViewModel under
        /// TopCanvas, then the contentType view with the caller's view model under the tooltip's
        /// transform. PrepareShow and ShowUi run for each, so one call records two GUI events and
        /// two OpenedGui entries, with the content name first.
        /// </summary>
        private HelpTooltip ShowTooltip(Type contentType, bool clearSelection, IViewModel viewModel, Enum condition)
        {
            PrepareShow(nameof(HelpTooltip), DisplayMode.Tooltip, clearSelection);

            var tooltipViewModel = _viewModelFactory.CreateViewModel<HelpTooltipViewModel>();
            var tooltip = Use<IViewFactory>().CreateView<HelpTooltip>(tooltipViewModel, null);

            RegisterGui(InitView(tooltip, DisplayMode.Tooltip, TopCanvas.transform));
            ShowUi(tooltip);
            tooltip.SetContainerCanvas(TopCanvas.CanvasObject);

            PrepareShow(contentType.Name, DisplayMode.Component, clearSelection);
            var content = Use<IViewFactory>().CreateView(contentType, viewModel, condition) as ITooltipContentView;
            RegisterGui(InitView(content, DisplayMode.Component, tooltip.transform));
            ShowUi(content);
            tooltip.BindContent(content);
            if (content is HelpTooltipContentBase)
            {
                (content as HelpTooltipContentBase).BindContainer(tooltip);
            }
            return tooltip;
        }

        [Obsolete]
        public HelpTooltip ShowTooltip(bool clearSelection, IViewModel viewModel, Enum condition)
        {
            PrepareShow(nameof(HelpTooltip), DisplayMode.Tooltip, clearSelection);
            var tooltip = Use<IViewFactory>().CreateView<HelpTooltip>(viewModel, condition);
            tooltip.SetContainerCanvas(TopCanvas.CanvasObject);
            RegisterGui(InitView(tooltip, DisplayMode.Tooltip, TopCanvas.transform));
            return ShowUi(tooltip);
        }

        /// <summary>
        /// Routes a runtime type to the matching Show path; DisplayMode.Tooltip and any mode
        /// without a case throw ArgumentOutOfRangeException.
        /// </summary>
        public IGuiView Show(Type guiType, IViewModel viewModel, DisplayMode mode, bool clearSelection, Enum condition, Transform parent)
        {
            switch (mode)
            {
                case DisplayMode.Persistent:
                    return ShowPersistentInner(guiType, clearSelection, viewModel, condition);

                case DisplayMode.Screen:
                    return ShowScreenInner(guiType, clearSelection, viewModel, condition);

                case DisplayMode.DialogAddFront:
                case DisplayMode.DialogCloseOthers:
                    return ShowDialogInner(guiType, clearSelection, mode, viewModel, condition);

                case DisplayMode.Component:
                    return ShowComponentInner(guiType, parent, viewModel, condition);

                default:
                    throw new ArgumentOutOfRangeException(nameof(mode), mode, null);
            }
        }

        /// <summary>
        /// Unlike RegisterGui, this attaches no dispose handler, so a screen leaves the lists only
        /// through ViewCloseHandler or SetRoot.
        /// </summary>
        private void RegisterScreen(DisplayVO vo, IGuiView screen)
        {
            _allGuiList.Add(vo);
            _guiStack.AddScreenToStack(vo, screen);
        }

        private void RegisterGui(DisplayVO vo)
        {
            _allGuiList.Add(vo);
            _guiStack.AddGuiToStack(vo);
            vo.View.DisposeHandler += OnViewDispose;
        }

        /// <summary>
        /// Removes the view's first list entry and then its stack entry. ViewCloseHandler
        /// unsubscribes this handler before destroying, so a successful stack removal here means
        /// the view was disposed while still open, and a warning is logged.
        /// </summary>
        private void OnViewDispose(IView view)
        {
            view.DisposeHandler -= OnViewDispose;
            for (int i = 0; i < _allGuiList.Count; i++)
            {
                if (_allGuiList[i].View == view)
                {
                    _allGuiList.RemoveAt(i);
                    break;
                }
            }

            if (_guiStack.Remove(view))
            {
                Tracer.LogWarning($"Gui stack view disposed with type : {view.GetType()} without close. ", TagType.Views);
            }
        }

        /// <summary>
        /// ViewFactory.InitView has already attached its own Close, which disposes and destroys at
        /// once; as in the factory, ClearCloseHandler is called before ViewCloseHandler is added.
        /// The DisplayVO pairs the view with its mode for later predicates.
        /// </summary>
        private DisplayVO InitView(IGuiView view, DisplayMode mode, Transform parent = null)
        {
            ResetRectTransform(view.Component.transform, parent);
            view.ClearCloseHandler();
            view.CloseHandler += ViewCloseHandler;
            var vo = new DisplayVO(view, mode);
            view.Setup(mode);
            return vo;
        }

        /// <summary>
        /// Returns the oldest registered view whose runtime type equals t, derives from it or
        /// implements it as an interface, and null when none matches.
        /// </summary>
        private IGuiView Get(Type t)
        {
            foreach (var element in _allGuiList)
            {
                var type = element.View.GetType();

                if (type == t
                    || type.IsSubclassOf(t)
                    || type.GetInterfaces().Contains(t))
                    return element.View;
            }
            return null;
        }

        private T Get<T>() where T : class, IGuiView
        {
            foreach (var element in _allGuiList)
                if (element.View is T)
                    return element.View as T;
            return null;
        }

        private void OnTopChanged(IGuiView view)
        {
            TopChanged?.Invoke(view);
        }

        /// <summary>
        /// This is the first step of every Show path: it logs the name and mode, records a
        /// statistics event at Time.time and clears the map selection when asked.
        /// </summary>
        private void PrepareShow(string uiName, DisplayMode mode, bool clearSelection)
        {
            Tracer.Log($"Show GUI: {uiName} with mode {mode}", TagType.Common);
            StatisticSystem.ShowGuiEvent(uiName, Time.time);
            if (clearSelection)
            {
                MapItemBase.ClearSelection();
            }
        }

        /// <summary>
        /// Shows the view with a null view model, so the factory builds the default one; Tooltip
        /// mode throws inside Show.
        /// </summary>
        public T TryGetOrCreate<T>(DisplayMode mode, bool clearSelection, Enum condition, Transform parent) where T : class, IGuiView
        {
            var instance = TryGet<T>();
            if (instance == null)
            {
                instance = (T)Show(typeof(T), null, mode, clearSelection, condition, parent);
            }
            return instance;
        }

        /// <summary>
        /// Keeps at most 15 names: the sixteenth insert at the front drops the oldest name from the
        /// end.
        /// </summary>
        private T ShowUi<T>(T view) where T : IGuiView
        {
            if (OpenedGui == null)
                OpenedGui = new List<string>();

            OpenedGui.Insert(0, view.GetType().Name);

            if (OpenedGui.Count > 15)
                OpenedGui.RemoveAt(OpenedGui.Count - 1);

            return view;
        }

        /// <summary>
        /// Views missing from _allGuiList are ignored with a warning. So are views in modes tracked
        /// by the stack that are missing from _guiStack; modes for which IsOutOfGuiStack is true
        /// skip that second check.
        /// </summary>
        private void ViewCloseHandler(IView view)
        {
            Tracer.Log($"Close GUI: {view.GetType().Name}", TagType.Common);
            var vo = _allGuiList.FirstOrDefault(state => state.View == view);
            if (vo == null)
            {
                Tracer.LogWarning($"Cannot close screen {view.GetType()}. It's not in the all GUI list", TagType.Common);
                return;
            }

            if (!vo.DisplayMode.IsOutOfGuiStack() && !_guiStack.Contains(diplayVo => vo == diplayVo))
            {
                Tracer.LogWarning($"Cannot close screen {view.GetType()}. It's not in the GUI stack", TagType.Common);
                return;
            }

            _allGuiList.Remove(vo);
            // Unsubscribing before Destroy keeps the later Dispose from reaching OnViewDispose and
            // logging the disposed-without-close warning.
            vo.View.DisposeHandler -= OnViewDispose;
            Destroy(vo.View);
            _guiStack.Remove(vo);

            // After a dialog closes, the topmost remaining dialog, if ShowDialogInner hid it, is
            // shown and animated open again, so stacked dialogs come back one at a time.
            if (vo.IsDialog())
            {
                var topVo = _guiStack.GetTop(GuiExtensions.IsDialog);
                if (topVo != null && topVo.View.IsHidden)
                {
                    topVo.View.Hide(false);
                    topVo.View.AnimateOpen();
                }
            }

            if (vo.IsDialog())
            {
                _modalBlockerActivator.UpdateModal(_guiStack);
            }
        }

        private void GuiStackChanged(IGuiView view, bool added)
        {
            OnGuiStackChanged?.Invoke(view, added);
        }

        /// <summary>
        /// Dispose and GameObject destruction wait for the close animation's callback; the
        /// Component check skips destruction when the Unity object is already gone.
        /// </summary>
        private void Destroy(IGuiView view)
        {
            view.AnimateClose(() =>
            {
                view.Dispose();
                if (view.Component != null)
                {
                    UnityEngine.Object.Destroy(view.Component.gameObject);
                }
            });
        }

        /// <summary>
        /// The cast throws InvalidCastException for a non-RectTransform, and a null parent means
        /// _root.
        /// </summary>
        private void ResetRectTransform(Transform transform, Transform parent = null)
        {
            RectTransform rectTransform = (RectTransform)transform;
            rectTransform.ResetRectTransform(parent ?? _root);
        }

        public void DisableBackButtonProcessing(bool disable)
        {
            _backButtonListener.DisableProcessing = disable;
        }

        public void ShowAlert(Elravan.Locale.LocalizedString message)
        {
            GetScreenMessage(s => s.ShowAlert((string)message));
        }

        public void ShowWarning(Elravan.Locale.LocalizedString message, float delay = -1)
        {
            GetScreenMessage(s => s.ShowWarning((string)message, delay));
        }

        public void ShowMessage(Elravan.Locale.LocalizedString message)
        {
            GetScreenMessage(s => s.ShowMessage((string)message));
        }

        public void ShowConnection(bool connecting)
        {
            GetScreenMessage(s => s.ShowConnection(connecting));
        }

        public IEnumerable<T> GetAll<T>() where T : class
        {
            return _guiStack.GetAll<T>();
        }

        public T TryGet<T>() where T : class, IGuiView
        {
            return Get<T>();
        }

        public void TryGet<T>(Action<T> callback) where T : class, IGuiView
        {
            var view = Get<T>();
            if (view != null)
            {
                callback(view);
            }
        }

        public IGuiView TryGet(Type typeToGet)
        {
            return Get(typeToGet);
        }

        /// <summary>
        /// When no ScreenMessage view is registered, the alert, warning, message or connection call
        /// does nothing.
        /// </summary>
        private void GetScreenMessage(Action<ScreenMessage> cb)
        {
            var s = TryGet<ScreenMessage>();
            if (cb != null && s != null)
            {
                cb(s);
            }
        }

        /// <summary>
        /// Fallback order for an unhandled back press: close the main screen's info panels if they
        /// are open; otherwise return home when on the global map; otherwise show an add-front exit
        /// dialog whose OK closes the app.
        /// </summary>
        private void OnAndroidBackButtonPressedAndNobodyCares()
        {
            var main = TryGet<ScreenMain>();
            if (main != null && main.IsInfoPanelsOpen())
            {
                main.CloseInfoPanels();
            }
            else
            {
                if (GameStateTools.IsGlobalMap(GameStateManager.GameState))
                {
                    GameStateManager.ReturnHome();
                }
                else
                {
                    var dialog = ShowDialog<SimpleDialog>(true, false, null, null);
                    dialog.InitOkDialog("exit_dialog_title".Localize(),
                        "exit_dialog_description".Localize(), "exit_dialog_button".Localize(), false);

                    dialog.OnOkCallback += GameStateManager.CloseApp;
                }
            }
        }

        /// <summary>
        /// A call is applied only when its priority is at least the highest priority accepted so
        /// far, and the stored priority never decreases. Example: after (true, 5), a call (false,
        /// 3) is ignored, while (false, 5) is applied.
        /// </summary>
        public void DisableBackButtonProcessing(bool value, int priority)
        {
            if (priority >= _priorityOfDisableBackButtonProcessing)
            {
                DisableBackButtonProcessing(value);
                _priorityOfDisableBackButtonProcessing = priority;
            }
        }

        public void CloseAllImmediately()
        {
            var close = new Func<DisplayVO, bool>((DisplayVO _) => true);
            Close(close, true);
        }

        /// <summary>
        /// DisplayMode is treated as bit flags: a view closes when its mode shares a bit with
        /// displayModeFlags and its exact runtime type is not in excepts, so subclasses of an
        /// excepted type still close.
        /// </summary>
        public void CloseAllExcept(IEnumerable<Type> excepts, bool immediately, DisplayMode displayModeFlags)
        {
            var close = new Func<DisplayVO, bool>((vo) => (vo.DisplayMode & displayModeFlags) > 0 && !excepts.Contains(vo.View.GetType()));
            Close(close, immediately);
        }

        /// <summary>
        /// ToList takes the matches first because closing can reach ViewCloseHandler, which removes
        /// entries from _allGuiList during the loop. With immediately set, each view's animation is
        /// turned off before Close.
        /// </summary>
        private void Close(Func<DisplayVO, bool> predicate, bool immediately)
        {
            _allGuiList.Where(predicate).ToList().ForEach(vo =>
            {
                if (immediately)
                {
                    vo.View.DisableAnimation();
                }
                vo.View.Close();
            });
        }

        public void CloseAllTooltips()
        {
            var tooltips = TopCanvas.GetComponentsInChildren<HelpTooltip>();
            foreach (var tooltip in tooltips)
            {
                tooltip.Close();
            }
        }

        public void CloseAllDialogsImmediately()
        {
            Close(GuiExtensions.IsDialog, true);
        }

        public void CloseAllDialogs()
        {
            Close(GuiExtensions.IsDialog, false);
        }

        public void Close<T>() where T : IGuiView
        {
            Close(vo => vo.View is T, false);
        }

        public bool HasOpenWindows()
        {
            return _guiStack.HasOpenWindows();
        }

        public bool ModalWindowOpened()
        {
            return _guiStack.ModalWindowOpened();
        }

        public int GetCurrentMaxSortingOrder()
        {
            return _guiStack.GetCurrentMaxSortingOrder();
        }
    }
}
