namespace GooglePlayGames.BasicApi.Nearby
{
    using UnityEngine;
    using UnityEngine.EventSystems;

    /// <summary>
    /// A listener for endpoint discovery events.
    /// </summary>
    public interface IDiscoveryListener
    {
        /// <summary>
        /// Raised when an endpoint is discovered.
        /// </summary>
        /// <param name="discoveredEndpoint">Discovered endpoint.</param>
        void OnEndpointFound(EndpointDetails discoveredEndpoint);

        /// <summary>
        /// Raised when an endpoint is lost (i.e. it goes out of range).
        /// </summary>
        /// <param name="lostEndpointId">Lost endpoint's identifier.</param>
        void OnEndpointLost(string lostEndpointId);
    }
}
