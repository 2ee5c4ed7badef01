/*
 * Extension methods that read the primitive encodings used by the message classes, each matching a
 * BinaryWriterExtensions writer: length-prefixed Guids, Int32 enums, three-part versions, binary
 * DateTimes and flagged strings.
 */
using System;
using System.IO;
using System.Text;
using Version = RaldeNor.Model.CustomTypes.Version;

namespace RaldeNor.Extensions
{
    public static class BinaryReaderExtensions
    {
        public static Guid ReadGuid(this BinaryReader reader)
        {
            var length = reader.ReadInt32();
            // The Guid constructor needs exactly 16 bytes, which is what the writer's length
            // prefix carries.
            var guidBytes = reader.ReadBytes(length);
            return new Guid(guidBytes);
        }

        public static E ReadEnum<E>(this BinaryReader reader) where E : struct
        {
            var int32Value = reader.ReadInt32();

            // An undefined number, including a flags combination that no single member names,
            // yields default(E) instead of an error.
            if (!Enum.IsDefined(typeof(E), int32Value) && !Enum.IsDefined(typeof(E), Enum.ToObject(typeof(E), int32Value)))
            {
                return default;
            }

            return (E)Enum.ToObject(typeof(E), int32Value);
        }

        public static Version ReadCustomVersion(this BinaryReader reader)
        {
            return new Version(reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32());
        }

        public static DateTime ReadDateTime(this BinaryReader reader)
        {
            return DateTime.FromBinary(reader.ReadInt64());
        }

        public static string ReadString(this BinaryReader reader, Encoding encoding, bool rawComplete = false)
        {
            if (rawComplete)
            {
                // Read remainder of the message as string. Used for responding with in-band raw data.

                long stringToRead = reader.BaseStream.Length - reader.BaseStream.Position;
                // Takes everything from the current position to the stream's Length, so nothing
                // can follow this field.
                return encoding.GetString(reader.ReadBytes((int)stringToRead));
            }

            // "null-safe" string read
            bool haveString = reader.ReadBoolean();
            // A false flag means the writer had null. A true flag is followed by a length-prefixed
            // string that BinaryReader decodes with its own encoding, not the encoding argument.
            if (haveString)
            {
                return reader.ReadString();
            }

            return null;
        }
    }
}
