using System.Collections.Generic;
using RaldeNor.Attributes;
using RaldeNor.Extensions;
using RaldeNor.Model.CustomTypes;
using System.IO;
using System.Text;


namespace RaldeNor.Model.Messages.Server
{
    /// <summary>
    /// Sent by the server in response to a ClientUserInfoResponse message as
    /// finalization of the ongoing handshake and login flow.
    /// </summary>
    [Documentation(
        Description =
            "Sent by the server in response to a ClientUserInfoResponse message as " +
            "finalization of the ongoing handshake and login flow.")]
    public class ServerWelcome : MessageBase
    {
        /// <summary>
        /// List of available channels for the user to join
        /// </summary>
        [Documentation(
            Description = "List of available channels for the user to join")]
        public List<ChannelInfo> AvailableChannels { get; set; } = new List<ChannelInfo>();

        /// <summary>
        /// Display Id of the user that just got welcomed.
        /// </summary>
        [Documentation(
            Description = "The DisplayId of the user.")]
        public string DisplayId { get; set; }

        /// <inheritdoc />
        protected override void DeserializeInternal(BinaryReader reader)
        {
            // The channel count precedes the entries; channels are appended to the existing list.
            var count = reader.ReadInt32();
            for (var i = 0; i < count; ++i)
            {
                var channel = new ChannelInfo();
                channel.Deserialize(reader);
                AvailableChannels.Add(channel);
            }

            DisplayId = reader.ReadString(Encoding.UTF8);

            base.DeserializeInternal(reader);
        }

        /// <inheritdoc />
        protected override void SerializeInternal(BinaryWriter writer)
        {
            // The channel list is written before DisplayId; the read side depends on this order.
            writer.Write(AvailableChannels.Count);
            AvailableChannels.ForEach(channel => { channel.Serialize(writer); });

            // DisplayId has no null fallback, unlike most string fields in these messages, so it
            // must be set before sending.
            writer.Write(DisplayId, Encoding.UTF8);

            base.SerializeInternal(writer);
        }

        /// <inheritdoc />
        protected override void MigrateToInternal(Version targetApiVersion)
        {
            // Channels are migrated along with the welcome message so that each one serializes
            // under the same target version.
            AvailableChannels.ForEach(m => m.MigrateTo(targetApiVersion));

            base.MigrateToInternal(targetApiVersion);
        }
    }
}
