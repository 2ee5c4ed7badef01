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
        /// New messages default to this version; every version gate in the subclasses compares
        /// against the instance's ApiVersion, not this constant.
        /// </summary>
        public static readonly Version SupportedApiVersion = new Version(1, 7);

        public MessageBase() : this(SupportedApiVersion) { }
        
        protected MessageBase(Version apiVersion)
        {
            ApiVersion = apiVersion;
        }
        
        /// <summary>
        /// The version header is written before the body so that Deserialize can set ApiVersion
        /// before DeserializeInternal checks it.
        /// </summary>
        public void Serialize(BinaryWriter writer)
        {
            writer.Write(ApiVersion);
            SerializeInternal(writer);
        }
        
        public void Deserialize(BinaryReader reader)
        {
            ApiVersion = reader.ReadCustomVersion();
            DeserializeInternal(reader);
        }

        protected virtual void SerializeInternal(BinaryWriter writer)
        {
        }

        protected virtual void DeserializeInternal(BinaryReader reader)
        {
        }
        
        /// <summary>
        /// ApiVersion changes only after MigrateToInternal succeeds; on failure the error is logged
        /// and rethrown, and the version stays as it was.
        /// </summary>
        public void MigrateTo(Version targetVersion)
        {
            try
            {
                MigrateToInternal(targetVersion);
                ApiVersion = targetVersion;
            }
            catch (Exception exc)
            {
                Console.WriteLine($"MigrateTo failed in {GetType().Name}: {exc.Message}");
                throw;
            }
        }

        protected virtual void MigrateToInternal(Version targetApiVersion)
        {
        }
        
        public virtual bool CanSend(Version targetApiVersion)
        {
            return true;
        }
        
        public virtual void Validate()
        {
        }
    }
}
