// Stand-in for the Adjust SDK's component (com.adjust.sdk): sits on its GameObject and sends nothing.
using UnityEngine;

namespace com.adjust.sdk
{
	public class Adjust : MonoBehaviour
	{
	}
}
