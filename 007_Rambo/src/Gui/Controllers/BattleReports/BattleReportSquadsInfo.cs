/*
 * Creates one SquadReportCell per squad under the container, handing each cell the shared logic
 * and the callback for navigating to a hero.
 */
using System;
using System.Collections.Generic;
using Elravan.Log;
using Rambo.Chat;
using Rambo.SharedLogic;
using UnityEngine;

namespace Rambo.Gui.Controllers.BattleReports
{
	class BattleReportSquadsInfo : MonoBehaviour
	{
		[SerializeField] private GameObject _squadReportCellPrefab;
		[SerializeField] private GameObject _squadReportCellContainer;


		public void Init(IEnumerable<SquadReportData> squads, ISharedLogic logic, Action<SquadHeroReportData> gotoHeroCallback)
		{
			// A null sequence is logged as an error and no cells are made. An empty sequence makes
			// none without logging.
			if(squads == null)
			{
				Tracer.LogError("empty squads report!",TagType.GUI);
				return;
			}
			
			foreach (SquadReportData squad in squads)
			{
				// Existing children are not cleared, so each Init call appends another set of
				// cells.
				var cell = _squadReportCellPrefab.InstantiateInParent<SquadReportCell>(_squadReportCellContainer.transform);
				cell.Init(squad, logic, gotoHeroCallback);
			}
		}
	}
}
