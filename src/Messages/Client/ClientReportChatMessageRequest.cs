/*
 * Carries a report about one chat message, made of the message's Guid and a free-text description.
 * Both are written ahead of the base message fields and read back in the same order.
 */
using System;
using System.IO;
using System.Text;
using RaldeNor.Attributes;
using RaldeNor.Extensions;

namespace RaldeNor.Model.Messages.Client
{
    [Documentation(Description = "Sent by the client reporting a message to moderators, by message id.", AvailbleSince = "0.7")]
    public class ClientReportChatMessageRequest : ClientMessageBase
    {
        [Documentation(Description = "The unique message id (Guid) identifying the message to report.", AvailbleSince = "0.7")]
        public Guid ReportedMessageId { get; set; }

        [Documentation(Description = "The complaint the user would like to report to moderators.", AvailbleSince = "0.7")]
        public string ReportDescription { get; set; }

        #region Serialization
        protected override void SerializeInternal(BinaryWriter writer)
        {
            writer.Write(ReportedMessageId);
            writer.Write(ReportDescription, Encoding.UTF8, false);
            
            base.SerializeInternal(writer);
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            // Reads must follow the write order exactly: the Guid, then the UTF-8 description,
            // then the base fields. Any other order would read each later field from the wrong
            // offset.
            ReportedMessageId = reader.ReadGuid();
            ReportDescription = reader.ReadString(Encoding.UTF8, false);

            base.DeserializeInternal(reader);
        }
        #endregion
    }
}
