/*
 * Flips which of two GameObjects is active, judged by ui's current state.
 */
using UnityEngine;

public class Swicher : MonoBehaviour
{
    public GameObject ui;
    public GameObject obj;

    public void Switch()
    {
        // Only ui is read; obj is always set to the opposite.
        if (ui.activeSelf == true)
        {
            ui.SetActive(false);
            obj.SetActive(true);
        }
        else
        {
            ui.SetActive(true);
            obj.SetActive(false);
        }
    }
}
