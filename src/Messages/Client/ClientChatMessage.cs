/*
 * Carries a chat message for a channel and handles several versions of the wire format. Channel
 * name and content always come first as UTF-8 strings. Versions below 0.4 then add an empty Guid
 * placeholder, and from 1.7 on a metadata list and an optional send time follow before the base
 * fields. Reader and writer test the same version conditions in the same order, so any new field
 * must be added to both at matching positions.
 */
using RaldeNor.Attributes;
using RaldeNor.Extensions;
using RaldeNor.Model.CustomTypes;
using RaldeNor.Model.Enums;
using RaldeNor.Model.Messages.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace RaldeNor.Model.Messages.Client
{
    [Documentation(Description = "Sent by the client in order to deliver a chat message to a chat channel")]
    public class ClientChatMessage : ClientMessageBase
    {
        /// <summary>
        /// Inclusive limit on Content.Length, which counts UTF-16 characters rather than bytes. In
        /// Validate, 16384 characters pass and 16385 fail.
        /// </summary>
        private readonly int _messageMaxLength = 16384;

        [Documentation(
            Description = "Metadata attached to the message. This is a list of key-value pairs and can be populated by the client and server side alike.",
            AvailbleSince = API_V_1_7_STR)]
        public List<MetadataEntry> Metadata { get; set; } = new List<MetadataEntry>();

        [Documentation(Description = "Name of the recipient channel")]
        public String ChannelName { get; set; }

        [Documentation(Description = "The message content. Max length is 16384 characters.")]
        public String Content { get; set; }

        [Documentation(
            Description = "If set, the message will be scheduled to be sent at the specified time. The time is given in UTC and must be in the future. If not set, the message will be sent immediately.",
            AvailbleSince = API_V_1_7_STR)]
        public DateTime? ScheduleSendAt { get; set; }

        protected override void SerializeInternal(BinaryWriter writer)
        {
            writer.Write(ChannelName, Encoding.UTF8, rawComplete: false);
            writer.Write(Content, Encoding.UTF8, rawComplete: false);
            if (ApiVersion.Major == 0 && ApiVersion.Minor < 4)
            {
                // Fills the slot that older peers expect at this position. Its value carries no
                // data, and the reader below discards it.
                writer.Write(Guid.Empty);
            }

            if (ApiVersion >= API_V_1_7)
            {
                // Metadata is encoded as a 32-bit count followed by alternating key and value
                // strings. For example, two entries take one count and four strings.
                writer.Write(Metadata.Count);
                foreach (var entry in Metadata)
                {
                    writer.Write(entry.Key, Encoding.UTF8, rawComplete: false);
                    writer.Write(entry.Value, Encoding.UTF8, rawComplete: false);
                }

                // A boolean presence flag stands in for null, because the DateTime itself has no
                // empty encoding on the wire.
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
            ChannelName = reader.ReadString(Encoding.UTF8, rawComplete: false);
            Content = reader.ReadString(Encoding.UTF8, rawComplete: false);
            if (ApiVersion.Major == 0 && ApiVersion.Minor < 4)
            {
                reader.ReadGuid();
            }

            if (ApiVersion >= API_V_1_7)
            {
                // Cleared before reading so a reused instance does not keep entries from an
                // earlier message.
                Metadata.Clear();
                var numEntries = reader.ReadInt32();
                for (int i = 0; i < numEntries; ++i)
                {
                    Metadata.Add(new MetadataEntry
                    {
                        Key = reader.ReadString(Encoding.UTF8, rawComplete: false),
                        Value = reader.ReadString(Encoding.UTF8, rawComplete: false)
                    });
                }

                // When the flag is false, ScheduleSendAt is left untouched rather than reset to
                // null.
                if (reader.ReadBoolean())
                {
                    ScheduleSendAt = reader.ReadDateTime();
                }
            }

            base.DeserializeInternal(reader);
        }

        public override void Validate()
        {
            // Either an empty channel name or empty content fails here. Because this runs first, a
            // null Content never reaches the length check below.
            if (String.IsNullOrEmpty(ChannelName) || String.IsNullOrEmpty(Content))
            {
                throw new ArgumentException("Cannot send client chat message without valid channel name or payload.");
            }
            if (Content.Length > _messageMaxLength)
            {
                throw new ArgumentException("Cannot send client chat message with payload larger than 16 384 characters");
            }

            base.Validate();
        }
    }
}
