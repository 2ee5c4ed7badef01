/*
 * Asks to leave a channel by name, sending only the name as a length-prefixed string before the
 * base fields.
 */
using RaldeNor.Attributes;
using System;
using System.IO;

namespace RaldeNor.Model.Messages.Client
{
    [Documentation(Description = "Sent by the client when requesting to leave a channel, by name",
        KnownResponses = new string[] {
                "ServerLeaveChannelResponse|False|Sent by the server in response to this request, indicating the result of the request to leave the channel"
        })]
    public class ClientLeaveChannelRequest : ClientMessageBase
    {
        [Documentation(Description = "Name of the channel to leave")]
        public String ChannelName { get; set; }

        protected override void SerializeInternal(BinaryWriter writer)
        {
            // A null ChannelName makes BinaryWriter.Write throw, so the name must be set before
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
