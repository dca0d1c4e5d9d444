/*
 * Fills a clan war squad card. It runs the base Init, marks an unused hero, loads the saved
 * ClanWarSquad for the attack and squad when one exists, shows a one-based squad number and can
 * disable adding.
 */
using UnityEngine;
using lanvetor;
using lanvetor.rambo.gameData;
using Elravan.Locale;

namespace Rambo.Gui.Controllers
{
	public class ClanWarUnitsDialogSquadElement : UnitsDialogSquadElementBase 
	{
		[SerializeField] private GameObject _unusedHero;

		public void Init(int index, int squadId, int attackNumber, bool disableAdding, bool unused)
		{
			Init(index, squadId);
			if (unused)
				_unusedHero.SetActive(true);

			if (_logic.Data.self.clanWarSquads != null)
			{
				DispatchingDictionary<int, ClanWarSquad, ClanWarSquad> squads;
				// When the attack or squad is missing, no saved squad is applied.
				if (_logic.Data.self.clanWarSquads.TryGetValue(attackNumber,  out squads))
				{
					ClanWarSquad squad;
					if (squads.TryGetValue(SquadId, out squad))
						InitSquad(squad);
				}
			}

			_title.text = "squad".Localize() + " " + (Index + 1);

			if (disableAdding)
				DisableAdding();
		}
	}
}
