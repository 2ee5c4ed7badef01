/*
 * Lists the names of the personal groups a user owns, encoded as an Int32 count followed by that
 * many flagged strings, ahead of the inherited response fields.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using RaldeNor.Attributes;
using RaldeNor.Extensions;

namespace RaldeNor.Model.Messages.Server
{
    [Documentation(Description = "Sent by the server in response to a ClientListPersonalGroupNamesRequest message.", AvailbleSince = API_V_1_5_STR)]
    public class ServerListPersonalGroupNamesServerResponse : ServerResponseMessageBase
    {
        [Documentation(Description = "A collection of monikers designating the groups the user owns.")]
        public List<string> Groups { get; set; } = new List<string>();

        protected override void SerializeInternal(BinaryWriter writer)
        {
            writer.Write(Groups.Count);
            foreach (string group in Groups)
            {
                writer.Write(group, Encoding.UTF8, false);
            }

            base.SerializeInternal(writer);
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            // Clearing first keeps a reused instance from mixing old names with the ones being
            // read.
            Groups.Clear();

            // The count drives the loop: a count of 3 reads exactly three strings, and 0 leaves
            // the list empty.
            int numberOfGroups = reader.ReadInt32();

            for (int i = 0; i < numberOfGroups; i++)
            {
                Groups.Add(reader.ReadString(Encoding.UTF8, false));
            }

            base.DeserializeInternal(reader);
        }
    }
}
