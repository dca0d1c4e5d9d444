/*
 * Declares an empty Unity component that AOHCommands uses as its base class.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Elravan.Autotests
{
	public class CommonTestCommands : MonoBehaviour
	{
	}
}
