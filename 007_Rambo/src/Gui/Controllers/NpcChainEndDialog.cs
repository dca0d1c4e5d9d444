/*
 * Shows the outcome of one finished chain event from the player's stored reward record, chosen by
 * id in Init. Init fills the place, score and progress texts, sets up the reward item and at once
 * sends the collect command, whose completion callback reports a statistics event. A resource
 * handler created before that command is run once when the player takes the reward, after which
 * the dialog closes.
 */
using Elravan.Locale;
using Rambo.Gui.Controllers.NpcChain;
using Rambo.Services.ModelServices.Events;
using Rambo.Statistic;
using Rambo.Statistic.Events;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    [Resource("Gui/NpcChain/NpcChainEndDialog")]
    public class NpcChainEndDialog : GuiController
    {
        [SerializeField] private Text _placeInTopValue;
        [SerializeField] private RectTransform _progressContainer;
        [SerializeField] private Text _progressValue;
        [SerializeField] private RectTransform _stageContainer;
        [SerializeField] private Text _stageValue;
        [SerializeField] private Text _scoreValue;
        [SerializeField] private MilestoneItem _milestoneItem;
        [SerializeField] private SpritesMap _spritesMap;
        [SerializeField] private RectTransform _rewardLostWarningContainer;
        
        private RewardResourcesRecievedHandler _resourcesRecievedHandler;
        private int _rewardId;

        private void Awake()
        {
            IsModal = true;
        }

        public void Init(int rewardId)
        {
            _rewardId = rewardId;
            
            var data = _logic.Data.self.npcChainRewards[rewardId];
            
            InitProgress(data);
            
            // ShowResourceLostWarning is passed to the reward item as a callback that reveals the
            // warning panel.
            _milestoneItem.Init(_logic, _dataCenter, _spritesMap, data.reward, (float) data.rewardMultiplier, false, false, ShowResourceLostWarning, true);
            
            
            AddReward();
        }

        private void ShowResourceLostWarning()
        {
            _rewardLostWarningContainer.gameObject.SetActive(true);
            // Moving the panel to the last sibling draws it above the dialog's other children.
            _rewardLostWarningContainer.SetAsLastSibling();
        }

        private void InitProgress(lanvetor.rambo.gameData.NpcChainEventReward data)
        {
            // The stored position is zero-based, so the shown place adds one.
            _placeInTopValue.text = string.Format("{0}", data.position + 1);
            _scoreValue.text = data.points.ToString();
            _progressValue.text = "current_max_format".Localize(data.completedCellCount, data.totalCellCount);
        }

        private void AddReward()
        {
            var eventData = _logic.Data.self.npcChainRewards[_rewardId];
            var resources = _logic.Defs.npcChains.rewards[eventData.reward].resources;
            
            // The handler is built from the reward definition's resources before the collect
            // command runs, and it is kept until the take-reward click.
            _resourcesRecievedHandler = RewardResourcesRecievedHandler.Create(_logic, resources); 
            
            _logic.Commands.CollectNpcChainReward(_rewardId.ToString(), () =>
            {
                NpcChainFinishedEvent stat;
                if (StatisticSystem.TryCreateEvent(out stat))
                {
                    // A missing difficulty is reported as normal.
                    stat.Difficulty = eventData.difficulty ?? "normal";
                    stat.Stage = eventData.stage.ToString() ?? "0";
            
                    // The quest id joins the chain set id (or none), the event type and the event
                    // id with underscores.
                    stat.QuestId = string.Format("{0}_{1}_{2}",
                        _logic.Defs.npcChains.events[eventData.eventId].chainsSetId ?? "none",
                        _dataCenter.NpcChainsModel.GetEvenTypeForStat(eventData.eventId),
                        eventData.eventId);
            
                    stat.DefId = eventData.chainId;
                    stat.UserScore = eventData.points;
                    stat.Position = eventData.position;
                    stat.Count = eventData.totalCellCount;
                    stat.WinsCount = eventData.completedCellCount;
                    
                    StatisticSystem.SendEvent(stat);
                }
            });
        }

        public void OnTakeRewardClicked()
        {
            // The handler is cleared after use, so a repeated click only closes the dialog.
            if (_resourcesRecievedHandler != null)
            {
                _resourcesRecievedHandler.Handle();
                _resourcesRecievedHandler = null;
            }
            
            Close();
        }
    }
}
