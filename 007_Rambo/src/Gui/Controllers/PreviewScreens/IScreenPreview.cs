namespace Rambo.Gui.Controllers.PreviewScreens
{
    /// <summary>
    /// A screen over a previewed map, whichever map it is; a battle or a replay closes it.
    /// </summary>
    public interface IScreenPreview : IGuiView
    {
    }
}
