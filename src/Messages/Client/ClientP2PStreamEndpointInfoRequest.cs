using System;
using System.IO;
using System.Text;
using RaldeNor.Attributes;
using RaldeNor.Extensions;

namespace RaldeNor.Model.Messages.Client
{
    /// <summary>
    /// Sent by the client as part fo the P2P stream negotiation process.
    /// The server will forward this standard WebRTC ICE candidate information to the other client.
    /// </summary>
    [Documentation(Description = "Sent by the client as part fo the P2P stream negotiation process. The server will forward this standard WebRTC ICE candidate information to the other client.", AvailbleSince = "1.4")]
    public class ClientP2PStreamEndpointInfoRequest : ClientMessageBase
    {
        /// <summary>
        /// The recipient of the message. This is the UniqueUserId or DisplayId of the user.
        /// </summary>
        [Documentation(Description = "The recipient of the message. This is the UniqueUserId or DisplayId of the user")]
        public string Recipient { get; set; }

        /// <summary>
        /// The standard WebRTC ICE candidate information.
        /// </summary>
        [Documentation(Description = "The standard WebRTC ICE candidate information.")]
        public string Candidate { get; set; }

        /// <summary>
        /// The SDP mid of the ICE candidate.
        /// </summary>
        [Documentation(Description = "The SDP mid of the ICE candidate.")]
        public string SdpMid { get; set; }

        /// <summary>
        /// The SDP m-line index of the ICE candidate.
        /// </summary>
        [Documentation(Description = "The SDP m-line index of the ICE candidate.")]
        public int? SdpMLineIndex { get; set; }

        /// <summary>
        /// Field order here must match DeserializeInternal exactly, since the binary form carries
        /// no field names; derived fields follow after the base call.
        /// </summary>
        protected override void SerializeInternal(BinaryWriter writer)
        {
            writer.Write(Recipient, Encoding.UTF8, false);
            writer.Write(Candidate, Encoding.UTF8, false);
            writer.Write(SdpMid, Encoding.UTF8, false);
            // A null SdpMLineIndex goes out as 0, so after a round trip the reader cannot tell
            // null from index 0.
            writer.Write(SdpMLineIndex ?? 0);
            base.SerializeInternal(writer);
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            Recipient = reader.ReadString(Encoding.UTF8, false);
            Candidate = reader.ReadString(Encoding.UTF8, false);
            SdpMid = reader.ReadString(Encoding.UTF8, false);
            // This always yields a non-null value, even if the sender had none.
            SdpMLineIndex = reader.ReadInt32();
            base.DeserializeInternal(reader);
        }

        /// <summary>
        /// All three strings must be non-empty; SdpMLineIndex is not checked.
        /// </summary>
        public override void Validate()
        {
            if (string.IsNullOrEmpty(Recipient) || string.IsNullOrEmpty(Candidate) || string.IsNullOrEmpty(SdpMid))
            {
                throw new ArgumentException("Cannot send client chat message without valid channel name or payload.");
            }
            base.Validate();
        }
    }
}
