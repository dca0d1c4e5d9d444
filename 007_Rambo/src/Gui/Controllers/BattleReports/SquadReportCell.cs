using System;
using Elravan.Locale;
using Rambo.Chat;
using Rambo.SharedLogic;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.BattleReports
{
	/// <summary>
	/// One squad of a battle report: its unit, how many went in and how many fell, and its hero,
	/// whose button opens the hero's presentation.
	/// </summary>
	public class SquadReportCell : MonoBehaviour
	{
		[SerializeField] private Text _unitName;
		[SerializeField] private Text _count;
		[SerializeField] private Text _dead;
		[SerializeField] private GameObject _heroBlock;
		[SerializeField] private Text _heroLevel;
		[SerializeField] private Button _heroButton;

		private SquadHeroReportData _hero;
		private Action<SquadHeroReportData> _gotoHeroCallback;

		public void Init(SquadReportData squad, ISharedLogic logic, Action<SquadHeroReportData> gotoHeroCallback)
		{
			_hero = squad.Hero;
			_gotoHeroCallback = gotoHeroCallback;

			// A squad whose unit is no longer in the defs shows its def id.
			lanvetor.rambo.defData.UnitDef unitDef;
			_unitName.text = squad.SquadDef != null && logic.Defs.units.TryGetValue(squad.SquadDef, out unitDef)
				? unitDef.name.Localize().ToString()
				: squad.SquadDef;
			_count.text = squad.SquadCount.ToString();
			_dead.text = squad.SquadDead.ToString();

			_heroBlock.SetActive(_hero != null);
			if (_hero != null)
			{
				_heroLevel.text = _hero.Level.ToString();
				_heroButton.onClick.AddListener(OnHeroButton);
			}
		}

		private void OnHeroButton()
		{
			if (_gotoHeroCallback != null)
				_gotoHeroCallback(_hero);
		}
	}
}
