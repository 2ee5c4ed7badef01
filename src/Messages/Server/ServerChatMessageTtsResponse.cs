/*
 * Carries the outcome of a text-to-speech request back to the client and converts it to and from
 * the binary wire form. SerializeInternal and DeserializeInternal handle the same five fields in
 * the same order: message id, target language, audio URL, success flag and failure reason. Both
 * then hand over to the base class, so the two methods must be changed together or the reader will
 * misalign.
 */
using System.IO;
using System.Text;
using RaldeNor.Attributes;
using RaldeNor.Extensions;
using RaldeNor.Model.Enums;

namespace RaldeNor.Model.Messages.Server
{
    [Documentation(Description = "Sent by the serer in response to a ClientChatMessageTtsRequest message, containing the result of the requested text-to-speech generation.", AvailbleSince = "0.9")]
    public class ServerChatMessageTtsResponse : MessageBase
    {
        [Documentation(Description = "The unique id (Guid) identifying the message for which text-to-speech generation was requested", AvailbleSince = "0.9")]
        public System.Guid TtsMessageId { get; set; }

        [Documentation(Description = "The language to which the message was translated to before text-to-speech generation was run.", AvailbleSince = "0.9", IsRequired = false)]
        public Language TranslatedTo { get; set; }

        [Documentation(Description = "A URL where the generated audio can be downloaded from, provided the generation was successful.", AvailbleSince = "0.9", IsRequired = false)]
        public string AudioUrl { get; set; }

        [Documentation(Description = "A flag signifying if the text-to-speech generation was a success.", AvailbleSince = "0.9")]
        public bool Success { get; set; }

        [Documentation(Description = "If the text-to-speech generation was not successful, this field will contain the reason for the failure", AvailbleSince = "0.9", IsRequired = false)]
        public string FailureReason { get; set; }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            TtsMessageId = reader.ReadGuid();
            // An integer that no Language member names is read back as the default Language rather
            // than raising an error.
            TranslatedTo = reader.ReadEnum<Language>();
            AudioUrl = reader.ReadString(Encoding.UTF8, false);
            Success = reader.ReadBoolean();
            FailureReason = reader.ReadString(Encoding.UTF8, false);

            base.DeserializeInternal(reader);
        }

        protected override void SerializeInternal(BinaryWriter writer)
        {
            // The Guid goes out as a length prefix followed by its bytes, which ReadGuid reads
            // back.
            writer.Write(TtsMessageId);
            writer.Write(TranslatedTo);
            // Null strings are written as empty, so a missing URL or reason arrives as an empty
            // string, never as null.
            writer.Write(AudioUrl ?? string.Empty, Encoding.UTF8, false);
            writer.Write(Success);
            writer.Write(FailureReason ?? string.Empty, Encoding.UTF8, false);

            base.SerializeInternal(writer);
        }
    }
}
