/*
 * Shows a map obstacle whose idle menu offers Clear in place of Info. While it is selected, the
 * clear restriction decides whether Clear is grayed out and which localized reason is stored.
 * Clicking Clear shows that reason, or goes on to an overflow warning and a cost confirmation
 * before spending resources. A grab animation then ends with the model's Clear. A tap plays the
 * select animation on a temporary, non-tappable copy while this obstacle's renderer is hidden. The
 * copy destroys itself after the animation's length and the renderer is restored.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Rambo.Extension;
using Elravan.Locale;
using Elravan.Log;
using Rambo.Gui.Controllers;
using Rambo.Models;
using Rambo.Server;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.Tools;
using Rambo.Views.Behaviours;
using Rambo.Views.Common;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace Rambo.Views
{
    public class ObstacleView : MapItemView<ObstacleModel>
    {
        /// <summary>
        /// Null means Clear is allowed; it is recomputed each time SwitchState runs while the
        /// obstacle is selected.
        /// </summary>
        private LocalizedString _clearDisabledReason;

        /// <summary>
        /// Set to false on the temporary tap copy, so tapping the copy does not spawn another copy.
        /// </summary>
        public bool IsTapable = true;
        /// <summary>
        /// Non-null while a tap copy is playing; new taps are ignored until the copy's destroy
        /// callback resets it.
        /// </summary>
        private ObstacleView _tapObstacleCopy = null;
        /// <summary>
        /// Raised after the loaded object is handled, which lets the tap copy start its animation
        /// only once its model is in place.
        /// </summary>
        public event Action OnObjectLoadedAction;
        
        protected override void AddMenuButtons(Dictionary<CanvasButtonType, UnityEngine.Events.UnityAction> buttons)
        {
            base.AddMenuButtons(buttons);

            buttons.Remove(CanvasButtonType.Info);

            if (_model.State.stateId == "idle")
            {
                // The indexer overwrites a Clear entry if the base already added one, where Add
                // would throw.
                buttons[CanvasButtonType.Clear] = OnClearClicked;
            }
        }

        public override void SwitchState(bool clear = false)
        {
            base.SwitchState(clear);

            if (IsThisSelected)
            {
                _clearDisabledReason = null;

                RestrictionFlags flags;
                var restrictionsSatisfied = DataCenter.RestrictionManager.IsRestrictionSatisfied(_model.LevelDef.clear.restriction, out flags);
                if (!restrictionsSatisfied)
                {
                    int hqLevel;
                    int playerLevel;
                    // A headquarters restriction takes precedence over the player-level one. The
                    // message shows the restriction level plus one, so a headquarters restriction
                    // of 4 reads 5.
                    if ((flags & RestrictionFlags.BuildingsLevel) == RestrictionFlags.BuildingsLevel
                        && _model.LevelDef.clear.restriction.HasHeadquartersRestriction(out hqLevel))
                    {
                        _clearDisabledReason = "need_to_upgrade_headquarters".Localize(hqLevel + 1);
                    }
                    else if ((flags & RestrictionFlags.PlayerLevel) != 0
                        && _model.LevelDef.clear.restriction.HasPlayerLevelRestriction(out playerLevel))
                    {
                        _clearDisabledReason = "need_player_level".Localize(playerLevel + 1);
                    }
                }

                _menuManager.GrayOutButton(CanvasButtonType.Clear, _clearDisabledReason != null);
            }
        }

        private void OnClearClicked()
        {
            if (_clearDisabledReason != null)
            {
                _guiManager.ShowAlert(_clearDisabledReason);
                return;
            }

            // Only the first reward entry is checked against capacity. For example, holding 900,
            // gaining 200 with a capacity of 1000 gives 1100 > 1000, so the overflow dialog
            // appears and its OK continues to the confirmation.
            var rewardResources = PlayerResources.Create(_model.LevelDef.clear.reward);
            var resource = _model.LevelDef.clear.reward.First().Key;
            var reward = rewardResources[resource];
            var storageSize = DataCenter.PlayerModel.GetCapacity(resource);

            if (DataCenter.PlayerModel.GetResource(resource) + reward > storageSize)
            {
                var dialog = _guiManager.ShowDialog<SimpleDialog>(true);
                dialog.InitOkDialog("obstacle_reward_storage_overflow_title".Localize(),
                    "obstacle_reward_storage_overflow_text".Localize(resource.Localize()),
                    "ok_button".Localize(), false);
                dialog.OnOkCallback += OnOverflowConfirmed;

                return;
            }

            OnOverflowConfirmed();
        }

        /// <summary>
        /// Shows the bucks cost on the OK button next to the reward. On OK, ResourceSpendTool
        /// processes the cost, and its callback plays the grab animation for the first reward
        /// before calling Clear(!enough). The null check covers a model that is gone by then.
        /// </summary>
        private void OnOverflowConfirmed()
        {
            var cost = PlayerResources.Create(_model.LevelDef.clear.cost);

            var bucks = cost.GetResource("bucks");
            var dialog = _guiManager.ShowDialog<SimpleDialog>(true);
            dialog.InitOkDialog("obstacle_clear_confirm_title".Localize(), "obstacle_clear_confirm_text".Localize(), bucks.ToString().AsLocalized(), false);
            dialog.InitResView(PlayerResources.Create(_model.LevelDef.clear.reward), "bucks");

            dialog.OnOkCallback += () =>
            {
                ResourceSpendTool.Process(cost,
                    _guiManager,
                    DataCenter.PlayerModel.GetResourcesCost,
                    DataCenter.PlayerModel.Resources,
                    delegate (bool enough, bool builders)
                    {
                        var pair = _model.LevelDef.clear.reward.First();
                        StartCoroutine(DoAfterGrabAnimation(pair.Key, pair.Value,
                            delegate { if (_model != null) { _model.Clear(!enough); } }, true));
                        return;
                    });

            };
        }

        public override void AddBoostedEffect(List<Rambo.Models.HeroEffectManager.EffectSources.HeroEffectSource> heroes)
        {

        }

        public override void RemoveBoostedEffect()
        {

        }

        /// <summary>
        /// Obstacles show no level text.
        /// </summary>
        protected override string GetObjectLevelText()
        {
            return string.Empty;
        }

        /// <summary>
        /// Taps are ignored on the copy itself, while a copy exists, when the object is inactive
        /// and when disposal is pending. Selection is handled by the base before the copy is made.
        /// Without a select animation a warning is logged and no copy is created.
        /// </summary>
        public override void OnPointerUp(BaseEventData eventData)
        {
            if (!IsTapable 
                 || _tapObstacleCopy != null 
                 || !this.gameObject.activeInHierarchy 
                 || _awaitingDisposal)
            {
                return;
            }
            base.OnPointerUp(eventData);
            
            
            if (Settings.SelectAnimation == null)
            {
                Tracer.LogWarning("no select animation for obstacle " + _model.DefId, TagType.DataModel);
                return;
            }

            _tapObstacleCopy = DataCenter.MapView.CreateMapItemView(_model) as ObstacleView;

            _tapObstacleCopy.transform.position = this.gameObject.transform.position;
            _tapObstacleCopy.name = "TapObstacleCopy";
            _tapObstacleCopy.IsTapable = false;
            
            _renderHelper.SetActiveRendererObject(false);

            _tapObstacleCopy.OnObjectLoadedAction += () =>
            {
                _tapObstacleCopy.PlaySelectedAnimation();
            };

            // After the animation's length the copy is destroyed; this obstacle's renderer is
            // shown again and the copy reference cleared, unless the render helper or its renderer
            // is already gone.
            _tapObstacleCopy.PlanDestroy(Settings.SelectAnimation.length, () =>
            {
                if (_renderHelper == null || _renderHelper.GetRenderer() == null)
                {
                    return;
                }
                
                _tapObstacleCopy = null;
                _renderHelper.SetActiveRendererObject(true);
            });
        }

        protected override void OnObjectLoaded(GameObject obj)
        {
            base.OnObjectLoaded(obj);
            OnObjectLoadedAction?.Invoke();
        }
        

        /// <summary>
        /// Waits the given seconds, runs onDone and then destroys this view's own GameObject
        /// through Unity's Destroy.
        /// </summary>
        public void PlanDestroy(float delay, Action onDone)
        {
            StartCoroutine(DestroyTimer(delay, onDone));
        }

        IEnumerator DestroyTimer(float delay, Action onDone)
        {
            yield return new WaitForSeconds(delay);

            onDone?.Invoke();

            Destroy(this.gameObject);
        }
    }
}
