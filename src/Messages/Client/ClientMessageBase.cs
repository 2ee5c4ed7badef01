/*
 * Supplies the fields shared by every client message: a per-instance Guid and an acknowledgement
 * flag, exchanged only from API 0.4 on. Derived classes write their own fields before calling into
 * this class. These fields therefore follow theirs on the wire and come before what
 * MessageBase.SerializeInternal writes.
 */
using RaldeNor.Attributes;
using RaldeNor.Extensions;
using RaldeNor.Model.CustomTypes;
using System;
using System.IO;
using Version = RaldeNor.Model.CustomTypes.Version;

namespace RaldeNor.Model.Messages.Client
{
    public class ClientMessageBase : MessageBase
    {
        [Documentation(Description = "A unique identifier (Guid) for the message. Must always be unique between messages and cannot be re-used. Is always automatically set. The value is used by the backend as an idempotency token; duplicates will be filtered out and ignored.")]
        public Guid MessageId { get; set; } = Guid.NewGuid();

        [Documentation(Description = "Whether to have the client request an acknowledgement of the message. If true, the server will send a ServerAck back to the client, with the same MessageId as the original message.",
            AvailbleSince = API_V_0_4_STR)]
        public bool IsAckRequested { get; set; } = true;

        protected override void SerializeInternal(BinaryWriter writer)
        {
            // For 0.3 or earlier nothing is written here. From 0.4 on, the id comes first and then
            // the flag, and DeserializeInternal reads them in that order.
            if (ApiVersion >= new Version(0, 4))
            {
                writer.Write(MessageId);
                writer.Write(IsAckRequested);
            }
            base.SerializeInternal(writer);
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            if (ApiVersion >= new Version(0, 4))
            {
                MessageId = reader.ReadGuid();
                IsAckRequested = reader.ReadBoolean();
            }

            base.DeserializeInternal(reader);
        }
    }
}
