/*
 * Declares an empty MonoBehaviour in the GUI controllers namespace, without members.
 */
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    public class CheatMenu : MonoBehaviour
    {
    }
}
