/*
 * Declares an empty MonoBehaviour in the GUI controllers namespace, without members.
 */
using Elravan.Locale;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    public class CheatItemView : MonoBehaviour
    {
    }
}
