/*
 * Mutable options bag that describes a hero action together with the selection screen's filter,
 * ordering and visible sections; the constructor sets the display defaults.
 */
#region Usings

using System;
using System.Collections.Generic;
using Rambo.Gui.Controllers;
using Rambo.Gui.Data.Heroes;

#endregion

namespace Rambo.Models
{
	public class HeroActionData
	{
		#region Properties

		public HeroActionType Type { get; set; }

		public int? MapItemId { get; set; }

		public int? SquadId { get; set; }

		public string NpcChainSlotId { get; set; }

		public string MapId { get; set; }

		public string CellId { get; set; }

		public int? ReplacingHeroId { get; set; }

		public string HeroSelectTitle { get; set; }

		public string HeroSelectText { get; set; }

		public bool ShowHeroes { get; set; }

		public bool ShowHeroBoostConsumables { get; set; }

		public bool ShowChests { get; set; }

		public bool ShowAddHero { get; set; }

		public bool ShowHeroDefs { get; set; }

		/// <summary>
		/// Three states; the constructor leaves it null rather than choosing true or false.
		/// </summary>
		public bool? ShowBanner { get; set; }

		public Func<ScreenHeroSelectData, bool> HeroFilter { get; set; }

		public IComparer<ScreenHeroSelectData> HeroComparer { get; set; }

		public Func<HeroData, HeroActionType> HeroActionTypeSelector { get; set; }

		#endregion

		#region Life cycle

		/// <summary>
		/// Every section is shown by default except hero defs.
		/// </summary>
		public HeroActionData()
		{
			ShowHeroes = true;
			ShowHeroBoostConsumables = true;
			ShowChests = true;
			ShowAddHero = true;
			ShowHeroDefs = false;
			ShowBanner = null;
		}

		#endregion

		#region Overrides

		/// <summary>
		/// Prints only the action type, not the ids or flags.
		/// </summary>
		public override string ToString()
		{
			return "HeroActionData." + Type;
		}

		#endregion
	}
}
