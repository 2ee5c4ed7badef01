/*
 * Reports the result of generating a channel and, on success, carries the new channel's details.
 * The Success flag decides whether a ChannelInfo block follows on the wire, so the writer and the
 * reader branch on the same flag to stay aligned. MigrateToInternal passes version migration to
 * the nested ChannelInfo before the base class runs its own.
 */
using System.IO;
using System.Text;
using RaldeNor.Attributes;
using RaldeNor.Extensions;

namespace RaldeNor.Model.Messages.Server
{
    [Documentation(Description = "Sent by the serer in response to a ClientGenerateChannelRequest message, containing the result of the channel generation.")]
    public class ServerGenerateChannelResponse : MessageBase
    {
        [Documentation(Description = "A flag signifying if the channel creation was a success. If AutoJoinChannel was set to true in the request, the client can assume that the channel was also joined at success.")]
        public bool Success { get; set; }

        [Documentation(Description = "If creation of the channel was not successful, this field will contain the reason for the failure", IsRequired = false)]
        public string FailureReason { get; set; }

        [Documentation(Description = "If channel creation was successful, this field will contain the generated channel's information.", IsRequired = false)]
        public ChannelInfo ChannelInfo { get; set; }

        protected override void SerializeInternal(BinaryWriter writer)
        {
            writer.Write(Success);
            writer.Write(FailureReason ?? "", Encoding.UTF8, false);

            // ChannelInfo is written only on success, so a successful response needs a non-null
            // ChannelInfo.
            if (Success)
            {
                ChannelInfo.Serialize(writer);
            }

            base.SerializeInternal(writer);
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            Success = reader.ReadBoolean();
            FailureReason = reader.ReadString(Encoding.UTF8, false);

            // On failure ChannelInfo is not touched, so a freshly created instance keeps it null.
            if (Success)
            {
                ChannelInfo = new ChannelInfo();
                ChannelInfo.Deserialize(reader);
            }

            base.DeserializeInternal(reader);
        }

        protected override void MigrateToInternal(CustomTypes.Version targetApiVersion)
        {
            // The null check covers failed responses, which carry no ChannelInfo.
            ChannelInfo?.MigrateTo(targetApiVersion);

            base.MigrateToInternal(targetApiVersion);
        }
    }
}
