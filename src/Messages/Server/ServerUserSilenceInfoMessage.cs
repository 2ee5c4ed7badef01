using RaldeNor.Attributes;
using RaldeNor.Extensions;
using System.IO;
using System.Text;


namespace RaldeNor.Model.Messages.Server
{
    /// <summary>
    /// Sent by the server indicating a change in the silence status of the user. If the user is
    /// silenced, they will not be able to send messages to a channel (read-only). Silencing
    /// a user is a moderation action normally taken by the developer's team.
    /// </summary>
    [Documentation(
        Description =
            "Sent by the server indicating a change in the silence status of the user. " +
            "If the user is silenced, they will not be able to send messages to a channel (read-only). " +
            "Silencing a user is a moderation action normally taken by the developer's team.",
        AvailbleSince = API_V_0_6_STR)]
    public class ServerUserSilenceInfoMessage : MessageBase
    {
        /// <summary>
        /// If set, this field indicates which chat channel the user was silenced or
        /// un-silenced in. If empty, the silence is global and the user will not be able
        /// to send any messages to in channel from now on.
        /// </summary>
        [Documentation(
            Description =
                "If set, this field indicates which chat channel the user was silenced or un-silenced in. " +
                "If empty, the silence is global and the user will not be able to send any messages to in channel from now on.",
            IsRequired = false,
            AvailbleSince = API_V_0_6_STR)]
        public string ChannelName { get; set; }

        /// <summary>
        /// A flag indicating whether the user was silenced or un-silenced.
        /// </summary>
        [Documentation(
            Description = "A flag indicating whether the user was banned or unbanned.",
            AvailbleSince = API_V_0_6_STR)]
        public bool IsSilenced { get; set; }

        /// <inheritdoc />
        protected override void DeserializeInternal(BinaryReader reader)
        {
            // Mirrors the write order: the channel name, then the silenced flag.
            ChannelName = reader.ReadString(Encoding.UTF8);
            IsSilenced = reader.ReadBoolean();

            base.DeserializeInternal(reader);
        }

        /// <inheritdoc />
        protected override void SerializeInternal(BinaryWriter writer)
        {
            // A null or empty channel name is written as "", which readers take as a global
            // silence. Null does not survive a round trip; it comes back as "".
            writer.Write(ChannelName ?? string.Empty, Encoding.UTF8);
            writer.Write(IsSilenced);

            base.SerializeInternal(writer);
        }
    }
}
