/*
 * Shows one consumable needed by a workshop recipe as an icon plus an "available/required"
 * counter, coloured through the ColorsMap by whether enough is held. Init stores the entry and its
 * special-material kind, starts the asynchronous icon load and sets the button lock.
 * UpdateAvailableCount later refreshes the count from the player's inventory and reports
 * sufficiency. The icon resource handle is held until the object is destroyed.
 */
using System.Collections.Generic;
using Elravan.Common.Resources;
using Elravan.Resources;
using Rambo.Extension;
using Rambo.Gui.Data;
using Rambo.Tutorial;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
	public class WorkshopDialogItemElement : MonoBehaviour
	{
		[SerializeField] private Image _consumableImage = null;
		[SerializeField] private Text _countText = null;
		[SerializeField] private ColorsMap _countColors = null;

		public bool IsClanWarMaterialElement { get { return _specialMatirial == HeroBoostConsumableDefExtension.SpecialMatirials.ClanWarMaterial; } }
		public bool IsClanHhMaterialElement { get { return _specialMatirial == HeroBoostConsumableDefExtension.SpecialMatirials.ClanHhMaterial; } }
		public bool IsNightmareMaterial { get { return _specialMatirial == HeroBoostConsumableDefExtension.SpecialMatirials.NightmareMaterial; } }
		public bool IsSpecialMaterial { get { return _specialMatirial != HeroBoostConsumableDefExtension.SpecialMatirials.None; } }

		public string ConsumableId { get { return _data.DefId; } }

		private IResource<Sprite> _iconLoader;
		private ConsumableEntry _data;
		/// <summary>
		/// Set in Init. The Is*Material properties compare against it, with None meaning an
		/// ordinary consumable.
		/// </summary>
		private HeroBoostConsumableDefExtension.SpecialMatirials _specialMatirial;

		public void Init(ConsumableEntry data, bool isRecipeAvailable, HeroBoostConsumableDefExtension.SpecialMatirials specialMatirials = HeroBoostConsumableDefExtension.SpecialMatirials.None)
		{
			_specialMatirial = specialMatirials;
			// True when fewer are held than required, and that selects the "NotAvailable" colour.
			var isAvailable = data.AvailableCount < data.RequairedCount;

			_data = data;

			_countText.text = data.AvailableCount + "/" + data.RequairedCount;
			_countText.color = isAvailable ? _countColors["NotAvailable"] : _countColors["Available"];
			_iconLoader = ResourceStorage.Instance.Get<Sprite>(data.IconId);
			// The sprite arrives through OnIconLoaded, possibly after Init returns.
			_iconLoader.GetAsset(OnIconLoaded);

			LockElement(!isRecipeAvailable);
		}

		private void LockElement(bool isLocked)
		{
			gameObject.GetComponent<SpecialButton>().Lock(isLocked, this);
		}

		private void OnIconLoaded(Sprite sprite)
		{
			_consumableImage.sprite = sprite;
			_consumableImage.SetNativeSize();
		}

		/// <summary>
		/// Always reapplies the lock, so calling this without lockElement unlocks the button. A
		/// null inventory keeps the previous count, and an inventory lacking this id counts as 0.
		/// For example, 3 held against 5 required shows "3/5" in the "NotAvailable" colour and
		/// returns false.
		/// </summary>
		public bool UpdateAvailableCount(Dictionary<string, int> playerConsumables, bool lockElement = false)
		{
			LockElement(lockElement);

			if (playerConsumables != null)
			{
				_data.AvailableCount = playerConsumables.ContainsKey(_data.DefId) ? playerConsumables[_data.DefId] : 0;
				_countText.text = _data.AvailableCount + "/" + _data.RequairedCount;
				_countText.color = _data.AvailableCount < _data.RequairedCount ? _countColors["NotAvailable"] : _countColors["Available"];
			}

			return _data.AvailableCount >= _data.RequairedCount;
		}

		private void OnDestroy()
		{
			// Releases the resource handle obtained in Init. Elements destroyed before Init have
			// none.
			if (_iconLoader != null)
			{
				_iconLoader.Dispose();
				_iconLoader = null;
			}
		}
	}
}
