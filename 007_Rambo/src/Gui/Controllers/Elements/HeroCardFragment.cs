/*
 * Shows a hero's icon, its localized name and an "x" count, with the count coloured by thresholds.
 * The icon loads asynchronously, and the loader is disposed when the fragment is destroyed.
 */
using lanvetor.rambo.defData;
using Elravan.Locale;
using Elravan.Resources;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
	public class HeroCardFragment : MonoBehaviour
	{
		[SerializeField]
		private Image _heroImage;

		[SerializeField]
		private SpritesMap _sprites;

		[SerializeField]
		private Text _countText;

		[SerializeField]
		private Text _typeText;

		[SerializeField]
		private HeroCardFragmentCountColor[] _colors;

		private Elravan.Common.Resources.IResource<Sprite> _heroImageLoader;

		public void Init(HeroDef heroDef, int count)
		{
			_heroImageLoader = ResourceStorage.Instance.Get<Sprite>(heroDef.icon);
			_heroImageLoader.GetAsset(delegate (Sprite sprite)
			{
				_heroImage.sprite = sprite;
			});
			bool reachesThreshold = false;
			// Every threshold the count reaches overwrites the colour, so the last matching entry
			// in array order wins. For example, with entries Min 1 then Min 5 and a count of 6,
			// the Min 5 colour is used.
			foreach (HeroCardFragmentCountColor heroCardFragmentCountColor in _colors)
			{
				if (count >= heroCardFragmentCountColor.Min)
				{
					reachesThreshold = true;
					_countText.color = heroCardFragmentCountColor.Color;
				}
			}
			_countText.text = "x" + count;
			_typeText.text = heroDef.name.Localize();
			// If no threshold is reached, the count label is hidden.
			_countText.gameObject.SetActive(reachesThreshold);
		}

		private void OnDestroy()
		{
			if (_heroImageLoader != null)
			{
				_heroImageLoader.Dispose();
				_heroImageLoader = null;
			}
		}
	}
}
