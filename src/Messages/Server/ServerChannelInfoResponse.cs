/*
 * Response to a channel info lookup: it holds the channel name, one page of users, channel
 * metadata and a success result. The layout grows by version: the name, users and page number are
 * always present, metadata is added from 1.1, and the success flag and failure reason from 1.3.
 * The write and read methods must keep these gates and their order identical.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using RaldeNor.Attributes;
using RaldeNor.Extensions;
using RaldeNor.Model.CustomTypes;
using RaldeNor.Model.Messages.Common;

namespace RaldeNor.Model.Messages.Server
{
    [Documentation(Description = "Sent by the serer in response to a ClientChannelInfoRequest message, containing the requested channel information.", AvailbleSince = "0.3")]
    public class ServerChannelInfoResponse : MessageBase
    {
        [Documentation(Description = "Name of the channel the information is for", AvailbleSince = "0.3")]
        public string ChannelName { get; set; }
        
        [Documentation(Description = "The users who are joined to the channel", AvailbleSince = "0.3")]
        public List<UserInfo> Users { get; set; } = new List<UserInfo>();

        [Documentation(Description = "This field contains the metadata attached to the channel, if any.", AvailbleSince = "1.1")]
        public List<MetadataEntry> Metadata { get; set; } = new List<MetadataEntry>();

        [Documentation(Description = "The result page of the channel information (i.e the users list)", AvailbleSince = "0.3")]
        public int Page { get; set; }

        /// <summary>
        /// It defaults to true, so a response read from a message older than 1.3, which carries no
        /// Success field, still reports success.
        /// </summary>
        [Documentation(Description = "A flag signifying if the channel info lookup was a success.", AvailbleSince = API_V_1_3_STR)]
        public bool Success { get; set; } = true;

        [Documentation(Description = "If the channel info lookup was not successful, this field will contain the reason for the failure", AvailbleSince = API_V_1_3_STR)]
        public string FailureReason { get; set; }

        protected override void SerializeInternal(BinaryWriter writer)
        {
            writer.Write(ChannelName, Encoding.UTF8, false);

            // The user count comes first so the reader knows how many UserInfo records to read.
            writer.Write(Users.Count);
            foreach (var member in Users)
            {
                member.Serialize(writer);
            }
            
            writer.Write(Page);

            // The metadata block is present only from 1.1, with the same gate on the read side.
            if (ApiVersion >= new Version(1, 1)) // adding metadata in 1.1
            {
                writer.Write(Metadata.Count);
                foreach (var data in Metadata)
                {
                    writer.Write(data.Key, Encoding.UTF8, false);
                    writer.Write(data.Value, Encoding.UTF8, false);
                }
            }

            // API_V_1_3 is the shared 1.3 constant from MessageBase; the read side checks the same
            // value.
            if (ApiVersion >= API_V_1_3)
            {
                writer.Write(Success);
                // A null FailureReason is written as an empty string, so a successful response
                // comes back with "" rather than null.
                writer.Write(FailureReason ?? string.Empty, Encoding.UTF8, false);
            }
            
            base.SerializeInternal(writer);
        }
        
        protected override void DeserializeInternal(BinaryReader reader)
        {
            ChannelName = reader.ReadString(Encoding.UTF8, false);
            // Users is cleared on every read, while Metadata is cleared only inside the 1.1 gate,
            // so an older message leaves any previous Metadata in place.
            Users.Clear();

            // A zero or negative count leaves Users empty.
            var memberCount = reader.ReadInt32();
            for (var i = 0; i < memberCount; i++)
            {
                var member = new UserInfo();
                member.Deserialize(reader);
                Users.Add(member);
            }
            
            Page = reader.ReadInt32();

            if (ApiVersion >= new Version(1, 1)) // adding metadata in 1.1
            {
                Metadata.Clear();
                var metadataCount = reader.ReadInt32();
                for (var i = 0; i < metadataCount; i++)
                {
                    // The initializer assigns Key before Value, so the pair is read in the order
                    // it was written.
                    Metadata.Add(new MetadataEntry { Key = reader.ReadString(Encoding.UTF8, false), Value = reader.ReadString(Encoding.UTF8, false) });
                }
            }

            if (ApiVersion >= API_V_1_3)
            {
                // Success is read before FailureReason, matching the write order; below 1.3 both
                // keep their current values.
                Success = reader.ReadBoolean();
                FailureReason = reader.ReadString(Encoding.UTF8, false);
            }
            
            base.DeserializeInternal(reader);
        }

        protected override void MigrateToInternal(CustomTypes.Version targetApiVersion)
        {
            // Only the users need converting; Metadata and the 1.3 fields are handled by the
            // version gates at write time.
            Users.ForEach(m => {
                m.MigrateTo(targetApiVersion);
            });
            
            base.MigrateToInternal(targetApiVersion);
        }
    }
}
