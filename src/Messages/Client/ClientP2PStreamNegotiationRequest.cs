using System;
using System.IO;
using System.Text;
using RaldeNor.Attributes;
using RaldeNor.Extensions;

namespace RaldeNor.Model.Messages.Client
{
    /// <summary>
    /// Sent by the client when it wants to negotiate a P2P stream with another client.
    /// The server will then forward this message to the recipient client.
    /// </summary>
    [Documentation(Description = "Sent by the client when it wants to negotiate a P2P stream with another client. The server will then forward this message to the recipient client.", AvailbleSince = "1.4")]
    public class ClientP2PStreamNegotiationRequest : ClientMessageBase
    {
        /// <summary>
        /// The recipient of the message. This is the UniqueUserId or DisplayId of the user that the client wants to negotiate a P2P stream with.
        /// </summary>
        [Documentation(Description = "The recipient of the message. This is the UniqueUserId or DisplayId of the user that the client wants to negotiate a P2P stream with.")]
        public string Recipient { get; set; }

        /// <summary>
        /// The type of the connection. Options are any of the standard WebRTC connection types: Offer, Pranswer, Answer and Rollback.
        /// </summary>
        [Documentation(Description = "The type of the connection. Options are any of the standard WebRTC connection types: Offer, Pranswer, Answer and Rollback.")]
        public string Type { get; set; }

        /// <summary>
        /// The connection info. This is a standard WebRTC SDP payload that is used to negotiate the connection.
        /// </summary>
        [Documentation(Description = "The connection info. This is a standard WebRTC SDP payload that is used to negotiate the connection.")]
        public string ConnectionInfo { get; set; }

        /// <summary>
        /// The order Recipient, Type, ConnectionInfo is the wire layout and must stay in step with
        /// DeserializeInternal.
        /// </summary>
        protected override void SerializeInternal(BinaryWriter writer)
        {
            writer.Write(Recipient, Encoding.UTF8, false);
            writer.Write(Type, Encoding.UTF8, false);
            writer.Write(ConnectionInfo, Encoding.UTF8, false);
            base.SerializeInternal(writer);
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            Recipient = reader.ReadString(Encoding.UTF8, false);
            Type = reader.ReadString(Encoding.UTF8, false);
            ConnectionInfo = reader.ReadString(Encoding.UTF8, false);
            base.DeserializeInternal(reader);
        }

        /// <summary>
        /// Rejects null or empty Recipient, Type or ConnectionInfo; Type is not checked against any
        /// list of allowed values.
        /// </summary>
        public override void Validate()
        {
            if (string.IsNullOrEmpty(Recipient) || string.IsNullOrEmpty(Type) || string.IsNullOrEmpty(ConnectionInfo))
            {
                throw new ArgumentException("Cannot send client chat message without valid channel name or payload.");
            }
            base.Validate();
        }
    }

}
