namespace Rambo.Services.ModelServices.Events
{
	/// <summary>
	/// Marks an owner of dispatcher subscriptions, so that Release can drop all of them at once.
	/// </summary>
	public interface IEventSubscriber
	{
	}
}
