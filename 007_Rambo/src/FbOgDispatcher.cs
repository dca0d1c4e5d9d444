/*
 * Component whose Start and Update are empty, so it adds no behavior to its GameObject.
 */
using UnityEngine;

public class FbOgDispatcher : MonoBehaviour {

	private void Start ()
	{
	}

	private void Update () {
	}

}
