/*
 * Whisper sent by a client to a recipient. It is serialized as Recipient and Content, followed by
 * version-gated extras: a metadata list from 1.3 and an optional scheduled send time from 1.7,
 * then the base class fields. DeserializeInternal reads exactly what SerializeInternal writes, in
 * the same order and under the same ApiVersion checks. Validate enforces the presence and length
 * limits on recipient, content and metadata before the base class runs its own checks.
 */
using RaldeNor.Attributes;
using RaldeNor.Extensions;
using RaldeNor.Model.CustomTypes;
using RaldeNor.Model.Messages.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace RaldeNor.Model.Messages.Client
{
    [Documentation(Description = "Sent by the client in order to deliver a whisper message to another user, or a set of users")]
    public class ClientWhisperMessage : ClientMessageBase
    {
        [Documentation(Description = "The intended recipient of the whisper message, identified by their DisplayId or UniqueUserId. It is *strongly recommended* to use the DisplayId as the UniqueUserId should normally not be known to any other client than the one who owns it. As of API version 1.3, the recipient can also be defined in the form 'respondTo:{messageId}' where the message id is the unique GUID of a whisper message. As of API version 1.5, the recipient can also be defined in the form 'groupMoniker:{name}' where the name is the moniker of a personal group previously defined for the user sending the message.", AvailbleSince = "0.1")]
        public string Recipient { get; set; }

        [Documentation(Description = "The message content. Max length is 1024 characters.")]
        public string Content { get; set; }

        /// <summary>
        /// Content length limit checked by Validate. The exception text there states 1024
        /// separately, so the two must change together.
        /// </summary>
        private int _messageMaxLength = 1024;

        [Documentation(Description = "Metadata attached to the message. This is a list of key-value pairs and can be populated by the client and server side alike.", AvailbleSince = API_V_1_3_STR)]
        public List<MetadataEntry> Metadata { get; set; } = new List<MetadataEntry>();

        [Documentation(Description = "If set, the message will be scheduled to be sent at the specified time. The time is given in UTC and must be in the future. If not set, the message will be sent immediately.", AvailbleSince = API_V_1_7_STR)]
        public DateTime? ScheduleSendAt { get; set; }

        protected override void SerializeInternal(BinaryWriter writer)
        {
            writer.Write(Recipient, Encoding.UTF8);
            writer.Write(Content, Encoding.UTF8);

            if (ApiVersion >= API_V_1_3)
            {
                // The list is prefixed with its 32-bit count, followed by key/value string pairs;
                // two entries write 2, key1, value1, key2, value2.
                writer.Write(Metadata.Count);

                foreach (var entry in Metadata)
                {
                    writer.Write(entry.Key, Encoding.UTF8);
                    writer.Write(entry.Value, Encoding.UTF8);
                }
            }

            if (ApiVersion >= API_V_1_7)
            {
                // A boolean presence flag comes before the timestamp, so a null schedule costs one
                // byte and the reader knows whether a DateTime follows.
                if (ScheduleSendAt.HasValue)
                {
                    writer.Write(true);
                    writer.Write(ScheduleSendAt.Value);
                }
                else
                {
                    writer.Write(false);
                }
            }
            base.SerializeInternal(writer);
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            Recipient = reader.ReadString(Encoding.UTF8);
            Content = reader.ReadString(Encoding.UTF8);

            if (ApiVersion >= API_V_1_3)
            {
                // The list is cleared first, so deserializing into an instance that already holds
                // entries replaces them rather than appending to them.
                Metadata.Clear();
                // The count is read back as a 32-bit integer, matching the Int32 written from
                // Metadata.Count.
                var count = reader.ReadInt32();

                for (var i = 0; i < count; i++)
                {
                    Metadata.Add(new MetadataEntry()
                    {
                        Key = reader.ReadString(Encoding.UTF8),
                        Value = reader.ReadString(Encoding.UTF8)
                    });
                }
            }

            if (ApiVersion >= API_V_1_7)
            {
                var hasScheduledSend = reader.ReadBoolean();
                // When the flag is false no DateTime follows, and ScheduleSendAt keeps its current
                // value.
                if (hasScheduledSend)
                {
                    ScheduleSendAt = reader.ReadDateTime();
                }
            }

            base.DeserializeInternal(reader);
        }

        /// <summary>
        /// Throws ArgumentException on the first broken rule: recipient and content must be
        /// non-empty, and content can be at most 1024 characters. From 1.3 the metadata list must
        /// be non-null, with keys of 1 to 128 characters and non-null values of at most 1024.
        /// </summary>
        public override void Validate()
        {
            if (string.IsNullOrEmpty(Recipient))
            {
                throw new ArgumentException("Cannot send client whisper message without valid recipient");
            }

            if (string.IsNullOrEmpty(Content))
            {
                throw new ArgumentException("Cannot send client whisper message without valid payload");
            }

            if (Content.Length > _messageMaxLength)
            {
                throw new ArgumentException("Cannot send client chat message with payload larger than 1024 characters");
            }

            // Metadata rules apply only from 1.3, the same versions in which the list is
            // serialized.
            if (ApiVersion >= API_V_1_3)
            {
                if (Metadata == null)
                {
                    throw new ArgumentException("Invalid payload. Metadata cannot be null, only empty (default)");
                }

                foreach (var entry in Metadata)
                {
                    if (string.IsNullOrEmpty(entry.Key))
                    {
                        throw new ArgumentException("Invalid payload. Metadata cannot have an empty key");
                    }

                    if (entry.Key.Length > 128)
                    {
                        throw new ArgumentException("Invalid payload. Metadata key cannot be longer than 128 characters");
                    }

                    if (entry.Value == null)
                    {
                        throw new ArgumentException("Invalid payload. Metadata value cannot be null");
                    }

                    if (entry.Value.Length > 1024)
                    {
                        throw new ArgumentException("Invalid payload. Metadata value cannot be longer than 1024 characters");
                    }
                }
            }

            // Base checks run only after every whisper-specific rule has passed.
            base.Validate();
        }
    }
}
