/*
 * Marker events with no payload, used only for their type.
 */
namespace Rambo.Services.ModelServices.Events
{
	using Elravan.Common;

	public class BeforeReloadEvent : IEvent
	{
		
	}

	public class LocaleInitedEvent : IEvent
    {

    }
}
