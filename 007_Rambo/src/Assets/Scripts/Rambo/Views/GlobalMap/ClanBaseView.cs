using System.Collections.Generic;
using Rambo;
using Rambo.GlobalMap;
using Rambo.Gui.Controllers.Clans;
using Rambo.Views.Behaviours;
using lanvetor.rambo.defData;
using UnityEngine.Events;

namespace Assets.Scripts.Rambo.Views.GlobalMap
{
	/// <summary>
	/// The clan's cell on the global map. A clan member goes from it to the clan's carrier; a
	/// player with no clan sees the empty base and is offered the clan dialog.
	/// </summary>
	public class ClanBaseView : GlobalMapItemView
	{
		protected override string GetPrefabId()
		{
			var clanBaseDef = _cellDef as GlobalMapCellClanBaseDef;
			if (_logic != null && _logic.Clan == null && clanBaseDef != null)
				return clanBaseDef.emptyPrefabId;

			return base.GetPrefabId();
		}

		protected override void AddMenuButtons(Dictionary<CanvasButtonType, UnityAction> buttons)
		{
			buttons.Add(CanvasButtonType.Clan, OnClan);
		}

		private void OnClan()
		{
			if (_logic.Clan != null)
				GameStateManager.GoToOurCarrier();
			else
				_guiManager.ShowDialog<ClanDialog>().Init(0, true, true);
		}
	}
}
