/*
 * Reports whether a channel deletion succeeded, sending a success flag and an optional failure
 * reason ahead of the base class fields.
 */
using System.IO;
using System.Text;
using RaldeNor.Attributes;
using RaldeNor.Extensions;

namespace RaldeNor.Model.Messages.Server
{
    [Documentation(Description = "Sent by the server in response to a ClientDeleteChannelRequest message, containing the result of the channel deletion.", AvailbleSince = API_V_1_0_STR)]
    public class ServerDeleteChannelResponse : MessageBase
    {
        [Documentation(Description = "A flag signifying if the channel deletion was a success.", AvailbleSince = API_V_1_0_STR)]
        public bool Success { get; set; }

        [Documentation(Description = "If deletion of the channel was not successful, this field will contain the reason for the failure", AvailbleSince = API_V_1_0_STR, IsRequired = false)]
        public string FailureReason { get; set; }

        protected override void SerializeInternal(BinaryWriter writer)
        {
            writer.Write(Success);
            // A null reason goes out as an empty string, so the reader never sees null here even
            // though the helper supports it.
            writer.Write(FailureReason ?? "", Encoding.UTF8, false);

            base.SerializeInternal(writer);
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            // The read order mirrors SerializeInternal: flag first, then the reason, then the base
            // fields.
            Success = reader.ReadBoolean();
            FailureReason = reader.ReadString(Encoding.UTF8, false);

            base.DeserializeInternal(reader);
        }
    }
}
