/*
 * Nightmare row view model, adding the entry's NightmareProgress as counter text.
 */
namespace Rambo.Gui.Controllers.NpcChain
{
	public class NightmareNpcChainTopPointsElementViewModel : NpcChainTopPointsElementViewModelBase
	{
		public NightmareNpcChainTopPointsElementViewModel(IViewModelFactory factory) : base(factory)
		{
		}

		public string NightmareCounterText => Data.TopEntry.NightmareProgress.ToString();
	}
}
