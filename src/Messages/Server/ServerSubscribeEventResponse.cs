/*
 * Reports the result of an event subscription, writing its own Reason before the inherited id,
 * success flag and failure reason.
 */
using System.IO;
using System.Text;
using RaldeNor.Attributes;
using RaldeNor.Extensions;

namespace RaldeNor.Model.Messages.Server
{
    [Documentation(Description = "Sent by the server in response to a ClientSubscribeEventRequest message, indicating whether the subscription was successful.", AvailbleSince = API_V_1_5_STR)]
    public class ServerSubscribeEventResponse : ServerResponseMessageBase
    {
        [Documentation(Description = "If there was a failure in subscribing to events, or as a generic status indicating what updates were made, this field may provide additional information.")]
        public string Reason { get; set; }

        protected override void SerializeInternal(BinaryWriter writer)
        {
            // Reason is separate from the inherited FailureReason, and a null Reason arrives as an
            // empty string.
            writer.Write(Reason ?? "", Encoding.UTF8, false);

            base.SerializeInternal(writer);
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            // Read before calling the base so that the order matches SerializeInternal.
            Reason = reader.ReadString(Encoding.UTF8, false);

            base.DeserializeInternal(reader);
        }
    }
}
