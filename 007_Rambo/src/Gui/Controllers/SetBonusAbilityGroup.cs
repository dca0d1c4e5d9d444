/*
 * Builds one set-bonus row: an ability slot for each card in the list, a copy of the plus sign
 * between neighbouring slots, and a rank label. A card counts as unlocked when its level reaches
 * minRank and it has a count above zero. Locked slots are desaturated, and their tooltip gets a
 * green button that closes all dialogs and opens the abilities chest in the market. The tooltip is
 * set up only when it is created, using values captured for that card.
 */
using System.Collections.Generic;
using Elravan.Locale;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Controllers.Heroes.Info;
using Rambo.Gui.Data;
using Rambo.Gui.Data.Heroes;
using Rambo.HeroAbilities;
using Rambo.Locales;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Utils;
using Rambo.Utils.GuiEffect;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    public class SetBonusAbilityGroup: MonoBehaviour
    {
        [SerializeField] AbilitiesSlot _abilityItemPrefab;
        [SerializeField] Text _ranksText;
        [SerializeField] GameObject _addSign;

        public void Init(ISharedLogic logic, IGuiManager guiManager, List<HeroAbilityCardData> abilities, int minRank, int maxRank)
        {
            int counter = 0;
            foreach (var item in abilities)
            {
                // Example: minRank 2 with Level 3 but Count 0 is still locked; both conditions
                // must hold.
                bool isUnlocked = item.Level >= minRank && item.Count > 0;
                string abilId = item.DefId;
                int abilLevel = item.Level;
                AbilitiesSlot abilitiesWidget = _abilityItemPrefab.gameObject.InstantiateInParent<AbilitiesSlot>(gameObject);
                abilitiesWidget.Init(logic, abilId, abilLevel);
                counter++;

                GuiEffect.DesaturateEnable(!isUnlocked, abilitiesWidget.gameObject, this);
                
                // counter is raised before this check, so with 3 abilities the signs come after
                // slots 1 and 2 (1<3, 2<3) but not after slot 3 (3<3 is false).
                if (_addSign != null && (counter < abilities.Count))
                {
                    _addSign.InstantiateInParent(gameObject);
                }

                string btnText;
                string descText = null;
                UnityEngine.Events.UnityAction action = null;
                if (isUnlocked)
                {
                    btnText = "boost_tooltip".Localize();
                }
                else
                {
                    btnText = "goto_button".Localize();
                    descText = LocaleDictionary.WorkshopLocale.BonusGotoShopForAbilities.Value;
                    // action stays null for unlocked cards, so their tooltip gets no green button.
                    action = () =>
                    {
                        guiManager.CloseAllDialogs();
                        HeroAbilitiesHelper.GotoAbilitiesChestInMarket(logic, guiManager);
                    };
                }
                
                ButtonHelpTooltip helpTooltip = abilitiesWidget.GetComponent<ButtonHelpTooltip>();
                helpTooltip.OnTooltipCreated += t =>
                {
                    // A negative level is clamped to 0 for the tooltip item only; the slot widget
                    // itself was given the raw level.
                    var level = abilLevel < 0 ? 0 : abilLevel;
                    var tooltip = t as ExpertiseSlotTooltip;
                    tooltip.InitWorkshopTooltip(logic,
                        new AbilitiesSlot.AbilitiesSlotItem(abilId, level), descText);
                    if(action != null)
                        tooltip.InitGreenButton(new ButtonCallbackEntry(btnText, action), true);
                };
            }
            
            _ranksText.text = (minRank == maxRank)
                ? Formatter.ToRoman(minRank + 1)
                : LocaleDictionary.WorkshopLocale.RankRangeFormat.Key.Localize(Formatter.ToRoman(minRank + 1), Formatter.ToRoman(maxRank + 1));
        }
    }
}
