/*
 * Extension helpers for the EventType flags enum: GetFlags splits a combined value into the
 * defined members it contains, and AreSameTargetType compares two values by which side of the
 * ChannelMetadataUpdated boundary they fall on.
 */
using System;
using System.Collections.Generic;

namespace RaldeNor.Model.Enums
{
    public static class EventTypeExtensions
    {
        public static IEnumerable<EventType> GetFlags(this EventType input, bool includeUnknown = false)
        {
            // Walks every defined member in declaration order and yields each one HasFlag finds
            // set; Unknown is skipped unless includeUnknown is true.
            foreach (EventType value in Enum.GetValues(input.GetType()))
            {
                if(!includeUnknown && value == EventType.Unknown)
                {
                    continue;
                }

                if (input.HasFlag(value))
                {
                    yield return value;
                }
            }
            yield break;
        }

        /// <summary>
        /// True when both are user events or both are channel events, the bits from
        /// ChannelMetadataUpdated (16) upward.
        /// </summary>
        public static bool AreSameTargetType(this EventType self, EventType other)
        {
            return (self >= EventType.ChannelMetadataUpdated) == (other >= EventType.ChannelMetadataUpdated);
        }
    }
}
