/*
 * Fills a global-map popup for a mine cell. Init stores the data, shows the item name and follows
 * renames, then branches on ownership. The owner's view shows production from the first rate
 * entry, scaled by the skills of heroes on this map and by mine perks. Any other player's view
 * shows the attack cost (refreshed on level change), buttons enabled according to the callbacks,
 * reward entries, and the base rate text unless a tribute time is set. Destroy removes both event
 * handlers before calling the base class.
 */
using System.Linq;
using Rambo;
using Rambo.GlobalMap;
using Rambo.Models;
using Rambo.Utils;
using Elravan.Locale;
using Rambo.Views.Behaviours;
using UnityEngine;
using UnityEngine.UI;
using lanvetor.rambo.defData;

namespace Rambo.Gui.Controllers.Elements
{
    public class MineGlobalItemPopup : GlobalItemPopupBase
    {
        [SerializeField]
        Text _titleText;

        [SerializeField]
        VerticalLayoutGroup _enemyStateLayout;

        [SerializeField]
        VerticalLayoutGroup _ownedStateLayout;

        [SerializeField]
        Text _upperText;

        [SerializeField]
        Text _descText;

        [SerializeField]
        Text _ownedText;

        [SerializeField]
        GameObject _groupObject;

        [SerializeField]
        GameObject _lowerText;

        [SerializeField]
        GameObject _rewardsObject;

        [SerializeField]
        Transform _rewardsContainer;
        
        [SerializeField]
        GameObject _rewardPrefab;

        [SerializeField]
        Text _attackPriceButtonText;

        [SerializeField]
        int _rewardHeight;

        [SerializeField]
        float _resourceIconScale;

        [SerializeField]
        SpritesMap _spritesMap;

        DataCenter _dataCenter;
        GlobalMapItem _item;

        public void Init(GlobalMapItem item, DataCenter dataCenter, System.Collections.Generic.Dictionary<CanvasButtonType, UnityEngine.Events.UnityAction> callbacks)
        {
            _dataCenter = dataCenter;
            _callbacks = callbacks;
            _item = item;

            // The item's def is cast directly to a mine cell def.
            var def = (GlobalMapCellMineDef)_item.Def;
            OnNameChanged(_item.Name);
            _item.NameChanged += OnNameChanged;
            
            if(_item.PlayerId == dataCenter.PlayerModel.PlayerId)
            {
                _ownedStateLayout.gameObject.SetActive(true);
                _enemyStateLayout.gameObject.SetActive(false);
                // Only the first rate entry is used in the owner's view.
                var res = def.rate.First(p => true);
                // The multiplier starts at 1 and adds bonuses; rate 100 with a hero bonus of 0.2
                // and perks of 0.1 gives floor(100 * 1.3) = 130.
                float produceMultiplier = 1;
                foreach(var hero in _dataCenter.HeroesModel.Heroes.Values)
                {
                    // Only heroes whose map id matches this item's player map id contribute.
                    if(hero.Data.mapId == _item.PlayerMapId)
                    {
                        var effects = _dataCenter.Defs.heroSkills[hero.Def.skillId].effects;
                        // level is the effect's index in the skill's effect list, passed to the
                        // power calculation.
                        var level = 0;
                        foreach(var effect in effects)
                        {
                            var incSkill = effect.resGenIncrease;
                            if(incSkill != null && incSkill.resourceId == res.Key)
                                produceMultiplier += hero.CalculateSkillPower(level);
                            level++;
                        }
                        // Slotted skills add their matching effects in the same way, using the
                        // slot's skill id and level.
                        if(hero.Data.skillSlots != null)
                        {
                            foreach(var slot in hero.Data.skillSlots)
                            {
                                effects = _dataCenter.Defs.heroSkills[slot.skillId].effects;
                                level = 0;
                                foreach(var effect in effects)
                                {
                                    var incSkill = effect.resGenIncrease;
                                    if(incSkill != null && incSkill.resourceId == res.Key)
                                        produceMultiplier += hero.CalculateSlotSkillPower(slot.skillId, slot.level, level);
                                    level++;
                                }
                            }
                        }
                    }    
                }    
                produceMultiplier += _dataCenter.GlobalMapModel.GetMineProducePerksValue(res.Key);
                // The resource name comes from the locale key formed by the resource id plus "2".
                _ownedText.text = Locale.TryGet("mine_capture_text", Mathf.FloorToInt(res.Value * produceMultiplier), Locale.TryGet(res.Key + "2"));
            }
            else
            {
                _ownedStateLayout.gameObject.SetActive(false);
                _enemyStateLayout.gameObject.SetActive(true);
                
                // Sets the attack price now and again on every level change; the handler ignores
                // its argument and reads AttackCost.
                OnPlayerLevelChanged(dataCenter.PlayerModel.Level);
                // Subscribed only in this branch; Destroy unsubscribes either way, and removing a
                // handler that was never added does nothing for a C# event.
                dataCenter.PlayerModel.LevelChanged += OnPlayerLevelChanged;
                SetupButtons();

                if (_item.Reward == null || _item.Reward.resources == null)
                {
                    _rewardsObject.SetActive(false);
                }
                else
                {
                    _rewardsObject.SetActive(true);
                    SetupReward(PlayerResources.Create(_item.Reward.resources));
                }
                // A nonzero tribute time hides the upper text. Otherwise the text is rewritten for
                // each rate entry, so the last entry wins.
                if(_item.LastTributeTime != 0)
                {
                    _upperText.gameObject.SetActive(false);
                }
                else
                {
                    foreach (var res in def.rate)
                    {
                        _upperText.text = Locale.TryGet("mine_capture_text", res.Value, Locale.TryGet(res.Key + "2"));
                    }
                }
            }
        }

        void OnNameChanged(string name)
        {
            _titleText.text = name;
        }

        public override void Destroy()
        {
            _dataCenter.PlayerModel.LevelChanged -= OnPlayerLevelChanged;
            _item.NameChanged -= OnNameChanged;
            base.Destroy();
        }

        void SetupReward(PlayerResources resources)
        {
            var data = resources.GetDataSorted();
            foreach (var item in data)
            {
                var reward = _rewardPrefab.InstantiateInParent<RewardElement>(_rewardsContainer, false);

                var rewardLayout = reward.gameObject.AddComponent<LayoutElement>();
                // Both the preferred and minimum heights are set, so the layout cannot shrink an
                // entry.
                rewardLayout.preferredHeight = rewardLayout.minHeight = _rewardHeight;

                reward.Init(_spritesMap.GetSprite(item.Key), item.Value, _resourceIconScale, Formatter.SplitNumber);
            }
        }

        void SetupButtons()
        {
            foreach (var button in _buttons)
            {
                // A button is visible only when a callback is registered for its type.
                var containsButton = _callbacks.ContainsKey(button.ButtonType) ? true : false;
                button.Button.gameObject.SetActive(containsButton);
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
            // A null callback map or a missing key makes this click do nothing.
            if(_callbacks != null && _callbacks.ContainsKey(CanvasButtonType.ChangeEnemy))
            {
                _callbacks[CanvasButtonType.ChangeEnemy]();
            }
        }

        void OnPlayerLevelChanged(int level)
        {
            _attackPriceButtonText.text = Formatter.SplitNumber(_dataCenter.PlayerModel.AttackCost);
        }
    }
}
