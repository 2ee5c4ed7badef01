/*
 * Adds an optional next-page key to the channel history response. The key is written as a Guid
 * ahead of the inherited history fields and read back in the same order.
 */
using RaldeNor.Attributes;
using RaldeNor.Model.CustomTypes;
using RaldeNor.Extensions;
using System;
using System.IO;

namespace RaldeNor.Model.Messages.Server
{
    [Documentation(Description = "Sent by the server in response to a ClientChannelHistoryPagedRequest message, containing the requested channel history along with the next page key, if available.", AvailbleSince = API_V_1_2_STR)]
    public class ServerChannelHistoryPagedResponse : ServerChannelHistoryResponse
    {
        [Documentation(Description = "Key for the next page in history enumeration, if available.", AvailbleSince = API_V_1_2_STR)]
        public Guid? NextPageKey { get; set; }

        protected override void SerializeInternal(BinaryWriter writer)
        {
            // A missing key is written as Guid.Empty, so the Guid slot is present in the stream
            // either way.
            writer.Write(NextPageKey ?? Guid.Empty);

            base.SerializeInternal(writer);
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            var key = reader.ReadGuid();

            // Guid.Empty on the wire means that there is no next page: NextPageKey is left unset,
            // so a null key and an empty key both come back as null on a fresh instance.
            if (key != Guid.Empty)
            {
                NextPageKey = key;
            }

            base.DeserializeInternal(reader);
        }
    }
}
