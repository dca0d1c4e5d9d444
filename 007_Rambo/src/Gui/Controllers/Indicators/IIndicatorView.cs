/*
 * GUI indicator view with a weight, a tutorial name and a transform. It reports changes in its
 * active state through an event and can be forced on or off.
 */
using Elravan.Common;
using Elravan.Gui;
using System;
using UnityEngine;
using Rambo.Services.ViewServices;

namespace Rambo.Gui.Controllers.Indicators;

public interface IIndicatorView : global::IGuiView
{
    event Action<IIndicatorView, bool> OnActiveChange;
    bool IsActive { get; }
    int Weight { get; }
    String TutorialName { get; }
    Transform Transform { get; }

    void ForceEnable(bool value);
}
