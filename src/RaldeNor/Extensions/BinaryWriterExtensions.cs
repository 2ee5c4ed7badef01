using System;
using System.IO;
using System.Text;
using Version = RaldeNor.Model.CustomTypes.Version;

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
        public static void Write(this BinaryWriter writer, string value, Encoding encoding, bool rawComplete = false)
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
        /// The version header: major, minor and build as three 32-bit integers.
        /// </summary>
        public static void Write(this BinaryWriter writer, Version version)
        {
            writer.Write(version.Major);
            writer.Write(version.Minor);
            writer.Write(version.Build);
        }

        /// <summary>
        /// Written as DateTime.ToBinary, which keeps the Kind, so a UTC time is read back as UTC.
        /// </summary>
        public static void Write(this BinaryWriter writer, DateTime dateTime)
        {
            writer.Write(dateTime.ToBinary());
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
