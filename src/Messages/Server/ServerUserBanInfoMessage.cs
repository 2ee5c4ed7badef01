using RaldeNor.Attributes;
using RaldeNor.Extensions;
using System.IO;
using System.Text;


namespace RaldeNor.Model.Messages.Server
{
    /// <summary>
    /// Sent by the server indicating a change in the ban status of the user. A user can be
    /// banned from a channel or globally. When banned from a channel, the user also gets automatically
    /// kicked from the channel and cannot re-join it until they have been un-banned. A global ban
    /// will disconnect the user from the server and they will not be able to reconnect until they have
    /// been globally un-banned.
    /// </summary>
    [Documentation(
        Description =
            "Sent by the server indicating a change in the ban status of the user. " +
            "A user can be banned from a channel or globally. When banned from a channel, the user also gets automatically " +
            "kicked from the channel and cannot re-join it until they have been un-banned. A global ban " +
            "will disconnect the user from the server and they will not be able to reconnect until they have " +
            "been globally un-banned.",
        AvailbleSince = API_V_0_6_STR)]
    public class ServerUserBanInfoMessage : MessageBase
    {
        /// <summary>
        /// If set, this field indicates which chat channel the user was banned or
        /// un-banned from. If empty, the ban is global and the user will be disconnected
        /// momentarily after having received a ServerGoodbye message.
        /// </summary>
        [Documentation(
            Description =
                "If set, this field indicates which chat channel the user was banned or unbanned from. " +
                "If empty, the ban is global and the user will be disconnected momentarily " +
                "after having received a ServerGoodbye message.",
            IsRequired = false,
            AvailbleSince = API_V_0_6_STR)]
        public string ChannelName { get; set; }

        /// <summary>
        /// A flag indicating whether the user was banned or unbanned.
        /// </summary>
        [Documentation(
            Description = "A flag indicating whether the user was banned or unbanned.",
            AvailbleSince = API_V_0_6_STR)]
        public bool IsBanned { get; set; }

        /// <inheritdoc />
        protected override void DeserializeInternal(BinaryReader reader)
        {
            // The read order mirrors SerializeInternal: the channel name first, then the flag.
            ChannelName = reader.ReadString(Encoding.UTF8);
            IsBanned = reader.ReadBoolean();

            base.DeserializeInternal(reader);
        }

        /// <inheritdoc />
        protected override void SerializeInternal(BinaryWriter writer)
        {
            // A null ChannelName goes out as an empty string, which readers take to mean a global
            // ban; after a round trip it comes back as "" rather than null.
            writer.Write(ChannelName ?? string.Empty, Encoding.UTF8);
            // The flag is written as a single byte by BinaryWriter.
            writer.Write(IsBanned);

            base.SerializeInternal(writer);
        }
    }
}
