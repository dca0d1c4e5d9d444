/*
 * Global map item settings extended with two inspector-assigned prefabs, a progress bar and an
 * info bubble, exposed read-only.
 */
using UnityEngine;
using Rambo.Views;

namespace Rambo.Views.Behaviours
{
	public class ClanGlobalMapItemSettings : Rambo.GlobalMap.GlobalMapItemSettings
	{
        [SerializeField]
        private GameObject _progressBarPrefab;

		[SerializeField]
        private GameObject _infoBubblePrefab;

		public GameObject ProgressBarPrefab { get { return _progressBarPrefab; } }

        public GameObject InfoBubblePrefab { get { return _infoBubblePrefab; } }
	}
}
