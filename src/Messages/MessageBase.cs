/*
 * Base of every message: it keeps the message's API version, writes it ahead of the subclass
 * fields and reads it back before them, so subclasses can decide which fields exist by checking
 * ApiVersion. Serialize and Deserialize call the virtual hooks, and MigrateTo runs its hook before
 * it stores the new version. New instances start at SupportedApiVersion, which is 1.7.
 */
using System;
using System.IO;
using RaldeNor.Attributes;
using RaldeNor.Extensions;
using RaldeNor.Model.CustomTypes;
using RaldeNor.Model.Enums;
using Version = RaldeNor.Model.CustomTypes.Version;

namespace RaldeNor.Model.Messages
{
    [Serializable, Documentation(Description = "Base class of all messages passed between client and server", AvailbleSince = "0.1")]
    public class MessageBase
    {
        [Documentation(Description = "API version of the message", AvailbleSince = "0.1")]
        public Version ApiVersion { get; private set; }
        
        /// <summary>
        /// This is the version a message gets when it is built with the parameterless constructor.
        /// </summary>
        public static readonly Version SupportedApiVersion = new Version(1, 7);

        // Version names for attributes, which take only constants
        public const string API_V_0_4_STR = "0.4";
        public const string API_V_0_6_STR = "0.6";
        public const string API_V_0_8_STR = "0.8";
        public const string API_V_0_10_STR = "0.10";
        public const string API_V_1_0_STR = "1.0";
        public const string API_V_1_2_STR = "1.2";
        public const string API_V_1_3_STR = "1.3";
        public const string API_V_1_5_STR = "1.5";
        public const string API_V_1_7_STR = "1.7";

        // Version values for the version gates of the subclasses
        public static readonly Version API_V_0_5 = new Version(0, 5);
        public static readonly Version API_V_0_6 = new Version(0, 6);
        public static readonly Version API_V_0_8 = new Version(0, 8);
        public static readonly Version API_V_0_10 = new Version(0, 10);
        public static readonly Version API_V_1_3 = new Version(1, 3);
        public static readonly Version API_V_1_7 = new Version(1, 7);

        /// <summary>
        /// Deserialize later overwrites this default with the version read from the stream.
        /// </summary>
        public MessageBase() : this(SupportedApiVersion) { }
        
        protected MessageBase(Version apiVersion)
        {
            ApiVersion = apiVersion;
        }
        
        public void Serialize(BinaryWriter writer)
        {
            // The version goes first so that the reading side knows it before any version-gated
            // subclass field is parsed.
            writer.Write(ApiVersion);
            SerializeInternal(writer);
        }
        
        public void Deserialize(BinaryReader reader)
        {
            // This must happen before DeserializeInternal, because every subclass gate reads
            // ApiVersion.
            ApiVersion = reader.ReadCustomVersion();
            DeserializeInternal(reader);
        }

        protected virtual void SerializeInternal(BinaryWriter writer)
        {
        }

        protected virtual void DeserializeInternal(BinaryReader reader)
        {
        }
        
        public void MigrateTo(Version targetVersion)
        {
            try
            {
                MigrateToInternal(targetVersion);
                // The version is assigned only after the hook succeeds, so a failed migration
                // leaves the old ApiVersion in place.
                ApiVersion = targetVersion;
            }
            catch (Exception exc)
            {
                Console.WriteLine($"MigrateTo failed in {GetType().Name}: {exc.Message}");
                // A bare throw rethrows the original exception with its stack trace after logging
                // the type name.
                throw;
            }
        }

        protected virtual void MigrateToInternal(Version targetApiVersion)
        {
        }
        
        /// <summary>
        /// By default a message may be sent to any target version.
        /// </summary>
        public virtual bool CanSend(Version targetApiVersion)
        {
            return true;
        }
        
        public virtual void Validate()
        {
        }
    }
}
