/*
 * Turns on a jackpot effect object and passes two moments to the caller through stored callbacks:
 * ShowStar, and OnEffectEnd, which then turns the object off.
 */
using System;
using UnityEngine;

public class LotteryWheelJackpotEffect : MonoBehaviour
{
    private Action _effectStopCalback;

    private Action _showStarCalback;

    public void Show(Action effectStopCalback, Action showStarCalback)
    {
        _effectStopCalback = effectStopCalback;
        _showStarCalback = showStarCalback;
        gameObject.SetActive(true);
    }

    public void ShowStar()
    {
        if(_showStarCalback != null)
        {
            _showStarCalback();
        }
    }

    public void OnEffectEnd()
    {
        if(_effectStopCalback != null)
        {
            _effectStopCalback();
        }

        // The end callback runs before the object is deactivated.
        gameObject.SetActive(false);
    }
}
