/*
 * Draws an immediate-mode GUI: pressing "Get Cameras" stores every camera found at that moment,
 * and each stored camera then gets a button that toggles its enabled flag.
 */
using UnityEngine;

public class CameraDisabler : MonoBehaviour
{
    private Camera[] cameras;

    public void OnGUI()
    {
        if (GUI.Button(new Rect(250f, 250f, 200f, 150f), "Get Cameras"))
        {
            cameras = FindObjectsOfType<Camera>();
        }

        var i = 0;
        if (cameras != null)
        {
            foreach (var c in cameras)
            {
                // Buttons stack 160 pixels apart from y 460, so the third camera's button (i = 2)
                // sits at y 780.
                if (GUI.Button(new Rect(100f, 460 + i * 160, 200f, 150f), c.name))
                {
                    c.enabled = !c.enabled;
                }

                i++;
            }
        }
    }
}
