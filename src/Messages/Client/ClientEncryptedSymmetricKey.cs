/*
 * Carries the session's symmetric key and IV, each already encrypted, as two fixed-size byte
 * blocks ahead of the base fields. Neither block has a length prefix, so both sides depend on the
 * exact size read below.
 */
using RaldeNor.Attributes;
using System;
using System.IO;

namespace RaldeNor.Model.Messages.Client
{
    [Documentation(
        Description = "Sent by the client in response to a ServerHello message. Contains a symmetric key that will be used for the rest of the session. Should be generated every time the message is sent. The key is encrypted using the server's previously communicated public key.",
        AvailbleSince = "0.1",
        KnownResponses = new string[] {
            "ServerCredentialsRequest|False|Sent by the server as a continuation of the login flow",
            "ServerGoodbye|True|Sent by the server if the client API version is not supported, or if the key information is invalid."
        })]
    public class ClientEncryptedSymmetricKey : ClientMessageBase
    {
        [Documentation(Description = "Key data", AvailbleSince = "0.1")]
        public Byte[] EncryptedSymmetricKey { get; set; }

        [Documentation(Description = "IV data", AvailbleSince = "0.1")]
        public Byte[] EncryptedSymmetricIV { get; set; }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            // Reads exactly 256 bytes per block. BinaryReader.ReadBytes returns fewer bytes if the
            // stream ends early, so a short message yields a truncated array rather than an
            // exception.
            EncryptedSymmetricKey = reader.ReadBytes(256);
            EncryptedSymmetricIV = reader.ReadBytes(256);

            base.DeserializeInternal(reader);
        }

        protected override void SerializeInternal(BinaryWriter writer)
        {
            // BinaryWriter.Write(byte[]) writes the raw bytes without a length. Each array must
            // therefore hold exactly 256 bytes, or the reader will split the stream at the wrong
            // point.
            writer.Write(EncryptedSymmetricKey);
            writer.Write(EncryptedSymmetricIV);

            base.SerializeInternal(writer);
        }
    }
}
