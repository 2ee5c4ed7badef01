using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using RaldeNor.Attributes;
using RaldeNor.Extensions;

namespace RaldeNor.Model.Messages.Client
{
    /// <summary>
    /// Sent by the client when it wants to remove a user from a non-channel group, such as a list of friends.
    /// The group is by default identified by the unique user id of the user that is sending the request and
    /// the group moniker. Upon login, the client will receive a list of personal groups it is registered with.
    /// </summary>
    [Documentation(Description = "Sent by the client in order to remove users from a personal group. Once a group is emptied, it will be automatically removed.",
        AvailbleSince = API_V_1_5_STR, KnownResponses = new [] {
        "ServerRemoveUsersFromPersonalGroupResponse|False|Sent by the server in response to a ClientRemoveUsersFromPersonalGroupRequest message." }
    )]
    public class ClientRemoveUsersFromPersonalGroupRequest : ClientMessageBase
    {
        // These limits are checked in Validate, and the user count is also checked while reading,
        // so a received count above 512 fails before any ids are read.
        private readonly int _maxUserCount = 512;
        private readonly int _maxUniqueUserIdLength = 256;
        private readonly int _maxGroupNameLength = 64;

        /// <summary>
        /// Unique user ids or display ids (can be mixed) of the users to be removed from the group.
        /// </summary>
        [Documentation(Description = "Unique user ids or display ids (can be mixed) of the users to be removed from the group.")]
        public List<string> OtherUserIds { get; set; } = new List<string>();

        /// <summary>
        /// The name of the group to which the user(s) should be added.
        /// </summary>
        [Documentation(Description = "The name of the group to which the user(s) should be added.")]
        public string GroupMoniker { get; set; }

        // Wire layout is an Int32 count followed by that many strings, then the moniker.
        // DeserializeInternal depends on this order.
        protected override void SerializeInternal(BinaryWriter writer)
        {
            writer.Write(OtherUserIds.Count);
            foreach (string userId in OtherUserIds)
            {
                writer.Write(userId, Encoding.UTF8, false);
            }
            writer.Write(GroupMoniker, Encoding.UTF8, false);
            base.SerializeInternal(writer);
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            // Clearing first keeps ids from an earlier read from being mixed with the new ones.
            OtherUserIds.Clear();

            int numOtherUserIds = reader.ReadInt32();
            // A negative count passes this check, and the loop below then reads nothing.
            if (numOtherUserIds > _maxUserCount)
            {
                throw new ArgumentException($"Number of user ids must not exceed {_maxUserCount}");
            }
            for (int i = 0; i < numOtherUserIds; i++)
            {
                OtherUserIds.Add(reader.ReadString(Encoding.UTF8, false));
            }

            GroupMoniker = reader.ReadString(Encoding.UTF8, false);

            base.DeserializeInternal(reader);
        }

        // Checks run in order: count limit, non-empty list, no empty id, id length, then moniker
        // present and moniker length.
        public override void Validate()
        {
            if (OtherUserIds.Count > _maxUserCount)
            {
                throw new ArgumentException($"Number of user ids must not exceed {_maxUserCount}");
            }
            if (OtherUserIds.Count == 0)
            {
                throw new ArgumentException("At least one unique user id/display id must be provided");
            }
            if (OtherUserIds.Any(string.IsNullOrEmpty))
            {
                throw new ArgumentException("Unique user ids/display ids must not be empty");
            }
            // This is only reached after the null check above, so Length cannot be taken on a null
            // id.
            if (OtherUserIds.Any(id => id.Length > _maxUniqueUserIdLength))
            {
                throw new ArgumentException($"A unique user id/display id must not exceed {_maxUniqueUserIdLength} characters");
            }
            if (string.IsNullOrEmpty(GroupMoniker))
            {
                throw new ArgumentException("A unique user id/display id and group moniker must be provided");
            }
            // Lengths are counted in UTF-16 chars, not bytes, so 64 chars can take more than 64
            // bytes on the wire.
            if (GroupMoniker.Length > _maxGroupNameLength)
            {
                throw new ArgumentException($"The group moniker must not exceed {_maxGroupNameLength} characters");
            }

            base.Validate();
        }
    }
}
