/*
 * Extends the generated-channel request with a desired channel name. The name is written first,
 * then the parent's expiration and auto-join fields, then the shared base fields.
 */
using RaldeNor.Attributes;
using System;
using System.IO;

namespace RaldeNor.Model.Messages.Client
{
    [Documentation(Description = "Sent by the client in order to ask for a named channel to be generated.",
        KnownResponses = new string[] {
                "ServerGenerateNamedChannelResponse|False|Sent by the server in response to the request, indicating the result"
        })]
    public class ClientGenerateNamedChannelRequest : ClientGenerateChannelRequest
    {
        [Documentation(Description = "Defines the desired name of the channel")]
        public string ChannelName { get; set; }

        protected override void SerializeInternal(BinaryWriter writer)
        {
            // BinaryWriter.Write(string) throws on null, so ChannelName must be set before
            // serializing, not only for Validate.
            writer.Write(ChannelName);

            base.SerializeInternal(writer);
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            ChannelName = reader.ReadString();

            base.DeserializeInternal(reader);
        }
        // A null or empty ChannelName fails here. No length limit is applied to the name.
        public override void Validate()
        {
            if (string.IsNullOrEmpty(ChannelName))
            {
                throw new ArgumentException("ChannelName parameter must be set in ClientGenerateNamedChannelRequest message.");
            }
        }
    }
}
