#if (UNITY_ANDROID && !UNITY_EDITOR)

namespace GooglePlayGames.BasicApi
{
    using System;
    using System.Collections.Generic;
    using GooglePlayGames.BasicApi.Nearby;

    /// <summary>
    /// A client which allows sending messages between this device and nearby devices. Here is some
    /// terminology to be aware of if you are using this code: <p/>
    /// <ul>
    /// <li><b>Endpoint</b> - Another device which is running the same application as this device
    /// and doing the same things. Certain callbacks are fired when this device detects that
    /// endpoints have come in and out of nearby range. The endpoints discovered can be obtained via
    /// <code>GetDiscoveredEndpoints()</code>.</li>
    /// <li><b>Discovery</b> - When this device tries to look for nearby endpoints.</li>
    /// <li><b>Advertising</b> - When this device tries to tell other devices that it is available.
    /// </li>
    /// </ul>
    /// In addition to knowing this terminology, you should know that this games nearby interface
    /// abstracts away what the underlying communication used for local devices is. This means that
    /// there is no API for prompting the user to turn on wifi n' such, you just start discovery or
    /// advertising and in the background, the service will handle picking the best way for devices
    /// to communicate. This will likely use Wifi Direct, Wifi LAN, Wifi Ad hoc, or bluetooth (in
    /// that order).
    ///
    /// <p>
    /// This client has several operations which need to spin up and connect to a service and can not
    /// be performed immediately. You can check if a service operation is in progress after calling
    /// IsAdvertising or StartDiscovery by calling IsDiscovering
    ///
    /// </p>
    /// </summary>
    public interface INearbyConnectionClient
    {

        // SERVICE OPERATIONS

        /// <summary>
        /// Sends a connection request to an endpoint. This will automatically start nearby discovery
        /// if it was not turned on already.
        /// </summary>
        void SendConnectionRequest(string name, string remoteEndpointId, byte[] payload,
            Action<long, NearbyConnectionResponseStatus, INearbyConnection> handler);

        void AcceptConnectionRequest(string remoteEndpointId, byte[] payload,
            IMessageListener listener);

        void RejectConnectionRequest(string requestingEndpointId);

        /// <summary>
        /// Starts advertising this device to nearby endpoints for a service id (usually signifying the
        /// application). All parameters are required. If advertising was started successfully, the
        /// listener's onAdvertisingStarted() method will called with success == true. After another
        /// endpoint sends a connection request, the listener's OnConnectionRequest() callback will be
        /// called on both the advertiser and the discoverer.
        /// </summary>
        /// <param name="name">Name shown to other endpoints to the user when connecting.</param>
        /// <param name="advertisingDuration">Duration in milliseconds of when to stop advertising this
        /// service. Max is 3600000 (1 hour). Pass 0 to advertise until manually stopped.</param>
        void StartAdvertising(string name, List<string> appIdentifiers, TimeSpan? advertisingDuration,
            Action<AdvertisingResult> resultCallback, Action<ConnectionRequest> connectionRequestCallback);

        /// <summary>
        /// Cancels advertising if active.
        /// </summary>
        void StopAdvertising();

        /// <summary>
        /// Starts nearby discovery for the current service id. All parameters are required. After
        /// calling this, the listener's OnEndpointFound() method will be called when nearby discovery
        /// finds other endpoints with the same service id, and the listener's OnEndpointLost() method
        /// will be called when nearby discovery determines that an endpoint has gone out of range. To
        /// check the endpoints currently in range, use <code>GetDiscoveredEndpoints()</code>.
        /// </summary>
        /// <param name="serviceId">Service identifier for this game. This is usually the bundle
        /// identifier of your application on the platform.</param>
        /// <param name="duration">Duration in milliseconds of when to stop discovering for
        /// this service. Max is in 3600000 (1 hour). Pass 0 to discover until manually stopped.</param>
        /// <param name="listener">Listener to be called when events occur. This can not be null.</param>
        void StartDiscovery(string serviceId, TimeSpan? duration, IDiscoveryListener listener);

        /// <summary>
        /// Cancels discovery
        /// </summary>
        void StopDiscovery(string serviceId);

        /// <summary>
        /// Obtains the reliable payload size limit (in bytes) when sending payloads of type
        /// PayloadType.BYTES.
        /// </summary>
        /// <returns>Maximum number of bytes that the payload can contain.</returns>
        [Obsolete("Use a different method to get payload size")]
        uint ReliableMessagePayloadMaxLength();

        /// <summary>
        /// Obtains the unreliable payload size limit (in bytes) when sending payloads of type
        /// PayloadType.BYTES.
        /// </summary>
        /// <returns>Maximum number of bytes that the payload can contain.</returns>
        [Obsolete("Use a different method to get payload size")]
        uint UnreliableMessagePayloadMaxLength();

        /// <summary>
        /// Obtains the maximum outbound payloads that can be outstanding for a specific endpoint, for
        /// reliable messages.
        /// </summary>
        /// <returns>The maximum outstanding reliable message payloads.</returns>
        [Obsolete("Use method to get maximum outstanding reliable messages")]
        uint ReliableMessageSendQueueMaxSize();

        /// <summary>
        /// Obtains the maximum outbound payloads that can be outstanding for a specific endpoint, for
        /// unreliable messages.
        /// </summary>
        /// <returns>The maximum outstanding unreliable message payloads.</returns>
        [Obsolete("Use method to get maximum outstanding unreliable messages")]
        uint UnreliableMessageSendQueueMaxSize();

        /// <summary>
        /// Obtains the list of discovered endpoints as of the last call to the discovery listener's
        /// OnEdpointFound() method. This list is cleared when StopScan() is called.
        /// </summary>
        /// <returns>The discovered endpoints.</returns>
        [Obsolete("Method on Nearby Connection Client is deprecated, API is been moved to the Advertising.DiscoveryListener interface")]
        List<EndPoint> GetDiscoveredEndpoints();
    }
}

#endif
