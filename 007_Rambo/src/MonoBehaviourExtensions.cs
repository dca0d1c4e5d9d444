using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Timers run as coroutines of a behaviour: each waits its interval before the action, once or
/// again and again until stopped. The returned enumerator is the handle that stops it.
/// </summary>
public static class MonoBehaviourExtensions
{
    public static IEnumerator StartBehaviourTimer(this MonoBehaviour behaviour, float interval, bool repeat, Action action)
    {
        return StartBehaviourTimer(behaviour, interval, repeat, false, action);
    }

    /// <summary>
    /// A real time timer runs on while the game's time is scaled or paused.
    /// </summary>
    public static IEnumerator StartBehaviourTimer(this MonoBehaviour behaviour, float interval, bool repeat, bool realTime, Action action)
    {
        var timer = Timer(interval, repeat, realTime, action);
        behaviour.StartCoroutine(timer);
        return timer;
    }

    /// <summary>
    /// Stops the timer, if any, and clears its handle.
    /// </summary>
    public static void StopBehaviourTimer(this MonoBehaviour behaviour, ref IEnumerator timer)
    {
        if (timer != null)
        {
            behaviour.StopCoroutine(timer);
            timer = null;
        }
    }

    private static IEnumerator Timer(float interval, bool repeat, bool realTime, Action action)
    {
        do
        {
            if (realTime)
            {
                var end = Time.realtimeSinceStartup + interval;
                yield return new WaitUntil(() => Time.realtimeSinceStartup >= end);
            }
            else
            {
                yield return new WaitForSeconds(interval);
            }

            action();
        }
        while (repeat);
    }

    /// <summary>
    /// Runs the action on the next frame, as a coroutine of the behaviour: views use it to
    /// change lists and tooltips after the layout of this frame is done.
    /// </summary>
    public static void WaitNextFrame(this MonoBehaviour behaviour, Action action)
    {
        behaviour.StartCoroutine(NextFrame(action));
    }

    private static IEnumerator NextFrame(Action action)
    {
        yield return null;
        action();
    }
}
