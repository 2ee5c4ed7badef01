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
    /// Sent by the client in order to subscribe to events of different types, on different targets.
    /// Subscriptions must be renewed when the client reconnects as they may expire at some point after a client disconnects.
    /// </summary>
    [Documentation(Description = "Sent by the client in order to subscribe to events of different types, on different targets. Subscriptions must be renewed when the client reconnects as they may expire at some point after a client disconnects.",
        AvailbleSince = API_V_1_5_STR, KnownResponses = new [] {
        "ServerSubscribeEventResponse|False|Sent by the server in response to a ClientSubscribeEventRequest message" }
    )]
    public class ClientSubscribeEventRequest : ClientMessageBase
    {
        // _maxEventCount is not read anywhere in this class.
        private readonly int _maxEventCount = 512;
        private readonly int _maxTargetLength = 256;

        /// <summary>
        /// A list of events (as a bitmask) to subscribe to with the target, e.g UserLogin (for a user) or UserJoined (for a channel).
        /// </summary>
        [Documentation(Description = "A list of events (as a bitmask) to subscribe to with the target, e.g UserLogin (for a user) or UserJoined (for a channel).")]
        public EventType EventTypes { get; set; }

        /// <summary>
        /// The subject whence events originates from. Can be a user display id, a unique user id, a group moniker, a channel name or a channel id
        /// </summary>
        [Documentation(Description = "The subject whence events originates from. Can be a user display id, a unique user id, a group moniker, a channel name or a channel id")]
        public string Subject { get; set; }

        // The flags go out as an Int32, so EventType values must fit in 32 bits.
        protected override void SerializeInternal(BinaryWriter writer)
        {
            writer.Write((int)EventTypes);
            writer.Write(Subject, Encoding.UTF8, false);
            base.SerializeInternal(writer);
        }

        // The cast keeps any bits as received; undefined flag bits are not rejected here.
        protected override void DeserializeInternal(BinaryReader reader)
        {
            EventTypes = (EventType)reader.ReadInt32();
            Subject = reader.ReadString(Encoding.UTF8, false);
            base.DeserializeInternal(reader);
        }

        // Every pair of set flags must share a target type, because one Subject names a single
        // user or channel target. For example, UserLogin combined with UserJoined fails.
        public override void Validate()
        {
            if (EventTypes == 0)
            {
                throw new ArgumentException("At least one event type must be provided");
            }

            // Each flag is compared with all the others, so the check is O(n²) in the number of
            // set flags. The first mismatch found is the one reported.
            foreach (EventType et1 in EventTypes.GetFlags())
            {
                EventType[] mismatched = EventTypes.GetFlags().Except(new[] { et1 }).Where(et2 => !et1.AreSameTargetType(et2)).ToArray();
                if (mismatched.Length > 0)
                {
                    throw new ArgumentException($"Event Types {et1} and {mismatched[0]} do not deal with same target type (users / channels). The Target must only point to a single entity or group (by name), which is only valid for a single Event Type");
                }
            }
            
            // Whitespace-only subjects are rejected here, unlike the unsubscribe request, which
            // uses IsNullOrEmpty.
            if (string.IsNullOrWhiteSpace(Subject))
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
