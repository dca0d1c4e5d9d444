/*
 * Supplies the data for one final headhunting reward option, identified by a reward id from the
 * headhunting definitions. Initialize resolves the reward definition and the 1-based places mapped
 * to that id, and the statue and clan resource properties then read from that definition. The
 * state flags compare the statue in the clan's final result with this option's statue, so they
 * hold only for the matching option. Headhunting model events re-announce those flags, and the
 * class serves as the IStatueBuyToolHelper that the buy tool calls back to collect the statue.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Rambo.Utils;
using Elravan.Log;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using lanvetor.SharedLogic;
using UnityEngine;

namespace Rambo.Gui.Controllers.Clans.Headhunting
{
    public class ClanHeadhuntingFinalRewardItemViewModel : ViewModelBase, IStatueBuyToolHelper
    {
        /// <summary>
        /// Set in Initialize; every definition-based property dereferences it, so Initialize must
        /// run before those properties are read.
        /// </summary>
        private HeadhuntingRewardDef _rewardDef;

        #region Init

        public ClanHeadhuntingFinalRewardItemViewModel(IViewModelFactory factory)
            : base(factory)
        {
        }

#endregion

        #region Properties

        /// <summary>
        /// The expiry given to the buy tool is the headhunting model's reward expiry time.
        /// </summary>
        double IStatueBuyToolHelper.ExpireTime => DataCenter.HeadhuntingModel.GetRewardExpireTime();
        void IStatueBuyToolHelper.CollectStatue(Vector2 position, Action done)
        {
            // The placement position is truncated to integer coordinates for the server command,
            // and done is forwarded as its completion callback.
            Logic.ServerCommands.CollectPersonalHeadhuntingFinalReward((int)position.x, (int)position.y, done);
        }
        private HeadhuntingModel Model => Use<IDataCenter>().HeadhuntingModel;

        public string StatueId => _rewardDef.statue;
        /// <summary>
        /// The icon name comes from the map item definition keyed by this reward's statue id.
        /// </summary>
        public string StatueIcon => Use<ISharedLogic>().Defs.mapItems[_rewardDef.statue].icon;

        public string ClanRewardType => _rewardDef.clanResource.type;
        public int ClanRewardAmount => _rewardDef.clanResource.amount;
        public string PlacesText { get; private set; }

        /// <summary>
        /// True only when the model reports a ready reward and the final result's statue equals
        /// this option's statue.
        /// </summary>
        public bool IsRewardReady
        {
            get
            {
                if (!Model.IsRewardReady())
                {
                    return false;
                }
                
                return Model.FinalResult.reward.statue == _rewardDef.statue;
            }
        }
        
        public bool IsClanRewardCollected
        {
            get
            {
                if (!Model.IsFinalRewardAvailable())
                {
                    return false;
                }

                return Model.FinalResult.reward.statue == _rewardDef.statue;
            }
        }

        /// <summary>
        /// Before any final result exists every option is active; afterwards only the option
        /// matching an available final reward stays active.
        /// </summary>
        public bool IsActive
        {
            get
            {
                if (!Model.IsFinalResultAvailable())
                {
                    return  true;
                }

                return Model.IsFinalRewardAvailable() && Model.FinalResult.reward.statue == _rewardDef.statue;
            }
        }

        public bool IsStatueCollected
        {
            get
            {
                if (!Model.IsFinalRewardCollected())
                {
                    return false;
                }
        
                return Model.FinalResult.reward.statue == _rewardDef.statue;
            }
        }

        public bool IsLowPoints => Model.IsUserLowPoints();

#endregion

        #region Util

        private bool TryInitializeRewardDef(string rewardId)
        {
            return Use<ISharedLogic>().Defs.headhunting.rewards.TryGetValue(rewardId, out _rewardDef);
        }

        /// <summary>
        /// Collects each index of the concordance array whose entry equals rewardId, shifted to
        /// 1-based places. For example, entries [x, y, x] with rewardId x give places 1 and 3.
        /// PlacesText is set even when nothing matches; the empty result is reported as failure.
        /// </summary>
        private bool TryInitializePositions(string rewardId)
        {
            var positions = new List<int>();

            var concordance = Use<ISharedLogic>().Defs.headhunting.rewardsConcordance;
            for (var i = 0; i < concordance.Length; ++i)
            {
                if (concordance[i] != rewardId)
                {
                    continue;
                }

                positions.Add(i + 1);
            }

            PlacesText = GetPlacesText(positions);
            return positions.Count > 0;
        }

        private string GetPlacesText(IEnumerable<int> positions)
        {
            return Assets.Scripts.Rambo.Utils.Range.ToText(positions);
        }

#endregion

        #region Callbacks

        /// <summary>
        /// A new result can change all four statue-matching flags, so each is re-announced.
        /// </summary>
        private void OnResultChanged(ClanHeadhuntingResult clanHeadhuntingResult)
        {
            PropertyChanged(() => IsClanRewardCollected);
            PropertyChanged(() => IsStatueCollected);
            PropertyChanged(() => IsRewardReady);
            PropertyChanged(() => IsActive);
        }

        /// <summary>
        /// Expiry only affects readiness, so just that flag is refreshed.
        /// </summary>
        private void OnRewardExpired()
        {
            PropertyChanged(() => IsRewardReady);
        }

        private void OnFinalRewardCollectedChanged()
        {
             PropertyChanged(() => IsStatueCollected);
        }

        #endregion

        #region	Override

        protected override void OnDispose()
        {
            base.OnDispose();

            Model.ResultChanged -= OnResultChanged;
            Model.RewardExpired -= OnRewardExpired;
            Model.FinalRewardCollectedChanged -= OnFinalRewardCollectedChanged;
        }

        public override void OnContainerSet()
        {
            base.OnContainerSet();
            
            // Subscriptions begin when the container is set and are removed in OnDispose.
            Model.ResultChanged += OnResultChanged;
            Model.RewardExpired += OnRewardExpired;
            Model.FinalRewardCollectedChanged += OnFinalRewardCollectedChanged;
        }

#endregion

#region	Interface

        public void Initialize(string rewardId)
        {
            // Failures are only logged; the places lookup runs either way.
            if (!TryInitializeRewardDef(rewardId))
            {
                Tracer.LogError("Headhunting reward id is undefined!");                
            }
            
            if (!TryInitializePositions(rewardId))
            {
                Tracer.LogError("Headhunting reward positions is undefined!");
            }
        }

        public void TakeStatue()
        {
            // Passes this view model as the helper, so the buy tool can read ExpireTime and call
            // CollectStatue.
            Use<IBuyToolService>().BuyStatue(StatueId, this);
        }

#endregion
    }
}
