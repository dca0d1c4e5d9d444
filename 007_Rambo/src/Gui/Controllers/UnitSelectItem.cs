/*
 * Shows one selectable unit entry in a unit selection list. Each of four Init methods works out
 * cost and capacity for its setting (training ground, NPC chain, clan war, template), then calls
 * InitCommon to fill the price, count and icon. Restriction and capacity checks follow, and they
 * may call SetDisabled, which stores a message and greys out the entry. Train reads that state: a
 * stored message blocks training, the three non-squad inits skip the resource check, and InitSquad
 * goes through ResourceSpendTool. The outcome is reported through TrainingStarted, InfoClicked or
 * ShopEntered, which are cleared on destroy.
 */
using System;
using Elravan;
using Elravan.Locale;
using Elravan.Server;
using Rambo.Extension;
using Rambo.Gui.Data;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Tools;
using Rambo.Utils;
using Rambo.Utils.GuiEffect;
using lanvetor;
using lanvetor.rambo.client.queries;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
	public class UnitSelectItem: MonoBehaviour
	{
		/// <summary>
		/// Price tint used when the player cannot afford the cost.
		/// </summary>
		public static readonly Color NoMoneyColor = Converter.HexToColor(0xFF9D93);

		[SerializeField]
		private Tutorial.SpecialButton _mainButton;
		[SerializeField]
		private GameObject _unitSpaceBlock;
		[SerializeField]
		private Text _unitSpace;
		[SerializeField]
		private GameObject _priceAndTimeBlock;
		[SerializeField]
		private Text _restriction;
		[SerializeField]
		private Text _price;
		[SerializeField]
		private Text _trainTime;
		[SerializeField]
		private RectTransform _timeBlock;
		[SerializeField]
		private GameObject _unitIconPrefab;
		[SerializeField]
		private RectTransform _unitIconContainer;

		private string _unitDefId;
		private IDataCenter _dataCenter;
		private PlayerResources _cost;
		private IGuiManager _guiManager;
		private string _restrictionMsg;
		private UnitIcon _unitIcon;
		/// <summary>
		/// Set true by InitNpcChain, InitClanWar and InitTemplate; InitSquad leaves it false, so
		/// only squad entries go through the resource spend flow in Train.
		/// </summary>
		private bool _skipResourceCheck;

		public event Action<string, bool> TrainingStarted;
		public event Action<string> InfoClicked;
		public event Action ShopEntered;

		public void InitSquad(ISharedLogic logic, IGuiManager guiManager, IDataCenter dataCenter, TrainingGroundModel trainingGround, string unitDefId)
		{
			UnitDef unitDef = logic.Defs.units[unitDefId];
			// Integer division turns ground capacity into a unit count; for example 20 space with
			// a unit needing 3 gives 6. Units already queued count against it only when the ground
			// holds this same unit type.
			int availableCapacity = trainingGround.CalculateCapacity() / unitDef.requiredSpace.Value;
			if (trainingGround.UnitDefId == unitDefId)
				availableCapacity -= trainingGround.CalculateUnitCount();

			UnitDefInfoProvider infoGetable = new UnitDefInfoProvider(unitDefId, 0, logic);
			InitCommon(guiManager, dataCenter, unitDefId, trainingGround.CalculateUnitRecruitCost(unitDefId, false), availableCapacity, infoGetable);

			// Runs after InitCommon because that is where _dataCenter is set.
			int level = _dataCenter.ResearchModel.GetUnitLevel(unitDefId);
			// The cast to long keeps the product from overflowing int; for example 6 units at
			// 30000 ms each give 180000 ms. A non-positive total shows "0".
			long trainTimeMs = availableCapacity * (long)unitDef.levels[level].trainDuration;

			_trainTime.text = trainTimeMs > 0 ? Converter.MsToFormatedString(trainTimeMs, false, false, false) : "0";

			RestrictionFlags unsatisfied;
			// Capacity and price checks run only when the restriction is met. Full or no-room
			// cases come first, then a ground already training this unit, then the price tint.
			if (CheckUnitDefRestriction(unitDef, out unsatisfied))
			{
				if (availableCapacity <= 0)
				{
					if (trainingGround.UnitDefId == unitDefId)
						SetDisabled("training_ground_already_full".Localize());
					else
						SetDisabled("training_ground_not_enough_room".Localize());
				}
				else
					if (trainingGround.State.stateId == "training" && trainingGround.UnitDefId == unitDefId)
				{
					SetDisabled("training_ground_is_filling".Localize());
				}
				else
					if (!_dataCenter.PlayerModel.IsResourcesEnough(_cost))
					{
						_price.color = NoMoneyColor;
					}
			}
		}

		private bool CheckUnitDefRestriction(lanvetor.rambo.defData.UnitDef unitDef, out RestrictionFlags unsatisfied)
		{
			// Only an unmet headquarters level produces a message, showing the required zero-based
			// level plus one. Other unmet restrictions return false without disabling the entry.
			var isRestrictionSatisfied = _dataCenter.RestrictionManager.IsRestrictionSatisfied(unitDef.restriction, out unsatisfied);
			int buildingLevel;
			if (!isRestrictionSatisfied)
			{
				if (unsatisfied.HasFlag(RestrictionFlags.BuildingsLevel) &&
					unitDef.restriction.HasHeadquartersRestriction(out buildingLevel))
				{
					SetDisabled("need_to_upgrade_headquarters".Localize(buildingLevel + 1));
				}
			}

			return isRestrictionSatisfied;
		}

		public void InitNpcChain(ISharedLogic logic, IGuiManager guiManager, IDataCenter dataCenter, string unitDefId, int squadId, bool availableForEvent, bool isCurrentUnit, string chainEventId)
		{
			// Here cost and capacity come from the NPC chain and squad models, and the training
			// time block is hidden.
			_skipResourceCheck = true;
			if (_timeBlock != null)
			{
				_timeBlock.gameObject.SetActive(false);
			}

			UnitDef unitDef = logic.Defs.units[unitDefId];
			UnitDefInfoProvider infoGetable = new UnitDefInfoProvider(unitDefId, 0, logic);

			PlayerResources cost = dataCenter.NpcChainsModel.GetUnitHireCost(chainEventId, squadId, unitDefId);
			int capacity = dataCenter.SquadsModel.GetUnitCapacity(squadId, unitDefId);

			InitCommon(guiManager, dataCenter, unitDefId, cost, capacity, infoGetable);
			// An unavailable unit is disabled before any restriction check, and the method returns
			// early.
			if (!availableForEvent)
			{
				SetDisabled("npcchain_units_dialog_unavailable_units".Localize());
				return;
			}

			RestrictionFlags unsatisfied;
			var isRestrictionSatisfied = CheckUnitDefRestriction(unitDef, out unsatisfied);
			if (isRestrictionSatisfied)
			{
				if (isCurrentUnit)
					SetDisabled("training_ground_already_full".Localize());
				else if (capacity < 1)
					SetDisabled("training_ground_not_enough_room".Localize());
				else if (!_dataCenter.PlayerModel.IsResourcesEnough(cost))
					_price.color = NoMoneyColor;
			}
		}

		public void InitClanWar(ISharedLogic logic, IGuiManager guiManager, IDataCenter dataCenter, int squadId, int attackIndex, string unitDefId, bool isCurrentUnit)
		{
			_skipResourceCheck = true;
			ClanWarSquad squad = null;

			DispatchingDictionary<int, ClanWarSquad, ClanWarSquad> attackSquads;
			// clanWarSquads may be null or lack this attack index; squad then stays null.
			if (logic.Data.self.clanWarSquads != null && logic.Data.self.clanWarSquads.TryGetValue(attackIndex, out attackSquads))
				attackSquads.TryGetValue(squadId, out squad);

			UnitDef unitDef = logic.Defs.units[unitDefId];

			ReturnType_calculateClanWarUnitRecruit unitsCountInSquadAfterRecruit = logic.Queries.CalculateClanWarUnitRecruit(attackIndex, squadId, unitDefId);

			int availableCapacityForSquad = unitsCountInSquadAfterRecruit.count;
			// When the squad's current unit type disagrees with isCurrentUnit, capacity comes from
			// GetUnitsCapacity instead of the recruit query's count.
			bool squadIsCurrent = squad != null && squad.units != null && squad.units.defId == unitDefId;
			if (squadIsCurrent != isCurrentUnit)
				availableCapacityForSquad = logic.Queries.GetUnitsCapacity(squadId, unitDefId);
			
			UnitDefInfoProvider infoGetable = new UnitDefInfoProvider(unitDefId, 0, logic);
			InitCommon(guiManager, dataCenter, unitDefId, PlayerResources.Create(unitsCountInSquadAfterRecruit.cost), availableCapacityForSquad, infoGetable);

			RestrictionFlags unsatisfied;
			// Inline restriction check; the else branch repeats the headquarters message that
			// CheckUnitDefRestriction would produce.
			if (_dataCenter.RestrictionManager.IsRestrictionSatisfied(unitDef.restriction, out unsatisfied))
			{
				if (isCurrentUnit)
				{
					SetDisabled("training_ground_already_full".Localize());
				}
				else
				{
					if (availableCapacityForSquad <= 0)
					{
						SetDisabled("training_ground_not_enough_room".Localize());
					}
					else if (!_dataCenter.PlayerModel.IsResourcesEnough(_cost))
					{
						_price.color = NoMoneyColor;
					}
				}
			}
			else
			{
				int highRequirementLevel;
				if (unsatisfied.HasFlag(RestrictionFlags.BuildingsLevel) &&
				    unitDef.restriction.HasHeadquartersRestriction(out highRequirementLevel))
				{
					SetDisabled("need_to_upgrade_headquarters".Localize(highRequirementLevel + 1));
				}
			}
		}

		public void InitTemplate(ISharedLogic logic, IGuiManager guiManager, IDataCenter dataCenter, int squadId, string unitDefId, bool isCurrentUnit)
		{
			_skipResourceCheck = true;
			// squadId doubles as the map item id of the training ground. Unlike the other inits,
			// the info provider gets the real research level.
			TrainingGroundModel model = dataCenter.MapModel.GetMapItem<TrainingGroundModel>(squadId);
			UnitDef unitDef = logic.Defs.units[unitDefId];
			var capacity = model.CalculateUnitCapacity(unitDefId);

			int level = dataCenter.ResearchModel.GetUnitLevel(unitDefId);
			UnitDefInfoProvider infoGetable = new UnitDefInfoProvider(unitDefId, level, logic);

			PlayerResources cost = model.CalculateUnitRecruitCost(unitDefId, false);

			InitCommon(guiManager, dataCenter, unitDefId, cost, capacity, infoGetable);

			long trainTimeMs = capacity * (long)unitDef.levels[level].trainDuration;

			_trainTime.text = trainTimeMs > 0 ? Converter.MsToFormatedString(trainTimeMs, false, false, false) : "0";

			RestrictionFlags unsatisfied;
			if (CheckUnitDefRestriction(unitDef, out unsatisfied))
			{
				// Capacity is checked before isCurrentUnit here, so a full current unit shows "not
				// enough room".
				if (capacity <= 0)
				{
					SetDisabled("training_ground_not_enough_room".Localize());
				}
				else if (isCurrentUnit)
				{
					SetDisabled("training_ground_already_full".Localize());
				}
			}
		}

		private void InitCommon(IGuiManager guiManager, IDataCenter dataCenter, string unitDefId, PlayerResources cost, int count, UnitDefInfoProvider infoProvider)
		{
			_guiManager = guiManager;

			_dataCenter = dataCenter;
			_unitDefId = unitDefId;
			_mainButton.TutorialName = "UnitSelect-" + unitDefId;
			_cost = cost;
			// A negative bucks amount is displayed as 0.
			int buckCost = _cost.GetResource("bucks");
			_price.text = (buckCost < 0 ? 0 : buckCost).ToString();
			_unitSpace.text = count.ToString();

			// Each call creates a new icon under the container, and its info callback routes to
			// Info.
			_unitIcon = _unitIconPrefab.InstantiateInParent<UnitIcon>(_unitIconContainer, false);
			_unitIcon.Init(infoProvider.Icon, infoProvider.IsMutatedAbilities, Info);
		}

		private void SetDisabled(string message)
		{
			// A non-null message is what makes Train refuse to start.
			_restrictionMsg = message;
			_restriction.gameObject.SetActive(true);
			_restriction.text = _restrictionMsg;
			_priceAndTimeBlock.SetActive(false);
			_unitSpaceBlock.SetActive(false);

			_unitIcon.Desaturate();
		}

		public void Train()
		{
			// A blocked entry plays the exclaim animation on the restriction text instead of
			// training.
			if (_restrictionMsg != null)
			{
				var anim = _restriction.GetComponent<Animator>();

				if (anim != null)
				{
					anim.Play("Exclaim");
				}
				else
				{
					Elravan.Log.Tracer.LogWarning("Animator should be defined to play animation", Elravan.Log.TagType.Graphics);
				}

				return;
			}

			if (_skipResourceCheck)
			{
				// Reports the resources as enough without checking them.
				StartTraining(true, true);
				return;
			}

			// ShopEntered is passed as its current delegate value, so it is null if nobody has
			// subscribed yet. StartTraining is the callback for the spend result.
			ResourceSpendTool.Process(_cost, _guiManager, _dataCenter.PlayerModel.GetResourcesCost, _dataCenter.PlayerModel.Resources,
				StartTraining, ShopEntered, null);
		}

		/// <summary>
		/// The builders flag is ignored; only the enough flag is forwarded with the unit id.
		/// </summary>
		private void StartTraining(bool enough, bool builders)
		{
			if (TrainingStarted != null)
                TrainingStarted(_unitDefId, enough);
		}
		
		private void Info()
		{
			if (InfoClicked != null)
                InfoClicked(_unitDefId);
		}

		void OnDestroy()
		{
			// Dropping subscribers on destroy stops them from being held by a destroyed item.
			TrainingStarted = null;
			InfoClicked = null;
			ShopEntered = null;
		}
	}
}
