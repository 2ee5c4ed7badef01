/*
 * Names a channel to delete. The name is the only field, written as a length-prefixed string ahead
 * of the base fields and read back in the same way.
 */
using RaldeNor.Attributes;
using System;
using System.IO;

namespace RaldeNor.Model.Messages.Client
{
    [Documentation(Description = "Sent by the client in order to delete an existing channel.", AvailbleSince = "0.1",
    KnownResponses = new string[] {
                "ServerDeleteChannelResponse|False|Sent by the server in response to the request, indicating the result"
    })]
    public class ClientDeleteChannelRequest : ClientMessageBase
    {
        [Documentation(Description = "The name of the channel to delete", AvailbleSince = "0.1")]
        public String ChannelName { get; set; }

        protected override void SerializeInternal(BinaryWriter writer)
        {
            // BinaryWriter.Write(string) does not accept null, so ChannelName must be set before
            // serializing.
            writer.Write(ChannelName);

            base.SerializeInternal(writer);
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            ChannelName = reader.ReadString();

            base.DeserializeInternal(reader);
        }
    }
}
