/*
 * Shows the player's airport contracts as a scrolling list of items, one per contract slot, with a
 * shared tooltip and a label for the daily contracts left. Init destroys any old items, builds new
 * ones from the airport model and subscribes to contract count changes. A count change rebuilds
 * the whole list through Init. Toggling an item shows or hides the tooltip, and toggling can be
 * locked from outside. Closing clears the items and restores the main GUI. Disposing unsubscribes
 * and refreshes the main screen.
 */
using System.Collections.Generic;
using System.Linq;
using Elravan.Locale;
using Rambo.Gui.Controllers.Elements;
using Rambo.Models;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;
using Contract = Rambo.Gui.Controllers.Elements.ContractItem;

namespace Rambo.Gui.Controllers
{
	[Resource("Gui/ScreenContracts")]
	public class ScreenContracts : GuiController, IScrollLockable, ITogglesLockable
	{
		[SerializeField]
		Text _contractsCount = null;
		
		[SerializeField]
		private Button _closeButton = null;
		
		[SerializeField]
		private Button _infoButton = null;
		
		[SerializeField]
		private GameObject _contractItemPrefab = null;
		
		[SerializeField]
		private RectTransform _contractsContainer = null;
		
		[SerializeField]
		protected ScrollRect _scrollRect = null;
		
		[SerializeField]
		private ContractItemTooltip _contractTooltip = null;

		private AirportModel _airportModel;
		private List<Contract> _contracts = new List<Contract>();
		private bool _togglesLocked;

		
		/// <summary>
		/// Takes the model's count of models with a contract first. Only when that is zero does it
		/// fall back to counting items that are active in the hierarchy.
		/// </summary>
		public int getShownContractsCount()
		{
			int shownContracts = _airportModel.getModelsWithContractCount();
			if (shownContracts == 0) {
				shownContracts = _contracts.FindAll(x => x.gameObject.activeInHierarchy).Count;
			}

			return shownContracts;
		}

		public void Init(AirportModel airportModel)
		{
			ClearContent();
			_guiManager.TryGet<ScreenMain>((mainScreen) => { mainScreen.UpdateView(); });
			_airportModel = airportModel;
			_airportModel.ContractsCountChange += OnContractsCountChanged;
			InitializeContracts();
			OnContractDataUpdated();
			_guiManager.TryGet<ScreenMain>(screen => screen.HideInfoPanelsButtons());
		}

		/// <summary>
		/// Unsubscribes before calling Init, because Init subscribes again. Without this, each
		/// count change would add one more handler.
		/// </summary>
		private void OnContractsCountChanged(int count)
		{
			_airportModel.ContractsCountChange -= OnContractsCountChanged;
			Init(_airportModel);
		}

		public void LockScroll(bool value)
		{
			_scrollRect.enabled = !value;
		}

		public void OnScroll(Vector2 scrollPos)
		{
			if (_contractTooltip.Owner != null) {
				_contractTooltip.UpdatePosition();
			}
		}

		/// <summary>
		/// Destroys the item GameObjects and empties the list, so a rebuild never leaves stale
		/// items in the container.
		/// </summary>
		private void ClearContent()
		{
			foreach (var item in _contracts) {
				Destroy(item.gameObject);
			}
			_contracts.Clear();
		}

		private void InitializeContracts()
		{
			// The slot count comes from the player's airport data, and the loop index is passed to
			// getContractModel as the slot index.
			for (int i = 0; i < _logic.Data.self.airport.contractSlots.Count; ++i)
			{
				var contract = _contractItemPrefab.InstantiateInParent(_contractsContainer, false);
				contract.SetActive(true);
				var cnt = contract.GetComponent<Contract>();
				cnt.Init(_airportModel, _airportModel.getContractModel(i), _logic, _guiManager, _dataCenter);
				cnt.Toggled += OnElementToggled;
				cnt.ContractDataUpdated += OnContractDataUpdated;
				cnt.CloseDialog += Close;
				
				_contracts.Add(cnt);
			}

			checkSlotVisibility();
		}

		/// <summary>
		/// When no contracts are available and none are shown, the first item gets
		/// UpdateContractData(false). Otherwise nothing changes.
		/// </summary>
		private void checkSlotVisibility()
		{
			var availableSlots = _logic.Queries.GetAvailableContracts();

			if (availableSlots != 0 || getShownContractsCount() != 0) {
				//открыты
				return;
			}
			
			//закрыты 
			var firstAvailable = _contracts.First();
			firstAvailable.UpdateContractData(false);
		}

		/// <summary>
		/// Turns every toggle in the container off, then fills the label with the daily maximum
		/// minus the completed count. For example, with a maximum of 10 and 3 completed, "7" is
		/// passed to the localized string.
		/// </summary>
		void OnContractDataUpdated()
		{
			_contractsContainer.GetComponent<ToggleGroup>().SetAllTogglesOff();

			_contractsCount.text =
				"available_contracts".Localize((_logic.Defs.commonVariables.maxDailyContractsCount -
			                                    _logic.Data.self.airport.completedContractsCount).ToString());
		}

		public void LockToggles(bool value)
		{
			_togglesLocked = value;
		}

		/// <summary>
		/// Ignored while toggles are locked. Switching off hides the tooltip. Switching on shows it
		/// only for contracts in the "Empty" or "Ready" state.
		/// </summary>
		private void OnElementToggled(Contract elem, bool on)
		{
			if (_togglesLocked) {
				return;
			}
			
			if (!on) {
				_contractTooltip.Hide();
				return;
			}

			if (elem.Contract.State == "Empty" || elem.Contract.State == "Ready") {
				_contractTooltip.Show(elem);
			}
		}

		/// <summary>
		/// The GUI is restored and this screen is moved to the last sibling before the base close
		/// logic runs.
		/// </summary>
		protected override void OnClose()
		{
			ClearContent();
			GuiManagerTools.ShowGui(_guiManager, _dataCenter, _logic.Clan);
			transform.SetAsLastSibling();
			base.OnClose();
		}

		/// <summary>
		/// Если возвращет 'true' - скрин будет показан в отдельном Canvas.
		/// В этом случае в Prefab'е нужно в корневой элемент добавить связку Canvas + GraphicsRaycaster
		/// </summary>
		public override bool IsCanvasRequired() => true;

		public override bool OnAndroidBackButton()
		{
			Close();
			return true;
		}
		
		protected override void OnDispose()
		{
			base.OnDispose();
			_airportModel.ContractsCountChange -= OnContractsCountChanged;
			
			_guiManager.TryGet<ScreenMain>((mainScreen) => { mainScreen.UpdateView(); });
		}
	}
}
