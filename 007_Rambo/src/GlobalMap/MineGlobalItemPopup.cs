/*
 * Popup for a mine cell with two layouts chosen by ownership. For the player's own mine it shows
 * production: the first rate entry times a power that starts at 1.0, plus the skill power of each
 * hero stationed on the mine's map whose base or slot skill effects raise that resource, plus the
 * mine perk value. For other mines it shows the attack price (kept current on level changes), only
 * the buttons that have callbacks, the reward with bonus split into resource rows and consumable
 * boxes, and the mine rate text. Destroy removes both event subscriptions.
 */
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Locale;
using Rambo.Gui.Controllers;
using Rambo.Services.ModelServices;
using Rambo.Utils;
using lanvetor.rambo.defData;
using UnityEngine.UI;
using UnityEngine;
using Rambo.Gui.Controllers.Elements;
using Rambo.Models;
using UnityEngine.Events;
using Rambo.Views.Behaviours;
using Rambo.Common;

namespace Rambo.GlobalMap
{
	public class MineGlobalItemPopup : GlobalItemPopupBase
	{
        [SerializeField]
        private Text _titleText;
        [SerializeField]
        private VerticalLayoutGroup _enemyStateLayout;
        [SerializeField]
        private VerticalLayoutGroup _ownedStateLayout;
        [SerializeField]
        private Text _upperText;
		[SerializeField]
		private Text _descText;
		[SerializeField]
		private Text _ownedText;
        [SerializeField]
        private GameObject _groupObject;
        [SerializeField]
        private GameObject _lowerText;
		[SerializeField]
		private GameObject _rewardsObject;
		[SerializeField]
		private Transform _rewardsContainer;
		[SerializeField]
		private GameObject _rewardPrefab;
        [SerializeField]
        private GameObject _consumablePrefab;
        [SerializeField]
        private Transform _consumablesContainer;
        [SerializeField]
        private Transform _boxElementsPanel;
        [SerializeField]
        private Transform _rowElementsPanel;
        [SerializeField]
        private Text _attackPriceButtonText;
        [SerializeField]
		private int _rewardHeight;
		[SerializeField]
		private float _resourceIconScale;
		[SerializeField]
		private SpritesMap _spritesMap;

		private IDataCenter _dataCenter;
        private GlobalMapItem _item;

		public void Init(GlobalMapItem item, IDataCenter dataCenter, Dictionary<CanvasButtonType, UnityAction> callbacks)
		{
			_dataCenter = dataCenter;
			_callbacks = callbacks;
            _item = item;
			// The cast throws InvalidCastException if the item's def is not a mine def.
			var def = (GlobalMapCellMineDef)_item.Def;

            // The title is set once, then kept current through NameChanged.
            OnNameChanged(_item.Name);
            _item.NameChanged += OnNameChanged;


            if (_item.PlayerId == dataCenter.PlayerModel.PlayerId)
            {
                _ownedStateLayout.gameObject.SetActive(true);
                _enemyStateLayout.gameObject.SetActive(false);
                // The always-true predicate makes First take the first rate entry, so only that
                // resource is counted; an empty rate throws InvalidOperationException.
                var resource = def.rate.First((p) => { return true; });

                // Example: start at 1.0, add a base skill effect of 0.2, a slot skill effect of
                // 0.1 and perks of 0.3 to get 1.6; a rate of 100 then shows FloorToInt(160) = 160.
                float resProducePower = 1.0f;

                foreach (HeroModel hero in _dataCenter.HeroesModel.Heroes.Values)
                {
                    // A hero counts toward this mine only when its map id equals the mine's player
                    // map id.
                    if (hero.Data.mapId == _item.PlayerMapId)
                    {
                        var heroDef = _dataCenter.Defs.heroSkills[hero.Def.skillId];
                        var effectsLength = heroDef.effects.Length;

                        // The effect index goes to CalculateSkillPower, so each matching effect
                        // adds its own power.
                        for (int i = 0; i < effectsLength; i++)
                        {
                            var effect = heroDef.effects[i];
                            if ((effect.resGenIncrease != null) && (effect.resGenIncrease.resourceId == resource.Key))
                            {
                                resProducePower += hero.CalculateSkillPower(i);
                            }

                        }
                        // Slot skills are looked up by each slot's skill id, and their power is
                        // computed from that slot's skill id and level.
                        if (hero.Data.skillSlots != null)
                        {
                            foreach (var skill in hero.Data.skillSlots)
                            {
                                heroDef = _dataCenter.Defs.heroSkills[skill.skillId];
                                effectsLength = heroDef.effects.Length;
                                for (int i = 0; i < effectsLength; i++)
                                {
                                    var effect = heroDef.effects[i];
                                    if ((effect.resGenIncrease != null) && (effect.resGenIncrease.resourceId == resource.Key))
                                    {
                                        resProducePower += hero.CalculateSlotSkillPower(skill.skillId, skill.level, i);
                                    }

                                }
                            }

                        }


                    }
                }

                resProducePower += _dataCenter.GlobalMapModel.GetMineProducePerksValue(resource.Key);

                // The resource name is localized under the resource key with "2" appended.
                _ownedText.text = "mine_capture_text".Localize(Mathf.FloorToInt(resource.Value * resProducePower), (resource.Key + "2").Localize());
            }
            else
            {
                _ownedStateLayout.gameObject.SetActive(false);
                _enemyStateLayout.gameObject.SetActive(true);

                // The price is set once, then refreshed on level changes; Destroy unsubscribes,
                // and removing a handler that was never added does nothing in C#.
                OnPlayerLevelChanged(_dataCenter.PlayerModel.Level);
                _dataCenter.PlayerModel.LevelChanged += OnPlayerLevelChanged;

                SetupButtons();

                var reward = _item.GetRewardWithBonus();
                if (reward == null)
                {
                    _rewardsObject.SetActive(false);
                }
                else
                {

                    var viewModelFactory = new ViewModelFactory();

                    // The factory is passed to ShareContainer before any view models are created
                    // from it.
                    _dataCenter.ShareContainer(viewModelFactory);

                    var isConsumablesExists = reward.consumables != null;
                    var isResourcesExists = (reward.resources != null);


                    if (isResourcesExists)
                        SetupReward(PlayerResources.Create(reward.resources), viewModelFactory);
                    if (isConsumablesExists)
                        SetupConsumablesReward(reward.consumables, viewModelFactory);

                    // Each panel is shown only when something was instantiated into its container,
                    // and the rewards block only when at least one panel is shown.
                    _rowElementsPanel.gameObject.SetActive(_rewardsContainer.childCount > 0);
                    _boxElementsPanel.gameObject.SetActive(_consumablesContainer.childCount > 0);

                    _rewardsObject.SetActive(_rowElementsPanel.gameObject.activeSelf || _boxElementsPanel.gameObject.activeSelf);

                }

                // Every rate entry overwrites the same text, so the last entry enumerated is the
                // one displayed.
                foreach (var resource in def.rate)
				{
					_upperText.text = "mine_capture_text".Localize(resource.Value, (resource.Key + "2").Localize());
				}
			}
		}

	    private void OnNameChanged(string name)
	    {
	        _titleText.text = name;
	    }

        public override void Destroy()
	    {
	        // This runs for owned mines too, where the level handler was never added;
	        // unsubscribing it is then a no-op.
	        _dataCenter.PlayerModel.LevelChanged -= OnPlayerLevelChanged;
	        _item.NameChanged -= OnNameChanged;
	        base.Destroy();
	    }

	    private void SetupReward(PlayerResources resources, ViewModelFactory factory)
	    {
            // Rows are created in the order GetDataSorted returns, one RewardElementView per
            // resource.
            foreach (var resource in resources.GetDataSorted())
			{
				var view = _rewardPrefab.InstantiateInParent<RewardElementView>(parent: _rewardsContainer);

				var modelRow = factory.CreateViewModel<ResourceRewardAppearanceViewModel>();
				modelRow.SetItem(resource.Key, resource.Value);
				view.Init(modelRow);

			}
		}
        private void SetupConsumablesReward(BattleRewardAtStake_consumables_element[] consumables, ViewModelFactory factory)
        {
            foreach (var consumablesReward in consumables)
            {
                var view = _consumablePrefab.InstantiateInParent<RewardElementView>(parent: _consumablesContainer);

                var modelRow = factory.CreateViewModel<ConsumableRewardAppearanceViewModel>();
                modelRow.SetItem(consumablesReward);
                view.Init(modelRow);

            }
        }

        private void SetupButtons()
		{
			// Each serialized button is visible only if a callback exists for its button type.
			foreach (var entry in _buttons)
			{
				var isContains = _callbacks.ContainsKey(entry.ButtonType);
				entry.Button.gameObject.SetActive(isContains);
			}
		}

		public void OnPreviewClicked()
		{
			InvokeCallback(CanvasButtonType.PreviewBase);
		}

	    public void OnBaseClicked()
	    {
		    InvokeCallback(CanvasButtonType.GoHome);
	    }

		public void OnAttackClicked()
		{
            InvokeCallback(CanvasButtonType.StartBattle);
		}

        public void OnChangeEnemyClicked()
        {
            // Does nothing when there are no callbacks or no ChangeEnemy entry.
            if (_callbacks != null && _callbacks.ContainsKey(CanvasButtonType.ChangeEnemy))
                _callbacks[CanvasButtonType.ChangeEnemy].Invoke();
        }

        /// <summary>
        /// The level argument is ignored; the price is always read from the player model's current
        /// attack cost.
        /// </summary>
        private void OnPlayerLevelChanged(int level)
        {  
            _attackPriceButtonText.text = Formatter.SplitNumber(_dataCenter.PlayerModel.AttackCost);
        }
    }
}
