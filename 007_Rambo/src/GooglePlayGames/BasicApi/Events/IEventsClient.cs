#if UNITY_ANDROID

using System;
using GooglePlayGames.OurUtils;
using GooglePlayGames.BasicApi;
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// A client for events.
    /// </summary>
    public interface IEventsClient
    {
        /// <summary>
        /// Loads event data for currently signed-in player. Can only be called after authenticating.
        /// The result is returned via the callback method.
        /// </summary>
        /// <param name="callback">Callback to invoke once the events are loaded.</param>
        void FetchAllEvents(Action<ResponseStatus,  List<IEvent>> callback);

        /// <summary>
        /// Loads event data for currently signed-in player. Can only be called after authenticating.
        /// The result is returned via the callback method.
        /// </summary>
        /// <param name="source">Where to fetch event data from.</param>
        /// <param name="callback">Callback to invoke once the event data is loaded.</param>
        void FetchAllEvents(DataSource source, Action<ResponseStatus,  List<IEvent>> callback);

        /// <summary>
        /// Loads a single event data for currently signed-in player. Can only be called after authenticating.
        /// The result is returned via the callback method.
        /// </summary>
        /// <param name="eventId">Identifier of the event.</param>
        /// <param name="callback">Callback to invoke once the event is loaded.</param>
        void FetchEvent(string eventId, Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// Loads a single event data for currently signed-in player. Can only be called after authenticating.
        /// The result is returned via the callback method.
        /// </summary>
        /// <param name="source">Where to fetch the event from.</param>
        /// <param name="eventId">Identifier of the event.</param>
        /// <param name="callback">Callback to invoke once the event is loaded.</param>
        void FetchEvent(DataSource source, string eventId, Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// Increment the specified event with the quantity specified. It is possible to increment an
        /// event from any source (as long as the player is authenticated, of course). In order to
        /// fetch the current value of the event in the event of a network failure, call
        /// <see cref="FetchEvent(string, System.Action{ResponseStatus, IEvent})"/>
        /// to retrieve latest cached version.
        ///
        /// <p>
        /// Even if the value is not synchronized to the server, the incremented
        /// events will be preserved on the current device until they
        /// are able to synchronize with the remove server, even across application
        /// restarts.
        /// </p>
        /// </summary>
        /// <param name="eventId">Event id to increment, as read from the developers console.</param>
        /// <param name="stepsToIncrement">Quantity by which to increment.</param>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}

#endif
