/*
 * Empty IEvent implementation with no data; only its type distinguishes it from other events.
 */
using Rambo.Services.ModelServices.Events;

public class BasesChangedEvent : IEvent {}
