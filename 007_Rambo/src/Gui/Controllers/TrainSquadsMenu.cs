/*
 * Shows or hides the bottom bar of squad buttons on the player's own map, and runs the speedup of
 * training and reviving. SetEnvironment must be called first, because every other method reads the
 * data center, shared logic, GUI manager or ad watcher that it stores. TrySetUnitsMenuVisible
 * scans the training grounds to decide which of the two buttons to show. Each button setter then
 * recomputes whether the whole bar stays visible and may start a tutorial stage. OnSpeedupTraining
 * speeds up at once when the cost in the "real" resource is zero; otherwise it opens a speedup
 * dialog with buy, ad and, when the feature is available, free-recruiting buttons.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Elravan.Common;
using evtedor;
using UnityEngine;
using UnityEngine.UI;
using Rambo.Data;
using Rambo.Services;
using Rambo.Models;
using Rambo.SharedLogic;
using Rambo.Services.ViewServices;
using Rambo.Services.ModelServices;
using Elravan.SharedLogic;
using lanvetor;
using Elravan.Gui;
using Rambo.Extension;
using Rambo.Gui;
using Elravan.Locale;
using Rambo.Gui.Controllers.Speedup;
using Rambo.Gui.Controllers.Buttons;
using Rambo.Gui.Controllers.Elements;
using Rambo.Ads;

namespace Rambo.Gui.Controllers
{
	public class TrainSquadsMenu : MonoBehaviour
	{
		#region fields

		/// <summary>
		/// Bottom bar buttons, looked up by GameObject name; the setters expect entries named
		/// "StrengthenSquadsButton" and "SpeedupTrainingButton".
		/// </summary>
		[SerializeField] private GameObject[] _buttons;
		[SerializeField] private Text _speedupTrainingPrice;

		private IDataCenter _dataCenter;
		private ISharedLogic _logic;
		private IGuiManager _guiManager;
		/// <summary>
		/// True when the viewed state has no owner; only then can TrySetUnitsMenuVisible show the
		/// bar.
		/// </summary>
		private bool _isOwnState = false;

		private AdWatcher _adWatcher;

		#endregion fields

		#region methods

		public void SetEnvironment(IDataCenter dataCenter, ISharedLogic logic, IGuiManager guiManager)
		{
			_guiManager = guiManager;
			_dataCenter = dataCenter;
			_logic = logic;
			_isOwnState = _logic.Data.owner == null;
			// The ad watcher is disposed in OnDestroy. It feeds both the ad button of the speedup
			// dialog and the tutorial availability gate.
			_adWatcher = new AdWatcher(AdsManager.AdPlacements.SquadsSpeedup, null);
		}

		private GameObject GetBottomMenuButton(string name)
		{
			return _buttons.FirstOrDefault(button => button.name == name);
		}

		private bool IsAllBottomMenuButtonsHidden()
		{
			return _buttons.All(button => !button.activeSelf);
		}

		public void SetVisible(bool visible)
		{
			gameObject.SetActive(visible);
		}

		/// <summary>
		/// A button just shown forces the bar visible. A button just hidden hides the bar only once
		/// every button is inactive; for example, hiding the strengthen button while the speedup
		/// button is active leaves the bar shown.
		/// </summary>
		private void TestBottomMenuVisible(bool elementVisibleChanged)
		{
			if (elementVisibleChanged)
			{
				SetVisible(true);
			}
			else if (IsAllBottomMenuButtonsHidden())
			{
				SetVisible(false);
			}
		}

		public void SetStrengthenSquadsButtonVisible(bool visible)
		{
			GetBottomMenuButton("StrengthenSquadsButton").SetActive(visible);
			TestBottomMenuVisible(visible);

			if (visible)
			{ 
				StartStrengthenSquadsTutorial();
			}
		}

		public void SetSpeedupTrainingButtonVisible(bool visible)
		{
			GetBottomMenuButton("SpeedupTrainingButton").SetActive(visible);
			TestBottomMenuVisible(visible);

			if (visible)
			{
				// The price label is refreshed each time the speedup button is shown.
				UpdateSpeedUpAllCost();
				StartSpeedupTrainingTutorial();
			}
		}

		public void OnStrengthenSquads()
		{
			var vmFactory = new ViewModelFactory();
			_guiManager.ShareContainer(vmFactory);
			StrengthenSquadsDialogViewModel viewModel = vmFactory.CreateViewModel<StrengthenSquadsDialogViewModel>();

			_guiManager.ShowDialog<StrengthenSquadsDialogView>(false, false, viewModel);
		}

		public void OnSpeedupTraining()
		{
			PlayerResources speedupCost = _dataCenter.MapModel.GetSpeedupTrainingCost();
			int realCost = speedupCost.GetResource("real");

			// A cost of zero or less in "real" skips the dialog and speeds up directly.
			if (realCost <= 0)
			{
				DoSpeedupTraining();
				return;
			}

			SpeedupDialogView speedupDialog = _guiManager.ShowDialog<SpeedupDialogView>(false, false);

			SpeedupDialogViewModel speedupDialogViewModel = speedupDialog.ViewModel;

			LocalizedString headerText = GetSpeedupDialogHeaderText();
			LocalizedString dialogText = GetSpeedupDialogBodyText(realCost);

			speedupDialogViewModel.SetDialogTexts(headerText, dialogText);
			speedupDialogViewModel.AddBuyButton(speedupCost, () =>
			{
				DoSpeedupTraining();
				speedupDialog.Close();
			});

			// The ad button starts a reward ad watch and closes the dialog instead of speeding up
			// here.
			speedupDialogViewModel.TryAddAdButton(_adWatcher, "ad_squad_speedup".Localize(), () =>
			{
				SquadsSpeedupRewardAdWrapper.StartWatch();
				speedupDialog.Close();
			});

			if (_dataCenter.FreeRecruiting.FeatureAvailable)
			{
				AddFreeRecruitingButton(speedupDialog, realCost);
			}
		}

		private LocalizedString GetSpeedupDialogHeaderText()
		{
			return "speed_up_dialog_label".Localize().ToUpper();
		}

		public void TrySetUnitsMenuVisible(bool visible)
		{
			// Another player's state, or visible set to false, hides the whole bar. Otherwise each
			// button follows its own map check, strengthen first, then speedup.
			if (visible && _isOwnState)
			{
				SetStrengthenSquadsButtonVisible(HasEmptyUnitFreeSpace());
				SetSpeedupTrainingButtonVisible(HasTrainingSquads());
			}
			else
			{
				SetVisible(false);
			}
		}

		public void UpdateSpeedUpAllCost()
		{
			var speedupTrainigCost = _dataCenter.MapModel.GetSpeedupTrainingCost();
			int realCost = speedupTrainigCost.GetResource("real");
			_speedupTrainingPrice.text = realCost.ToString();
		}

		private void DoSpeedupTraining()
		{
			_dataCenter.MapModel.SpeedupTraining();
			_guiManager.TryGet<ScreenGlobal>(screen => screen.UpdateUnitsMenu());
		}

		/// <summary>
		/// True when at least one training ground is idle and has empty unit space; it returns on
		/// the first match.
		/// </summary>
		private bool HasEmptyUnitFreeSpace()
		{
			var trainingGrounds = _dataCenter.MapModel.GetMapItems<TrainingGroundModel>();

			foreach (TrainingGroundModel trainingGround in trainingGrounds)
			{
				if (trainingGround.State.stateId == "idle" &&
				    trainingGround.EmptyUnitFreeSpace() > 0)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// True when any ground is training or holds a dead hero, so the speedup button covers both
		/// training and reviving.
		/// </summary>
		private bool HasTrainingSquads()
		{
			var trainingGrounds = _dataCenter.MapModel.GetMapItems<TrainingGroundModel>();

			foreach (TrainingGroundModel trainingGround in trainingGrounds)
			{
				if (trainingGround.State.stateId == "training")
				{
					return true;
				}

				if (trainingGround.Hero != null && trainingGround.Hero.Dead)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Releases the ad watcher created in SetEnvironment.
		/// </summary>
		private void OnDestroy()
		{
			_adWatcher.Dispose();
		}

		private void StartStrengthenSquadsTutorial()
		{
			if (IsTutorialIsAvailable())
			{
				_logic.Commands.StartTutorialStage(ReservedTutorId.SpeedupUnitsPurchaseByVideo, true);
			}
		}

		private void StartSpeedupTrainingTutorial()
		{
			// The training tutorial also needs a positive "real" cost, so it does not start while
			// the speedup is free.
			if (IsTutorialIsAvailable() && _dataCenter.MapModel.GetSpeedupTrainingCost().GetResource("real") > 0)
			{
				_logic.Commands.StartTutorialStage(ReservedTutorId.SpeedupUnitsTrainingByVideo, true);
			}
		}

		/// <summary>
		/// Both tutorial stages share this gate: the ad must be available and neither stage done,
		/// so finishing either stage blocks the other.
		/// </summary>
		private bool IsTutorialIsAvailable()
		{
			if (_adWatcher.IsAvailable() &&
			    !_logic.Queries.IsTutorDone(ReservedTutorId.SpeedupUnitsPurchaseByVideo) &&
			    !_logic.Queries.IsTutorDone(ReservedTutorId.SpeedupUnitsTrainingByVideo))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Counts grounds in training and grounds with a dead hero to pick the locale keys.
		/// Example: two training and one dead hero give the training question, the combined key and
		/// a plural count of 3; zero training and one dead hero give the reviving question with the
		/// hero genitive.
		/// </summary>
		private LocalizedString GetSpeedupDialogBodyText(int realCost)
		{
			List<TrainingGroundModel> trainingGrounds = _dataCenter.MapModel.GetMapItems<TrainingGroundModel>();
			int lazarettesCount = 0;
			int declaredQueueSizeCount = 0;
			foreach (var item in trainingGrounds)
			{
				if (item.State.IsTraining())
				{
					declaredQueueSizeCount++;
				}
				if (item.Hero != null && item.Hero.Dead)
				{
					lazarettesCount++;
				}
			}

			string spedupMessage = declaredQueueSizeCount > 0 ? "training_speed_up_dialog_question" : "revivng_speed_up_dialog_question";
			string unitType;

			if (lazarettesCount > 0 && declaredQueueSizeCount > 0)
			{
				unitType = "speedup_all_training_dialog_text";

			}
			else
			{
				unitType = lazarettesCount > 0 ? "hero_genitive" : "squad_genitive";
			}

			LocalizedString dialogText = spedupMessage.Localize(unitType.LocalizeAsPlural(lazarettesCount + declaredQueueSizeCount).ToLower(), realCost);
			if (_dataCenter.FreeRecruiting.FeatureAvailable)
			{
				LocalizedString freeRecruitingStatus = _dataCenter.FreeRecruiting.GetSpeedupStatus();
				// The free-recruiting status is appended after a blank line, only while the
				// feature is available.
				dialogText = $"{dialogText}{Environment.NewLine + Environment.NewLine}{freeRecruitingStatus}".AsLocalized();
			}

			return dialogText;
		}

		/// <summary>
		/// Adds the subscription button and shows a timer until the next day start when the feature
		/// is active but not usable now. It then schedules a global tick at that time to refresh
		/// the texts, drop the timer and recheck availability.
		/// </summary>
		private void AddFreeRecruitingButton(SpeedupDialogView dialog, int realCost)
		{
			var vm = dialog.ViewModel;
			var subscriptionButtonViewModel = vm.AddSubscriptionButton<FreeRecruitingSpeedUpButtonViewModel>(dialog.Close);

			double time = _logic.Queries.GetNextDayStartTimeCurrentOffset(_logic.TimeProvider.GetTime());
			if (subscriptionButtonViewModel.IsFeatureActive && !subscriptionButtonViewModel.CanFeatureBeUsed)
			{
				vm.EnableTimer(time);
			}

			ITickEvent tick = _logic.GlobalTicks.AddAt(time, () =>
			{
				vm.SetDialogTexts(GetSpeedupDialogHeaderText(), GetSpeedupDialogBodyText(realCost));
				vm.DisableTimer();
				subscriptionButtonViewModel.UpdateFeatureAvailability();
			});

			// The tick is disposed when the dialog closes, so it no longer fires for a closed
			// dialog.
			dialog.CloseHandler += view =>
			{
				tick.Dispose();
				tick = null;
			};
		}

		#endregion methods
	}
}
