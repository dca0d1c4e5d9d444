/*
 * What a hero selection lists: heroes, hero parts or consumables.
 */
namespace Rambo.Gui.Controllers;

public enum HeroSelectType
{
    Heroes,
    HeroPart,
    Consumable
}
