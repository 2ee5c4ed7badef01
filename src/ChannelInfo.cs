/*
 * Holds one channel's id, name, flags, member list and metadata, and writes or reads them in a
 * binary layout that depends on ApiVersion. SerializeInternal and DeserializeInternal must keep
 * the same field order: id and name as UTF-8 strings, the default and member flags, a member count
 * followed by each member's own serialized form, then the silenced flag from 0.6 and key-value
 * metadata from 1.1. MigrateToInternal pushes a target version down to every member before
 * MessageBase records the new version on the channel itself.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using RaldeNor.Attributes;
using RaldeNor.Extensions;

namespace RaldeNor.Model
{
    [Documentation(Description = "Container of channel information, sent by the server as part of other messages.")]
    public class ChannelInfo : Messages.MessageBase
    {
        public Guid Id { get; set; }
        
        [Documentation(Description = "The name of the channel")]
        public string Name { get; set; }
        
        [Documentation(Description = "A flag designating if the channel is default channel for the user, i.e whether they should join it automatically when first logging in. It is up to the developer to decide whether to use this flag.")]
        public bool IsDefault { get; set; }
        
        [Documentation(Description = "A flag designating if the user is a member of the channel.")]
        public bool IsMember { get; set; }
        
        [Documentation(Description = "A flag designating if the user is silenced in the channel (read-only).", AvailbleSince = API_V_0_6_STR)]
        public bool IsSilenced { get; set; }
        
        [Documentation(Description = "A list of members in the channel")]
        public List<UserInfo> Members { get; set; } = new List<UserInfo>();
        
        [Documentation(Description = "Metadata attached to the channel. This is a list of key-value pairs and is originally populated by the developer.", AvailbleSince = "1.1")]
        public List<Messages.Common.MetadataEntry> Metadata { get; set; } = new List<Messages.Common.MetadataEntry>();

        protected override void SerializeInternal(BinaryWriter writer)
        {
            // Id is sent as its string text rather than raw bytes, so DeserializeInternal reads it
            // back with Guid.Parse, which throws if the text is not a valid Guid.
            writer.Write(Id.ToString(), Encoding.UTF8, false);
            writer.Write(Name, Encoding.UTF8, false);
            writer.Write(IsDefault);
            writer.Write(IsMember);
            
            // The count is written before the members so the reader knows how many member records
            // to loop over; an empty list writes just a zero.
            writer.Write(Members.Count);
            foreach (var member in Members)
            {
                member.Serialize(writer);
            }

            // This works out to ApiVersion >= 0.6: 1.0 passes on Major, 0.6 and 0.10 pass on
            // Minor, 0.5 fails. It must stay identical to the gate in DeserializeInternal, or the
            // reader would take this flag as the start of the metadata block.
            if (ApiVersion.Major > 0 || ApiVersion.Minor >= 6) // adding IsSilenced flag to channel info in 0.6
            {
                writer.Write(IsSilenced);
            }
            
            // Metadata is written only for 1.1 and later, with the same gate as on the read side
            // so both ends agree on whether the block exists.
            if (ApiVersion >= new CustomTypes.Version(1, 1)) // adding metadata in 1.1
            {
                writer.Write(Metadata.Count);
                foreach (var data in Metadata)
                {
                    // Each entry is written key first, then value; the reader consumes them in
                    // that same order.
                    writer.Write(data.Key, Encoding.UTF8, false);
                    writer.Write(data.Value, Encoding.UTF8, false);
                }
            }
        }
        
        protected override void DeserializeInternal(BinaryReader reader)
        {
            // By the time this runs, MessageBase.Deserialize has already read ApiVersion from the
            // stream, so the version gates below follow the incoming message's version.
            Id = Guid.Parse(reader.ReadString(Encoding.UTF8, false));
            Name = reader.ReadString(Encoding.UTF8, false);
            IsDefault = reader.ReadBoolean();
            IsMember = reader.ReadBoolean();
            // Members and Metadata are cleared before reading so that reusing an instance does not
            // append to a stale list.
            Members.Clear();

            // A zero or negative count skips the loop and leaves Members empty.
            var membersCount = reader.ReadInt32();
            for (var i = 0; i < membersCount; i++)
            {
                var member = new UserInfo();
                member.Deserialize(reader);
                Members.Add(member);
            }
            
            // For versions below 0.6 nothing is read, and IsSilenced keeps whatever value the
            // instance already had.
            if (ApiVersion.Major > 0 || ApiVersion.Minor >= 6) // adding IsSilenced flag to channel info in 0.6
            {
                IsSilenced = reader.ReadBoolean();
            }

            if (ApiVersion >= new CustomTypes.Version(1, 1)) // adding metadata in 1.1
            {
                // Metadata is cleared only inside the gate, so reading a pre-1.1 message leaves
                // any earlier Metadata in place.
                Metadata.Clear();
                var metadataCount = reader.ReadInt32();
                for (var i = 0; i < metadataCount; i++)
                {
                    // Object initializer assignments run in order, so Key is read before Value,
                    // matching the write order.
                    Metadata.Add(new Messages.Common.MetadataEntry {Key = reader.ReadString(Encoding.UTF8, false), Value = reader.ReadString(Encoding.UTF8, false)});    
                }
            }
        }

        protected override void MigrateToInternal(CustomTypes.Version targetApiVersion)
        {
            // Each member is moved to the target version first; the channel's own IsSilenced and
            // Metadata need no conversion because they are only gated at write time.
            Members.ForEach(m => {
                m.MigrateTo(targetApiVersion);
            });
            
            // MessageBase's hook does nothing; MigrateTo sets this channel's ApiVersion only after
            // this method returns without an exception.
            base.MigrateToInternal(targetApiVersion);
        }
    }
}
