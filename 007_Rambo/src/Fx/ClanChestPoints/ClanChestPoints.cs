/*
 * Points popup component that shows the value with a plus sign, e.g. 5 shows +5.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Fx.ClanChestPoints
{
	public class ClanChestPoints : MonoBehaviour
	{
		[SerializeField]
		private Text _points;

		public void Set(int points)
		{
			_points.text = string.Format("+{0}", points);
		}
	}
}
