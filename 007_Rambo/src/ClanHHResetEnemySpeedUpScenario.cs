/*
 * Runs the confirm-and-pay flow for speeding up an enemy headhunting base reset, as a coroutine of
 * scenario steps. When the speedup has a cost, it shows a confirmation dialog. It then waits until
 * that dialog closes or a BasesChangedEvent arrives; the view model dispatches that event when
 * clan headhunting bases change, and it aborts the flow with an alert. After confirmation it
 * spends premium currency through the view model, or offers the shop when the player has too
 * little. A bound flag from the view model closes the scenario when the player's clan changes, and
 * disposal closes any dialog still open.
 */
using Elravan.Locale;
using Rambo.Gui;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Clans;
using Rambo.Scenarios;
using Rambo.Scenarios.ScenarioSteps;
using Rambo.Services.ModelServices.Events;
using Rambo.Services.ViewServices;
using Rambo.Utils;
using System;
using System.Collections.Generic;
using lanvetor;
using lanvetor.rambo.clanData;
using Rambo.Models;
using System.Linq.Expressions;

public class ClanHHResetEnemySpeedUpScenario : ScenarioBase<ClanHHResetEnemySpeedUpScenarioVM>
{
    IScenarioStep _okDialogClosed;
    /// <summary>
    /// Kept as a field so EventRaised can be read after the Or step resumes, telling which of the
    /// two branches ended the wait.
    /// </summary>
    CustomDispatcherEventStep<BasesChangedEvent> _basesChanded;
    private SimpleDialog _simpleDialog;
    private bool _clanChaned;

    public override void OnCreate()
    {
        base.OnCreate();

        _basesChanded = new CustomDispatcherEventStep<BasesChangedEvent>(Use<IEventDispatcher>(), ViewModel, Use<IScenarioService>());
        _okDialogClosed = new SimpleScenarioStep<SimpleDialog>(StepCondition.ViewClosed);
    }

    public override IEnumerable<IScenarioStep> Scenario()
    {
        // A cost of zero or less skips the confirmation and goes straight to the currency check.
        if (ViewModel.SpeedupValue > 0)
        {
            _simpleDialog = Use<IGuiManager>().ShowDialog<SimpleDialog>(false, false);
            _simpleDialog.InitOkDialog(
                "speedup_dialog_title".Localize(),
                ("speedup_dialog_part_desc".Localize(
                    Rambo.Utils.Converter.MsToFormatedString(ViewModel.SpeedupTime, false, false, false),
                    ViewModel.SpeedupValue,
                    ViewModel.CurrentPlayerRealCount)),
                    ViewModel.SpeedupValue.ToString().AsLocalized());
            _simpleDialog.SetToResourceView(true);

            // Resumes on whichever comes first: the dialog closing, or the bases changing while it
            // is open.
            yield return new OrScenarioStep(_okDialogClosed, _basesChanded);

            // The bases changed under the open dialog, so its figures may be stale; the dialog is
            // closed and an alert shown instead of spending.
            if (_basesChanded.EventRaised)
            {
                _simpleDialog.Close();

                Use<IGuiManager>().ShowAlert("clan_hh_base_state_not_valid".Localize());
                yield break;
            }

            if (_simpleDialog.Result != DialogResult.Ok)
            {
                yield break;
            }
        }

        // EnoughReal and IsBaseAvailableForSpeedup query the headhunting model at this point,
        // after the dialog, rather than using values read before it.
        if (ViewModel.EnoughReal)
        {
            if (ViewModel.IsBaseAvailableForSpeedup)
            {
                ViewModel.SpeedUp();
            }
            else
            {
                Use<IGuiManager>().ShowAlert("clan_hh_base_state_not_valid".Localize());
            }
        }
        else
        {
            _simpleDialog = Use<IGuiManager>().ShowDialog<SimpleDialog>(false, false);
            _simpleDialog.InitOkDialog(
               "not_enougth_real_dialog_label".Localize(),
               "not_enougth_real_dialog_question".Localize(),
               "enter_shop_button".Localize(), false);
            // The Result check below reads _simpleDialog, which now refers to this second dialog.
            yield return new SimpleScenarioStep<SimpleDialog>(StepCondition.ViewClosed);

            if (_simpleDialog.Result != DialogResult.Ok)
            {
                yield break;
            }
            
            ShowMarket();
            // Keeps the scenario running until the market screen closes.
            yield return new SimpleScenarioStep<ScreenPlayerMarket>(StepCondition.ViewClosed);
        }
    }

   protected override void PrepareBindings()
    {
        base.PrepareBindings();

        Bind(() => ClanChaned, vm => vm.ClanChanded);
    }

    /// <summary>
    /// Set through the binding to the view model's ClanChanded; a true value closes the scenario.
    /// </summary>
    public bool ClanChaned
    {
        get { return _clanChaned; }
        set
        {
            _clanChaned = value;
            if (value)
            {
                Close();
            }
        }
    }

    protected override void OnDispose()
    {
        if (_simpleDialog != null)
        {
            _simpleDialog.Close();
        }
        base.OnDispose();
    }

    private void OpenClan()
    {
        var dialog = Use<IGuiManager>().ShowDialog<ClanInfoDialog>(true, false);
        dialog.Init(ViewModel.Clan, null, ClanInfoDialog.Tab.Members);
    }

    private void ShowMarket()
    {
        // Open dialogs and the main screen's info panels are closed before the premium market
        // screen is fetched or created and initialised with GoldAppId.
        Use<IGuiManager>().CloseAllDialogs();
        Use<IGuiManager>().TryGet<ScreenMain>(mainScreen =>
        {
            mainScreen.CloseInfoPanels();
        });

       
        var productsScreen = Use<IGuiManager>().TryGetOrCreate<ScreenPlayerMarket>(Elravan.Gui.DisplayMode.Screen, true);
        productsScreen.Init(MarketType.Premium, ViewModel.GoldAppId);
    }
}
