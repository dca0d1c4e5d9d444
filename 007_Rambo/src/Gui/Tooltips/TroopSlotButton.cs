/*
 * Slot holds one troop template slot's id, label and display states, and TroopSlotButton renders
 * it. Init maps the states to background and text colours and greys out unavailable slots. A click
 * raises OnClick with the current slot. States are looked up in fixed tables, so a state missing
 * from them throws.
 */
using System;
using System.Collections.Generic;
using Elravan.Locale;
using Rambo.Utils.GuiEffect;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Tooltips {
    public class Slot {
        public string Id { get; private set; }
        public LocalizedString Text { get; private set; }
        /// <summary>
        /// Settable, so the view model can move the highlight between slots after they are created.
        /// </summary>
        public SlotState SlotState { get; set; }
        public TextState TextState { get; set; }

        public Slot(string id, LocalizedString text, SlotState slotState, TextState textState) {
            Id = id;
            Text = text;
            SlotState = slotState;
            TextState = textState;
        }
    }

    public class TroopSlotButton : MonoBehaviour {
        [SerializeField] private Button _button;
        [SerializeField] private Text _text;
        [SerializeField] private Image _backGround;

        private Slot _slot;

        public event Action<Slot> OnClick;

        private readonly Dictionary<SlotState, Color> _slotStateParameters = new Dictionary<SlotState, Color>() {
            {SlotState.Highlighted, Color(244, 150, 1, 143)},
            {SlotState.Available, Color(255, 255, 255, 143)},
            {SlotState.Unavailable, Color(255, 255, 255, 255)},
        };

        private readonly Dictionary<TextState, Color> _textStateParameters = new Dictionary<TextState, Color>() {
            {TextState.Available, Color(89, 46, 50, 255)},
            {TextState.Unavailable, Color(65, 65, 65, 255)},
            {TextState.Warning, Color(185, 30, 30, 255)}
        };

        void Awake() {
            _button.onClick.AddListener(NotifySlotClick);
        }

        private void NotifySlotClick() {
            // Before Init the slot is null, and handlers receive null.
            OnClick?.Invoke(_slot);
        }

        public void Init(Slot slot) {
            _slot = slot;
            SetSlotColor(slot.SlotState);
            SetTextColor(slot.TextState);
            SetText(slot.Text);
        }

        private void SetTextColor(TextState slotTextState) {
            _text.color = _textStateParameters[slotTextState];
        }

        private void SetText(LocalizedString slotText) {
            _text.text = slotText;
        }

        private void SetSlotColor(SlotState slotState) {
            _backGround.color = _slotStateParameters[slotState];
            // Desaturation is enabled exactly for Unavailable and turned off for every other
            // state.
            GuiEffect.DesaturateEnable(slotState == SlotState.Unavailable, gameObject, this, false);
        }

        /// <summary>
        /// Converts channels from 0 to 255 into Unity's 0 to 1 range; alpha 143 becomes about 0.56.
        /// </summary>
        private static Color Color(int r, int g, int b, int a) {
            return new Color(r / 255.0f, g / 255.0f, b / 255.0f, a / 255.0f);
        }
    }
}
