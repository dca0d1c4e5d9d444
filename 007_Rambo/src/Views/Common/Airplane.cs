/*
 * Unity component with no behaviour of its own.
 */
using UnityEngine;

namespace Rambo.Views.Common
{
    public class Airplane : MonoBehaviour
    {
    }
}
