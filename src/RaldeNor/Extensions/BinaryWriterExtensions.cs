using System;
using System.IO;
using System.Text;

namespace RaldeNor.Extensions
{
    public static class BinaryWriterExtensions
    {
        /// <summary>
        /// Writes the byte count (16 for a Guid) before the bytes, matching the length-prefixed
        /// ReadGuid.
        /// </summary>
        public static void Write(this BinaryWriter writer, Guid guid)
        {
            writer.Write(guid.ToByteArray().Length);
            writer.Write(guid.ToByteArray());
        }

        /// <summary>
        /// The raw form writes no length or presence flag, so a reader can only recover it by
        /// reading to the end of the stream.
        /// </summary>
        public static void Write(this BinaryWriter writer, string value, Encoding encoding, bool rawComplete)
        {
            if (rawComplete)
            {
                // Write string as is (i.e. all binary data after this should be considered part of the string being written)
                writer.Write(encoding.GetBytes(value));
                return;
            }

            if (value != null)
            {
                writer.Write(true);
                writer.Write(value);
            }
            else
            {
                writer.Write(false);
            }
        }

        /// <summary>
        /// Converts through int so the value matches the 32-bit form that ReadEnum expects.
        /// </summary>
        public static void Write<T>(this BinaryWriter writer, T enumValue) where T : struct
        {
            writer.Write((int)Convert.ChangeType(enumValue, typeof(int)));
        }
    }
}
