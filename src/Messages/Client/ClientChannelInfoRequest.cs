/*
 * Requests information about a channel by name, plus a zero-based page of its members. The page
 * number is exchanged only for versions above 0.5, under the same condition in both directions.
 * Validate rejects an empty name or a negative page.
 */
using RaldeNor.Attributes;
using System;
using System.IO;

namespace RaldeNor.Model.Messages.Client
{
    [Documentation(Description = "Sent by the client whe requesting info on a given channel, by name. Primarily used for finding users who are members of the channel.",
        AvailbleSince = "0.3")]
    public class ClientChannelInfoRequest : ClientMessageBase
    {
        [Documentation(Description = "Name of the channel for which to fetch info",
            AvailbleSince = "0.3")]
        public String ChannelName { get; set; }

        [Documentation(
            Description = "When requesting channel info, specifies which page of the channel members to fetch. Results per batch is at a maximum of 25. When no results are returned, no further pages exist. Defaults to 0.",
            AvailbleSince = "0.3")]
        public int Page { get; set; }

        protected override void SerializeInternal(BinaryWriter writer)
        {
            writer.Write(ChannelName);
            // For 0.5 or lower only the name is written. For 0.6 or 1.0 the page follows as a
            // 32-bit integer.
            if (ApiVersion.Major > 0 || ApiVersion.Minor > 5)
            {
                writer.Write(Page);
            }

            base.SerializeInternal(writer);
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            ChannelName = reader.ReadString();
            // This must mirror the writer's condition exactly. When it is false, Page keeps its
            // default of 0, the first page.
            if (ApiVersion.Major > 0 || ApiVersion.Minor > 5)
            {
                Page = reader.ReadInt32();
            }

            base.DeserializeInternal(reader);
        }

        public override void Validate()
        {
            if (string.IsNullOrEmpty(ChannelName))
            {
                throw new ArgumentException("Invalid username. Username cannot be empty.");
            }
            // Zero is accepted as the first page; only negative values fail.
            if (Page < 0)
            {
                throw new ArgumentException("Invalid page. It cannot be negative.");
            }

            base.Validate();
        }
    }
}
