/*
 * Fills the battle-end reward panel with consumable rewards. The panel is hidden when the list is
 * empty; otherwise one element is spawned under the container for each reward, given its
 * consumable definition and count.
 */
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
	public class BattleEndRewardElement : MonoBehaviour
	{
		[SerializeField] private GameObject _rewardsObject;
		[SerializeField] private ConsumableBattleEndRewardElement _rewardImagePrefab;
		[SerializeField] private Text _upperHeader;
		[SerializeField] private Text _bottomHeader;
		[SerializeField] private Text _bottomText;
		[SerializeField] private Transform _rewardItemsContainer;

		[SerializeField] private HeroPartIcon _heroPartPrefab;

		public void ShowReward(bool show)
		{
			_rewardsObject.SetActive(show);
		}

		public void Init(List<ConsumableRewardData> consumables, DefData defs)
		{
			var hasConsumableRewards = consumables.Any();
			ShowReward(hasConsumableRewards);

			if (!hasConsumableRewards)
				return;
				
			_bottomText.gameObject.SetActive(true);

			foreach (var cons in consumables)
			{
				var cId = cons.id;
				var amount = cons.count;
				var itemDef = defs.heroBoostConsumables[cId];
				// Elements are only added here; nothing in this class removes those created by an
				// earlier Init call.
				_rewardImagePrefab.gameObject.InstantiateInParent<ConsumableBattleEndRewardElement>(_rewardItemsContainer.transform, false).Init(itemDef, amount);
			}
		}
	}
}
