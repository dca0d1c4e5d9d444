/*
 * View model behind the speedup dialog. It holds the header and body texts, an optional timer end
 * time, the deficit from the last failed purchase check and an ordered list of button view models.
 * Each added button is stored with the view type that should render it, and ItemAdded notifies the
 * bound view, which calls GetButtonType when it creates the button. Buy buttons check the player's
 * resources on click and either run the callback or publish the deficit, which the view turns into
 * a shop prompt.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Elravan.Locale;
using Rambo.Ads;
using Rambo.Gui.Controllers.Buttons;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Utils;

namespace Rambo.Gui.Controllers.Speedup
{
	public class SpeedupDialogViewModel : ViewModelBase
	{
		/// <summary>
		/// Keyed by button view model instance, so adding the same instance twice throws from
		/// Dictionary.Add.
		/// </summary>
		[NotNull] private readonly Dictionary<IButtonViewModel, Type> _buttonsTypes;

		public SpeedupDialogViewModel([NotNull] IViewModelFactory factory) : base(factory)
		{
			_buttonsTypes = new Dictionary<IButtonViewModel, Type>();
			ButtonsViewModels = new List<IButtonViewModel>();
		}

		public Elravan.Locale.LocalizedString HeaderText { get; private set; }
		public Elravan.Locale.LocalizedString BodyText { get; private set; }
		public List<IButtonViewModel> ButtonsViewModels { get; private set; }
		public PlayerResources DeficitResources { get; private set; }
		public double? TimerEndTime { get; private set; }

		public string MarketItemName => DefTools.GetPurchasableInAppDefId(Logic);

		public void SetDialogTexts(Elravan.Locale.LocalizedString headerText, Elravan.Locale.LocalizedString bodyText)
		{
			ChangeProperty(() => HeaderText, headerText);
			ChangeProperty(() => BodyText, bodyText);
		}

		[NotNull]
		public TButtonViewModel AddButton<TButtonView, TButtonViewModel>(TButtonViewModel buttonViewModel)
			where TButtonView : ButtonView<TButtonViewModel>
			where TButtonViewModel : class, IButtonViewModel
		{
			// The type is registered before the list add and the notification, so GetButtonType
			// can already resolve it when the view handles ItemAdded.
			_buttonsTypes.Add(buttonViewModel, typeof(TButtonView));
			ButtonsViewModels.Add(buttonViewModel);
			
			ItemAdded(() => ButtonsViewModels, buttonViewModel, ButtonsViewModels.Count - 1);
			return buttonViewModel;
		}

		[NotNull]
		public CustomizableButtonViewModel AddBuyButton(PlayerResources cost, System.Action clickCallback)
		{
			// Only single-resource costs are accepted; the label shows the "real" amount next to
			// the gold icon.
			if(cost.Count() != 1)
				throw new System.NotSupportedException("Cost with multiple resources is currently not supported");

			var buttonViewModel = CreateChildViewModel<CustomizableButtonViewModel>();
			buttonViewModel.SetButtonParameters("button_blue", 
				Formatter.SplitNumber(cost.GetResource("real")).AsLocalized(), "icon_gold");
			// The resource check runs on each click rather than at creation, so it uses the
			// balance at click time.
			buttonViewModel.ButtonClicked += _ =>
								 {
					 				if(ValidateResources(cost))
										clickCallback();
								 };

			return AddButton<CustomizableButtonView, CustomizableButtonViewModel>(buttonViewModel);
		}

		public void TryAddAdButton([CanBeNull] AdWatcher adWatcher, Elravan.Locale.LocalizedString text, System.Action clickCallback)
		{
			// No ad watcher, or no ad available at this moment, means no button is added.
			if(adWatcher == null || !adWatcher.IsAvailable())
				return;
			
			var buttonViewModel = CreateChildViewModel<CustomizableButtonViewModel>();
			buttonViewModel.SetButtonParameters("button_green", text,"viewAd_button");
			buttonViewModel.ButtonClicked += _ => clickCallback();
			
			AddButton<CustomizableButtonView, CustomizableButtonViewModel>(buttonViewModel);
		}

		public T AddSubscriptionButton<T>(System.Action useCallback) where T : SubscriptionFeatureButtonViewModel
		{
			var buttonViewModel = CreateChildViewModel<T>();
			buttonViewModel.ButtonClicked += _ => useCallback();
			// Registered under SubscriptionFeatureButtonView whatever T is; the cast returns the
			// same instance as T.
			return (T) AddButton<SubscriptionFeatureButtonView, SubscriptionFeatureButtonViewModel>(buttonViewModel);
		}

		public Type GetButtonType(IButtonViewModel buttonViewModel)
		{
			return _buttonsTypes[buttonViewModel];
		}

		public void EnableTimer(double timerEndTime)
		{
			ChangeProperty(() => TimerEndTime, timerEndTime);
		}
		
		public void DisableTimer()
		{
			ChangeProperty(() => TimerEndTime, null);
		}
		
		private bool ValidateResources(PlayerResources cost)
		{
			// A null cost counts as affordable and leaves DeficitResources unchanged.
			if(cost == null)
				return true;

			// The deficit is published even when it is null, which clears an earlier one; success
			// means there is no deficit.
			Use<IDataCenter>().PlayerModel.IsResourcesEnough(cost, out var deficit);
			ChangeProperty(() => DeficitResources, deficit);
			return deficit == null;
		}
	}
}
