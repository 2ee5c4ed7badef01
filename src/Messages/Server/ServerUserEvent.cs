using System.IO;
using RaldeNor.Attributes;
using RaldeNor.Extensions;
using RaldeNor.Model.Enums;

namespace RaldeNor.Model.Messages.Server
{
    /// <summary>
    /// Sent by the server to alert clients of an event related to a user.
    /// </summary>
    [Documentation(
        Description = "Sent by the server to alert clients of an event related to a user.",
        AvailbleSince = API_V_1_5_STR)]
    public class ServerUserEvent : MessageBase
    {
        /// <summary>
        /// The type of the event.
        /// </summary>
        [Documentation(
            Description = "The type of the event.")]
        public EventType EventType { get; set; }

        /// <summary>
        /// Information about the user that the event is related to.
        /// </summary>
        [Documentation(
            Description = "Information about the user that the event is related to.")]
        public UserInfo UserInfo { get; set; }

        /// <inheritdoc/>
        protected override void SerializeInternal(BinaryWriter writer)
        {
            // The event type is written before the user info, and ReadEnum in DeserializeInternal
            // expects it in that place.
            writer.Write(EventType);
            // UserInfo must be non-null here; there is no fallback.
            UserInfo.Serialize(writer);

            base.SerializeInternal(writer);
        }

        /// <inheritdoc/>
        protected override void DeserializeInternal(BinaryReader reader)
        {
            EventType = reader.ReadEnum<EventType>();
            UserInfo = new UserInfo();
            UserInfo.Deserialize(reader);

            base.DeserializeInternal(reader);
        }
    }
}
