/*
 * Reports whether a metadata update succeeded, writing the success flag and then the reason.
 */
using System.IO;
using System.Text;
using RaldeNor.Attributes;
using RaldeNor.Extensions;
using RaldeNor.Model.CustomTypes;

namespace RaldeNor.Model.Messages.Server
{
    [Documentation(Description = "Sent by the server in response to a ClientSetMetadataRequest message.", AvailbleSince = "1.1")]
    public class ServerSetMetadataResponse : MessageBase
    {
        [Documentation(Description = "Whether the metadata was successfully set.", AvailbleSince = "1.1")]
        public bool Success { get; set; }

        [Documentation(Description = "If setting metadata failed, this details the reason why.", AvailbleSince = "1.1")]
        public string Reason { get; set; }

        protected override void SerializeInternal(BinaryWriter writer)
        {
            writer.Write(Success);
            // A null reason is written as an empty string, so the receiver never gets null here.
            writer.Write(Reason ?? "", Encoding.UTF8, false);
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            Success = reader.ReadBoolean();
            Reason = reader.ReadString(Encoding.UTF8, false);
        }

        public override bool CanSend(Version targetApiVersion)
        {
            // Only targets at 1.1 or later may receive this message; for example, 1.0 gives false
            // and 1.1 gives true.
            return targetApiVersion >= new Version(1, 1);
        }
    }
}
