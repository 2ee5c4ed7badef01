/*
 * Response that reports how many users were added, a number that is present on the wire only from
 * version 1.6.
 */
using RaldeNor.Attributes;
using RaldeNor.Model.CustomTypes;
using System.IO;

namespace RaldeNor.Model.Messages.Server
{
    [Documentation(Description = "Sent by the server as a response to a ClientAddUsersToPersonalGroupRequest")]
    public class ServerAddUsersToPersonalGroupResponse : ServerResponseMessageBase
    {
        [Documentation(Description = "The number of users that were added to the personal group - duplicates not included", AvailbleSince = "1.6")]
        public int UsersAdded { get; set; }

        protected override void SerializeInternal(BinaryWriter writer)
        {
            // For a 1.5 message nothing extra is written, and on read UsersAdded keeps its current
            // value, which is 0 for a fresh instance.
            if (ApiVersion >= new Version(1,6)) // UsersAdded in 1.6
            {
                writer.Write(UsersAdded);
            }

            // The base fields always follow the optional count, on both the write and the read
            // side.
            base.SerializeInternal(writer);
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            if (ApiVersion >= new Version(1, 6)) // UsersAdded in 1.6
            {
                UsersAdded = reader.ReadInt32();
            }

            base.DeserializeInternal(reader);
        }
    }
}
