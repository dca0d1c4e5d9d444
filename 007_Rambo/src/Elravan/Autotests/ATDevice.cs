/*
 * Declares a Unity MonoBehaviour in Elravan.Autotests that has no members.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Elravan.Autotests
{
    public class ATDevice : MonoBehaviour
    {
    	

    }
}
