using System;
using Elravan.Gui;

/// <summary>
/// A view that GuiManager shows in a display mode: it keeps its sorting order, can be hidden
/// behind newer dialogs and answers the back button.
/// </summary>
public interface IGuiView : IView
{
    bool IsHidden { get; }
    bool IsModal { get; set; }
    int SortingOrder { get; }

    void Setup(DisplayMode displayMode);
    void Hide(bool hidden);
    bool IsCanvasRequired();
    bool OnAndroidBackButton();
    void AnimateOpen();
    void AnimateClose(Action done);
    void DisableAnimation();
}
