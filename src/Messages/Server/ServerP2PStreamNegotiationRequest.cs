/*
 * Forwards a WebRTC session negotiation from one client to another. The writer emits the sender's
 * UserInfo, the connection type and the SDP payload, then the base fields, and the reader rebuilds
 * them in that order with a new UserInfo. MigrateToInternal passes the target version to FromUser
 * before the base class.
 */
using System.IO;
using System.Text;
using RaldeNor.Attributes;
using RaldeNor.Extensions;
using RaldeNor.Model.CustomTypes;

namespace RaldeNor.Model.Messages.Server
{
    [Documentation(
        Description = "Sent by the server when another client wants to negotiate a P2P stream with another client. This is such a request forwarded to the recipient client.",
        AvailbleSince = "1.4")]
    public class ServerP2PStreamNegotiationRequest : MessageBase
    {
        [Documentation(Description = "User information on the user that sent the request.")]
        public UserInfo FromUser { get; set; }

        [Documentation(Description = "The type of the connection. Options are any of the standard WebRTC connection types: Offer, Pranswer, Answer and Rollback.")]
        public string Type { get; set; }

        [Documentation(Description = "The connection info. This is a standard WebRTC SDP payload that is used to negotiate the connection.")]
        public string ConnectionInfo { get; set; }

        protected override void SerializeInternal(BinaryWriter writer)
        {
            // FromUser is used without a null check here and in MigrateToInternal, so it must be
            // set before either call.
            FromUser.Serialize(writer);
            writer.Write(Type, Encoding.UTF8, false);
            writer.Write(ConnectionInfo, Encoding.UTF8, false);

            base.SerializeInternal(writer);
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            FromUser = new UserInfo();
            FromUser.Deserialize(reader);
            // Both strings use the flagged helper, so a null type or payload is read back as null
            // rather than as empty.
            Type = reader.ReadString(Encoding.UTF8, false);
            ConnectionInfo = reader.ReadString(Encoding.UTF8, false);

            base.DeserializeInternal(reader);
        }

        protected override void MigrateToInternal(Version targetApiVersion)
        {
            FromUser.MigrateTo(targetApiVersion);

            base.MigrateToInternal(targetApiVersion);
        }
    }
}
