/*
 * Lists the subjects a client is subscribed to: an Int32 count, then each SubscriptionSubject
 * serializing itself, followed by the inherited response fields. Reading rebuilds the list from
 * that count, creating a new subject for each entry.
 */
using System.Collections.Generic;
using System.IO;
using RaldeNor.Attributes;
using RaldeNor.Model.Messages.Common;

namespace RaldeNor.Model.Messages.Server
{
    [Documentation(Description = "Sent by the server in response to a ClientListSubscriptionsRequest message.", AvailbleSince = API_V_1_5_STR)]
    public class ServerListSubscriptionsResponse : ServerResponseMessageBase
    {
        [Documentation(Description = "For users, this is the Display Id. For groups, this is the Group Moniker. For channels, this is the Channel Name.")]
        public List<SubscriptionSubject> Subjects { get; set; } = new List<SubscriptionSubject>();

        protected override void SerializeInternal(BinaryWriter writer)
        {
            writer.Write(Subjects.Count);
            foreach (SubscriptionSubject subject in Subjects)
            {
                subject.Serialize(writer);
            }

            base.SerializeInternal(writer);
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            // Clearing first keeps a reused instance from appending to subjects left over from an
            // earlier read.
            Subjects.Clear();

            int numberOfSubjects = reader.ReadInt32();

            for (int i = 0; i < numberOfSubjects; i++)
            {
                // Each entry gets a fresh instance, so the list never holds the same object twice.
                var newSubject = new SubscriptionSubject();
                newSubject.Deserialize(reader);
                Subjects.Add(newSubject);
            }

            base.DeserializeInternal(reader);
        }
    }
}
