using System;
using System.IO;
using System.Linq;
using System.Text;
using RaldeNor.Attributes;
using RaldeNor.Extensions;
using RaldeNor.Model.Enums;

namespace RaldeNor.Model.Messages.Client
{
    /// <summary>
    /// Sent by the client in order to unsubscribe from events of different types, on different targets.
    /// </summary>
    [Documentation(Description = "Sent by the client in order to un subscribe to events of different types, on different targets.",
        AvailbleSince = API_V_1_5_STR, KnownResponses = new [] {
        "ServerUnsubscribeEventResponse|False|Sent by the server in response to a ClientUnsubscribeEventRequest message" }
    )]
    public class ClientUnsubscribeEventRequest : ClientMessageBase
    {
        private readonly int _maxEventCount = 512;
        private readonly int _maxTargetLength = 256;

        /// <summary>
        /// A list of events (as a bitmask) to subscribe to with the target, e.g UserLogin (for a user) or UserJoined (for a channel).
        /// </summary>
        [Documentation(Description = "A list of events (as a bitmask) to subscribe to with the target, e.g UserLogin (for a user) or UserJoined (for a channel).")]
        public EventType EventTypes { get; set; }

        /// <summary>
        /// Can be a user display id, a unique user id, a group moniker, a channel name or a channel id
        /// </summary>
        [Documentation(Description = "Can be a user display id, a unique user id, a group moniker, a channel name or a channel id")]
        public string Subject { get; set; }

        // Same wire layout as ClientSubscribeEventRequest: Int32 flags, then the subject.
        protected override void SerializeInternal(BinaryWriter writer)
        {
            writer.Write((int)EventTypes);
            writer.Write(Subject, Encoding.UTF8, false);
            base.SerializeInternal(writer);
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            EventTypes = (EventType)reader.ReadInt32();
            Subject = reader.ReadString(Encoding.UTF8, false);
            base.DeserializeInternal(reader);
        }

        // Same rules as the subscribe request: non-zero flags, all of one target type, and a
        // subject of 1 to 256 chars.
        public override void Validate()
        {
            if (EventTypes == 0)
            {
                throw new ArgumentException("At least one event type must be provided");
            }

            foreach (EventType et1 in EventTypes.GetFlags())
            {
                EventType[] mismatched = EventTypes.GetFlags().Except(new[] { et1 }).Where(et2 => !et1.AreSameTargetType(et2)).ToArray();
                if (mismatched.Length > 0)
                {
                    throw new ArgumentException($"Event Types {et1} and {mismatched[0]} do not deal with same target type (users / channels). The Target must only point to a single entity or group (by name), which is only valid for a single Event Type");
                }
            }

            // Only null or empty is rejected, so a whitespace subject such as "  " passes here.
            if (string.IsNullOrEmpty(Subject))
            {
                throw new ArgumentException("Target must not be empty");
            }
            if (Subject.Length > _maxTargetLength)
            {
                throw new ArgumentException($"A target value must not exceed {_maxTargetLength} characters");
            }

            base.Validate();
        }
    }
}
