/*
 * Turns on a reset effect; OnEffectEnd calls the optional callback set by the last Show, then
 * hides the object.
 */
using System;
using UnityEngine;

public class LotteryWheelResetEffect : MonoBehaviour {

    private Action _effectStopCalback;

    public void Show(Action effectStopCalback = null)
    {
        _effectStopCalback = effectStopCalback;
        gameObject.SetActive(true);
    }    

    public void OnEffectEnd()
    {
        if(_effectStopCalback != null)
        {
           _effectStopCalback();
        }

        gameObject.SetActive(false);
    }
}
