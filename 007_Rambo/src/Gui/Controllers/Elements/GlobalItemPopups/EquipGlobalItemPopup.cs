/*
 * Builds the global map popup for an equipment cell. The callbacks must be stored before
 * SetupButtons, because each button is shown only when its type has a callback. The click handlers
 * forward to InvokeCallback. The enemy-state part shows a matching consumable icon, the rewards
 * and the attack price. It keeps the price current through a LevelChanged subscription, which
 * OnDestroy removes along with the icon resource.
 */
using System.Collections.Generic;
using Rambo.GlobalMap;
using Elravan.Resources;
using Rambo.Server;
using Rambo.Utils;
using Rambo.Views.Behaviours;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using Elravan.Locale;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Rambo.Gui.Controllers.Elements.GlobalItemPopupBase.ButtonEntry;

namespace Rambo.Gui.Controllers.Elements.GlobalItemPopups
{
	public class EquipGlobalItemPopup : GlobalItemPopupBase
	{
		[SerializeField] private Text _titleText;
		[SerializeField] private EquipGlobalItemPopupEnemyState _enemyState;

		public void Init(GlobalMapItem item, DataCenter dataCenter,
		Dictionary<CanvasButtonType, UnityAction> callbacks)
		{
			_callbacks = callbacks;

			// The title is the localized name from the item's cell equip def.
			_enemyState.Init(dataCenter, item);
			_titleText.text = Locale.TryGet((item.Def as GlobalMapCellEquipDef).name);

			SetupButtons();
		}
		private void SetupButtons()
		{
			foreach (var button in _buttons)
			{
				var hasCallback = _callbacks.ContainsKey(button.ButtonType);
				button.Button.gameObject.SetActive(hasCallback);
			}
		}

		public void OnPreviewClicked() => InvokeCallback(CanvasButtonType.PreviewBase);
		public void OnAttackClicked() => InvokeCallback(CanvasButtonType.StartBattle);
	}

	public class EquipGlobalItemPopupEnemyState : MonoBehaviour
	{
		[SerializeField] private Text _upperText;
		[SerializeField] private GlobalItemPopupRewardsContainer _rewardsObject;
		[SerializeField] private Text _attackPriceButtonText;

		[SerializeField] private GameObject _consumable;
		[SerializeField] private Image _consumableIcon;

		Elravan.Common.Resources.IResource<Sprite> _resource;

		private DataCenter _dataCenter;

		public void Init(DataCenter dataCenter, GlobalMapItem item)
		{
			_dataCenter = dataCenter;

			// This must run after _dataCenter is set, because the lookup reads its defs.
			TrySetConsumable(item.CellId);

			// This sets the price once now, before any level change happens; the handler ignores
			// its argument and reads AttackCost.
			OnPlayerLevelChanged(dataCenter.PlayerModel.Level);
			dataCenter.PlayerModel.LevelChanged += OnPlayerLevelChanged;

			_rewardsObject.Init(dataCenter, item.Reward);

			// A nonzero LastTributeTime hides the upper text.
			if (item.LastTributeTime != 0)
			{
				_upperText.gameObject.SetActive(false);
			}
		}

		protected void OnDestroy()
		{
			if (_resource != null)
			{
				_resource.Dispose();
				_resource = null;
			}

			// _dataCenter is null only when Init never ran, and then there is no subscription to
			// remove.
			if (_dataCenter != null)
			{
				_dataCenter.PlayerModel.LevelChanged -= OnPlayerLevelChanged;
			}
		}

		private void OnPlayerLevelChanged(int level)
		{
			_attackPriceButtonText.text = Formatter.SplitNumber(_dataCenter.PlayerModel.AttackCost);
		}

		private void TrySetConsumable(string cellId)
		{
			// The first def whose capture-cell restriction matches this cell wins; when none
			// matches, the consumable block is hidden.
			foreach (HeroBoostConsumableDef def in _dataCenter.Defs.heroBoostConsumables.Values)
			{
				if (def.restriction != null && def.restriction.captureCell != null && def.restriction.captureCell.id == cellId)
				{
					_resource = ResourceStorage.Instance.Get<Sprite>(def.icon);
					if (_resource != null)
					{
						_resource.GetAsset((sprite) => { _consumableIcon.sprite = sprite; });
					}
					_consumable.SetActive(true);
					return;
				}
			}
			_consumable.SetActive(false);
		}
	}
}
