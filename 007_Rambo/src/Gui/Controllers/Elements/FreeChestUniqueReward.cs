/*
 * Fills the unique-reward block of the free chest, with a title showing login-day progress, a
 * description with the fusion levels, and the chest icon.
 */
using Elravan.Locale;
using lanvetor.rambo.defData;
using UnityEngine;
using UnityEngine.UI;

using Text = UnityEngine.UI.Text;

namespace Rambo.Gui.Controllers.Elements
{
	public class FreeChestUniqueReward : MonoBehaviour
	{
		[SerializeField] private Text _title;
		[SerializeField] private Text _mainDesc;
		[SerializeField] private Image _chest;

		public void Init(ChestDef chest, string fusionLevels, int daysLogged, int daysNeeded)
		{
			_title.text = "free_chest_unique_title".Localize(daysLogged, daysNeeded);

			_mainDesc.text = "chest_unique_reward_desc".Localize(fusionLevels);

			_chest.SetLoadableSprite(chest.icon);
		}
	}
}
