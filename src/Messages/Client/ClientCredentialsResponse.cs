/*
 * Identifies the client application to the server with an id and a secret. Both are
 * length-prefixed strings in the stream's default encoding, written and read id first, then the
 * base fields.
 */
using RaldeNor.Attributes;
using System;
using System.IO;

namespace RaldeNor.Model.Messages.Client
{
    [Documentation(
        Description = "Sent by the client in response to a ServerCredentialsRequest from the server. Identifies the client (not the user) to the server.",
        KnownResponses = new string[] {
            "ServerUserInfoRequest|False|Sent by the server as a continuation of the login flow",
            "ServerGoodbye|True|Sent by the server if the client credentials are invalid."
        })]
    public class ClientCredentialsResponse : ClientMessageBase
    {
        [Documentation(Description = "The unique id (a Guid in string format) identifying the application")]
        public string ApplicationId { get; set; }

        [Documentation(Description = "Any of the secrets (Guids in string format) used to authenticate the client with the server")]
        public string ApplicationSecret { get; set; }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            ApplicationId = reader.ReadString();
            ApplicationSecret = reader.ReadString();

            base.DeserializeInternal(reader);
        }

        protected override void SerializeInternal(BinaryWriter writer)
        {
            // BinaryWriter.Write(string) throws ArgumentNullException on null, so both values must
            // be set before serializing.
            writer.Write(ApplicationId);
            writer.Write(ApplicationSecret);

            base.SerializeInternal(writer);
        }
    }
}
