/*
 * Tab for one achievement kind; it shifts an inner object by a fixed delta while selected and
 * shows a count badge.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
	public class AchievementTab : MonoBehaviour
	{
		[SerializeField]
		string _kind;
		public string Kind { get { return _kind; } }

		[SerializeField]
		RectTransform _newBadge;

		[SerializeField]
		Text _newText;

		[SerializeField]
		RectTransform _offsetObject;

		[SerializeField]
		Vector2 _offsetDelta;

		Vector2 _originalOffsetObjectPosition;

		private void Awake()
		{
			// The base position is captured once, so repeated selection toggles never accumulate
			// the offset.
			_originalOffsetObjectPosition = _offsetObject.anchoredPosition;
		}

		public void SetSelected(bool selected)
		{
			_offsetObject.anchoredPosition = selected ? _originalOffsetObjectPosition + _offsetDelta : _originalOffsetObjectPosition;
		}

		public void SetCount(int count)
		{
			_newText.text = count.ToString();
			// The badge hides at zero or below, though the text is still updated.
			_newBadge.gameObject.SetActive(count > 0);
		}
	}
}
