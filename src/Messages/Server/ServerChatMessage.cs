/*
 * A chat message: sender, channel, content, send time and, from later versions, a message id and
 * metadata. Serialization refuses empty channel names or content and then writes a layout chosen
 * by ApiVersion: the application id only below 1.0, then the time as round-trip text, the channel,
 * the content and the sender, the message id from 0.3 and metadata from 1.7. Deserialization reads
 * the same sequence back, and migration passes the target version on to the sender.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using RaldeNor.Attributes;
using RaldeNor.Model.CustomTypes;
using RaldeNor.Model.Enums;
using RaldeNor.Extensions;
using RaldeNor.Model.Messages.Common;
using Version = RaldeNor.Model.CustomTypes.Version;

namespace RaldeNor.Model.Messages.Server
{
    [Documentation(Description = "Sent by the serer whenever a new chat message is received for a channel to which the user is joined.")]
    public class ServerChatMessage : MessageBase
    {
        [Documentation(Description = "The unique identifier of the message id", AvailbleSince = "0.3")]
        public Guid MessageId { get; set; }

        [Documentation(Description = "The unique identifier of the application that the message belongs to. Is deprecated and will be removed in a future version.", IsDeprecated = true)]
        public Guid ApplicationId { get; set; }
        
        [Documentation(Description = "The timestamp of when the message was sent, as defined by when it was first received by the server from a client. Given in UTC.")]
        public DateTime SentAt { get; set; }
        
        [Documentation(Description = "The name of the channel to which the message was sent.")]
        public string ChannelName { get; set; }
        
        [Documentation(Description = "The contents of the message")]
        public string Content { get; set; }
        
        [Documentation(Description = "Information about the user who sent the message")]
        public UserInfo FromUser { get; set; }
        
        [Documentation(Description = "Metadata attached to the message. This is a list of key-value pairs and can be populated by the client and server side alike.", AvailbleSince = API_V_1_7_STR)]
        public List<MetadataEntry> Metadata { get; set; } = new List<MetadataEntry>();

        protected override void SerializeInternal(BinaryWriter writer)
        {
            // Null and empty count alike. By the time this throws, MessageBase.Serialize has
            // already written the version to the stream.
            if (string.IsNullOrEmpty(ChannelName) || string.IsNullOrEmpty(Content))
            {
                throw new ArgumentException("Cannot send server chat message without valid channel id or payload.");
            }
            
            // Only major-0 versions carry ApplicationId: a 0.9 message writes it, a 1.0 message
            // does not.
            if (ApiVersion.Major < 1) //Dropping in 1.0
            {
                writer.Write(ApplicationId.ToString(), Encoding.UTF8, false);
            }
            
            // The "O" round-trip format keeps the full precision and the DateTimeKind; parsing it
            // with RoundtripKind gives a UTC value back with Kind Utc.
            writer.Write(SentAt.ToString("O", CultureInfo.InvariantCulture), Encoding.UTF8, false);
            writer.Write(ChannelName, Encoding.UTF8, false);
            writer.Write(Content, Encoding.UTF8, false);
            // FromUser must be set; a null sender throws here after the earlier fields have
            // already been written.
            FromUser.Serialize(writer);

            // For versions below 0.3 no id is written, and on read MessageId keeps its current
            // value, which is Guid.Empty for a fresh instance.
            if (ApiVersion >= new Version(0, 3)) // Adding MessageId in 0.3
            {
                writer.Write(MessageId);
            }

            if (ApiVersion >= API_V_1_7) // Adding Metadata in 1.7
            {
                // The metadata count comes first so the reader knows how many key-value pairs
                // follow.
                writer.Write(Metadata.Count);
                foreach (var data in Metadata)
                {
                    writer.Write(data.Key, Encoding.UTF8, false);
                    writer.Write(data.Value, Encoding.UTF8, false);
                }
            }
            
            base.SerializeInternal(writer);
        }
        
        protected override void DeserializeInternal(BinaryReader reader)
        {
            if (ApiVersion.Major < 1) //Dropping in 1.0
            {
                // The id was written as Guid text, so Guid.Parse turns it back; text that is not a
                // Guid throws.
                ApplicationId = Guid.Parse(reader.ReadString(Encoding.UTF8, false));   
            }
            SentAt = DateTime.Parse(reader.ReadString(Encoding.UTF8, false), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            ChannelName = reader.ReadString(Encoding.UTF8, false);
            Content = reader.ReadString(Encoding.UTF8, false);
            // A new UserInfo is built for every read, so no sender data carries over from an
            // earlier deserialization into this instance.
            FromUser = new UserInfo();
            FromUser.Deserialize(reader);

            if (ApiVersion >= new Version(0, 3)) // Adding MessageId in 0.3
            {
                MessageId = reader.ReadGuid();
            } 
            
            if (ApiVersion >= API_V_1_7) // Adding Metadata in 1.7
            {
                // Metadata is cleared only inside the 1.7 gate, so reading an older message leaves
                // existing entries in place.
                Metadata.Clear();
                var metadataCount = reader.ReadInt32();
                for (var i = 0; i < metadataCount; i++)
                {
                    Metadata.Add(new MetadataEntry { Key = reader.ReadString(Encoding.UTF8, false), Value = reader.ReadString(Encoding.UTF8, false) });    
                }
            }

            base.DeserializeInternal(reader);
        }

        protected override void MigrateToInternal(CustomTypes.Version targetApiVersion)
        {
            // A null FromUser throws here, and MigrateTo logs and rethrows that exception.
            FromUser.MigrateTo(targetApiVersion);

            base.MigrateToInternal(targetApiVersion);
        }
    }
}
