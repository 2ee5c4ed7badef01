/*
 * Forwards one peer's WebRTC ICE candidate to the receiving client. The sender's UserInfo is
 * serialized first, then the candidate, the SDP mid and the m-line index, with the base fields
 * last. MigrateToInternal hands migration to FromUser, so FromUser must be set before serializing
 * or migrating.
 */
using System.IO;
using System.Text;
using RaldeNor.Attributes;
using RaldeNor.Extensions;
using RaldeNor.Model.CustomTypes;

namespace RaldeNor.Model.Messages.Server
{
    [Documentation(
        Description = "Sent by the server when another client wants to share their Standard WebRTC ICE Candidate information. This is such a request forwarded to the recipient client.",
        AvailbleSince = "1.4")]
    public class ServerP2PStreamEndpointInfoRequest : MessageBase
    {
        [Documentation(Description = "User information on the user that sent the request.")]
        public UserInfo FromUser { get; set; }

        [Documentation(Description = "The standard WebRTC ICE candidate information.")]
        public string Candidate { get; set; }
        
        [Documentation(Description = "The SDP mid of the ICE candidate.")]
        public string SdpMid { get; set; }

        [Documentation(Description = "The SDP m-line index of the ICE candidate.")]
        public int? SdpMLineIndex { get; set; }

        protected override void SerializeInternal(BinaryWriter writer)
        {
            FromUser.Serialize(writer);
            // Candidate and SdpMid use the flagged helper, so a null value round-trips as null.
            writer.Write(Candidate, Encoding.UTF8, false);
            writer.Write(SdpMid, Encoding.UTF8, false);
            // A missing m-line index is written as 0, and the reader always yields a value, so
            // null and 0 read back alike; for example, a null index arrives as 0.
            writer.Write(SdpMLineIndex.GetValueOrDefault());

            base.SerializeInternal(writer);
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            FromUser = new UserInfo();
            FromUser.Deserialize(reader);
            Candidate = reader.ReadString(Encoding.UTF8, false);
            SdpMid = reader.ReadString(Encoding.UTF8, false);
            SdpMLineIndex = reader.ReadInt32();

            base.DeserializeInternal(reader);
        }

        protected override void MigrateToInternal(Version targetApiVersion)
        {
            FromUser.MigrateTo(targetApiVersion);

            base.MigrateToInternal(targetApiVersion);
        }
    }
}
