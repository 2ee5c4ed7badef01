/*
 * Reports how many group relationships and event subscriptions were removed from a personal group.
 * The two counts are on the wire only when the message's ApiVersion is 1.6 or later, and they are
 * written before the inherited response fields.
 */
using System.IO;
using RaldeNor.Attributes;
using RaldeNor.Model.CustomTypes;
using RaldeNor.Extensions;

namespace RaldeNor.Model.Messages.Server
{
    [Documentation(Description = "Sent by the server as a response to a ClientRemoveUsersFromPersonalGroupRequest")]
    public class ServerRemoveUsersFromPersonalGroupResponse : ServerResponseMessageBase
    {
        [Documentation(Description = "The number of users that were removed from the personal group", AvailbleSince = "1.6")]
        public int RelationshipsDeleted { get; set; }

        [Documentation(Description = "The number of event subscriptions that were deleted", AvailbleSince = "1.6")]
        public int EventSubscriptionsDeleted { get; set; }

        protected override void SerializeInternal(BinaryWriter writer)
        {
            // this structure was only added in 1.6
            if (ApiVersion >= new Version(1, 6))
            {
                writer.Write(RelationshipsDeleted);
                writer.Write(EventSubscriptionsDeleted);
            }

            base.SerializeInternal(writer);
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            // this structure was only added in 1.6
            if (ApiVersion >= new Version(1, 6))
            {
                // For a message at version 1.5 this block is skipped on both sides, so the counts
                // keep their default of 0 and the stream holds only the base fields.
                RelationshipsDeleted = reader.ReadInt32();
                EventSubscriptionsDeleted = reader.ReadInt32();
            }

            base.DeserializeInternal(reader);
        }
    }
}
