/*
 * Carries a list of user ids and a group name for adding users to a personal group, and moves them
 * to and from a binary stream. The count goes first, then each id and the group name through the
 * UTF-8 string overloads, then the base fields, so DeserializeInternal must read in exactly that
 * order. DeserializeInternal enforces only the count cap. Validate enforces every limit on an
 * instance that is already built.
 */
using RaldeNor.Attributes;
using RaldeNor.Extensions;
using RaldeNor.Model.Messages.Client;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace RaldeNor.Model.Messages.Client
{
    [Documentation(
        Description = "Sent by the client in order to add users to a personal group. If the group does not exist, it will be created automatically.",
        AvailbleSince = API_V_1_5_STR,
        KnownResponses = new string[] {
                "ServerAddUsersToPersonalGroupResponse|False|Sent by the server in response to a ClientAddUsersToPersonalGroupRequest message."
        })]
    public class ClientAddUsersToPersonalGroupRequest : ClientMessageBase
    {
        // Limits shared by Validate and DeserializeInternal: at most 512 ids, each at most 256
        // characters, and a group name of at most 64 characters. The limits are inclusive, so 512
        // ids pass and 513 fail.
        private readonly int _maxUserCount = 512;
        private readonly int _maxUniqueUserIdLength = 256;
        private readonly int _maxGroupNameLength = 64;

        [Documentation(Description = "Unique user ids or display ids (can be mixed) of the users to be added to the group.")]
        public List<string> OtherUserIds { get; set; } = new List<string>();

        [Documentation(Description = "The name of the group to which the user(s) should be added.")]
        public string GroupMoniker { get; set; }

        protected override void SerializeInternal(BinaryWriter writer)
        {
            writer.Write(OtherUserIds.Count);
            foreach (var userId in OtherUserIds)
            {
                writer.Write(userId, Encoding.UTF8, rawComplete: false);
            }
            writer.Write(GroupMoniker, Encoding.UTF8, rawComplete: false);

            base.SerializeInternal(writer);
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            // Clearing first keeps a reused instance from appending to ids left over from an
            // earlier read.
            OtherUserIds.Clear();
            int numUsers = reader.ReadInt32();
            // The count is checked before any string is read, so a stream announcing 10000 ids
            // fails at once. A negative count passes this check, and the loop below then runs zero
            // times and leaves an empty list.
            if (numUsers > _maxUserCount)
            {
                throw new InvalidDataException($"Number of user ids must not exceed {_maxUserCount}");
            }
            for (int i = 0; i < numUsers; i++)
            {
                OtherUserIds.Add(reader.ReadString(Encoding.UTF8, rawComplete: false));
            }
            GroupMoniker = reader.ReadString(Encoding.UTF8, rawComplete: false);

            base.DeserializeInternal(reader);
        }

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
            // This null-or-empty check must stay ahead of the length check, because that lambda
            // reads id.Length and would throw on a null entry.
            if (OtherUserIds.Any(string.IsNullOrEmpty))
            {
                throw new ArgumentException("Unique user ids/display ids must not be empty");
            }
            if (OtherUserIds.Any(id => id.Length > _maxUniqueUserIdLength))
            {
                throw new ArgumentException($"A unique user id/display id must not exceed {_maxUniqueUserIdLength} characters");
            }
            // This runs before the length test below for the same reason: GroupMoniker.Length
            // would throw on null.
            if (string.IsNullOrEmpty(GroupMoniker))
            {
                throw new ArgumentException("A unique user id/display id and group moniker must be provided");
            }
            if (GroupMoniker.Length > _maxGroupNameLength)
            {
                throw new ArgumentException($"The group moniker must not exceed {_maxGroupNameLength} characters");
            }

            base.Validate();
        }
    }
}
