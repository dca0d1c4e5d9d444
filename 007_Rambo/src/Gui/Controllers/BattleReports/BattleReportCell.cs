using System;
using Elravan.Locale;
using Rambo.Gui.Data;
using Rambo.SharedLogic;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;
using lanvetor.rambo.battleReport;

namespace Rambo.Gui.Controllers.BattleReports
{
	/// <summary>
	/// One row of the battle reports panel: the report's title and how long ago it was fought.
	/// A tap selects the row; the panel then opens the report's info popup beside it.
	/// </summary>
	public class BattleReportCell : MonoBehaviour
	{
		/// <summary>
		/// Where the info popup's arrow points: at nothing, at the map item the report is about, or
		/// at the panel row that opened it.
		/// </summary>
		public enum CreateInfoMode
		{
			None,
			PointAtMapItem,
			PointAtPanel
		}

		[SerializeField] private Text _title;
		[SerializeField] private Text _time;
		[SerializeField] private GameObject _selected;
		[SerializeField] private GameObject _new;

		private Action<BattleReportCell> _onClick;

		public BattleReport BattleReport { get; private set; }
		public LogEventType EventType { get; private set; }

		public void Init(BattleReport battleReport, ISharedLogic logic, Action<BattleReportCell> onClick)
		{
			BattleReport = battleReport;
			EventType = LogEventType.Create(battleReport, logic);
			_onClick = onClick;

			_title.text = EventType.Label.Localize();
			_time.text = (logic.TimeProvider.GetTime() - battleReport.time).MsToFormatedStringShort();
			_new.SetActive(battleReport.viewed != true);
			SetSelected(false);
		}

		public void SetSelected(bool selected)
		{
			_selected.SetActive(selected);
		}

		public void OnClick()
		{
			if (_onClick != null)
				_onClick(this);
		}
	}
}
