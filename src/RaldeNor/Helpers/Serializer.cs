using System;
using System.IO;
using RaldeNor.Model.Messages;

namespace RaldeNor.Helpers
{
    /// <summary>
    /// Turns a message into bytes and back: the full name of the message class goes ahead of the
    /// message's own Serialize output, so that Deserialize knows which class to create.
    /// </summary>
    public static class Serializer
    {
        public static byte[] Serialize(MessageBase message)
        {
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                writer.Write(message.GetType().FullName);
                message.Serialize(writer);
                writer.Flush();
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Only classes of this library are created; a name that is none of its messages throws.
        /// </summary>
        public static MessageBase Deserialize(byte[] data)
        {
            using (var reader = new BinaryReader(new MemoryStream(data)))
            {
                var type = typeof(MessageBase).Assembly.GetType(reader.ReadString(), true);
                var message = (MessageBase)Activator.CreateInstance(type);
                message.Deserialize(reader);
                return message;
            }
        }
    }
}
