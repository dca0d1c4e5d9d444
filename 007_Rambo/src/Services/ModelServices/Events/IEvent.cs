namespace Rambo.Services.ModelServices.Events
{
	/// <summary>
	/// Marks a class as an event of the event dispatcher; subscribers are found by its exact type.
	/// </summary>
	public interface IEvent
	{
	}
}
