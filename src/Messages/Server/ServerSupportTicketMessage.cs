using RaldeNor.Attributes;
using RaldeNor.Extensions;
using RaldeNor.Model.CustomTypes;
using System;
using System.Globalization;
using System.IO;
using System.Text;


namespace RaldeNor.Model.Messages.Server
{
    /// <summary>
    /// Sent by the server whenever a new message is received for an existing support ticket conversation.
    /// </summary>
    [Documentation(Description = "Sent by the server whenever a new message is received for an existing support ticket conversation.",
        AvailbleSince = API_V_1_0_STR)]
    public class ServerSupportTicketMessage : MessageBase
    {
        /// <summary>
        /// The unique id of the message, used for deduplication purposes.
        /// </summary>
        [Documentation(Description = "The unique id of the message, used for deduplication purposes.",
            AvailbleSince = API_V_1_0_STR)]
        public Guid MessageId { get; set; }

        /// <summary>
        /// The unique id of the support ticket to which the message belongs.
        /// </summary>
        [Documentation(Description = "The unique id of the support ticket to which the message belongs.",
            AvailbleSince = API_V_1_0_STR)]
        public string SupportTicketId { get; set; }

        /// <summary>
        /// Information about the user who sent the message.
        /// </summary>
        [Documentation(Description = "Information about the user who sent the message.",
            AvailbleSince = API_V_1_0_STR)]
        public UserInfo FromUser { get; set; }

        /// <summary>
        /// The contents of the message.
        /// </summary>
        [Documentation(Description = "The contents of the message.",
            AvailbleSince = API_V_1_0_STR)]
        public string Message { get; set; }

        /// <summary>
        /// The timestamp of when the message was first created. Given in UTC.
        /// </summary>
        [Documentation(Description = "The timestamp of when the message was first created. Given in UTC.",
            AvailbleSince = API_V_1_0_STR)]
        public DateTime SentAt { get; set; }

        /// <inheritdoc />
        protected override void SerializeInternal(BinaryWriter writer)
        {
            // Fields are written in a fixed order that DeserializeInternal reads back in the same
            // order; reordering or inserting a field here without mirroring it there shifts every
            // later read.
            writer.Write(MessageId);
            writer.Write(SupportTicketId, Encoding.UTF8);
            // FromUser has no null fallback, so it must be set before serializing or this call
            // throws.
            FromUser.Serialize(writer);
            writer.Write(Message, Encoding.UTF8);
            // The round-trip "O" format keeps the DateTimeKind and full tick precision, so a UTC
            // value parsed back with RoundtripKind stays UTC.
            writer.Write(SentAt.ToString("O", CultureInfo.InvariantCulture), Encoding.UTF8);

            // The base fields follow this message's own fields, on the wire and in
            // DeserializeInternal alike.
            base.SerializeInternal(writer);
        }

        /// <inheritdoc />
        protected override void DeserializeInternal(BinaryReader reader)
        {
            MessageId = reader.ReadGuid();
            SupportTicketId = reader.ReadString(Encoding.UTF8);
            FromUser = new UserInfo();
            FromUser.Deserialize(reader);
            Message = reader.ReadString(Encoding.UTF8);
            // RoundtripKind restores the Kind written by the "O" format instead of converting to
            // local time.
            SentAt = DateTime.Parse(
                reader.ReadString(Encoding.UTF8),
                CultureInfo.InvariantCulture,
                DateTimeStyles.RoundtripKind
            );

            base.DeserializeInternal(reader);
        }
    }
}
