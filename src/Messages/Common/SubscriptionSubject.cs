using System.IO;
using System.Text;
using RaldeNor.Attributes;
using RaldeNor.Extensions;
using RaldeNor.Model.Enums;

namespace RaldeNor.Model.Messages.Common
{
    /// <summary>
    /// Basic description of a subscription subject
    /// </summary>
    [Documentation(
        Description = "Description of a subscription subject", 
        AvailbleSince = API_V_1_5_STR)]
    public class SubscriptionSubject : MessageBase
    {
        /// <summary>
        /// Identifier of the subject.
        /// </summary>
        [Documentation(
            Description = "Identifier of the subject.")]
        public string Subject { get; set; }

        /// <summary>
        /// If the subscription is based on a group, this
        /// value will hold its Moniker
        /// </summary>
         [Documentation(
            Description = "If the subscription is based on a group, this value will hold its Moniker")]
         public string GroupMoniker { get; set; }

        /// <summary>
        /// Type of event this subscription is for.
        /// </summary>
         [Documentation(
            Description = "Type of event this subscription is for.")]
         public EventType EventType { get; set; }

        /// <inheritdoc />
        protected override void SerializeInternal(BinaryWriter writer)
        {
            // Subject has no null fallback and must be set.
            writer.Write(Subject, Encoding.UTF8);
            // A null moniker goes out as "", and DeserializeInternal turns "" back into null. This
            // means an empty moniker and no moniker cannot be told apart.
            writer.Write(GroupMoniker ?? "", Encoding.UTF8);
            writer.Write(EventType);

            base.SerializeInternal(writer);
        }

        /// <inheritdoc />
        protected override void DeserializeInternal(BinaryReader reader)
        {
            Subject = reader.ReadString(Encoding.UTF8);
            var groupMoniker = reader.ReadString(Encoding.UTF8);
            // Turns the empty-string marker back into null so that callers can test for "no group"
            // with a null check.
            GroupMoniker = string.IsNullOrEmpty(groupMoniker) ? null : groupMoniker;

            EventType = reader.ReadEnum<EventType>();

            base.DeserializeInternal(reader);
        }
    }
}
