using System;
using RaldeNor.Attributes;

namespace RaldeNor.Model.Enums
{
    /// <summary>
    /// Event types used when registering for event subscriptions and as a property describing received events.
    /// </summary>
    [Documentation(Description = "Event types used when registering for event subscriptions, or as a property describing received events.", AvailbleSince = "1.5")]
    [Flags]
    public enum EventType
    {
        /// <summary>
        /// Zero is the empty combination, so HasFlag(Unknown) is always true and cannot test for
        /// it.
        /// </summary>
        Unknown = 0,
        UserMetadataUpdated = 2,
        UserStatusUpdated = 4,
        UserConnected = 8,
        UserDisconnected = 1,

        /// <summary>
        /// Channel events use single bits from 16 upward, so 16 | 32 subscribes to metadata updates
        /// and joins.
        /// </summary>
        ChannelMetadataUpdated = 16,
        UserJoinedChannel = 32,
        UserSilencedInChannel = 64,
        UserKickedInChannel = 128,
        UserBannedInChannel = 256,
        UserLeftChannel = 512

    }
}
