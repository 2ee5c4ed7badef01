/*
 * Reports the result of a username change and, from API 0.6 on, the resulting username and
 * DisplayId. The writer and the reader both handle the flag and reason first, then branch on the
 * message's ApiVersion. As a result, the optional pair appears on the wire only for versions 0.6
 * and later.
 */
using System.IO;
using System.Text;
using RaldeNor.Attributes;
using RaldeNor.Extensions;

namespace RaldeNor.Model.Messages.Server
{
    [Documentation(Description = "Sent by the serer in response to a ClientSetUsernameRequest message, containing the result of the username change.")]
    public class ServerSetUsernameResponse : MessageBase
    {
        [Documentation(Description = "A flag signifying if setting a new username was a success.")]
        public bool Success { get; set; }

        [Documentation(Description = "If setting a new username was not successful, this field will contain the reason for the failure", IsRequired = false)]
        public string Reason { get; set; }

        [Documentation(Description = "The new username. If the request was successful, this field will contain the requested username - otherwise it will be empty.", AvailbleSince = API_V_0_6_STR, IsRequired = false)]
        public string Username { get; set; }

        [Documentation(Description = "The new DisplayId. If the request was successful, this field will contain the newly generated DisplayId - otherwise it will be empty.", AvailbleSince = API_V_0_6_STR, IsRequired = false)]
        public string DisplayId { get; set; }

        protected override void SerializeInternal(BinaryWriter writer)
        {
            writer.Write(Success);
            writer.Write(Reason ?? "", Encoding.UTF8, false);

            // True for 0.6 and later: 0.5 skips the pair, while 1.0 includes it through the Major
            // check.
            if (ApiVersion.Major > 0 || ApiVersion.Minor >= 6)
            {
                // Nulls become empty strings, so a failed change sends an empty username and
                // DisplayId.
                writer.Write(Username ?? "", Encoding.UTF8, false);
                writer.Write(DisplayId ?? "", Encoding.UTF8, false);
            }
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            Success = reader.ReadBoolean();
            Reason = reader.ReadString(Encoding.UTF8, false);

            // Below 0.6, Username and DisplayId are not read and keep whatever values they already
            // held.
            if (ApiVersion.Major > 0 || ApiVersion.Minor >= 6)
            {
                Username = reader.ReadString(Encoding.UTF8, false);
                DisplayId = reader.ReadString(Encoding.UTF8, false);
            }
        }
    }
}
