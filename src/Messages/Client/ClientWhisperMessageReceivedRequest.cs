/*
 * Acknowledges one whisper as received by sending its Guid ahead of the base class fields.
 * DeserializeInternal reads that Guid first as well, so the two methods must keep this order.
 */
using RaldeNor.Attributes;
using RaldeNor.Extensions;
using System;
using System.IO;

namespace RaldeNor.Model.Messages.Client
{
    [Documentation(Description = "Sent by the client when reporting a whisper message as received.", AvailbleSince = API_V_0_6_STR)]
    public class ClientWhisperMessageReceivedRequest : ClientMessageBase
    {
        [Documentation(Description = "The unique id (Guid) identifying the whisper message in question.", AvailbleSince = API_V_0_6_STR)]
        public Guid ReceivedMessageId { get; set; }

        protected override void SerializeInternal(BinaryWriter writer)
        {
            // Not version-gated: every ApiVersion carries the id at this position.
            writer.Write(ReceivedMessageId);

            base.SerializeInternal(writer);
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            ReceivedMessageId = reader.ReadGuid();

            base.DeserializeInternal(reader);
        }
    }
}
