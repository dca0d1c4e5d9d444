/*
 * Concrete modifier view bound to ModifierViewModel; all display behaviour comes from
 * ModifierViewBase.
 */
using Rambo.Gui.Controllers.Elements.BattleModifiers;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements.BattleModifiers
{
	[Resource("Gui/BattleModifiers/ModifierView")]
	public class ModifierView : ModifierViewBase<ModifierViewModel>
	{
	}
}
