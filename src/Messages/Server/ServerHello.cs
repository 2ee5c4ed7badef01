/*
 * Opens the TCP handshake by sending a one-time public key, encoded as XML, which the client uses
 * to encrypt the session's symmetric key.
 */
using RaldeNor.Model.Messages;
using RaldeNor.Attributes;
using System.IO;

namespace RaldeNor.Model.Messages.Server
{
    [Documentation(
        Description = "Sent by the server to a client connecting over TCP in order to initiate the handshake that will establish the encryption keys for the session. The client is expected to respond with a ClientEncryptedSymmetricKey message.",
        AvailbleSince = "0.1",
        KnownResponses = new[]
        {
            "ClientEncryptedSymmetricKey|False|Sent by the client as a response to the ServerHello message.",
        })]
    public class ServerHello : MessageBase
    {
        [Documentation(Description = "A one-time, generated public key sent by the server, encoded as XML. The client will use this to encrypt the symmetric key which will be used for the rest of the session.", AvailbleSince = "0.1")]
        public string PublicKeyXml { get; set; }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            // Uses the plain length-prefixed string read with no presence flag, matching the plain
            // write in SerializeInternal; switching only one side to the flagged helper would
            // misalign the stream.
            PublicKeyXml = reader.ReadString();

            base.DeserializeInternal(reader);
        }

        protected override void SerializeInternal(BinaryWriter writer)
        {
            // PublicKeyXml must be non-null here, since BinaryWriter rejects a null string.
            writer.Write(PublicKeyXml);

            base.SerializeInternal(writer);
        }
    }
}
