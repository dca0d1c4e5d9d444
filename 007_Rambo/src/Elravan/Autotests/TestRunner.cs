using UnityEngine;


namespace Elravan.Autotests
{
	/// <summary>
	/// Lives in Elravan.Autotests, unlike AutotestClient and SimpleTCPClient, which are global.
	/// </summary>
	public class TestRunner : MonoBehaviour
	{
		
	}
}
