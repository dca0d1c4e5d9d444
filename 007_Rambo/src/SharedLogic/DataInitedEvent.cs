/*
 * Empty marker event implementing IEvent; its type alone carries the meaning.
 */
using Rambo.Services.ModelServices.Events;

namespace Rambo.SharedLogic
{
	public class DataInitedEvent : IEvent {}
}
