namespace Elsalix.Rooster.Model
{
    /**
        Use in conjunction with the DanteStatus.cs

        Status conditions that can be requested about a dante channel or a device.
    	
        Applicable / Valid conditions for a tx device.
     	STATUS_IN_PROGRESS
     	STATUS_DYNAMIC
     	STATUS_STATIC
     	STATUS_NO_CONNECTION	    
     	STATUS_SYSTEM_FAIL (Dante Audio Device)
    */
    public enum DanteRxChannelStatus
    {
        // No subscription.
        DANTE_RXSTATUS_NONE         = 0,

        // Note: Status is expected to always be 'Ok' and 'Idle' in Test Mode
        // Note: the tx channel can be unresolved in Test Mode.
        // Resolve is In-Progress (usually only applies to a transitional state usually just one check cycle, during resolution)
        DANTE_RXSTATUS_UNRESOLVED   = 1,

        // State is good but might be in transition out of negotiation. 
        DANTE_RXSTATUS_RESOLVED     = 2,

        // No subscription for a long time with no hope of resolving it.
        // Can be UNRESOLVED || CHANNEL_FORMAT || BUNDLE_FORMAT || NO_RX || RX_FAIL || NO_TX || 
        // TX_FAIL || QOS_FAIL_RX || QOS_FAIL_TX || TX_REJECT_ADDR?? || INVALID_MSG || CHANNEL_LATENCY? || 
        // TX_LINK_DOWN || RX_LINK_DOWN || MANY?, -- MAJOR PAIN
        DANTE_RXSTATUS_RESOLVE_FAIL = 3,

        // State is good AND NOT Subscribed to.
        DANTE_RXSTATUS_SUBSCRIBE_SELF = 4,

        // The state was idle, typically will be followed shortly.
        DANTE_RXSTATUS_IDLE           = 7,

        // Resolve is in progress, ....,
        DANTE_RXSTATUS_IN_PROGRESS    = 8,

        // Info for all 3: DynamicFlag 1
        // Normal dante subscription or subscription to another virtual channel, connections
        DANTE_RXSTATUS_DYNAMIC        = 9,

        // Info for all 3: DynamicFlag 0
        // This host is statically subscribing to this source channel or another virtual channel
        DANTE_RXSTATUS_STATIC         = 10,

        // source == txName
        // When a tx or rx is unsubscribed, this is the status!
        DANTE_RXSTATUS_MANUAL         = 14,

        // txIPv4 == 0, UNRESOLVED, or RESOLVE_FAIL,
        DANTE_RXSTATUS_NO_CONNECTION  = 15,

        // txFormat != rxFormat && transmitter is not unicast, or output is not present,
        // or definitive mismatch between the channel formats (codec, number of channels)
        DANTE_RXSTATUS_CHANNEL_FORMAT = 16,

        // From the perspective of the Receiver, an outgoing list of channel
        // names are wrong or duplicated.  Should never happen.
        DANTE_RXSTATUS_BUNDLE_FORMAT  = 17,

        // no ARC response from the tx device,
        // wait for arc retries
        DANTE_RXSTATUS_NO_RX          = 18,

        // Bad ARC response from the tx device (send error),
        // fail!,
        DANTE_RXSTATUS_RX_FAIL        = 19,

        // tx device denied request,
        DANTE_RXSTATUS_NO_TX          = 20,

        // tx device had some internal problem,
        DANTE_RXSTATUS_TX_FAIL        = 21,

        // QoS denied by the rx device,
        DANTE_RXSTATUS_QOS_FAIL_RX    = 22,

        // QoS denied by the tx device,
        DANTE_RXSTATUS_QOS_FAIL_TX    = 23,

        // tx device denied because of source address,
        DANTE_RXSTATUS_TX_REJECTED_ADDR = 24,

        // ARC response was malformed or strange,
        DANTE_RXSTATUS_INVALID_MSG    = 25,
        
        /// <summary>
        /// From 16 to 33 the values run without gaps and report why a subscription failed. Of the
        /// numbers below 16, 5, 6 and 11 to 13 are unassigned. The resolve-fail entry above may
        /// stand for several of these causes, so a reader that only sees RESOLVE_FAIL cannot tell
        /// which one occurred.
        /// </summary>
        DANTE_RXSTATUS_CHANNEL_LATENCY = 26,

        // rx and tx domains are not in sync,
        DANTE_RXSTATUS_CLOCK_DOMAIN   = 27,

        // tx device does not support this resource code,
        DANTE_RXSTATUS_UNSUPPORTED    = 28,

        // The rx host link (SLAP) is down (very unlikely, also covered by QOS_FAIL_RX),
        DANTE_RXSTATUS_RX_LINK_DOWN   = 29,

        // The tx host link (SLAP) is down (very unlikely, also covered by QOS_FAIL_TX),
        DANTE_RXSTATUS_TX_LINK_DOWN   = 30,

        // tx device's send protocol is different from rx
        DANTE_RXSTATUS_DYNAMIC_PROTOCOL = 31,

        // tx device does not have the requested channel
        DANTE_RXSTATUS_INVALID_CHANNEL = 32,

        // tx device's SLAP scheduling failed
        DANTE_RXSTATUS_TX_SCHEDULER_FAILURE = 33,

        /// <summary>
        /// Template states start at 64, well apart from the subscription and error states that end
        /// at 33. Code that ranges over channel statuses must therefore not assume the values are
        /// contiguous, and a status at or above 64 refers to a template rather than to a live
        /// subscription.
        /// </summary>
        DANTE_RXSTATUS_TEMPLATE_MISMATCH_DEVICE = 64, /* template state only */
        DANTE_RXSTATUS_TEMPLATE_MISMATCH_FORMAT = 65, /* template state only */
        DANTE_RXSTATUS_TEMPLATE_MISSING_CHANNEL = 66, /* template state only */
        DANTE_RXSTATUS_TEMPLATE_MISMATCH_CONFIG = 67, /* template state only */
        DANTE_RXSTATUS_TEMPLATE_FULL = 68,    /* template state only */

        /// <summary>
        /// SYSTEM_FAIL is 255, the largest byte value, kept apart from every other status. The
        /// header comment lists it among the conditions valid for a tx device.
        /// </summary>
        DANTE_RXSTATUS_SYSTEM_FAIL = 255,
    }
}
