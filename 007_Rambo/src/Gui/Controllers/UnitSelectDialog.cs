/*
 * Fills a grid with one item per unit, in the research model's sorted order, optionally padded
 * with "coming soon" placeholders up to eight slots. Four entry points set up the items:
 * recruiting at a training ground, or choosing a unit for a squad template, an NPC chain event or
 * a clan war attack. Each entry point stores a _backAction that Back runs before closing. In all
 * modes but template, opening a unit's info dialog closes this one and passes a callback that
 * rebuilds it in the same mode.
 */
using System;
using Elravan.Locale;
using Rambo.Gui.Data;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
	[Resource("Gui/UnitSelectDialog/UnitSelectDialog")]
	public class UnitSelectDialog : GuiController
	{
		[SerializeField] private Text _title;
		[SerializeField] private GridLayoutGroup _grid;
		[SerializeField] private GameObject _itemPrefab;
		[SerializeField] private GameObject _comingSoonPrefab;

		/// <summary>
		/// Upper bound on grid slots. Placeholders fill from the defined unit count up to this
		/// value.
		/// </summary>
		private const int MaxUnitTypes = 8;
		
		private Action _backAction;
		
		public void InitRecruit(TrainingGroundModel trainingGround)
		{
			// In recruit mode, going back reopens the training dialog for the same ground.
			_backAction = () => { _guiManager.ShowDialog<TrainingDialog>().Init(trainingGround.ItemId); };

			InitItems("training_ground_select_unit_title", 
			(defId, unitItem, availableForEvent) =>
			{
				unitItem.InitSquad(_logic, _guiManager, _dataCenter, trainingGround, defId);
				// If the ground is training a different unit, recruiting waits for a yes/no
				// confirmation. Picking the unit already in training just goes back. An idle
				// ground recruits at once.
				unitItem.TrainingStarted += (unitDefId, enough) =>
				{
					if (trainingGround.State.stateId == "training")
					{
						if (trainingGround.UnitDefId != unitDefId)
						{
							SimpleDialog dialog = _guiManager.ShowDialog<SimpleDialog>();
							dialog.InitYesNoDialog(
								"training_change_label".Localize(),
								"training_change_question".Localize(),
								"continue_button".Localize(),
								"cancel_button".Localize()
							);
							dialog.OnYesCallback += () =>
							{
								trainingGround.RecruitUnits(unitDefId, !enough, false);
								// Back also runs _backAction, so the training dialog is reopened
								// after recruiting.
								Back();
							};
						}
						else
						{
							Back();
						}
					}
					else
					{
						trainingGround.RecruitUnits(unitDefId, !enough, false);
						Back();
					}
				};
				unitItem.InfoClicked += (unitDefId) =>
				{
					var unit = _dataCenter.Defs.units[unitDefId];
					InfoDialogEntry entry = InfoDialogEntry.Create(unit, unitDefId, _dataCenter.ResearchModel.GetUnitLevel(unitDefId), trainingGround.ItemId, _logic,
						_dataCenter.PerkManager);
					var dialog = _guiManager.ShowDialog<ResearchItemInfoDialog>();
					dialog.Init(entry, () =>
					{
						_guiManager.ShowDialog<UnitSelectDialog>().InitRecruit(trainingGround);
					});
					Close();
				};
			});
		}

		public void InitTemplate(int squadId, string currentUnitDefId, Action<string> backAction)
		{
			_backAction = () => { backAction(null); };
			
			InitItems("training_ground_select_unit_title",
				(defId, unitItem, availableForEvent) =>
				{
					// Flags the unit already assigned to this slot so the item can mark it as
					// current.
					bool current = defId == currentUnitDefId;
					unitItem.InitTemplate(_logic, _guiManager, _dataCenter, squadId, defId, current);
					unitItem.TrainingStarted += (unitDefId, enough) =>
					{
						// The chosen id goes to the caller, and then Close is called directly
						// rather than Back, so _backAction is not run.
						backAction(unitDefId);
						Close();
					};
					unitItem.InfoClicked += (unitDefId) =>
					{
						var unit = _dataCenter.Defs.units[unitDefId];
						InfoDialogEntry entry = InfoDialogEntry.Create(unit, unitDefId, _dataCenter.ResearchModel.GetUnitLevel(unitDefId), squadId, 
							_logic, _dataCenter.PerkManager);
						var dialog = _guiManager.ShowDialog<ResearchItemInfoDialog>();
						// In template mode, the info dialog opens on top without closing this
						// dialog and gets no reopen callback.
						dialog.Init(entry);
					};
				});
		}

		public void InitNpcChain(int squadId, string currentUnitDefId, string chainEventId, Action<string> backAction)
		{
			_backAction = () => { backAction(null); };
			
			InitItems("clan_war_units_choose_units_title",
				(defId, unitItem, availableForEvent) =>
				{
					bool current = defId == currentUnitDefId;
					// availableForEvent comes from the chain's list of available units.
					unitItem.InitNpcChain(_logic, _guiManager, _dataCenter, defId, squadId, availableForEvent, 
						current, chainEventId);
					unitItem.TrainingStarted += (unitDefId, enough) =>
					{
						backAction(unitDefId);
						Close();
					};
					unitItem.InfoClicked += (unitDefId) =>
					{
						var unit = _dataCenter.Defs.units[unitDefId];
						InfoDialogEntry entry = InfoDialogEntry.Create(unit, unitDefId, _dataCenter.ResearchModel.GetUnitLevel(unitDefId), squadId, 
							_logic, _dataCenter.PerkManager);
						var dialog = _guiManager.ShowDialog<ResearchItemInfoDialog>();
						dialog.Init(entry, () =>
						{
							UnitSelectDialog unitsScreen = _guiManager.ShowDialog<UnitSelectDialog>();
							unitsScreen.InitNpcChain(squadId, currentUnitDefId, chainEventId, backAction);
						});
						Close();
					};
				}, _logic.Queries.NpcChain.GetAvailableUnits(chainEventId), false);
		}
		
		public void InitClanWar(int squadId, int attackIndex, string currentUnitDefId, Action<string> backAction)
		{
			_backAction = () => { backAction(null); };
			
			InitItems("clan_war_units_choose_units_title",
				(defId, unitItem, availableForEvent) =>
				{
					bool current = defId == currentUnitDefId;
					unitItem.InitClanWar(_logic, _guiManager, _dataCenter, squadId, attackIndex, defId, current);
					unitItem.TrainingStarted += (unitDefId, enough) =>
					{
						backAction(unitDefId);
						Close();
					};
					unitItem.InfoClicked += (unitDefId) =>
					{
						var unit = _dataCenter.Defs.units[unitDefId];
						InfoDialogEntry entry = InfoDialogEntry.Create(unit, unitDefId, _dataCenter.ResearchModel.GetUnitLevel(unitDefId), squadId, 
							_logic, _dataCenter.PerkManager);
						var dialog = _guiManager.ShowDialog<ResearchItemInfoDialog>();
						Action reopenAction = () =>
						{
							UnitSelectDialog unitsScreen = _guiManager.ShowDialog<UnitSelectDialog>();
							unitsScreen.InitClanWar(squadId, attackIndex, currentUnitDefId, backAction);
						};
						// Same flow as the NPC chain mode, with an extra true flag passed to the
						// info dialog.
						dialog.Init(entry, reopenAction, true);
						Close();
					};
				});
		}
		
		private void InitItems(string title, Action<string, UnitSelectItem,bool> initItem, string [] availableUnits = null, bool showCommingSoon = true)
		{
			_title.text = title.Localize().ToUpperInvariant();
			foreach (var defId in _dataCenter.ResearchModel.GetSortedUnits())
			{
				UnitSelectItem unitItem = _itemPrefab.InstantiateInParent<UnitSelectItem>(_grid.transform);
				// Any item that enters the shop closes this dialog.
				unitItem.ShopEntered += () => Close();
				// With no availability list, every unit counts as available. Otherwise, membership
				// is an exact string match; for example, the list {"a","b"} makes "c" unavailable.
				initItem(defId, unitItem, availableUnits == null ? true : Array.Exists(availableUnits, e=>e==defId));
			}

			if (showCommingSoon)
			{
				// Counting starts at the number of defined units. With 5 defined units, 3
				// placeholders are added; with 8 or more, none are.
				for (int i = _logic.Defs.units.Count; i < MaxUnitTypes; i++)
				{
					var soonItem = _comingSoonPrefab.InstantiateInParent<ComingSoonItem>(_grid.transform);
					soonItem.Init();
				}
			}
		}

		/// <summary>
		/// Runs the current mode's back action, if any, and then closes.
		/// </summary>
		public void Back()
		{
			if (_backAction != null)
			{
				_backAction();
			}
			Close();
		}

		public override bool OnAndroidBackButton()
		{
			Back();
			// Returning true reports the Android back press as handled.
			return true;
		}
	}
}
