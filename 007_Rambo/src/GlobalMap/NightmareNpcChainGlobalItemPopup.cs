/*
 * Shows the nightmare variant of an NPC chain map popup. Its initializer calls setters that fill
 * in the level, the damage and health gains as whole percentages, and two icons, one of which can
 * be hidden.
 */
using Rambo.Gui;
using Rambo.Services.ModelServices;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.GlobalMap
{
    public class NightmareNpcChainGlobalItemPopup : NpcChainGlobalItemPopupBase
    {
        private const string GainTextFormat = "+ {0}%";

        [SerializeField] private Text levelText;

        [SerializeField] private Text damageGainText;

        [SerializeField] private Text healthGainText;

        [SerializeField] private GameObject chestRewardContainer;

        [SerializeField] private Icon chestIcon;

        [SerializeField] private Icon nightmareConsumableIcon;
        
        /// <summary>
        /// Scales a fraction to a percentage and truncates toward zero, so 0.157 becomes 15.
        /// </summary>
        private static int ConvertPercent(double percent)
        {
            return (int) (percent * 100);
        }

        /// <summary>
        /// For example, 0.25 yields "+ 25%".
        /// </summary>
        private static string GetGainText(double percent)
        {
            return string.Format(GainTextFormat, ConvertPercent(percent));
        }

        public void SetDamageGain(double percent)
        {
            damageGainText.text = GetGainText(percent);
        }

        public void SetHealthGain(double percent)
        {
            healthGainText.text = GetGainText(percent);
        }

        public void SetLevel(int level)
        {
            levelText.text = level.ToString();
        }

        /// <summary>
        /// A null or empty resource name hides the whole chest reward container and leaves the icon
        /// unloaded.
        /// </summary>
        public void SetChestRewardIcon(string resourceName)
        {
            var isEnabled = !string.IsNullOrEmpty(resourceName);
            chestRewardContainer.SetActive(isEnabled);
            if (isEnabled)
            {
                chestIcon.Load(resourceName);
            }
        }

        public void SetNightmareConsumableIcon(string resourceName)
        {
            nightmareConsumableIcon.Load(resourceName);
        }
    }
}
