/*
 * Runs the confirmation flow for resetting one enemy headhunting base. It shows a yes/no dialog
 * that quotes the reset duration, then waits until that dialog closes or a bases-changed event
 * arrives, whichever comes first. A bases change closes the dialog and shows an invalid-state
 * alert. A confirmed choice resets the base through the view model if ammo suffices and the base
 * is still actionable; when ammo is short, it instead offers a route to the ammo factory dialog.
 * The wait steps are built in OnCreate, so Scenario depends on OnCreate having run first.
 */
using System;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Clans.Headhunting;
using Rambo.Scenarios;
using Rambo.Scenarios.ScenarioSteps;
using Rambo.Utils;
using Elravan.Locale;
using System.Collections.Generic;

using Rambo.Services.ViewServices;
using Rambo.Services.ModelServices.Events;

public class ClanHHResetEnemyScenario : ScenarioBase<ClanHHResetEnemyScenarioVM>
{
    private IScenarioStep _okDialogClosed;
    /// <summary>
    /// Completes when the view model dispatches BasesChangedEvent; its EventRaised flag is read
    /// after the combined wait to tell which step ended it.
    /// </summary>
    private CustomDispatcherEventStep<BasesChangedEvent> _basesChanded;
    /// <summary>
    /// Holds whichever dialog is currently shown, first the confirmation and later possibly the
    /// not-enough-resources dialog, so OnDispose can close it.
    /// </summary>
    private SimpleDialog _simpleDialog;

    public override void OnCreate()
    {
        base.OnCreate();

        _basesChanded = new CustomDispatcherEventStep<BasesChangedEvent>(Use<IEventDispatcher>(), ViewModel, Use<IScenarioService>());
        _okDialogClosed = new SimpleScenarioStep<SimpleDialog>(StepCondition.ViewClosed);
    }

    public override IEnumerable<IScenarioStep> Scenario()
    {
        _simpleDialog = Use<IGuiManager>().ShowDialog<SimpleDialog>(false);
        _simpleDialog.InitYesNoDialog("clan_hh_title".Localize(), "clan_hh_ammo_spend_warning".Localize(ViewModel.ResetTime.MsToFormatedString()), "yes_button".Localize(), "no_button".Localize());

        // Resumes as soon as either step completes. The bases-change check below comes before the
        // Result check, so a base change wins even if the user also answered.
        yield return new OrScenarioStep(_okDialogClosed, _basesChanded);

        if (_basesChanded.EventRaised)
        {
            _simpleDialog.Close();
            Use<IGuiManager>().ShowAlert("clan_hh_base_state_not_valid".Localize());
            yield break;
        }

        // Any result other than Ok, such as the No button, ends the scenario without resetting.
        if (_simpleDialog.Result == DialogResult.Ok)
        {
            // Ammo and base availability are read from the model at this point rather than when
            // the dialog opened, so they reflect anything that happened while it was open.
            if (ViewModel.EnoughAmmo)
            {
                if (ViewModel.IsBaseAvailableForReset)
                {
                    ViewModel.Reset();
                }
                else
                {
                    Use<IGuiManager>().ShowAlert("clan_hh_base_state_not_valid".Localize());
                }
                yield break;
            }

            // Reached only when ammo is short. Replacing the reference makes OnDispose close this
            // second dialog instead of the first.
            _simpleDialog = Use<IGuiManager>().ShowDialog<SimpleDialog>(false);
            _simpleDialog.InitOkDialog("not_enough_resources_title".Localize(), "clan_res_and_builders_not_enough".Localize(), "goto_button".Localize());
            yield return new SimpleScenarioStep<SimpleDialog>(StepCondition.ViewClosed);
            if (_simpleDialog.Result == DialogResult.Ok)
            {
                // Pressing the goto button opens the ammo factory dialog, and the scenario stays
                // alive until that dialog is closed.
                Use<IGuiManager>().ShowDialog<AmmoFactoryDialog>(true).Init();
                yield return new SimpleScenarioStep<AmmoFactoryDialog>(StepCondition.ViewClosed);
            }
        }
    }

    protected override void PrepareBindings()
    {
        base.PrepareBindings();
        Bind(() => ClanChaned, vm => vm.ClanChanded);
    }

    /// <summary>
    /// Write-only binding target: true from the view model closes the scenario, while false does
    /// nothing.
    /// </summary>
    public bool ClanChaned
    {
        get => throw new NotSupportedException();
        set
        {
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
}
