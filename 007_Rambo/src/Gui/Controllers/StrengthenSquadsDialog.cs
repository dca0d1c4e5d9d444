/*
 * Builds a dialog that offers to fill every training ground on the map that still has free unit
 * space, either by paying normally, by paying instantly or after a rewarded ad. Init must run
 * first. It snapshots the grounds, stores one non-instant recruit cost per idle ground, fills the
 * price texts and adds one grid item per unit icon. The hire and ad buttons pass the stored costs
 * to ResourceSpendTool and then call the shared recruit command. The instant button asks for
 * confirmation and then recruits each idle ground directly, and each path ends by refreshing the
 * units menus.
 */
using Elravan.Gui;
using Rambo.Ads;
using Rambo.Gui;
using Rambo.Models;
using Rambo.Tutorial;
using Rambo.Utils;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Elravan.Locale;
using Rambo.Tools;
using Rambo.SharedLogic;
using System.Collections.Generic;

namespace Rambo.Gui.Controllers
{
	[Resource("Gui/StrengthenSquadsDialog")]
	public class StrengthenSquadsDialog : GuiController
	{
		[SerializeField] private GameObject _unitTemplate;
		[SerializeField] private GameObject _unitsGrid;
		[SerializeField] private Text _textPrice;
		[SerializeField] private Text _textPriceAd;
		[SerializeField] private Text _textInstantPrice;
		[SerializeField] private SpecialButton _adSpeedupButton = null;
		/// <summary>
		/// Created in Init and disposed in OnDispose, so Init has to run before the dialog is
		/// disposed.
		/// </summary>
		private AdWatcher _adWatcher;

		/// <summary>
		/// These are the grounds that had free unit space when Init ran. Idle state is checked
		/// again at each use, so a ground that is no longer idle is skipped by pricing and by
		/// instant hiring.
		/// </summary>
		private TrainingGroundModel[] _trainingGrounds;
		/// <summary>
		/// Holds one non-instant recruit cost per ground that was idle during Init, and the hire
		/// and ad paths spend exactly this list.
		/// </summary>
		private List<PlayerResources> _costs;

		protected override void OnDispose()
		{
			_adWatcher.Dispose();
			base.OnDispose();
		}

		public void Init()
		{
			_trainingGrounds = _dataCenter.MapModel.GetMapItems<TrainingGroundModel>()
				.Where(item => item.EmptyUnitFreeSpace() > 0).ToArray();
			_costs = new List<PlayerResources>();

			_adWatcher = new AdWatcher(AdsManager.AdPlacements.HireSpeedup, UpdateAdButton);
			UpdateAdButton();
			// Free space is summed per unit icon, so two idle grounds sharing an icon with 3 and 2
			// free places give a single grid item showing 5.
			Dictionary<string, int> units = new Dictionary<string, int>();

			for (int i = 0; i < _trainingGrounds.Length; i++)
			{
				TrainingGroundModel tg = _trainingGrounds[i];
				if (tg.State.stateId != "idle")
					continue;

				UnitDefInfoProvider def = tg.GetNewUnitDefInfoProvider();
				
				string icon = def != null ? def.Icon : tg.IconName;

				int space = tg.EmptyUnitFreeSpace();

				if (!units.ContainsKey(icon))
				{
					units.Add(icon, space);
				}
				else
					units[icon] += space;
				
				var cost = tg.CalculateUnitRecruitCost(false);
				_costs.Add(cost);
			}

			_textPrice.text = Formatter.SplitNumber(GetPrice(false).GetResource("bucks"));
			_textPriceAd.text = Formatter.SplitNumber(GetPrice(false).GetResource("bucks"));
			_textInstantPrice.text = Formatter.SplitNumber(GetPrice(true).GetResource("real"));

			foreach (var item in units)
			{
				_unitTemplate.InstantiateInParent<StrengthenSquadsDialogUnitItem>(_unitsGrid.transform).Init(item.Key, item.Value);
			}
		}

		public void OnCloseClicked()
		{
			Close();
		}

		private void UpdateAdButton()
		{
			if (_adSpeedupButton == null)
			{
				return;
			}
			// A null watcher, which is the case if it calls back before the assignment in Init
			// completes, hides the button.
			_adSpeedupButton.gameObject.SetActive(_adWatcher != null && _adWatcher.IsAvailable());
		}

		public void OnHireButtonClicked()
		{
			StrengthenSquads(ProcessStrengthenSquads);
			Close();
		}

		private void StrengthenSquads(ResourceSpendTool.Callback onDone)
		{
			ResourceSpendTool.Process(
				_costs.ToArray(),
				false,
				_guiManager,
				_dataCenter.PlayerModel.GetResourcesCost, null,
				_dataCenter.PlayerModel.Resources,
				onDone);
		}

		private void ProcessStrengthenSquads(bool resourcesEnough, bool hasFreeBuilders)
		{
			// Passes the negation of resourcesEnough as the command's first flag, and
			// hasFreeBuilders is not used.
			_logic.Commands.RecruitUnitsToAllSquads(!resourcesEnough, false, UpdateTrainUnitsMenu);
		}

		private void ProcessStrengthenSquadsWithAds(bool resourcesEnough, bool hasFreeBuilders)
		{
			_logic.Commands.RecruitUnitsToAllSquads(!resourcesEnough, false, () =>
			{
				UpdateTrainUnitsMenu();
				ReinforceSpeedupRewardAdWrapper.StartWatch();
			});
		}

		/// <summary>
		/// Sums the recruit cost of every currently idle ground, so idle costs of 100 and 250 bucks
		/// give 350; instant=true sums the instant costs instead.
		/// </summary>
		private PlayerResources GetPrice(bool instant)
		{
			PlayerResources result = new PlayerResources();
			foreach (TrainingGroundModel tg in _trainingGrounds)
			{
				if (tg.State.stateId != "idle")
					continue;

				var res = tg.CalculateUnitRecruitCost(instant);

				result += res;
			}

			return result;
		}

		public void OnInstantlyHireButtonClicked()
		{
			PlayerResources price = GetPrice(true);
			int priceInReal = price.GetResource("real");

			var dialog = _guiManager.ShowDialog<SimpleDialog>();
			dialog.InitOkDialog(
				"instantly_hire_title".Localize(),
				"instantly_hire_text".Localize(priceInReal),
				priceInReal.ToString().AsLocalized());
			dialog.InitCostCheck(price);
			// This handler runs when OK is pressed in the confirm dialog, after this dialog has
			// already been closed, and it reads _trainingGrounds from this instance.
			dialog.OnOkCallback += ProcessInstantStrengthenSquads;

			Close();
		}

		public void OnAdButtonClicked()
		{
			StrengthenSquads(ProcessStrengthenSquadsWithAds);
			Close();
		}

		private void ProcessInstantStrengthenSquads()
		{
			foreach (TrainingGroundModel tg in _trainingGrounds)
			{
				if (tg.State.stateId != "idle")
					continue;

				tg.RecruitUnits(tg.UnitDefId, false, true);
			}

			UpdateTrainUnitsMenu();
		}

		private void UpdateTrainUnitsMenu()
		{
			_guiManager.TryGet<ScreenGlobal>(screen =>
			{
				screen.UpdateUnitsMenu();
			});
			_guiManager.TryGet<ScreenLocal>(screen =>
			{
				screen.TrySetUnitsMenuVisible(true);
			});
		}
	}
}
