/*
 * Tooltip for one workshop item. On Awake it picks a localized message, a label color and whether
 * the go-to slot is shown, based on the item's material kind and whether its recipe is available.
 * GoToRecipe then uses the workshop craft screen to send the user to where that material comes
 * from. After that it closes the tooltip on the element.
 */
using Elravan.Locale;
using Rambo.Gui.Controllers.Elements;

using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    public class CraftRecipeTooltip : HelpTooltipContentBase
    {
        [SerializeField] private WorkshopDialogContentCraft _mainScreen;
        [SerializeField] private WorkshopDialogItemElement _element;
        [SerializeField] private RectTransform _goToSlot;
        [SerializeField] private Text _label;
        [SerializeField] private ColorsMap _colors;

        /// <summary>
        /// Runs once per component instance, so the label and slot reflect the element's state only
        /// at that moment.
        /// </summary>
        public void Awake()
        {
            var tooltipLabel = "normal";
            var isRecipeAvailable = true;
            var text = "";
            if (_mainScreen.IsBaseMaterial(_element.ConsumableId))
            {
                text = "workshop_basematerial_tooltip";
            }
            else if (_mainScreen.IsRecipeForElementAvailable(_element.ConsumableId))
            {
                text = "workshop_recipe_available";
            }
            else
            {
                text = "workshop_recipe_not_available";
                tooltipLabel = "locked";
                isRecipeAvailable = false;
            }

            // Special material kinds replace the text chosen above, but they leave tooltipLabel
            // and isRecipeAvailable as they were. For example, a clan war material with no
            // available recipe shows the clan war text in the locked color.
            if (_element.IsClanWarMaterialElement)
            {
                text = "workshop_clanwarmaterial_tooltip";
            }
            else if (_element.IsClanHhMaterialElement)
            {
                text = "workshop_clanhhmaterial_tooltip";
            }
            else if (_element.IsNightmareMaterial)
            {
                text = "workshop_nightmarematerial_tooltip";
            }

            // The slot appears when a recipe is available or the element is a special material,
            // which are the cases GoToRecipe can route.
            _goToSlot.gameObject.SetActive(isRecipeAvailable || _element.IsSpecialMaterial);
            _label.text = text.Localize();
            // _colors is read with the key normal or locked, so the map needs entries for both.
            _label.color = _colors[tooltipLabel];
        }

        /// <summary>
        /// The checks run in priority order: clan war, clan hh and nightmare materials first, then
        /// base materials, and otherwise the screen scrolls to the item's recipe.
        /// </summary>
        public void GoToRecipe()
        {
            if (_element.IsClanWarMaterialElement)
            {
                _mainScreen.GoToClanwarMap();
            }
            else if (_element.IsClanHhMaterialElement)
            {
                _mainScreen.GoToClanHhMaterialReceiveScreen();
            }
            else if (_element.IsNightmareMaterial)
            {
                _mainScreen.GoToNightmareNpcChain();
            }
            else if (_mainScreen.IsBaseMaterial(_element.ConsumableId))
            {
                _mainScreen.GoToBaseMaterialMapItem(_element.ConsumableId);
            }
            else
            {
                _mainScreen.ScrollToRecipeItem(_element.ConsumableId, true);
            }

            // Closes the tooltip through the ButtonHelpTooltip on the element's game object, after
            // navigation has started.
            _element.gameObject.GetComponent<ButtonHelpTooltip>().Close();
        }
    }
}
