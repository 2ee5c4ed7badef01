/*
 * Carries a channel name and a list of chat messages. Each nested message is written with its own
 * Serialize call, so it carries its own version prefix. Migration pushes one target version down
 * to every nested message.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using RaldeNor.Attributes;
using RaldeNor.Model.CustomTypes;
using RaldeNor.Model.Enums;
using RaldeNor.Extensions;

namespace RaldeNor.Model.Messages.Server
{
    [Documentation(Description = "Sent by the serer in response to a ClientChannelHistoryRequest message, containing the requested channel history.", AvailbleSince = "0.2")]
    public class ServerChannelHistoryResponse : MessageBase
    {
        [Documentation(Description = "Name of the channel the history is for", AvailbleSince = "0.2")]
        public string ChannelName { get; set; }
        
        [Documentation(Description = "The chat messages of the retrieved channel history", AvailbleSince = "0.2")]
        public List<ServerChatMessage> ChatMessages { get; set; } = new List<ServerChatMessage>();

        protected override void SerializeInternal(BinaryWriter writer)
        {
            writer.Write(ChannelName, Encoding.UTF8, false);
            // The count lets the reader know how many nested messages follow.
            writer.Write(ChatMessages.Count);
            foreach (var message in ChatMessages)
            {
                 // MessageBase.Serialize writes this message's own ApiVersion before its fields,
                 // so a nested message can carry a version different from the response's unless
                 // both were migrated together.
                 message.Serialize(writer);
            }
           
            base.SerializeInternal(writer);
        }
        protected override void DeserializeInternal(BinaryReader reader)
        {
            ChannelName = reader.ReadString(Encoding.UTF8, false);
            // The list is cleared so that deserializing into a reused instance does not append to
            // old messages.
            ChatMessages.Clear();

            var chatMessagesCount = reader.ReadInt32();
            for (var i = 0; i < chatMessagesCount; i++)
            {
                var message = new ServerChatMessage();
                // Deserialize reads the nested message's version from the stream, so its field
                // gates follow that version, not the response's.
                message.Deserialize(reader);
                ChatMessages.Add(message);
            }
            
            base.DeserializeInternal(reader);
        }

        protected override void MigrateToInternal(CustomTypes.Version targetApiVersion)
        {
            // Migrating each chat message also migrates its sender, through ServerChatMessage's
            // own hook, so the whole tree ends on the target version.
            ChatMessages.ForEach(m => {
                m.MigrateTo(targetApiVersion);
            });

            base.MigrateToInternal(targetApiVersion);
        }
    }
}
