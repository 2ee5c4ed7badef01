/*
 * Asks for a message, identified by Guid, to be translated into a target language. The id and then
 * the language are written before the base fields and read back the same way. The enum goes
 * through the ReadEnum extension, paired with the writer's overload.
 */
using RaldeNor.Attributes;
using RaldeNor.Extensions;
using RaldeNor.Model.Enums;
using System;
using System.IO;

namespace RaldeNor.Model.Messages.Client
{
    [Documentation(Description = "Sent by the client in order to request text translation on a given message, by id",
      AvailbleSince = "0.9")]
    public class ClientChatMessageTranslationRequest : ClientMessageBase
    {
        [Documentation(Description = "The unique id (Guid) identifying the message for which translation should be run",
            AvailbleSince = "0.9")]
        public Guid TranslateMessageId { get; set; }

        [Documentation(Description = "The language to which the message should be translated. The following values are allowed: English, German, French, Italian, Spanish, Swedish, Polish, Greek, Russian",
            AvailbleSince = "0.9")]
        public Language TranslateTo { get; set; } = Language.English;

        protected override void DeserializeInternal(BinaryReader reader)
        {
            TranslateMessageId = reader.ReadGuid();
            TranslateTo = reader.ReadEnum<Language>();

            base.DeserializeInternal(reader);
        }

        protected override void SerializeInternal(BinaryWriter writer)
        {
            writer.Write(TranslateMessageId);
            writer.Write(TranslateTo);

            base.SerializeInternal(writer);
        }

        public override void Validate()
        {
            // Guid.Empty counts as no id, so a default-constructed request fails here.
            if (TranslateMessageId == Guid.Empty)
            {
                throw new ArgumentException("Cannot send text translation request without a valid message id.");
            }
            // Language.None is rejected here, whereas the text-to-speech request allows it.
            if (TranslateTo == Language.None)
            {
                throw new ArgumentException("Cannot send text translation request without specifying target language.");
            }

            base.Validate();
        }
    }
}
