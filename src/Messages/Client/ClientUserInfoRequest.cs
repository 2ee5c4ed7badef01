using System.IO;
using System.Text;
using RaldeNor.Attributes;
using RaldeNor.Extensions;

namespace RaldeNor.Model.Messages.Client
{
    /// <summary>
    /// Sent by the client in order to request information about an existing user by display id, or a group of users by group moniker.
    /// When requesting a single user's information, the user can request their own information as well, by leaving all fields empty.
    /// </summary>
    [Documentation(Description = "Sent by the client in order to request information about an existing user by display id, or a group of users by group moniker. When requesting a single user's information, the user can request their own information as well, by leaving all fields empty.",
        KnownResponses = new[] {
        "ServerUserInfoResponse|False|Sent by the server in response to this request for a single user, or none",
        "ServerUserInfosResponse|False|Sent by the server in response to this request should it contain multiple users" })]
    public class ClientUserInfoRequest : ClientMessageBase
    {
        /// <summary>
        /// The unique user display id identifying the user. 
        /// </summary>
        [Documentation(Description = "The unique user display id identifying the user.")]
        public string UserDisplayId { get; set; }

        /// <summary>
        /// When sending a request with an empty UserDisplayId, the client may specify a group moniker. This will cause the server to return a list of info about users of a personal group.
        /// </summary>
        [Documentation(Description = "When sending a request for a personal group of users (such as a list of friends), the moniker of the group to request information about. Note: This value will be ignored if UniqueUserId is set.", AvailbleSince = API_V_1_5_STR)]
        public string GroupMoniker { get; set; }

        #region Serialization

        // Nulls are written as "", so leaving every field empty asks for the sender's own info.
        protected override void SerializeInternal(BinaryWriter writer)
        {
            writer.Write(UserDisplayId ?? "", Encoding.UTF8, false);
            // GroupMoniker is on the wire only from API 1.5 on. The read side must apply the same
            // check, or the base fields that follow will shift.
            if (ApiVersion >= API_V_1_5_STR)
            {
                writer.Write(GroupMoniker ?? "", Encoding.UTF8, false);
            }
            base.SerializeInternal(writer);
        }

        // After a read, UserDisplayId is "" rather than null when it was sent empty, and
        // GroupMoniker stays unset below 1.5.
        protected override void DeserializeInternal(BinaryReader reader)
        {
            UserDisplayId = reader.ReadString(Encoding.UTF8, false);
            if (ApiVersion >= API_V_1_5_STR)
            {
                GroupMoniker = reader.ReadString(Encoding.UTF8, false);
            }
            base.DeserializeInternal(reader);
        }
        #endregion
    }

}
