/*
 * Interface for reading and incrementing game events. Fetches answer asynchronously with a
 * ResponseStatus and the event or events, and DataSource chooses cached or network data.
 */
namespace GooglePlayGames.BasicApi.Events
{
    using UnityEngine;
    using UnityEngine.EventSystems;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Visibility states for an event.
    /// </summary>
    public enum EventVisibility
    {
        Hidden = 1, Revealed = 2
    }

    /// <summary>
    /// Interface to the events API.
    /// </summary>
    public interface IEventsClient
    {
        void FetchAllEvents(DataSource source, System.Action<ResponseStatus, List<IEvent>> callback);

        void FetchEvent(DataSource source, string eventId, System.Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// The step count is unsigned, so an event can only be increased.
        /// </summary>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
