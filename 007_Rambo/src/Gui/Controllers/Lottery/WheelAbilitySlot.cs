/*
 * Shows an ability reward in a wheel slot: a big and a small icon loaded by name, a Roman-numeral
 * level, and a slot frame tinted with a color looked up by ability type and the Filled state. Two
 * static helpers turn strings into the slot enums, with a default for empty input.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Rambo.Utils;
using Elravan.Resources;

namespace Rambo.Gui.Controllers.Lottery
{
    public class WheelAbilitySlot : MonoBehaviour
    {
        public enum SlotState
        {
            Empty,
            Filled,
            Blocked
        }

        public enum SlotAbilityType
        {
            attack,
            defend,
            disarm,
            all
        }

        [SerializeField]
        protected Text _levelValue;

        [SerializeField]
        private Image _slotType;

        [SerializeField]
        private Image _smallIcon;

        [SerializeField]
        private Image _bigIcon;

        [SerializeField]
        private ColorsMap _colorsMap;

        public void Show (int level, string slotType, string bigIconName, string smallIconName = "")
        {
            gameObject.SetActive(true);
            SetIcon (bigIconName, _bigIcon);
            SetIcon (smallIconName, _smallIcon);
            // The level is zero-based, so level 0 shows ToRoman(1).
            _levelValue.text = Formatter.ToRoman (level + 1);

            // The key joins type and state, e.g. "defend_Filled"; an empty slotType gives
            // "attack_Filled".
            var slotState = String.Format ("{0}_{1}", ParseSlotAbilityType(slotType), SlotState.Filled);
            var color = _colorsMap[slotState];
            _slotType.color = color;
        }

        public void Hide ()
        {
            gameObject.SetActive (false);
        }

        public static SlotAbilityType ParseSlotAbilityType (string slotAbilityType)
        {
            if (!String.IsNullOrEmpty (slotAbilityType)) {
                // Enum.Parse here is case-sensitive and throws on a name that is not in the enum.
                return (SlotAbilityType)Enum.Parse (typeof(SlotAbilityType), slotAbilityType);
            }

            return SlotAbilityType.attack;
        }

        public static SlotState ParseSlotState (string slotState)
        {
            if (!String.IsNullOrEmpty (slotState)) {
                return (SlotState)Enum.Parse (typeof(SlotState), slotState);
            }

            return SlotState.Empty;
        }

        private void SetIcon (string iconName, Image img)
        {
            // An unassigned image field is skipped entirely.
            if (img == null)
                return;

            // Only an empty name hides the image; any other name loads the sprite, and the image
            // is shown when the asset callback fires.
            if (iconName != string.Empty)
                ResourceStorage.Instance.Get<Sprite> (iconName).GetAsset ((sprite) =>
                {
                    img.sprite = sprite;
                    img.gameObject.SetActive (true);
                });
            else
                img.gameObject.SetActive (false);
        }
    }
}
