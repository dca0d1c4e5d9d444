/*
 * Fills the tooltip for one hero ability slot. The hero overload reads the slot's stored state,
 * type and ability and forwards them to the main Init. That Init tints and labels the slot type,
 * then shows one of three things: the expertise level that unlocks a blocked slot, the equipped
 * card's name and effect lines, or a generic hint for an empty slot. The workshop init reuses the
 * filled path for a card outside any slot. The button methods add buttons under the tooltip or
 * reveal the change-type button, desaturating the tooltip's game object when disabled.
 */
using System.Collections.Generic;
using Elravan.Locale;
using Rambo.Gui.Controllers.Elements;
using static Rambo.Gui.Controllers.Elements.AbilitiesSlot;
using Rambo.Gui.Data;
using Rambo.HeroAbilities;
using Rambo.SharedLogic;
using Rambo.Utils;
using Rambo.Utils.GuiEffect;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Heroes.Info
{
    public class ExpertiseSlotTooltip : HelpTooltipContentBase
    {
        [SerializeField] 
        private GameObject _slotTypeObject;
        [SerializeField]
        private Text _slotType;
        [SerializeField]
        private Text _description;
        [SerializeField]
        private ColorsMap _colorsMap;
        [SerializeField]
        private GameObject _effects;
        [SerializeField]
        private GameObject _effectPrefab;
        [SerializeField]
        private AbilityBonusTooltip _bonus;
        [SerializeField]
        private Text _abilityDescription;
        [SerializeField]
        private TextButton _greenButtonPrefab;
        [SerializeField]
        private TextButton _orangeButtonPrefab;
        [SerializeField]
        private TextButton _changeTypeButton;

        /// <summary>
        /// Set by the hero overload; the main Init does not read these fields.
        /// </summary>
        private Hero _hero;
        private bool _isOwnHero = true;
        
        public void Init(ISharedLogic logic, 
            Hero hero,
            int slotId, 
            bool isOwnHero)
        {
            _hero = hero;
            _isOwnHero = isOwnHero;

            // slotId indexes the hero's ability slot array and must be in range.
            var _slot = _hero.abilitySlots[slotId];
            
            var state = AbilitiesSlot.ParseSlotState(_slot.state);
            var type = AbilitiesSlot.ParseSlotAbilityType(_slot.type);
            
            AbilitiesSlotItem item = null;
            // An empty slot has no ability, so item stays null and the main Init treats the slot
            // as not filled.
            if (_slot.ability != null)
            {
                item = new AbilitiesSlotItem(_slot.ability.id, _slot.ability.level);
            }

            var setBonuses = hero.getHeroAbilitySetBonuses(_isOwnHero, logic);
            
            Init(logic, slotId, state, type, item, setBonuses);
        }
        
        public void Init(
            ISharedLogic logic,
            int slotId,
            SlotState slotState,
            SlotAbilityType slotType, 
            AbilitiesSlotItem abilityItem,
            HeroAbilityBonusData[] abilityBonuses,
            bool showBonus = true,
            bool showEffects = true)
        {
            // The color is looked up by the enum name, so the colors map needs an entry for each
            // slot type name.
            _slotType.color = _colorsMap.GetColor(slotType.ToString());
            _slotType.text = ("ability_type_" + slotType).Localize();
            // The type header is hidden only for filled slots.
            _slotTypeObject.SetActive(slotState != SlotState.Filled);
            
            var blocked = slotState == SlotState.Blocked;
            // A slot marked filled but with no item falls through to the empty-slot hint.
            var filled = slotState == SlotState.Filled && abilityItem != null;
            
            _description.gameObject.SetActive(!filled);
            _effects.SetActive(filled);
            
            if (blocked)
            {
                var countOfAbilities = 0;
                var neededLevel = 0;
                // Walks the expertise levels, summing their extra slots until the total covers
                // slotId + 1 slots. Example: slot counts null, 1, null, 1 with slotId 1 reach 2 at
                // index 3, shown as level 4. If the total never gets there, neededLevel stays 0
                // and level 1 is shown.
                for (int i = 0; i < logic.Defs.heroExpertiseLevels.Length; i++)
                {
                    countOfAbilities += logic.Defs.heroExpertiseLevels[i].additionalAbilitySlots.GetValueOrDefault();
                    if (countOfAbilities >= slotId + 1)
                    {
                        neededLevel = i;
                        break;
                    }
                }
                
                _description.text = "get_expertise_level_to_open".Localize(neededLevel + 1);
            }
            else if (filled)
            {
                HeroAbilityCardDef cardDef = logic.Defs.heroAbilityCards[abilityItem.DefId];
                // Level is used as a direct index into the card's level array.
                var cardLevel = cardDef.levels[abilityItem.Level];
                
                _abilityDescription.text = cardDef.name.Localize();

                if (showEffects)
                {
                    for (var i = 0; i < cardLevel.effects.Length; ++i)
                    {
                        string ef = cardLevel.effects[i];
                            
                        // Each effect id can yield several name-value pairs, and each pair gets
                        // its own prefab instance.
                        var effects = logic.GetHeroAbilityEffectDescriptions(ef, false);
                        foreach (var effect in effects)
                        {
                            var effectObj = _effectPrefab.gameObject.InstantiateInParent(_effects);
                            // The prefab needs at least two Text children: the first gets the
                            // effect name, the second its value.
                            var effetsLabels = effectObj.GetComponentsInChildren<Text>();
                            effetsLabels[0].text = effect.Key;
                            effetsLabels[1].text = effect.Value;
                        }
                    }
                }
                
                // The set bonus sub-tooltip is hidden whenever an ability is shown.
                _bonus.gameObject.SetActive(false);
            }
            else
            {
                _description.text = "hero_abilities_dialog_desc".Localize();
            }
        }

        public void InitWorkshopTooltip(ISharedLogic logic, 
            AbilitiesSlotItem abilityItem,
            string descriptionText)
        {
            HeroAbilityCardDef cardDef = logic.Defs.heroAbilityCards[abilityItem.DefId];
            // Here -1 stands for no slot and the Filled state sends the call into the card branch.
            // Bonuses are null, and the positional false turns off showBonus.
            Init(logic, -1, SlotState.Filled, 
                AbilitiesSlot.ParseSlotAbilityType(cardDef.abilityType), 
                abilityItem, 
                null,
                false);
            // The filled branch hid the description, so it is turned back on here and hidden again
            // only when no text is given.
            _description.gameObject.SetActive(true);
            
            if (descriptionText != null)
            {
                _description.text = descriptionText;
            }
            else
            {
                _description.gameObject.SetActive(false);
            }
        }

        public void InitGreenButton(ButtonCallbackEntry buttonSettings, bool enabled = true)
        {
            InitButtonFromPrefab(_greenButtonPrefab, buttonSettings, enabled);
        }
        
        public void InitOrangeButton(ButtonCallbackEntry buttonSettings, bool enabled = true)
        {
            InitButtonFromPrefab(_orangeButtonPrefab, buttonSettings, enabled);
        }

        private void InitButtonFromPrefab(TextButton prefab, ButtonCallbackEntry buttonSettings, bool enabled)
        {
            // Each call instantiates a new button under the tooltip itself, so calling twice adds
            // two buttons.
            var btn = prefab.gameObject.InstantiateInParent<TextButton>(gameObject);
            // The lambda reads Action when clicked, not when the button is set up.
            btn.InitWithSprite(null, buttonSettings.Text, () => { buttonSettings.Action.Invoke(); });
            btn.SetButtonEnabled(enabled);
            // A disabled button desaturates the tooltip's whole game object, not just the button.
            GuiEffect.DesaturateEnable(!enabled, gameObject, this);
        }
        
        public void InitChangeTypeButton(ButtonCallbackEntry buttonSettings, bool enabled = true)
        {
            GuiEffect.DesaturateEnable(!enabled, gameObject, this);
            
            _changeTypeButton.gameObject.SetActive(true);
            // Moving it to the last sibling places it after any children added earlier, such as
            // buttons from InitButtonFromPrefab.
            _changeTypeButton.gameObject.transform.SetAsLastSibling();
            _changeTypeButton.InitWithSprite(null, buttonSettings.Text, () => { buttonSettings.Action.Invoke(); });
            _changeTypeButton.SetButtonEnabled(enabled);
        }
    }
}
