/*
 * Asks for text-to-speech on a message identified by Guid, with an optional language to translate
 * into first. The wire layout matches the translation request: id, then language, then the base
 * fields.
 */
using RaldeNor.Attributes;
using RaldeNor.Extensions;
using RaldeNor.Model.Enums;
using System;
using System.IO;

namespace RaldeNor.Model.Messages.Client
{
    [Documentation(Description = "Sent by the client in order to request text to speech generation on a given message, by id",
        AvailbleSince = API_V_1_0_STR)]
    public class ClientChatMessageTtsRequest : ClientMessageBase
    {
        [Documentation(Description = "The unique id (Guid) identifying the message for which text-to-speech generation should be run",
            AvailbleSince = "0.9")]
        public Guid TtsMessageId { get; set; }

        [Documentation(Description = "The language to which the message should be translated before text-to-speech generation is run. The following values are allowed: None (default), English, German, French, Italian, Spanish, Swedish, Polish, Greek, Russian",
            AvailbleSince = "0.9",
            IsRequired = false)]
        public Language TranslateTo { get; set; }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            TtsMessageId = reader.ReadGuid();
            TranslateTo = reader.ReadEnum<Language>();

            base.DeserializeInternal(reader);
        }

        protected override void SerializeInternal(BinaryWriter writer)
        {
            writer.Write(TtsMessageId);
            writer.Write(TranslateTo);

            base.SerializeInternal(writer);
        }

        public override void Validate()
        {
            // The message id is the only field checked here. An empty Guid fails, and any other id
            // goes on to the base checks.
            if (TtsMessageId == Guid.Empty)
            {
                throw new ArgumentException("Cannot send text translation request without a valid message id.");
            }

            base.Validate();
        }
    }
}
