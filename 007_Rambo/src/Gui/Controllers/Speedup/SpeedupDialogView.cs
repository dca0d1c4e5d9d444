/*
 * Unity view for the speedup dialog that mirrors SpeedupDialogViewModel through bindings. The four
 * private properties are write-only sinks: their getters return null, and their setters push bound
 * values into the texts, the not-enough-resources popup and the timer. The button list binding
 * keeps _currentButtons aligned by index with the view model's ButtonsViewModels. It creates each
 * button view with the type the view model recorded for it, and on sort it reorders both the list
 * and the scene hierarchy.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Elravan.Gui;
using Elravan.Locale;
using Rambo.Gui.Controllers.Buttons;
using Rambo.Gui.Timers;
using Rambo.Models;
using Rambo.Services.ModelServices;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Speedup
{
	[Resource("Gui/SpeedupDialog")]
	public class SpeedupDialogView : GuiView<SpeedupDialogViewModel>
	{
		[SerializeField] private Text _headerText = null;
		[SerializeField] private Text _bodyText = null;
		[SerializeField] private Transform _buttonsParent = null;
		[SerializeField] private TimerView _timerView = null;
		private readonly List<IGuiView> _currentButtons = new List<IGuiView>();

		private Elravan.Locale.LocalizedString HeaderText
		{
			get => null;
			set => _headerText.text = value;
		}

		private Elravan.Locale.LocalizedString BodyText
		{
			get => null;
			set => _bodyText.text = value;
		}

		private PlayerResources DeficitResources
		{
			get => null;
			// Any non-null deficit opens the shop prompt; null, as after a successful check, does
			// nothing.
			set => TryShowNotEnoughResourcesDialog(value);
		}
		
		private double? TimerEndTime
		{
			get => null;
			set => SwitchTimer(value);
		}
		
		protected override void PrepareBindings()
		{
			base.PrepareBindings();

			Bind(() => HeaderText, vm => vm.HeaderText);
			Bind(() => BodyText, vm => vm.BodyText);
			Bind(() => DeficitResources, vm => vm.DeficitResources);
			Bind(() => TimerEndTime, vm => vm.TimerEndTime);

			BindList(vm => vm.ButtonsViewModels,
					 OnButtonViewModelAdded, OnButtonViewModelRemoved, OnButtonViewModelsSorted
					 );
		}

		private void OnButtonViewModelAdded(int i, IButtonViewModel button)
		{
			// Inserts at the same index as the view model list, so removal and sorting can address
			// views by position.
			_currentButtons.Insert(i, GuiManager.Show(ViewModel.GetButtonType(button),
													   button, DisplayMode.Component, true, parent: _buttonsParent));
		}

		private void OnButtonViewModelRemoved(int i, IButtonViewModel buttonViewModel)
		{
			_currentButtons[i].Close();
			_currentButtons.RemoveAt(i);
		}

		private void OnButtonViewModelsSorted(System.Func<IButtonViewModel, int> indexFunc)
		{
			// In-place cycle sort. The view at i is swapped into its target index, and i is
			// decremented so the view swapped in gets checked too. For example, targets [2,0,1]
			// become [1,0,2] after the first swap and [0,1,2] after the second. indexFunc must map
			// the views to distinct indexes from 0 to Count-1.
			for (int i = 0; i < _currentButtons.Count; i++)
			{
				var newIndex = indexFunc((IButtonViewModel)_currentButtons[i].GetViewModel());
				if(newIndex == i)
					continue;
				var mem = _currentButtons[newIndex];
				_currentButtons[newIndex] = _currentButtons[i];
				_currentButtons[i] = mem;
				i--;
			}

			// Matches the hierarchy's sibling order to the sorted list so the buttons appear in
			// that order.
			for (int i = 0; i < _currentButtons.Count; i++)
			{
				((MonoBehaviour)_currentButtons[i]).transform.SetSiblingIndex(i);
			}
		}

		private void TryShowNotEnoughResourcesDialog(PlayerResources deficitResources)
		{
			if (deficitResources == null)
				return;

			var simpleDialog = GuiManager.ShowDialog<SimpleDialog>(true);
			simpleDialog.InitOkDialog("not_enougth_real_dialog_label".Localize(),
			                              "not_enougth_real_dialog_question".Localize(),
			                              "enter_shop_button".Localize());
			// Ok leads to the shop, and closing the popup also closes this dialog.
			simpleDialog.OnOkCallback += OnEnterShop;
			simpleDialog.OnCloseCallback += Close;
		}

		private void OnEnterShop()
		{
			// Closes this dialog first, then opens the premium market on the view model's
			// purchasable item.
			Close();
			GuiManager.TryGetOrCreate<ScreenPlayerMarket>(DisplayMode.Screen)
					  .Init(MarketType.Premium, ViewModel.MarketItemName);
		}

		private void SwitchTimer(double? timerEndTime)
		{
			if (timerEndTime == null)
			{
				_timerView.Hide();
				return;
			}
			
			// A value makes the timer count toward that end time; null hides the timer.
			_timerView.ViewModel.SetTimerEndTime(timerEndTime.GetValueOrDefault());
			_timerView.Show();
		}
	}
}
