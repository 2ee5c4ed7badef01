/*
 * Requests one support ticket by its string id. The id is written and read as a single UTF-8
 * string ahead of the base fields, and Validate requires it to be non-empty.
 */
using RaldeNor.Attributes;
using RaldeNor.Extensions;
using System;
using System.IO;
using System.Text;

namespace RaldeNor.Model.Messages.Client
{
    [Documentation(Description = "Sent by the client in order to request information about an existing support ticket, by id",
        AvailbleSince = API_V_1_0_STR,
        KnownResponses = new string[] {
            "ServerGetSupportTicketResponse|False|Sent by the server in response to the request, containing the result of the request"
        })]
    public class ClientGetSupportTicketRequest : ClientMessageBase
    {
        [Documentation(Description = "The unique id identifying the support ticket to fetch",
            AvailbleSince = API_V_1_0_STR)]
        public string SupportTicketId { get; set; }

        protected override void SerializeInternal(BinaryWriter writer)
        {
            // Uses the UTF-8 overload, so the reader must call the matching ReadString overload
            // with the same arguments.
            writer.Write(SupportTicketId, Encoding.UTF8, rawComplete: false);

            base.SerializeInternal(writer);
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            SupportTicketId = reader.ReadString(Encoding.UTF8, rawComplete: false);

            base.DeserializeInternal(reader);
        }

        public override void Validate()
        {
            // Null and empty ids both fail. Any other string, however long, goes on to the base
            // checks.
            if (String.IsNullOrEmpty(SupportTicketId))
            {
                throw new ArgumentNullException("Parameter 'SupportTicketId' must be defined");
            }

            base.Validate();
        }
    }
}
