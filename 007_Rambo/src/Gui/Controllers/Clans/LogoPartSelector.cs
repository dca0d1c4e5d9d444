/*
 * Drives a carousel of logo part choices built from a prefab and relays the chosen item's value.
 * Init creates the selection group before filling the carousel with this selector as its factory,
 * because subclass Create methods add every element to that group. Init then optionally preselects
 * an index. One frame later it enables scrolling only if the content is wider than the viewport.
 * Changes in the group forward the selected item's Data through Select.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Rambo.Gui.Carousel;
using Rambo.Gui.Controllers.Elements;
using Rambo.Utils;
using Rambo.Clan;

namespace Rambo.Gui.Controllers.Clans
{
	internal abstract class LogoPartSelector<T> : MonoBehaviour, ICarouselFactory<T>
	{
		[SerializeField]
		private GameObject _logoPartPrefab;

		[SerializeField]
		private Text _header;

		[SerializeField]
		private CarouselHorizontalScroller _scroller;

		protected SelectableGroup _group;

		private Carousel<T> _carousel;

		protected int _itemWidth;

		public event Action<T> Select;

		public virtual ICarouselItem<T> Create(RectTransform parent)
		{
			GameObject logoPartInstance = _logoPartPrefab.InstantiateInParent(parent, false);

			return logoPartInstance.GetComponent(typeof(ICarouselItem<T>)) as ICarouselItem<T>;
		}

		public void Init(string header, List<T> items, int defaultSelected = -1)
		{
			_header.text = header;

			_group = new SelectableGroup();
			_group.Changed += OnItemChanged;

			_carousel = new Carousel<T>(_scroller, this);
			_carousel.Init(items);

			if (defaultSelected >= 0)
			{
				_group.Select(defaultSelected);
			}

			// Item width used by subclasses for stepped scrolling. The prefab must carry a
			// LayoutElement.
			_itemWidth = (int)_logoPartPrefab.GetComponent<LayoutElement>().minWidth;

			StartCoroutine(OnLayoutUpdated());
		}

		private IEnumerator OnLayoutUpdated()
		{
			// Waiting for the end of the frame lets layout compute the content width before it is
			// compared.
			yield return new WaitForEndOfFrame();

			bool overflown = _scroller.Content.rect.width > _scroller.ViewRect.rect.width;
			_scroller.enabled = overflown;
		}

		private void OnItemChanged(ISelectable selectable)
		{
			if (Select != null)
			{
				Select((selectable as ICarouselItem<T>).Data);
			}
		}

		private void OnDestroy()
		{
			if (_group != null)
			{
				_group.Dispose();
			}

			Select = null;
		}
	}
}
