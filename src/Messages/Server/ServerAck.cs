/*
 * Acknowledgement that carries the Guid of the acknowledged message. It writes that Guid ahead of
 * the fields handled by its base response class and reads it back in the same order.
 */
using System;
using System.IO;
using RaldeNor.Attributes;
using RaldeNor.Extensions;
using RaldeNor.Model.CustomTypes;
using RaldeNor.Model.Enums;

namespace RaldeNor.Model.Messages.Server
{
    [Documentation(Description = "Sent by the server in response to any message that has the parameter IsAckRequested set to true, confirming to the client that the message was received correctly.", AvailbleSince = API_V_0_4_STR)]
    public class ServerAck : ServerResponseMessageBase
    {
        [Documentation(Description = "The unique identifier of the message that was acknowledged. Value is deprecated and should not be used anymore; use property ResponseToMessageId instead.", IsDeprecated = true, AvailbleSince = API_V_0_4_STR)]
        public Guid MessageId { get; set; }
        
        protected override void SerializeInternal(BinaryWriter writer)
        {
            // MessageId comes before the base fields on both sides; if only one side changed this
            // order, every base field would be read at the wrong offset.
            writer.Write(MessageId);
            base.SerializeInternal(writer);
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            MessageId = reader.ReadGuid();
            base.DeserializeInternal(reader);
        }
    }
}
