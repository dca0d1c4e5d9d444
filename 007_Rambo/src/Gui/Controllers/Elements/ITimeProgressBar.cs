/*
 * Progress bar that ticks over a total time, optionally starting from an elapsed amount.
 */
using Elravan.Common;
using Elravan.Gui;
using UnityEngine;

namespace Rambo.Gui.Controllers.Elements;

public interface ITimeProgressBar
{
    void StartTick(long totalTime, long elapsed = 0);
}
