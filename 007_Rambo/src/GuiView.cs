/*
 * A Unity view for a dialog or screen that decides from its DisplayMode whether it needs its own
 * Canvas and which sorting order that canvas gets, plays optional open and close clips, and hides
 * itself through a CanvasGroup. Setup stores the mode and sorts the canvas; Start then finds a
 * GentleAnimation and opens. A first sorting order comes from the GUI manager's current maximum
 * plus an offset, and each change is pushed to every IGuiViewParentListener below, which re-sort
 * themselves. Open and hidden states flow into the OnOpened, OnHide and OnDialogShowedStateChanged
 * hooks for subclasses.
 */
using System;
using System.Collections.Generic;
using Elravan.Gui;
using Rambo.Gui.Canvases;
using Rambo.Services.ViewServices;
using Rambo.Utils;
using UnityEngine;
using Elravan.Common;
using Elravan.Common.Debug;
using UnityEngine.UI;

public class GuiView<T> : View<T>, IGuiView, IGuiViewParentListener where T : class, IViewModel
{
    [SerializeField] protected GentleAnimation _gentleAnimation;
    
    private CanvasGroup _canvasGroup;
    protected DisplayMode _displayMode;
    private Canvas _rootCanvas;
    private Canvas _parentCanvas;
    private Canvas _canvas;
    private int? _sortingOrder;
    private bool _isDialogOpened;
    private bool _isHidden;
    /// <summary>
    /// Gap left above the current highest order when a dialog takes its first sorting order, e.g. a
    /// maximum of 10 gives 13.
    /// </summary>
    private const int SortingOrderOffset = 3;

    /// <summary>
    /// Set by AnimateClose; a view that starts closing before Start skips its open animation.
    /// </summary>
    protected bool _closing;

    private enum AnimationType
    {
        Open,
        Close
    }

    void IGuiViewParentListener.OnSortingOrderChanged()
    {
        RefreshSortingOrder(true);
    }

    protected bool IsDialogShowed
    {
        get { return IsDialogOpened && !IsHidden; }
    }

    protected bool IsDialogOpened
    {
        get { return _isDialogOpened; }
        private set
        {
            _isDialogOpened = value;
            if (value)
            {
                OnOpened();
            }
            
            OnDialogShowedStateChanged();
        }
    }

    public bool IsHidden
    {
        get { return _isHidden; }
        private set
        {
            _isHidden = value;

            // Unity's overloaded equality makes a destroyed view compare equal to null, so no
            // CanvasGroup is touched after destruction.
            if (this == null)
                return;

            CanvasGroup.alpha = value ? 0f : 1f;
            CanvasGroup.blocksRaycasts = !value;
            CanvasGroup.interactable = !value;

            OnHide(value);
            OnDialogShowedStateChanged();
        }
    }

    public bool IsModal { get; set; }

    private bool HasSortingOrder
    {
        get { return _sortingOrder.HasValue; }
    }

    public int SortingOrder
    {
        // Mark private, since we shouldn't set sorting order directly on canvas
        // (which can lead to invalid sorting due to serialization after editing canvas)
        get { return _sortingOrder.GetValueOrDefault(); }
        private set
        {
            // The null check makes the first assignment always notify, even when the value equals
            // the default 0.
            if (_sortingOrder.GetValueOrDefault() == value && _sortingOrder != null)
                return;

            _sortingOrder = value;

            // GetComponentsInChildren also returns this view, so it re-sorts itself too;
            // HasSortingOrder is already true then, so the nested refresh does not assign the
            // order again.
            var listeners = GetComponentsInChildren<IGuiViewParentListener>();
            foreach (var listener in listeners)
                listener.OnSortingOrderChanged();
        }
    }

    protected CanvasGroup CanvasGroup
    {
        get
        {
            if (_canvasGroup == null)
            {
                _canvasGroup = gameObject.EnsureComponent<CanvasGroup>();
            }

            return _canvasGroup;
        }
    }

    private bool CanCreateCanvas
    {
        get
        {
            return IsCanvasRequired()
                   || BringToFront;
        }
    }

    private Canvas RootCanvas
    {
        get { return _rootCanvas ?? (_rootCanvas = gameObject.GetRootComponent<Canvas>()); }
    }

    private Canvas ParentCanvas
    {
        get { return _parentCanvas ?? (_parentCanvas = gameObject.GetParentComponent<Canvas>()); }
    }

    private static int DefaultSortingOrder
    {
        get { return StaticCanvas.Instance.CanvasObject.sortingOrder; }
    }

    private int RootSortingOrder
    {
        get { return RootCanvas != null ? RootCanvas.sortingOrder : DefaultSortingOrder; }
    }

    private int ParentSortingOrder
    {
        get { return ParentCanvas != null ? ParentCanvas.sortingOrder : DefaultSortingOrder; }
    }

    private Canvas Canvas
    {
        // When no canvas may be created the field stays null, so the check runs again on the next
        // read.
        get { return _canvas ?? (_canvas = CanCreateCanvas ? CreateCanvas() : null); }
    }

    private GraphicRaycaster GraphicRaycaster
    {
        get { return gameObject.EnsureComponent<GraphicRaycaster>(); }
    }

    protected virtual bool BringToFront
    {
        get { return false; }
    }

    private Canvas CreateCanvas()
    {
        gameObject.EnsureComponent<GraphicRaycaster>();
        return gameObject.EnsureComponent<Canvas>();
    }

    public virtual void Setup(DisplayMode displayMode)
    {
        _displayMode = displayMode;
        RefreshSortingOrder();
    }

    private void OnTransformParentChanged()
    {
        RefreshSortingOrder(true);
    }

    protected virtual void Start()
    {
        if (_closing)
            return;

        // Looks on this object first, then on its direct children only; the first match is used.
        if (_gentleAnimation == null)
        {
            _gentleAnimation = gameObject.GetComponent<GentleAnimation>();
            if (_gentleAnimation == null)
            {
                foreach (Transform child in gameObject.transform)
                {
                    if ((_gentleAnimation = child.gameObject.GetComponent<GentleAnimation>()) != null)
                    {
                        break;
                    }
                }
            }
        }

        // At quality level 0 dialogs open and close with no clip.
        if (QualitySettings.GetQualityLevel() == 0)
        {
            DisableAnimation();
        }

        AnimateOpen();
    }

    private void ClearCanvases()
    {
        _rootCanvas = null;
        _parentCanvas = null;
    }

    /// <summary>
    /// Null when no canvas is required or ContainsViewModel is false. Otherwise the stored order is
    /// added to the root canvas order; e.g. root 5 and a current maximum of 10 give a stored order
    /// of 13 and a canvas order of 18.
    /// </summary>
    private int? CalculateBaseSortingOrder()
    {
        if (!IsCanvasRequired() || !ContainsViewModel)
        {
            return null;
        }

        if (HasSortingOrder)
        {
            return RootSortingOrder + SortingOrder;
        }

        SortingOrder = GuiManager.GetCurrentMaxSortingOrder() + SortingOrderOffset;
        return RootSortingOrder + SortingOrder;
    }

    private int? CalculateSortingOrder()
    {
        var baseSortingOrder = CalculateBaseSortingOrder();
        if (!BringToFront)
        {
            return baseSortingOrder;
        }

        // A view brought to front sits one above its base order, or one above its parent canvas
        // when it has none, e.g. parent 7 gives 8.
        return baseSortingOrder.GetValueOrDefault(ParentSortingOrder) + 1;
    }

    protected void RefreshSortingOrder(bool force = false)
    {
        if (Canvas == null)
        {
            return;
        }

        // A forced refresh drops the cached root and parent canvases, since a new parent may mean
        // different ones.
        if (force)
        {
            ClearCanvases();
        }

        var sortingOrder = CalculateSortingOrder();
        // Without an order the canvas stops overriding and follows its parent, and its own order
        // is set to 0.
        Canvas.overrideSorting = sortingOrder.HasValue;
        Canvas.sortingOrder = sortingOrder.GetValueOrDefault();
    }

    public virtual void AnimateOpen()
    {
        if (_gentleAnimation != null)
        {
            // Reported closed while the clip plays and opened in its callback.
            IsDialogOpened = false;
            _gentleAnimation.PlayClipByIndex((int) AnimationType.Open, s =>
            {
                IsDialogOpened = true;
                OnOpened();
            });
        }
        else
        {
            IsDialogOpened = true;
            OnOpened();
        }
    }

    public void DisableAnimation()
    {
        _gentleAnimation = null;
    }

    protected virtual void OnDialogShowedStateChanged()
    {
    }

    protected virtual void OnOpened()
    {
    }

    public virtual void AnimateClose(Action done)
    {
        _closing = true;
        if (_gentleAnimation != null)
        {
            // done runs only after the close clip ends, or at once without a clip.
            _gentleAnimation.PlayClipByIndex((int) AnimationType.Close, s => { done(); });
        }
        else
        {
            done();
        }
    }

    public void Hide(bool hidden)
    {
        IsHidden = hidden;
    }

    protected virtual void OnHide(bool hidden)
    {
    }

    public virtual bool OnAndroidBackButton()
    {
        // Returns false, leaving the back press unhandled, for persistent, screen and component
        // views; any other mode closes the view and reports it handled.
        if (_displayMode == DisplayMode.Persistent
            || _displayMode == DisplayMode.Screen
            || _displayMode == DisplayMode.Component)
        {
            return false;
        }

        Close();
        return true;
    }

    public virtual bool IsCanvasRequired()
    {
        return _displayMode == DisplayMode.DialogAddFront
               || _displayMode == DisplayMode.DialogCloseOthers;
    }

    protected IGuiManager GuiManager
    {
        get { return Use<IGuiManager>(); }
    }

    protected void SetSiblingIndexes<TView>(IEnumerable<TView> views, int baseSiblingIndex = 0) where TView : IView
    {
        var index = baseSiblingIndex;
        foreach (var view in views)
        {
            view.Component.transform.SetSiblingIndex(index);
            index++;
        }
    }

    protected override void OnClose()
    {
        IsDialogOpened = false;
        DisableInteractiveObjects();
        base.OnClose();
    }

    /// <summary>
    /// Only views with their own canvas lose raycasting, so a closing dialog takes no more input;
    /// the GraphicRaycaster property adds one if it is missing.
    /// </summary>
    private void DisableInteractiveObjects()
    {
        if (!IsCanvasRequired())
        {
            return;
        }
        
        GraphicRaycaster.enabled = false;
    }
}
