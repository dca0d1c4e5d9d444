/*
 * Lights the first goldSections level images of a star, or all of them once the achievement is
 * complete.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
	public class AchievementStar : MonoBehaviour
	{
		[SerializeField]
		Image[] _levels = null;

		public void Init(int goldSections)
		{
			for (int i = 0; i < _levels.Length; i++)
				_levels[i].gameObject.SetActive(i < goldSections);
		}

		public void SetComplete()
		{
			foreach (var level in _levels)
				level.gameObject.SetActive(true);
		}
	}
}
