/*
 * Unpaged whisper-history request with a version-dependent binary layout: the deprecated user id
 * below 1.0, then NewMessagesOnly, then MessageDirection from 1.4, then the base class fields.
 * DeserializeInternal mirrors SerializeInternal step for step, so any new field must be added at
 * the same position and under the same version check in both methods.
 */
using RaldeNor.Attributes;
using RaldeNor.Extensions;
using RaldeNor.Model.CustomTypes;
using RaldeNor.Model.Enums;
using System;
using System.IO;
using System.Text;
using Version = RaldeNor.Model.CustomTypes.Version;

namespace RaldeNor.Model.Messages.Client
{
    [Documentation(Description = "Sent by the client when requesting recent history of whispers to themselves.", AvailbleSince = API_V_0_6_STR, KnownResponses = new[]
    {
      "ServerWhisperHistoryResponse|false|Sent by the server in response to this request, containing the results"
    })]
    public class ClientWhisperHistoryRequest : ClientMessageBase
    {
        [Documentation(Description = "The unique user id identifying the user making the request. This value is deprecated, will be removed and will be ignored for the time being.", AvailbleSince = API_V_0_6_STR, IsDeprecated = true)]
        public string UniqueUserId { get; set; }


        [Documentation(Description = "If true, only new messages that have not yet been received will be returned. The value of this property only applies when MessageDirection is set to Received, otherwise it is ignored", AvailbleSince = API_V_0_6_STR)]
        public bool NewMessagesOnly { get; set; }

        [Documentation(Description = "Defines the direction of the messages to be returned. Default is Received, meaning messages sent to the user. Sent means messages sent by the user and All include both.", AvailbleSince = "1.4")]
        public MessageDirection MessageDirection { get; set; } = MessageDirection.Received;

        protected override void SerializeInternal(BinaryWriter writer)
        {
            // Only pre-1.0 versions carry the deprecated user id; later versions skip it on both
            // the write and the read side.
            if (ApiVersion.Major < 1)
            {
                writer.Write(UniqueUserId, Encoding.UTF8);
            }

            writer.Write(NewMessagesOnly);

            // Below 1.4 the direction is not written at all, so it cannot reach the reader.
            if (ApiVersion >= new Version(1, 4))
            {
                writer.Write(MessageDirection);
            }

            base.SerializeInternal(writer);
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            if (ApiVersion.Major < 1)
            {
                UniqueUserId = reader.ReadString(Encoding.UTF8);
            }

            NewMessagesOnly = reader.ReadBoolean();

            // When a pre-1.4 message is read, MessageDirection stays at Received, the value set by
            // its initializer.
            if (ApiVersion >= new Version(1, 4))
            {
                MessageDirection = reader.ReadEnum<MessageDirection>();
            }

            base.DeserializeInternal(reader);
        }
    }
}
