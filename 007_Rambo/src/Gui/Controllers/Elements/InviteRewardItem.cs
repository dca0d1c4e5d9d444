using System.Collections.Generic;
using System.Linq;
using Elravan.Resources;
using Rambo.Gui.Canvases;
using Rambo.Tutorial;
using UnityEngine;
using UnityEngine.UI;
using Rambo.SharedLogic;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using lanvetor.rambo.defData;
using Elravan.Locale;

namespace Rambo.Gui.Controllers.Elements
{
    /// <summary>
    /// One row of the invite-by-count reward list; shows the reward at index idx of invites.byCount
    /// and its claim state.
    /// </summary>
    public class InviteRewardItem : MonoBehaviour
    {
        #region Serialized fields

        [SerializeField] private Image _back;
        [SerializeField] private Image _heroIcon;
        [SerializeField] private Image _itemIcon;
        [SerializeField] private Text _levelText;
        [SerializeField] private Text _itemText;
        [SerializeField] private AnimatedHeroStars _stars;
        [SerializeField] private GameObject _heroReward;
        [SerializeField] private GameObject _otherReward;
        [SerializeField] private GameObject _claim;
        [SerializeField] private GameObject _claimed;
        [SerializeField] private ColorsMap _colors;
        
        #endregion

        private IGuiManager _guiManager;
        private ISharedLogic _logic;
        private IDataCenter _dataCenter;

        private int _inviteRewardIdx;
        private HeroBoostRewardDef _hero;

        public void Init(ISharedLogic logic, IGuiManager guiManager, IDataCenter dataCenter, int idx)
        {
            _logic = logic;
            _guiManager = guiManager;
            _dataCenter = dataCenter; 
            _inviteRewardIdx = idx;

            // idx must be a valid index into invites.byCount; the same index is the key checked in
            // claimedRewards.
            var def = _logic.Defs.invites.byCount[_inviteRewardIdx];

            // Claim state is set before the reward view so the button lock and background color
            // are current even if the reward has no hero, real or chest.
            SetClaimStatus(def);

            // Priority is hero, then real currency, then chest; a def with none of these leaves
            // the reward views untouched.
            if (def.reward.hero != null)
            {
                InitHero(def.reward.hero);
            }
            else if (def.reward.real.HasValue)
            {
                InitReal((int) def.reward.real.Value);
            }
            else if (def.reward.chest != null)
            {
                InitChest(def.reward.chest);
            }
        }

        private void InitHero(HeroBoostRewardDef hero)
        { 
            _hero = hero;
            _heroReward.SetActive(true);
            _otherReward.SetActive(false);

            var heroDef = _logic.Defs.heroes[_hero.defId];
            var fusion = 0;
            if (hero.boost != null)
            {
                fusion = hero.boost.fusionCounter ?? 0;
            }
            else
            {
                // Without a boost on the reward, the star count falls back to the hero def's own
                // fusion counter, or zero.
                fusion = heroDef.boost != null ? heroDef.boost.fusionCounter ?? 0 : 0;
            }
            _stars.Init(fusion, TextAnchor.MiddleCenter);

            // Boost level is zero-based here, so a boost level of 2 shows as "3"; no boost shows
            // level 1.
            _levelText.text = string.Format("{0}", hero.boost != null ? hero.boost.level + 1 : 1);
            
            // The icon stays hidden until the sprite arrives in the callback, so no stale sprite
            // flashes.
            _heroIcon.gameObject.SetActive(false);

            var heroSpriteResource = ResourceStorage.Instance.Get<Sprite>(heroDef.icon);
            heroSpriteResource.GetAsset(s =>
            {
                _heroIcon.gameObject.SetActive(true);
                _heroIcon.sprite = s;
            });       
        }

        private void InitReal(int real)
        {
            _heroReward.SetActive(false);
            _otherReward.SetActive(true);

            List<ProductValueDef> values = new List<ProductValueDef>();
            foreach (string key in _logic.Defs.productValues.Keys)
                values.Add(_logic.Defs.productValues[key]);

            // Sorts ascending by instant "real" amount, with entries lacking an instant reward
            // moved to the end.
            values.Sort(delegate(ProductValueDef v1, ProductValueDef v2)
            {
                ProductValueDef_reward_instant reward1 = v1.reward.instant;
                ProductValueDef_reward_instant reward2 = v2.reward.instant;
                if (reward1 == null || reward2 == null)
                    return (reward1 == reward2) ? 0 : (reward1 == null) ? 1 : -1;
                return (reward1.resources["real"].CompareTo(reward2.resources["real"]));
            });

            // Picks the icon of the largest product whose real amount does not exceed the reward;
            // e.g. products of 100, 500 and 1200 and a reward of 600 give the 500 icon. A reward
            // below every product keeps the smallest one's icon.
            string icon = values[0].icon;
            foreach (ProductValueDef def in values)
            {
                if (def.reward.instant == null)
                    continue;
                if (real >= def.reward.instant.resources["real"])
                    icon = def.icon;
            }
            // Uses the synchronous Asset, unlike the hero path which loads through a callback.
            _itemIcon.sprite = ResourceStorage.Instance.Get<Sprite>(icon).Asset;
            _itemIcon.SetNativeSize();
            _itemText.text = real.ToString();
        }

        private void InitChest(ChestInviteRewardDef chest)
        {
            _heroReward.SetActive(false);
            _otherReward.SetActive(true);

            var def = _logic.Defs.chests[chest.id];

            _itemText.text = def.name.TryGet();
            _itemIcon.sprite = ResourceStorage.Instance.Get<Sprite>(def.icon).Asset;   
        }

        private void SetClaimStatus(InviteCountDef def)
        {
            var usersCount = _logic.Data.self.invites.users.Count;
            var claimed = _logic.Data.self.invites.claimedRewards.Contains(_inviteRewardIdx);
            // Claimable once the invited users count reaches the def's userCount and the index is
            // not yet claimed; e.g. 3 users and userCount 3 is claimable.
            var claimable = !claimed && !(usersCount < def.userCount);

            _claimed.SetActive(claimed);
            _claim.SetActive(claimable);

            _back.GetComponent<SpecialButton>().Lock(!claimable, this);
            
            _back.color = _colors.GetColor(claimable ? "back_claimable" : "back_default");
        }

        public void InfoClicked()
        {
            // Only meaningful for hero rewards; _hero is set only by InitHero.
            var dialog = _guiManager.ShowDialog<InfoHeroDialog>();
            dialog.Init(_hero.defId, _hero.boost);
        }

        public void ClaimClicked()
        {
            // Runs after the claim completes and re-runs Init so the row reflects the new claimed
            // state.
            System.Action afterClamin = () =>
            {
                SetClaimStatus(_logic.Defs.invites.byCount[_inviteRewardIdx]);
                Init(_logic, _guiManager, _dataCenter, _inviteRewardIdx);
            };

            var reward = _logic.Defs.invites.byCount[_inviteRewardIdx].reward;
            if (reward.chest != null)
            {
                // Chest rewards are queued for opening only after the server-side claim callback
                // fires.
                _logic.Commands.ClaimRegisterReward(_inviteRewardIdx, () =>
                {
                    var task = new OpenChestTask(_logic, _guiManager, _dataCenter);
                    task.InitOpenChest(reward.chest.id);
                    _dataCenter.OpenChestQueue.Start(new List<OpenChestTask> {task});
                    afterClamin();
                });
            }
            else if (reward.hero != null || reward.real.HasValue)
            {
                _logic.Commands.ClaimRegisterReward(_inviteRewardIdx, afterClamin);
            }
            else
            {
                // A reward with no known kind is not claimed; the row is just refreshed.
                afterClamin();
            }
        }
    }
}
