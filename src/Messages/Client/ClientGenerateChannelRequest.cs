/*
 * Asks for a channel with a generated name, carrying an expiration time and, from API 1.3, an
 * auto-join flag, followed by the base fields. The named-channel request derives from this class
 * and writes its name ahead of these fields.
 */
using RaldeNor.Attributes;
using RaldeNor.Extensions;
using RaldeNor.Model.CustomTypes;
using System;
using System.IO;

namespace RaldeNor.Model.Messages.Client
{
    [Documentation(Description = "Sent by the client in order to ask for a channel with a random name to be generated.",
        KnownResponses = new string[] {
                "ServerGenerateChannelResponse|False|Sent by the server in response to the request, indicating the result"
        })]
    public class ClientGenerateChannelRequest : ClientMessageBase
    {
        [Documentation(Description = "Defined when the channel should expire and be automatically removed.", IsRequired = false)]
        public DateTime ChannelExpiration { get; set; } = DateTime.Parse("2050-01-01");

        [Documentation(Description = "Defines whether the client should automatically join the channel after it has been created, when successful.",
            AvailbleSince = API_V_1_3_STR,
            IsRequired = false)]
        public bool AutoJoinChannel { get; set; } = true;

        protected override void SerializeInternal(BinaryWriter writer)
        {
            writer.Write(ChannelExpiration);
            // Versions before 1.3 send only the expiration. A reader on such a version leaves
            // AutoJoinChannel at its default of true.
            if (ApiVersion >= API_V_1_3)
            {
                writer.Write(AutoJoinChannel);
            }

            base.SerializeInternal(writer);
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            ChannelExpiration = reader.ReadDateTime();
            if (ApiVersion >= API_V_1_3)
            {
                AutoJoinChannel = reader.ReadBoolean();
            }

            base.DeserializeInternal(reader);
        }
    }
}
