/*
 * Shows a row of squad previews with hero and unit icons, next to the unit training menu. Init
 * wires up the menu and draws the squads. It then starts a coroutine that redraws them once a
 * second for as long as the screen exists and the logic data has no owner. Preview elements are
 * cached by squad id and reused on each redraw.
 */
using System.Collections;
using System.Collections.Generic;
using Elravan.Common.Resources;
using Elravan.Resources;
using Rambo.Gui.Controllers.Elements;
using Rambo.Models;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
	[Resource("Gui/ScreenGlobal")]
	public class ScreenGlobal : GuiController
	{
		[SerializeField]
		TrainSquadsMenu _trainSquadsMenu = null;

		[SerializeField]
		private GameObject _squadItemPrefab;

		[SerializeField]
		private HorizontalLayoutGroup _squadsContainer;

		private const int _updateDelay = 1;
		private readonly IDictionary<int, PreviewSquadElement> _squadsElements = new Dictionary<int, PreviewSquadElement>();

		public void Init()
		{
			_trainSquadsMenu.SetEnvironment(_dataCenter, _logic, _guiManager);

			UpdateSquads();
			_trainSquadsMenu.TrySetUnitsMenuVisible(true);

			StartCoroutine(TryUpdateSquads());
		}

		/// <summary>
		/// Restarts itself after each wait instead of looping. The chain stops as soon as the
		/// screen is destroyed, the logic is gone or Data.owner is set.
		/// </summary>
		private IEnumerator TryUpdateSquads()
		{
			yield return new WaitForSeconds(_updateDelay);

			if (this != null && _logic != null && _logic.Data.owner == null)
			{
				UpdateUnitsMenu();
				StartCoroutine(TryUpdateSquads());
			}
		}

		/// <summary>
		/// Creates a preview element the first time a squad id is seen and then reuses it, so
		/// redraws update elements in place.
		/// </summary>
		private PreviewSquadElement GetSquadElement(int squadId)
		{
			if (!_squadsElements.TryGetValue(squadId, out var element)) {
				element = _squadItemPrefab.InstantiateInParent<PreviewSquadElement>(_squadsContainer.transform, false);
				_squadsElements.Add(squadId, element);
			}
			
			return element;
		}

		private void UpdateSquads()
		{
			foreach (var squad in _dataCenter.SquadsModel)
			{
				var squadElement = GetSquadElement(squad.Id);

				string heroIcon = null;
				var isDeadHero = false;
				// The hero is found by casting heroId to an int index. A null entry leaves the
				// icon null and the hero counted as alive.
				if (squad.heroId != null) {
					var hero = _dataCenter.HeroesModel.Heroes[(int) squad.heroId];
					heroIcon = hero?.Def.smallIcon;
					if (hero != null) {
						isDeadHero = hero.Dead;
					}
				}

				string unitsIcon = null;
				bool isSupport = false;
				// The unit icon is resolved only when defId exists in the unit defs. A squad
				// counts as support when its unit def has spawning units.
				if (squad.defId != null && _dataCenter.Defs.units.ContainsKey(squad.defId)) {
					var def = new UnitDefInfoProvider(
						squad.defId,
						_dataCenter.ResearchModel.GetUnitLevel(squad.defId),
						_logic
					);
					unitsIcon = def.SmallIcon;
					isSupport = def.SpawningUnits != null;
				}

				squadElement.Init(heroIcon, unitsIcon, squad.count, isDeadHero, isSupport);
			}
		}

		/// <summary>
		/// Stops the polling coroutine so it cannot run against a disposed screen.
		/// </summary>
		protected override void OnDispose()
		{
			base.OnDispose();
			StopAllCoroutines();
		}

		public void UpdateUnitsMenu()
		{
			UpdateSquads();
			_trainSquadsMenu.TrySetUnitsMenuVisible(true);
		}

		public void GotoHome()
		{
			GameStateManager.ReturnHome();
		}
	}
}
