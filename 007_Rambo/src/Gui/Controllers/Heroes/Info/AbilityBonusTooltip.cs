/*
 * Fills the tooltip for an ability set bonus at a given rank. Both init paths show the bonus name
 * or icon with a one-based rank, then rebuild a single detailed-description line through
 * InitDescription. The workshop path also sets a bottom text and wires the action button through
 * InitButton, while the plain path hides that button. _effectObjects holds the created description
 * objects so the next init can destroy them first.
 */
using System.Collections.Generic;
using Elravan.Locale;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Data;
using Rambo.HeroAbilities;
using Rambo.Locales;
using Rambo.SharedLogic;
using Rambo.Tutorial;
using Rambo.Utils;
using Rambo.Utils.GuiEffect;
using lanvetor.rambo.defData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Heroes.Info
{
    public class AbilityBonusTooltip : HelpTooltipContentBase
    {
        [SerializeField] 
        private Text _bonusText;
        [SerializeField]
        private GameObject _bonusData;
        [SerializeField] 
        private AbilitySetBonusItem _imageItem;
        [SerializeField] 
        private Text _rankText;
        [SerializeField] 
        private GameObject _effects;
        [SerializeField]
        private GameObject _effectTextPrefab;
        [SerializeField]
        private Text _collectAbilitiesDesc;
        [SerializeField]
        private SpecialButton _actionButton;
        [SerializeField]
        private Text _actionButtonText;
        
        /// <summary>
        /// Objects created by InitDescription; they are owned here and destroyed on the next call.
        /// </summary>
        private List<GameObject> _effectObjects = new List<GameObject>();

        public void Init(ISharedLogic logic, string bonusId, int bonusRank, bool isOwnHero, bool withImage, bool showCollectDescription = false)
        {
            HeroAbilitySetBonusDef bonusDef = logic.Defs.heroAbilitySetBonuses[bonusId];

            _bonusData.SetActive(withImage);
            // Rank is zero-based in data and shown from 1, so bonusRank 0 is passed to the Roman
            // formatter as 1.
            var rankText = Formatter.ToRoman(bonusRank + 1);
            if (withImage)
            {
                // In icon mode the set item draws the bonus, and the rank goes into its own
                // localized label, so the plain text line is hidden.
                _imageItem.Init(logic, bonusId, bonusRank, null);
                _rankText.text = "formated_temporary_mapitem_rank".Localize(rankText);
                _bonusText.gameObject.SetActive(false);
            }
            else
            {
                _bonusText.gameObject.SetActive(true);
                // The pattern chooser picks between rank-first and name-first order for the same
                // two values.
                _bonusText.text = string.Format(RtlPatternChooser.GetPattern("{1} {0}", "{0} {1}"), bonusDef.name.Localize(), rankText);
            }
            
            InitDescription(logic, bonusId, bonusRank);

            // The button is optional on this prefab, so it is only hidden when assigned.
            if (_actionButton != null)
            {
                _actionButton.gameObject.SetActive(false);
            }
        }

        public void InitWorkshopTooltip(ISharedLogic logic, string bonusId, int bonusRank, string bottomDescriptionText, ButtonCallbackEntry goToButtonCallback)
        {
            HeroAbilitySetBonusDef bonusDef = logic.Defs.heroAbilitySetBonuses[bonusId];

            _bonusData.SetActive(false);
            var rankText = Formatter.ToRoman(bonusRank + 1);
            _bonusText.text = string.Format(RtlPatternChooser.GetPattern("{1} {0}", "{0} {1}"), bonusDef.name.Localize(), rankText);
            
            InitDescription(logic, bonusId, bonusRank);
            
            // The bottom text field is optional on this prefab.
            if (_collectAbilitiesDesc != null)
            {
                _collectAbilitiesDesc.text = bottomDescriptionText;
            }

            InitButton(goToButtonCallback);
        }

        /// <summary>
        /// Desaturation is only switched on here; passing false leaves the button's look as it was.
        /// </summary>
        public void InitButton(ButtonCallbackEntry btnEntry, bool desaturate = false)
        {
            if (desaturate)
            {
                GuiEffect.DesaturateEnable(desaturate, _actionButton.gameObject, this);
            }

            _actionButton.gameObject.SetActive(true);
            
            // A fresh click event replaces the old one, so listeners from an earlier call are
            // dropped instead of stacking.
            var buttonClickedEvent = new Button.ButtonClickedEvent();
            buttonClickedEvent.AddListener(btnEntry.Action);
            _actionButton.onClick = buttonClickedEvent;
            
            _actionButtonText.text = btnEntry.Text;
        }

        private void InitDescription(ISharedLogic logic, string bonusId, int bonusRank)
        {
            // Destroying the previous lines first keeps repeated inits from piling up descriptions
            // under the effects container.
            foreach (var obj in _effectObjects)
            {
                Destroy(obj);
            }
            _effectObjects.Clear();
            
            var description = _effectTextPrefab.gameObject.InstantiateInParent(_effects);
            _effectObjects.Add(description);
            
            var descriptionText = description.GetComponent<Text>();
            // The whole detailed description for the bonus and rank goes into one text object.
            descriptionText.text = logic.GetHeroAbilitySetBonusDetailedDesc(bonusId, bonusRank);
        }
    }
}
