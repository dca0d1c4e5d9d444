/*
 * Unity component exposing an editable string list; its Start does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class ButtonWatcher : MonoBehaviour
{
    public List<string> watchFor;

    void Start () {
    
    }
}
