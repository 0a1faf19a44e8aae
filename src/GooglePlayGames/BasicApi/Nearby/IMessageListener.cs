namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// A listener for message related events.
    /// </summary>
    public interface IMessageListener
    {
        /// <summary>
        /// Raised when a message is received.
        /// </summary>
        /// <param name="remoteEndpointId">Remote endpoint which sent
        /// the message.</param>
        /// <param name="data">Message data.</param>
        /// <param name="isReliableMessage">If this is a reliable
        /// message.</param>
        void OnMessageReceived(string remoteEndpointId, byte[] data, bool isReliableMessage);

        /// <summary>
        /// Raised when a remote endpoint disconnects.
        /// </summary>
        /// <param name="remoteEndpointId">Remote endpoint's
        /// identifier.</param>
        void OnRemoteEndpointDisconnected(string remoteEndpointId);
    }
}
