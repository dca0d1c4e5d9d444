/*
 * Scripted scenario run as a sequence of yielded steps. It shows a yes/no dialog, waits for it to
 * close, and ends if the answer is Cancel. Otherwise it waits until either the market screen or
 * the options dialog is created, waits one frame, then shows a second dialog naming the one that
 * opened.
 */
using System.Collections.Generic;
using Rambo.Gui;
using Rambo.Gui.Controllers;
using Rambo.Scenarios;
using Rambo.Scenarios.ScenarioSteps;
using Rambo.Services.ViewServices;
using Elravan.Locale;

public class TestScenario : ScenarioBase<SomeVM>
{
	/// <summary>
	/// These steps are kept as fields so their View can be checked after the Or step completes.
	/// </summary>
	private IScenarioStep marketOpened = new SimpleScenarioStep<ScreenMarket>(StepCondition.ViewCreated);
	private IScenarioStep optionsOpened = new SimpleScenarioStep<OptionsDialog>(StepCondition.ViewCreated);

	public TestScenario() : base()
	{
	}

	public override IEnumerable<IScenarioStep> Scenario()
	{
		SimpleDialog dialog = Use<IGuiManager>().ShowDialog<SimpleDialog>();
		dialog.InitYesNoDialog("want?".AsLocalized(), "u want?".AsLocalized(), "i want".AsLocalized(), "dunno".AsLocalized());

		yield return new SimpleScenarioStep<SimpleDialog>(StepCondition.ViewClosed);

		if (dialog.Result == DialogResult.Cancel)
		{
			yield break;
		}

		yield return new OrScenarioStep(marketOpened, optionsOpened);

		yield return new WaitFrameStep();

		string screenName = string.Empty;

		if (marketOpened.View != null)
		{
			screenName = "MARKET";
		}

		// If both steps report a view, this later check wins and the name is OPTIONS.
		if (optionsOpened.View != null)
		{
			screenName = "OPTIONS";
		}

		dialog = Use<IGuiManager>().ShowDialog<SimpleDialog>();
		dialog.InitYesNoDialog("HEY!".AsLocalized(), string.Format("Why opened {0}?", screenName).AsLocalized(),	"i want".AsLocalized(), "my business".AsLocalized());
	}
}
