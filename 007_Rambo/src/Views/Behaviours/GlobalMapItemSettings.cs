/*
 * Extends the common map item settings with a bubble prefab that is set in the Unity inspector and
 * exposed read-only.
 */
using UnityEngine;

namespace Rambo.Views.Behaviours
{
	public class GlobalMapItemSettings : CommonMapItemSettings
	{
		[SerializeField]
		private GameObject _bubblePrefab;

		public GameObject BubblePrefab
		{
			get
			{
				return this._bubblePrefab;
			}
		}
	}
}
