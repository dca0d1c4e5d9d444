/*
 * Binds the generic event-state indicator view to the headhunting view model.
 */
using Rambo.Gui;
using Rambo.Services.ModelServices;

namespace Rambo.Gui.Controllers.Clans
{
	public class HeadhuntingIndicatorView : EventStateIndicatorView<HeadhuntingIndicatorViewModel>
	{
	}
}
