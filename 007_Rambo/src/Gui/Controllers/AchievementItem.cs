using System;
using Elravan.Locale;
using Rambo.Models;
using Rambo.Services.ViewServices;
using Rambo.Tutorial;
using UnityEngine;
using UnityEngine.UI;
using lanvetor.rambo.defData;

namespace Rambo.Gui.Controllers
{
    /// <summary>
    /// One row of the achievements list: the achievement's name, the level being worked on with
    /// its progress and real-currency reward, and a claim button while a reward is ready. The row
    /// follows its model until it is destroyed.
    /// </summary>
    public class AchievementItem : MonoBehaviour
    {
        #region Serialized fields

        [SerializeField] private Text _nameText;
        [SerializeField] private Text _descriptionText;
        [SerializeField] private Text _levelText;
        [SerializeField] private Text _progressText;
        [SerializeField] private Image _progressImage;
        [SerializeField] private Text _rewardText;
        [SerializeField] private GameObject _reward;
        [SerializeField] private SpecialButton _claimButton;
        [SerializeField] private GameObject _complete;

        #endregion

        private AchievementModel _achievement;

        public void Init(AchievementModel achievement, IGuiManager guiManager)
        {
            Unsubscribe();

            _achievement = achievement;

            _achievement.Updated += Refresh;
            _claimButton.onClick.RemoveListener(ClaimClicked);
            _claimButton.onClick.AddListener(ClaimClicked);

            Refresh();
        }

        /// <summary>
        /// The level shown is the first whose reward is not taken yet; once every reward is taken
        /// the last level stays shown as complete.
        /// </summary>
        private int ShownLevel
        {
            get { return Math.Min(_achievement.LastTakenRewardLevel + 1, _achievement.Levels.Length - 1); }
        }

        private void Refresh()
        {
            var levelIndex = ShownLevel;
            AchievementLevelDef level = _achievement.Levels[levelIndex];

            _nameText.text = _achievement.Def.name.Localize();
            _descriptionText.text = (level.desc ?? _achievement.Def.desc).Localize(level.count);
            _levelText.text = string.Format("{0}/{1}", levelIndex + 1, _achievement.Levels.Length);

            // The count keeps growing past a level's target, so the bar and the label stop at it.
            var count = Math.Min(_achievement.Count, level.count);
            _progressText.text = string.Format("{0}/{1}", count, level.count);
            _progressImage.fillAmount = level.count > 0 ? (float) count / level.count : 1f;

            _reward.SetActive(!_achievement.Complete && level.realReward > 0);
            _rewardText.text = level.realReward.ToString();

            _claimButton.gameObject.SetActive(_achievement.RewardReady);
            _complete.SetActive(_achievement.Complete);
        }

        private void ClaimClicked()
        {
            // Locked until the server answers, so one reward is not claimed twice.
            _claimButton.Lock(true, this);
            _achievement.CollectReward(() =>
            {
                if (this == null)
                {
                    return;
                }

                _claimButton.Lock(false, this);
                Refresh();
            });
        }

        private void Unsubscribe()
        {
            if (_achievement != null)
            {
                _achievement.Updated -= Refresh;
            }
        }

        private void OnDestroy()
        {
            Unsubscribe();
            _achievement = null;
        }
    }
}
