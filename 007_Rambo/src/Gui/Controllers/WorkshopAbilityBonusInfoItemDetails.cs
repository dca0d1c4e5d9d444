/*
 * Shows one rank row of a set bonus in the expanded list: the optional detailed description, the
 * rank's ability cards, a bonus icon whose tooltip carries the button built by the parent item,
 * and the rank number. Init adds a new ability group each time it is called, so a row is meant to
 * be set up once.
 */
using RSG;
using UnityEngine;
using UnityEngine.UI;
using Elravan.Gui;
using Elravan.Locale;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Data;
using Rambo.Gui.Controllers.Heroes.Info;
using Rambo.Gui.Controllers.Heroes.Select;
using Rambo.HeroAbilities;
using Rambo.Locales;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Utils;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Gui.Controllers
{
	public class WorkshopAbilityBonusInfoItemDetails : MonoBehaviour
	{
		public WorkshopAbilityBonusInfoItem.AbilityGroupData Data {get; private set;}
		
		[SerializeField]
		SetBonusAbilityGroup _abilityGroupPrefab;
		[SerializeField]
		LayoutGroup _abilityGroupsRoot;
		[SerializeField]
		Text _shortDescription;
		[SerializeField]
		Text _rank;
		[SerializeField]
		AbilitySetBonusItem _bonusItem;
		[SerializeField]
		Image _background;

		public void ShowBackground(bool enable)
		{
			_background.enabled = enable;
		}

		public void Init(ISharedLogic logic, ButtonCallbackEntry cbEntry, IGuiManager guiManager, WorkshopAbilityBonusInfoItem.AbilityGroupData data, string bonusId, int bonusRank)
		{
			Data = data;
			
			if (_shortDescription != null)
			{
				// bonusRank is the zero-based rank index passed by the parent item.
				_shortDescription.text = HeroAbilitiesHelper.GetHeroAbilitySetBonusDetailedDesc(logic, bonusId, bonusRank);
			}
			
			var abilityGroup = _abilityGroupPrefab.gameObject.InstantiateInParent<SetBonusAbilityGroup>(_abilityGroupsRoot.transform, false);
			string descriptionText;
			if (data.GroupAvailable)
				descriptionText = LocaleDictionary.WorkshopLocale.BonusGotoHeroes.Value;
			else
				descriptionText = LocaleDictionary.WorkshopLocale.BonusGotoShopForBonus.Value;
			
			abilityGroup.Init(logic, guiManager, data.Abilities, data.MinRank, 4);
			_bonusItem.Init(logic, bonusId, data.AbilityGroupRank, t => t.InitWorkshopTooltip(logic, bonusId, data.AbilityGroupRank, descriptionText, cbEntry));
			// Unavailable ranks get a greyed-out icon, and their tooltip text points to the shop
			// instead of the heroes.
			if (!data.GroupAvailable)
				_bonusItem.DesaturateIcon(true);

			if (_rank != null)
			{
				// The rank index is zero-based, so rank 0 is shown as I.
				_rank.text = Formatter.ToRoman(data.AbilityGroupRank + 1);
			}
		}
	}
}
