/*
 * Contract for a competition content view: an IGuiView that can be shown.
 */
namespace Rambo.Gui.Controllers.Competition
{
	public interface ICompetitionContentView : IGuiView
	{
		void Show();
	}
}
