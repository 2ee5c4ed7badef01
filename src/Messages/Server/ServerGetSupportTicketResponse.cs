/*
 * Reports whether a support ticket could be fetched; the ticket's communications arrive
 * separately. The wire form is the success flag, the failure reason and the ticket id in that
 * order, followed by the base class fields.
 */
using RaldeNor.Attributes;
using RaldeNor.Extensions;
using System.IO;
using System.Text;

namespace RaldeNor.Model.Messages.Server
{
    [Documentation(Description = "Sent by the serer in response to a ClientGetSupportTicketRequest message, indicating if getting the support ticket was a success. Provided success, communications included in the support ticket will follow separately via ServerSupportTicketMessage messages.", AvailbleSince = API_V_1_0_STR)]
    public class ServerGetSupportTicketResponse : MessageBase
    {
        [Documentation(Description = "A flag signifying if fetching the support ticket information was a success.", AvailbleSince = API_V_1_0_STR)]
        public bool Success { get; set; }

        [Documentation(Description = "If fetching the support ticket information was not successful, this field will contain the reason for the failure", AvailbleSince = API_V_1_0_STR, IsRequired = false)]
        public string FailureReason { get; set; }

        [Documentation(Description = "The support ticket id, if successful.", AvailbleSince = API_V_1_0_STR, IsRequired = false)]
        public string SupportTicketId { get; set; }

        protected override void SerializeInternal(BinaryWriter writer)
        {
            writer.Write(Success);
            // Both strings are coalesced to empty before writing, so a receiver reads empty
            // strings rather than null for a missing reason or id.
            writer.Write(FailureReason ?? string.Empty, Encoding.UTF8, false);

            // IsNullOrEmpty maps both null and an empty id to an empty string. For example, a null
            // id is written as a true presence flag plus a zero-length string.
            writer.Write(string.IsNullOrEmpty(SupportTicketId) ? string.Empty : SupportTicketId, Encoding.UTF8, false);

            base.SerializeInternal(writer);
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            Success = reader.ReadBoolean();
            FailureReason = reader.ReadString(Encoding.UTF8, false);

            SupportTicketId = reader.ReadString(Encoding.UTF8, false);

            base.DeserializeInternal(reader);
        }
    }
}
