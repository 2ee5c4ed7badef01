/*
 * Requests one page of a channel's history, naming the page with an optional Guid key taken from
 * an earlier result. The channel name goes first as a length-prefixed string. For API 1.2 and
 * later the key follows, and then the base fields.
 */
using RaldeNor.Attributes;
using RaldeNor.Extensions;
using RaldeNor.Model.CustomTypes;
using System;
using System.IO;
using Version = RaldeNor.Model.CustomTypes.Version;

namespace RaldeNor.Model.Messages.Client
{
    [Documentation(Description = "Sent by the client when requesting history on entries in a given channel, by name and by page",
        AvailbleSince = API_V_1_2_STR)]
    public class ClientChannelHistoryPagedRequest : ClientMessageBase
    {
        [Documentation(Description = "The name of the channel for which to fetch history",
            AvailbleSince = API_V_1_2_STR)]
        public String ChannelName { get; set; }

        [Documentation(Description = "When looking up older messages than the latest page, use this key from the previous lookup result to query the next page.",
            IsRequired = false,
            AvailbleSince = API_V_1_2_STR)]
        public Guid? PageKey { get; set; }

        protected override void SerializeInternal(BinaryWriter writer)
        {
            writer.Write(ChannelName);
            if (ApiVersion >= new Version(1, 2))
            {
                // A missing key is sent as Guid.Empty because the wire format has no null marker.
                // As a result, an explicit Guid.Empty PageKey cannot be told apart from no key at
                // all.
                writer.Write(PageKey ?? Guid.Empty);
            }

            base.SerializeInternal(writer);
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            ChannelName = reader.ReadString();
            if (ApiVersion >= new Version(1, 2))
            {
                var pageKey = reader.ReadGuid();
                // Guid.Empty maps back to no key. PageKey is then left as it was: null on a fresh
                // instance, or the earlier value on a reused one.
                if (pageKey != Guid.Empty)
                {
                    PageKey = pageKey;
                }
            }

            base.DeserializeInternal(reader);
        }
    }
}
