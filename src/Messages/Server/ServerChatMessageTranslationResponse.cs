/*
 * The result of a translation request: the id of the translated message, the target language, the
 * translated text, a success flag and a failure reason. These fields are written and read in one
 * fixed order with no version gates, so every ApiVersion uses the same layout.
 */
using System;
using System.IO;
using System.Text;
using RaldeNor.Attributes;
using RaldeNor.Model.Enums;
using RaldeNor.Extensions;

namespace RaldeNor.Model.Messages.Server
{
    [Documentation(Description = "Sent by the serer in response to a ClientChatMessageTranslationRequest message, containing the result of the requested translation.", AvailbleSince = "0.9")]
	public class ServerChatMessageTranslationResponse : MessageBase
    {
        [Documentation(Description = "The unique id (Guid) identifying the message for which translation was requested", AvailbleSince = "0.9")]
        public Guid TranslatedMessageId { get; set; }

        [Documentation(Description = "The language which the message was translated to", AvailbleSince = "0.9")]
        public Language TranslatedTo { get; set; }

        [Documentation(Description = "Translated content, if successful", AvailbleSince = "0.9")]
        public string TranslatedContent { get; set; }

        [Documentation(Description = "A flag signifying if the translation was a success.", AvailbleSince = "0.9")]
        public bool Success { get; set; }

        [Documentation(Description = "If the translation was not successful, this field will contain the reason for the failure", AvailbleSince = "0.9")]
        public string FailureReason { get; set; }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            TranslatedMessageId = reader.ReadGuid();
            // ReadEnum must consume the language in the same form that the Write(TranslatedTo)
            // call in SerializeInternal produces.
            TranslatedTo = reader.ReadEnum<Language>();
            TranslatedContent = reader.ReadString(Encoding.UTF8, false);
            Success = reader.ReadBoolean();
            // Because a null reason is written as an empty string, a successful response comes
            // back with "" here rather than null.
            FailureReason = reader.ReadString(Encoding.UTF8, false);

            base.DeserializeInternal(reader);
        }

        protected override void SerializeInternal(BinaryWriter writer)
        {
            // The order here must match DeserializeInternal, which appears above this method in
            // the class.
            writer.Write(TranslatedMessageId);
            writer.Write(TranslatedTo);
            // A failed translation usually has no content, so null is written as an empty string
            // and the message can still be serialized.
            writer.Write(TranslatedContent ?? string.Empty, Encoding.UTF8, false);
            writer.Write(Success);
            writer.Write(FailureReason ?? string.Empty, Encoding.UTF8, false);

            base.SerializeInternal(writer);
        }
    }
}
