using RaldeNor.Attributes;
using RaldeNor.Extensions;
using System.IO;
using System.Text;


namespace RaldeNor.Model.Messages.Server
{
    /// <summary>
    /// Sent by the server indicating that the user was kicked from a channel
    /// </summary>
    [Documentation(
        Description = "Sent by the server indicating that the user was kicked from a channel",
        AvailbleSince = API_V_0_6_STR)]
    public class ServerUserKickInfoMessage : MessageBase
    {
        /// <summary>
        /// The channel that the user was kicked from.
        /// </summary>
        [Documentation(
            Description = "The name of the channel the user was kicked from.",
            AvailbleSince = API_V_0_6_STR)]
        public string ChannelName { get; set; }

        /// <inheritdoc />
        protected override void SerializeInternal(BinaryWriter writer)
        {
            // A null channel name goes out as an empty string.
            writer.Write(ChannelName ?? string.Empty, Encoding.UTF8);

            base.SerializeInternal(writer);
        }

        /// <inheritdoc />
        protected override void DeserializeInternal(BinaryReader reader)
        {
            // Comes back as "" if the sender had a null name.
            ChannelName = reader.ReadString(Encoding.UTF8);

            base.DeserializeInternal(reader);
        }
    }
}
