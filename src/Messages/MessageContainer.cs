/*
 * Wraps a message as Base64 text of its serialized bytes and turns that text back into a typed
 * message with GetAs.
 */
using System;
using RaldeNor.Attributes;
using RaldeNor.Helpers;
using RaldeNor.Model.CustomTypes;
using RaldeNor.Model.Enums;
using Version = RaldeNor.Model.CustomTypes.Version;

namespace RaldeNor.Model.Messages
{
    [Serializable]
    public class MessageContainer
    {
        public string Payload { get; set; }

        /// <summary>
        /// Constructor for serialization/deserialization
        /// </summary>
        public MessageContainer()
        {
        }

        public MessageContainer(MessageBase message)
        {
            // Any message below 1.0 is migrated in place to 0.9 before it is serialized; for
            // example, a 0.4 message is sent as 0.9. The caller's object keeps the changed
            // ApiVersion.
            if (message.ApiVersion.Major < 1) // Server supports both version zero and one
            {
                message.MigrateTo(new Version(0, 9));
            }
            
            Payload = Convert.ToBase64String(Serializer.Serialize(message));
        }
        
        public T GetAs<T>() where T : MessageBase
        {
            // The as cast returns null when the decoded message is not a T.
            return Serializer.Deserialize(Convert.FromBase64String(Payload)) as T;
        }
    }
}
