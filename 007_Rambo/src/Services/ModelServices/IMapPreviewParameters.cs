namespace Rambo.Services.ModelServices
{
	/// <summary>
	/// Everything needed to set up a map for showing: the model's parameters and the view's.
	/// </summary>
	public interface IMapPreviewParameters : IMapModelParameters, IMapViewParameters
	{
	}
}
