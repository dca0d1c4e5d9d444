/*
 * Unity MonoBehaviour that holds one private boolean flag, _tokenSent.
 */
using Elravan.Log;
using UnityEngine;

public class AppsFlyerIosTrackUninstalls : MonoBehaviour  {
	private bool _tokenSent;

	void Start()
	{
	}

	void Update()
	{
	}
}
