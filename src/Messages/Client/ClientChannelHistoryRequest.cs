/*
 * Requests a batch of a channel's history by name, with a batch size and an upper timestamp bound.
 * Both extra fields are exchanged only from API 0.8 on. Older peers send just the name, and a
 * reader on such a version keeps the property defaults.
 */
using RaldeNor.Attributes;
using RaldeNor.Extensions;
using RaldeNor.Model.CustomTypes;
using System;
using System.IO;

namespace RaldeNor.Model.Messages.Client
{
    [Documentation(Description = "Sent by the client when requesting history on entries in a given channel, by name",
        AvailbleSince = "0.2")]
    public class ClientChannelHistoryRequest : ClientMessageBase
    {
        [Documentation(Description = "The name of the channel for which to fetch history",
            AvailbleSince = "0.2")]
        public String ChannelName { get; set; }

        [Documentation(Description = "Max number of entries to fetch in one batch. Clamped between [1,100] and defaults to 10.",
            AvailbleSince = "0.3")]
        public int MaxMessages { get; set; } = 10;

        [Documentation(
            Description = "Only include messages older than this timestamp (in UTC). Used to fetch older batches of messages from channel history.",
            AvailbleSince = API_V_0_4_STR)]
        public DateTime MessagesOlderThan { get; set; } = DateTime.UtcNow.AddDays(1);

        protected override void SerializeInternal(BinaryWriter writer)
        {
            writer.Write(ChannelName);
            // Any 1.x version qualifies here, and with Major 0 only minors of 8 and above do. For
            // example, 0.7 sends only the name, while 0.8 also sends both extra fields.
            if (ApiVersion.Major > 0 || ApiVersion.Minor >= 8)
            {
                writer.Write(MaxMessages);
                writer.Write(MessagesOlderThan);
            }

            base.SerializeInternal(writer);
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            ChannelName = reader.ReadString();
            if (ApiVersion >= API_V_0_8)
            {
                MaxMessages = reader.ReadInt32();
                MessagesOlderThan = reader.ReadDateTime();
            }
            
            base.DeserializeInternal(reader);
        }
    }
}
