/*
 * Names a chat message to delete by its Guid. The id is written through the Guid extension ahead
 * of the base fields and read back with ReadGuid in the same position.
 */
using RaldeNor.Attributes;
using RaldeNor.Extensions;
using System;
using System.IO;

namespace RaldeNor.Model.Messages.Client
{
    [Documentation(Description = "Sent by the client in order to delete an a chat message they themselves sent.", AvailbleSince = API_V_0_6_STR,
    KnownResponses = new string[] {
                "ServerDeleteChatMessageResponse|False|Sent by the server in response to the request, indicating the result"
    })]
    public class ClientDeleteChatMessageRequest : ClientMessageBase
    {
        [Documentation(Description = "The unique MessageId of the message to delete",
            AvailbleSince = "1.6")]
        public Guid MessageIdToDelete { get; set; }

        protected override void SerializeInternal(BinaryWriter writer)
        {
            // This class adds no check on the id, so Guid.Empty is serialized like any other
            // value.
            writer.Write(MessageIdToDelete);

            base.SerializeInternal(writer);
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            MessageIdToDelete = reader.ReadGuid();

            base.DeserializeInternal(reader);
        }
    }
}
