/*
 * Shows one removed hero's localized name, level and icon. The icon is fetched from resource
 * storage, and the resource is released on destroy.
 */
using Elravan.Locale;
using Elravan.Resources;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
	public class RemovedHeroItem : MonoBehaviour
	{
		[SerializeField]
		Image _icon;
		[SerializeField]
		Text _name;
		[SerializeField]
		Text _level;

		Elravan.Common.Resources.IResource<Sprite> _resource;

		public void Init(string name, string icon, int level)
		{
			_name.text = name.Localize();
			// Levels are zero-based, so level 0 shows as 1.
			_level.text = "formated_level".Localize(level + 1);
			_resource = ResourceStorage.Instance.Get<Sprite>(icon);
			// The sprite is set in the callback once the asset is available; with no resource, the
			// icon stays unchanged.
			if (_resource != null )
			_resource.GetAsset(sprite =>
			{
				_icon.sprite = sprite;
			});
		}

		void OnDestroy()
		{
			if (_resource != null)
			{
				_resource.Dispose();
				_resource = null;
			}
		}
	}
}
