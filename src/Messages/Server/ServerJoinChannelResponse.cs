/*
 * Reports the outcome of joining a channel. Unlike the generate-channel response, the ChannelInfo
 * block is written and read whatever Success says. IsSilenced follows only when the message's
 * ApiVersion is 0.6 or later, and writer and reader apply the same checks in the same order to
 * stay aligned. MigrateToInternal forwards migration to the nested ChannelInfo before the base
 * class.
 */
using System.IO;
using System.Text;
using RaldeNor.Attributes;
using RaldeNor.Extensions;

namespace RaldeNor.Model.Messages.Server
{
    [Documentation(Description = "Sent by the server in response to a ClientJoinChannelRequest message.")]
    public class ServerJoinChannelResponse : MessageBase
    {
        [Documentation(Description = "Whether the user successfully joined the channel.")]
        public bool Success { get; set; }

        [Documentation(Description = "If joining the channel failed, this details the reason why.")]
        public string Reason { get; set; }

        [Documentation(Description = "If joining the channel succeeded, this contains information about the channel.")]
        public ChannelInfo ChannelInfo { get; set; }

        [Documentation(Description = "If joining the channel succeeded, this indicates whether the user is silenced in the channel (read-only).", AvailbleSince = API_V_0_6_STR)]
        public bool IsSilenced { get; set; }
        
        protected override void SerializeInternal(BinaryWriter writer)
        {
            writer.Write(Success);
            writer.Write(Reason ?? "", Encoding.UTF8, false);

            // Written even on failure, so ChannelInfo must be non-null whenever this response is
            // serialized.
            ChannelInfo.Serialize(writer);

            // This test means version 0.6 or later: 0.5 fails both parts, 0.6 passes on Minor, and
            // 1.0 passes on Major even though its Minor is 0.
            if (ApiVersion.Major > 0 || ApiVersion.Minor >= 6)
            {
                writer.Write(IsSilenced);
            }

            base.SerializeInternal(writer);
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            Success = reader.ReadBoolean();
            Reason = reader.ReadString(Encoding.UTF8, false);

            ChannelInfo = new ChannelInfo();
            ChannelInfo.Deserialize(reader);

            if (ApiVersion.Major > 0 || ApiVersion.Minor >= 6)
            {
                IsSilenced = reader.ReadBoolean();
            }

            base.DeserializeInternal(reader);
        }

        protected override void MigrateToInternal(CustomTypes.Version targetApiVersion)
        {
            ChannelInfo?.MigrateTo(targetApiVersion);

            base.MigrateToInternal(targetApiVersion);
        }
    }
}
