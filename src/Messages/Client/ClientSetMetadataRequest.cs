/*
 * Sends the full set of metadata key-value pairs for the sender, or for a channel when a channel
 * name is given. Serializing validates first, then writes the entry count, each key and value, and
 * the channel name only for API versions above 1.0.0, followed by the base fields. Deserializing
 * reads the same sequence back into a cleared list. Both sides must apply the same version check,
 * or the channel name and the base fields would be misread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using RaldeNor.Attributes;
using RaldeNor.Extensions;
using RaldeNor.Model.CustomTypes;
using RaldeNor.Model.Messages.Common;
using Version = RaldeNor.Model.CustomTypes.Version;

namespace RaldeNor.Model.Messages.Client
{
    /// <summary>
    /// Sent by the client with metadata to attach to the user.
    /// The most recent metadata sent by the client will be attached to the user, and sent with any future chat and whisper messages.
    /// The playerprops will then be attached to any ChatMessages and WhisperMessages sent by the user through the service;
    /// Note: The metadata will NOT be attached to any of the player's past messages.
    /// </summary>
    [Documentation(
        Description = "Used to attach metadata key-value pairs either to the user that sends the request, or to a channel by name. When attached to a user, this metadata will be passed along with every chat and whisper message the user sends through the service. Be mindful " +
        "of the amount of data you attach, as this will utilize additional network traffic, scaling linearly - O(n) - with number of recipients. When attached to a channel, it will be passed along with any ChannelInfo in a client receives for the given channel. Metadata " +
        "entries are expected to be exhaustive, meaning that if you remove a previously existing key-value-pair from the list in the request, it will be removed from the user or channel. Similarly, sending a request with an empty list will clear all metadata on the user or channel.",
        AvailbleSince = API_V_0_8_STR,
        KnownResponses = new [] {
        "ServerSetMetadataResponse|False|Sent by the server in response to this request, indicating the result of the request to update the metadata"
        }
    )]
    public class ClientSetMetadataRequest : ClientMessageBase
    {
        [Documentation(
            AvailbleSince = API_V_0_8_STR,
            Description = "List of MetaDataEntry entries, each containing a key-value-pair of metadata to attach to the user. The key must be unique, and the value must be a string. The key must be less than or equal to 128 characters, and the value must be less than or equal to 1024 characters."
        )]
        public List<MetadataEntry> Metadata { get; set; } = new List<MetadataEntry>();

        [Documentation(AvailbleSince = "1.1", Description = "The channel to attach the metadata to. If not set, the metadata will be attached to the user.", IsRequired = false)]
        public string ChannelName { get; set; }

        #region Serialization
        protected override void SerializeInternal(BinaryWriter writer)
        {
            // Validation runs before any of this request's fields are written, so an invalid
            // request throws ArgumentException instead of writing some of its entries.
            Validate();

            writer.Write(Metadata.Count);

            foreach (MetadataEntry metadataEntry in Metadata)
            {
                writer.Write(metadataEntry.Key, Encoding.UTF8, false);
                writer.Write(metadataEntry.Value, Encoding.UTF8, false);
            }

            if (ApiVersion > new Version(1, 0, 0))
            {
                // A null channel name is written as an empty string, so after a round trip
                // ChannelName is empty rather than null. At ApiVersion 1.0.0 this field is left
                // out of the stream entirely.
                writer.Write(ChannelName ?? string.Empty, Encoding.UTF8, false);
            }

            base.SerializeInternal(writer);
        }

        // The count is not bounded here.
        protected override void DeserializeInternal(BinaryReader reader)
        {
            // Clearing first keeps the default list, or entries from an earlier read, from being
            // merged with the incoming ones.
            Metadata.Clear();
            int metadataCount = reader.ReadInt32();

            for (int i = 0; i < metadataCount; i++)
            {
                // Key is read before Value, matching the order in which each entry was written.
                Metadata.Add(new MetadataEntry() { Key = reader.ReadString(Encoding.UTF8, false), Value = reader.ReadString(Encoding.UTF8, false) });
            }

            if (ApiVersion > new Version(1, 0, 0))
            {
                ChannelName = reader.ReadString(Encoding.UTF8, false);
            }

            base.DeserializeInternal(reader);
        }

        public override void Validate()
        {
            if (Metadata == null)
            {
                throw new ArgumentException("Invalid payload. Metadata cannot be null");
            }

            // A null ChannelName gives a null length, so the comparison is false and the request
            // passes as user metadata. A name of 128 characters passes and one of 129 fails.
            if (ChannelName?.Length > 128)
            {
                throw new ArgumentException("Invalid payload. ChannelName is too long (max length 128 characters)");
            }

            // An empty list skips this loop and is accepted.
            foreach (MetadataEntry metadataEntry in Metadata)
            {
                if (string.IsNullOrEmpty(metadataEntry.Key))
                {
                    throw new ArgumentException("Invalid payload. Metadata cannot have an empty key");
                }

                if (metadataEntry.Key.Length > 128)
                {
                    throw new ArgumentException("Invalid payload. Metadata key cannot be longer than 128 characters");
                }

                // An empty value is accepted and only null is rejected, unlike keys, which must be
                // non-empty.
                if (metadataEntry.Value == null)
                {
                    throw new ArgumentException("Invalid payload. Metadata value cannot be null");
                }

                // Lengths count UTF-16 characters, so a 1024-character value passes and a
                // 1025-character one fails, whatever its encoded byte size.
                if (metadataEntry.Value.Length > 1024)
                {
                    throw new ArgumentException("Invalid payload. Metadata value cannot be longer than 1024 characters");
                }
            }
            base.Validate();
        }
        #endregion
    }
}
