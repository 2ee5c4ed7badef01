/*
 * Asks for a support ticket to be opened, carrying an optional topic and an optional message as
 * UTF-8 strings, topic first. Validate accepts the request when at least one of the two is
 * non-empty.
 */
using RaldeNor.Attributes;
using RaldeNor.Extensions;
using System;
using System.IO;
using System.Text;

namespace RaldeNor.Model.Messages.Client
{
    [Documentation(Description = "Sent by the client in order to request a new support ticket be opened on behalf of the user",
        AvailbleSince = API_V_1_0_STR)]
    public class ClientCreateSupportTicketRequest : ClientMessageBase
    {
        [Documentation(Description = "A topic describing the issue. This value is optional if and only if Message is instead defined.",
            AvailbleSince = API_V_1_0_STR,
            IsRequired = false)]
        public string Topic { get; set; }

        [Documentation(Description = "A message describing the issue in more detail. This value is optional if and only if Topic is instead defined.",
            AvailbleSince = API_V_1_0_STR,
            IsRequired = false)]
        public string Message { get; set; }

        protected override void SerializeInternal(BinaryWriter writer)
        {
            // Topic and Message are both written even when one is empty, so the reader can always
            // expect two strings in this order.
            writer.Write(Topic, Encoding.UTF8, rawComplete: false);
            writer.Write(Message, Encoding.UTF8, rawComplete: false);

            base.SerializeInternal(writer);
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            Topic = reader.ReadString(Encoding.UTF8, rawComplete: false);
            Message = reader.ReadString(Encoding.UTF8, rawComplete: false);

            base.DeserializeInternal(reader);
        }

        public override void Validate()
        {
            // The request fails only when both are null or empty. A topic with no message, or a
            // message with no topic, passes.
            if (String.IsNullOrEmpty(Topic) && String.IsNullOrEmpty(Message))
            {
                throw new ArgumentNullException("At least one of parameters 'Topic' & 'Message' must be defined");
            }

            base.Validate();
        }
    }
}
