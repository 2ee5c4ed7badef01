/*
 * Holds a reply to a support ticket as a ticket id and message text, written ahead of the base
 * fields and read back in that order. Validate rejects either value if it is null or empty, then
 * calls the base check.
 */
using System;
using System.IO;
using System.Text;
using RaldeNor.Attributes;
using RaldeNor.Extensions;

namespace RaldeNor.Model.Messages.Client
{
    [Documentation(Description = "Sent by the client when responding to an ongoing conversation in a support ticket.", AvailbleSince = API_V_1_0_STR)]
    public class ClientSendSupportTicketMessageRequest : ClientMessageBase
    {
        #region Body
        [Documentation(Description = "The unique id of the support ticket to respond to.", AvailbleSince = API_V_1_0_STR)]
        public string SupportTicketId { get; set; }

        [Documentation(Description = "The message to send.", AvailbleSince = API_V_1_0_STR)]
        public string Message { get; set; }

        protected override void SerializeInternal(BinaryWriter writer)
        {
            writer.Write(SupportTicketId, Encoding.UTF8, false);
            writer.Write(Message, Encoding.UTF8, false);
            base.SerializeInternal(writer);
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            // Deserializing does not validate, so a caller must call Validate to reject an empty
            // ticket id or message read from the stream.
            SupportTicketId = reader.ReadString(Encoding.UTF8, false);
            Message = reader.ReadString(Encoding.UTF8, false);
            base.DeserializeInternal(reader);
        }

        public override void Validate()
        {
            // Both checks throw ArgumentNullException even for an empty string. Callers catching
            // ArgumentException still see them, because that type derives from it.
            if (string.IsNullOrEmpty(SupportTicketId))
            {
                throw new ArgumentNullException("Parameter 'SupportTicketId' cannot be empty");
            }

            if (string.IsNullOrEmpty(Message))
            {
                throw new ArgumentNullException("Parameter 'Message' cannot be empty");
            }

            base.Validate();
        }
        #endregion
    }
}
