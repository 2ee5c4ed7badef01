/*
 * Base for server responses that share a request id, a success flag and a failure reason. These
 * three fields are written and read only when the message's ApiVersion is 1.5 or later. They come
 * after the subclass's own fields, since each subclass writes its fields before calling this
 * class.
 */
using System;
using System.IO;
using System.Text;
using RaldeNor.Attributes;
using RaldeNor.Extensions;

namespace RaldeNor.Model.Messages.Server
{
    public class ServerResponseMessageBase : MessageBase
    {
        /// <summary>
        /// Defaults to a new Guid, so a fresh instance read below 1.5 keeps that random id instead
        /// of one matching a request.
        /// </summary>
        [Documentation(Description = "A unique identifier (Guid) for the message this is a response to.")]
        public Guid ResponseToMessageId { get; set; } = Guid.NewGuid();

        [Documentation(Description = "If there was a failure in processing, or as a generic status indicating what updates were made, this field may provide additional information.")]
        public string FailureReason { get; set; }

        /// <summary>
        /// Defaults to true, which is what pre-1.5 messages report because the flag is not on the
        /// wire for them.
        /// </summary>
        [Documentation(Description = "A flag signifying if the request triggering this response was successful or not.", AvailbleSince = API_V_1_5_STR)]
        public bool Success { get; set; } = true;

        protected override void SerializeInternal(BinaryWriter writer)
        {
            // These values were not previously part of the responses
            if (ApiVersion >= new CustomTypes.Version(1, 5))
            {
                writer.Write(ResponseToMessageId);
                writer.Write(Success);
                writer.Write(FailureReason ?? "", Encoding.UTF8, false);
            }

            base.SerializeInternal(writer);
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            // These values were not previously part of the responses
            if (ApiVersion >= new CustomTypes.Version(1, 5))
            {
                ResponseToMessageId = reader.ReadGuid();
                Success = reader.ReadBoolean();
                FailureReason = reader.ReadString(Encoding.UTF8, false);
            }

            base.DeserializeInternal(reader);
        }
    }
}
