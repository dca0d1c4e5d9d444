/*
 * Whenever the inspector validates this component, Trig111 is called on the ads manager singleton
 * if one exists.
 */
using Rambo.Ads;
using UnityEngine;


public class Cheats : MonoBehaviour
{
    public bool isAvailable;
    void OnValidate()
    {
        if (AdsManager.Instance != null)
        {
            AdsManager.Instance.Trig111();
        }
    }
}
