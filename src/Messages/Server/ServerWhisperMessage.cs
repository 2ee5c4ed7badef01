using System;
using System.Collections.Generic;
using System.Globalization;
using RaldeNor.Attributes;
using RaldeNor.Extensions;
using RaldeNor.Model.CustomTypes;
using RaldeNor.Model.Messages.Common;
using System.IO;
using System.Text;


namespace RaldeNor.Model.Messages.Server
{
    /// <summary>
    /// Sent by the serer whenever a new whisper message is received
    /// from the server. A whisper message is a one-to-one private message between two users.
    /// </summary>
    [Documentation(
        Description =
            "Sent by the serer whenever a new whisper message is received " +
            "from the server. A whisper message is a one-to-one private " +
            "message between two users.",
        KnownResponses = new[]
        {
             "ClientWhisperMessageReceivedRequest|False|Sent by the client to indicate that the whisper message has been received by the client. The server will mark the message as no longer new."
        })]
    public class ServerWhisperMessage : MessageBase
    {
        /// <summary>
        /// The timestamp of when the message was sent, as defined by when it
        /// was first received by the server from a client. Given in UTC.
        /// </summary>
        [Documentation(
            Description =
                "The timestamp of when the message was sent, as defined by when it " +
                "was first received by the server from a client. Given in UTC.")]
        public DateTime SentAt { get; set; }

        /// <summary>
        /// Information about the user to whom the message was sent.
        /// </summary>
        [Documentation(
            Description = "Information about the user to whom the message was sent.")]
        public UserInfo ToUser { get; set; }

        /// <summary>
        /// Information about the user who sent the message.
        /// </summary>
        [Documentation(
            Description =
                "Information about the user who sent the message.")]
        public UserInfo FromUser { get; set; }

        /// <summary>
        /// The contents of the message
        /// </summary>
        [Documentation(Description = "The contents of the message")]
        public string Content { get; set; }

        /// <summary>
        /// The unique identifier of the message, in order to deal with deduplication
        /// because of client side reconnects / retries.
        /// </summary>
        [Documentation(
            Description =
                "The unique identifier of the message, used for deduplication and tracking of messages.",
            AvailbleSince = API_V_0_6_STR)]
        public Guid MessageId { get; set; }

        /// <summary>
        /// A flag indicating whether the message is new and has not yet been received
        /// by the client or if it has been downloaded previously.
        /// </summary>
        [Documentation(
            Description =
                "If true, the message is new and has not yet been received by the client. " +
                "If false, the message has been received by the client before.",
            AvailbleSince = API_V_0_8_STR)]
        public bool IsNew { get; set; }

        /// <summary>
        /// Metadata attached to the message.
        /// </summary>
        [Documentation(
            Description =
                "Metadata attached to the message. This is a list of key-value pairs and can be populated by the client and server side alike.",
            AvailbleSince = API_V_1_3_STR)]
        public List<MetadataEntry> Metadata { get; set; } = new List<MetadataEntry>();

        /// <inheritdoc />
        protected override void SerializeInternal(BinaryWriter writer)
        {
            // Before 0.5 the wire format starts with an extra string that readers skip. Here it is
            // filled with an empty Guid written as text, using the writer's default encoding
            // rather than the explicit UTF8 overload.
            if (ApiVersion < API_V_0_5)
            {
                writer.Write(Guid.Empty.ToString());
            }
            
            // The round-trip "O" format keeps the UTC kind so that DateTime.Parse with
            // RoundtripKind restores it exactly.
            writer.Write(SentAt.ToString("O", CultureInfo.InvariantCulture), Encoding.UTF8);
            // ToUser and FromUser must both be non-null, and the recipient is written before the
            // sender.
            ToUser.Serialize(writer);
            FromUser.Serialize(writer);
            // Content has no null fallback, so it must be set.
            writer.Write(Content, Encoding.UTF8);

            // Each later field is appended only from the version that introduced it: MessageId
            // from 0.6, IsNew from 0.8 and Metadata from 1.3. DeserializeInternal must keep the
            // same thresholds and order.
            if (ApiVersion >= API_V_0_6)
            {
                writer.Write(MessageId);
            }

            if (ApiVersion >= API_V_0_8)
            {
                writer.Write(IsNew);
            }

            if (ApiVersion >= API_V_1_3)
            {
                // An Int32 count is followed by key and value pairs, and neither may be null.
                writer.Write(Metadata.Count);
                foreach (var md in Metadata)
                {
                    writer.Write(md.Key, Encoding.UTF8);
                    writer.Write(md.Value, Encoding.UTF8);
                }
            }

            #pragma warning disable 612

            base.SerializeInternal(writer);

            #pragma warning restore 612
        }

        /// <inheritdoc />
        protected override void DeserializeInternal(BinaryReader reader)
        {
            if (ApiVersion < API_V_0_5)
            {
                // Consumes and discards the pre-0.5 leading string so that SentAt is read from the
                // right offset.
                reader.ReadString();
            }
            
            SentAt = DateTime.Parse(
                reader.ReadString(Encoding.UTF8),
                CultureInfo.InvariantCulture,
                DateTimeStyles.RoundtripKind
            );

            ToUser = new UserInfo();
            ToUser.Deserialize(reader);

            FromUser = new UserInfo();
            FromUser.Deserialize(reader);

            Content = reader.ReadString(Encoding.UTF8);

            // On older versions MessageId stays Guid.Empty and IsNew stays false, since those
            // fields are not on the wire.
            if (ApiVersion >= API_V_0_6)
            {
                MessageId = reader.ReadGuid();
            }

            if (ApiVersion >= API_V_0_8)
            {
                IsNew = reader.ReadBoolean();
            }

            if (ApiVersion >= API_V_1_3)
            {
                Metadata.Clear();
                var mdCount = reader.ReadInt32();
                for (int i = 0; i < mdCount; ++i)
                {
                    Metadata.Add(new MetadataEntry
                    {
                        Key = reader.ReadString(Encoding.UTF8),
                        Value = reader.ReadString(Encoding.UTF8)
                    });
                }
            }

            #pragma warning disable 612

            base.DeserializeInternal(reader);

            #pragma warning restore 612
        }
        
        /// <inheritdoc />
        protected override void MigrateToInternal(CustomTypes.Version targetApiVersion)
        {
            // Both user infos are migrated so that their nested serialization follows the target
            // version.
            ToUser.MigrateTo(targetApiVersion);
            FromUser.MigrateTo(targetApiVersion);

            base.MigrateToInternal(targetApiVersion);
        }
    }
}
