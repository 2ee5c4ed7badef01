/*
 * Carries the result of a support ticket creation and converts it to and from the wire form. It
 * writes the success flag, the ticket id and the failure reason in that order, then the base class
 * fields.
 */
using RaldeNor.Attributes;
using RaldeNor.Extensions;
using System.IO;
using System.Text;

namespace RaldeNor.Model.Messages.Server
{
    [Documentation(Description = "Sent by the serer in response to a ClientCreateSupportTicketRequest message, containing the result of the support ticket creation.", AvailbleSince = API_V_1_0_STR)]
    public class ServerCreateSupportTicketResponse : MessageBase
    {
        [Documentation(Description = "The support ticket id, if successful.", AvailbleSince = API_V_1_0_STR, IsRequired = false)]
        public string SupportTicketId { get; set; }

        [Documentation(Description = "A flag signifying if the support ticket creation was a success.", AvailbleSince = API_V_1_0_STR)]
        public bool Success { get; set; }

        [Documentation(Description = "If the support ticket creation was not successful, this field will contain the reason for the failure", AvailbleSince = API_V_1_0_STR, IsRequired = false)]
        public string FailureReason { get; set; }

        protected override void SerializeInternal(BinaryWriter writer)
        {
            writer.Write(Success);
            // SupportTicketId is not coalesced, so a null id goes out with a false presence flag
            // and is read back as null, while a null FailureReason arrives as an empty string.
            writer.Write(SupportTicketId, Encoding.UTF8, false);
            writer.Write(FailureReason ?? "", Encoding.UTF8, false);

            base.SerializeInternal(writer);
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            // Reading must follow the write order exactly; unlike ServerGetSupportTicketResponse,
            // the ticket id comes before the failure reason here.
            Success = reader.ReadBoolean();
            SupportTicketId = reader.ReadString(Encoding.UTF8, false);
            FailureReason = reader.ReadString(Encoding.UTF8, false);

            base.DeserializeInternal(reader);
        }
    }
}
