/*
 * Asks to join a channel by name, sending only the name as a length-prefixed string before the
 * base fields.
 */
using RaldeNor.Attributes;
using System;
using System.IO;

namespace RaldeNor.Model.Messages.Client
{
    [Documentation(Description = "Sent by the client when requesting to join a channel, by name",
        KnownResponses = new string[] {
                "ServerJoinChannelResponse|False|Expected to be sent by the server in response, indicating whether the client was allowed to join the channel or not"
        })]
    public class ClientJoinChannelRequest : ClientMessageBase
    {
        [Documentation(Description = "Name of the channel to join")]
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
