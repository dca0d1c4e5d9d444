using Elravan.Locale;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans
{
    /// <summary>
    /// An icon with a count (a reward, a loss), which appears after its delay so a row of them comes
    /// in one by one; the tooltip, when given, names what it is.
    /// </summary>
    public class BattleEndDialogIconCountItem : MonoBehaviour
    {
        [SerializeField]
        private GameObject _content;

        [SerializeField]
        private Image _icon;

        [SerializeField]
        private Text _count;

        [SerializeField]
        private GameObject _speedUpObject;

        [SerializeField]
        private Text _speedUpTime;

        [SerializeField]
        private GameObject _notAvailableObject;

        [SerializeField]
        private ButtonHelpTooltip _tooltip;

        private float _showAt;

        public void Init(Sprite icon, int count, float delay = 0f, string tooltip = null)
        {
            _icon.sprite = icon;
            InitCommon(count, delay, tooltip);
        }

        /// <summary>
        /// The icon is loaded by its name.
        /// </summary>
        public void Init(string icon, int count, float delay = 0f, string tooltip = null)
        {
            _icon.SetLoadableSprite(icon);
            InitCommon(count, delay, tooltip);
        }

        /// <summary>
        /// A free speed-up: its duration shows on the icon.
        /// </summary>
        public void InitSpeedUp(string duration, int count, float delay)
        {
            if (_speedUpObject != null)
                _speedUpObject.SetActive(true);
            _speedUpTime.text = duration;
            InitCommon(count, delay, null);
        }

        /// <summary>
        /// A reward the player cannot take yet (no storage for it) is greyed out.
        /// </summary>
        public void SetAsNotAvailableReward()
        {
            if (_notAvailableObject != null)
                _notAvailableObject.SetActive(true);
            _icon.color = Color.gray;
        }

        private void InitCommon(int count, float delay, string tooltip)
        {
            _count.text = Formatter.SplitNumber(count);
            if (_tooltip != null)
            {
                _tooltip.enabled = tooltip != null;
                if (tooltip != null)
                    _tooltip.SetText(tooltip.Localize());
            }

            _showAt = Time.time + delay;
            _content.SetActive(delay <= 0f);
        }

        private void Update()
        {
            if (!_content.activeSelf && Time.time >= _showAt)
                _content.SetActive(true);
        }
    }
}
