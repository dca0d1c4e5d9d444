/*
 * The four places a preview screen's back button can return to.
 */
namespace Assets.Scripts.Rambo.Gui.Controllers.PreviewScreens
{
	public enum BackButtonType
	{
        Home,
        GlobalMap,
        Carrier,
        ClanWar
	}
}
