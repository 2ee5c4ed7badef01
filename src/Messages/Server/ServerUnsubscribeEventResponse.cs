using System.IO;
using System.Text;
using RaldeNor.Attributes;
using RaldeNor.Extensions;

namespace RaldeNor.Model.Messages.Server
{
    /// <summary>
    /// Sent by the server in response to a ClientUnsubscribeEventRequest
    /// message, indicating whether the unsubscription was successful.
    /// </summary>
    [Documentation(
        Description =
            "Sent by the server in response to a ClientUnsubscribeEventRequest message, " +
            "indicating whether the unsubscription was successful.",
        AvailbleSince = API_V_1_5_STR)]
    public class ServerUnsubscribeEventResponse : ServerResponseMessageBase
    {
        /// <summary>
        /// If there was a failure in unsubscribing from events,
        /// or as a generic status indicating what updates were made/not made.
        /// </summary>
        [Documentation(
            Description =
                "If there was a failure in unsubscribing from events, or as a generic status " +
                "indicating what updates were made, this field may provide additional information.")]
        public string Reason { get; set; }

        /// <inheritdoc />
        protected override void SerializeInternal(BinaryWriter writer)
        {
            // A null Reason is written as an empty string, so a reader gets "" rather than null
            // back.
            writer.Write(Reason ?? "", Encoding.UTF8);

            // The base response fields come after Reason, matching the read order below.
            base.SerializeInternal(writer);
        }

        /// <inheritdoc />
        protected override void DeserializeInternal(BinaryReader reader)
        {
            Reason = reader.ReadString(Encoding.UTF8);

            base.DeserializeInternal(reader);
        }
    }
}
