/*
 * Keeps a set of ISelectable items so that selecting one deselects the rest. Add subscribes
 * OnSelected to each item's Select event. OnSelected then marks only the reporting item as
 * selected, clears every other item and raises Changed. Select by reference or by index sets the
 * item's Selected flag. A null item or an out-of-range index calls OnSelected(null) directly,
 * which clears all items. Dispose unsubscribes from every item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Log;

namespace Rambo.Gui
{
	public class SelectableGroup : IDisposable
	{
		public event Action<ISelectable> Changed;

		public ISelectable Selected
		{
			get
			{
				return _selectables.FirstOrDefault(s => s.Selected);
			}
		}

		public int SelectedIndex
		{
			get
			{
				return _selectables.FindIndex(s => s.Selected);
			}
		}

		private List<ISelectable> _selectables = new List<ISelectable>();


		public void Select(ISelectable selectable)
		{
			if (selectable != null)
			{
				selectable.Selected = true;
			}
			else
			{
				OnSelected(null);
			}
		}

		public void SelectNext()
		{
			SelectDelta(1);
		}

		public void SelectPrev()
		{
			SelectDelta(-1);
		}

		private void SelectDelta(int delta)
		{
			// Wraps around at both ends. With 3 items and index 2, next gives (2+3+1)%3 = 0, and
			// prev from 0 gives (0+3-1)%3 = 2. With nothing selected the index is -1, so next
			// gives 0 and prev gives 1.
			Select((SelectedIndex + _selectables.Count + delta) % _selectables.Count);
		}

		public void Select(int selectIndex)
		{
			if (selectIndex >= 0 && selectIndex < _selectables.Count)
			{
				_selectables[selectIndex].Selected = true;
			}
			else
			{
				Tracer.LogWarning(string.Format("Selected index {0} is out of bounds [0; {1}]", selectIndex, _selectables.Count), TagType.RAMBO);
				OnSelected(null);
			}
		}

		public void Add(params ISelectable[] selectables)
		{
			foreach (var selectable in selectables)
			{
				// Skipping items already in the list keeps OnSelected from being subscribed twice
				// to the same item.
				if (!_selectables.Contains(selectable))
				{
					selectable.Select += OnSelected;
					_selectables.Add(selectable);
				}
			}
		}

		private void OnSelected(ISelectable selectable)
		{
			foreach (var item in _selectables)
			{
				// A null argument matches no item, so every item ends up deselected.
				item.Selected = (item == selectable);
			}

			if (Changed != null)
			{
				Changed(selectable);
			}
		}

		public void Dispose()
		{
			foreach (var selectable in _selectables)
			{
				selectable.Select -= OnSelected;
			}
			_selectables.Clear();

			// The group cannot be reused after Dispose.
			_selectables = null;
			Changed = null;
		}
	}
}
