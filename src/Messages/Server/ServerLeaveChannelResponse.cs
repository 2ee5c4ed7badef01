/*
 * Reports whether leaving a channel worked and echoes the channel name. It uses BinaryWriter's
 * plain length-prefixed strings, with no presence flags, for both text fields.
 */
using System.IO;
using RaldeNor.Attributes;
using RaldeNor.Extensions;

namespace RaldeNor.Model.Messages.Server
{
    [Documentation(Description = "Sent by the server in response to a ClientLeaveChannelRequest message, containing the result of the channel leaving attempt.")]
    public class ServerLeaveChannelResponse : MessageBase
    {
        [Documentation(Description = "A flag signifying if leaving the channel was a success.")]
        public bool Success { get; set; }

        [Documentation(Description = "If leaving the channel was not successful, this field will contain the reason for the failure", IsRequired = false)]
        public string Reason { get; set; }

        [Documentation(Description = "The name of the channel that the client asked to leave.")]
        public string ChannelName { get; set; }

        protected override void SerializeInternal(BinaryWriter writer)
        {
            writer.Write(Success);
            // Reason is coalesced so that null becomes an empty string, but ChannelName is written
            // as is and must be non-null.
            writer.Write(Reason ?? "");
            writer.Write(ChannelName);

            base.SerializeInternal(writer);
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            Success = reader.ReadBoolean();
            // Fields are read back in write order: flag, reason, channel name, then the base
            // fields.
            Reason = reader.ReadString();
            ChannelName = reader.ReadString();

            base.DeserializeInternal(reader);
        }
    }
}
