using System;
using System.IO;
using RaldeNor.Attributes;
using RaldeNor.Model.CustomTypes;
using Version = RaldeNor.Model.CustomTypes.Version;

namespace RaldeNor.Model.Messages.Client
{
    /// <summary>
    /// Sent by the client in response to a ServerUserInfoRequest within the scope of the login flow.
    /// </summary>
    [Documentation(Description = "Sent by the client in response to a ServerUserInfoRequest within the scope of the login flow.",
        KnownResponses = new[] {
        "ServerWelcome|False|Sent by the server as a finalization of the handshake and login flow",
        "ServerGoodbye|True|Sent by the server if the client credentials are invalid." })]
    public class ClientUserInfoResponse : ClientMessageBase
    {
        private readonly int _maxUniqueUserIdLength = 256;

        /// <summary>
        /// The version of the Unity Asset. Used for troubleshooting efforts and statistics.
        /// </summary>
        [Documentation(Description = "The version of the Unity Asset. Used for troubleshooting efforts and statistics.",
            AvailbleSince = "1.4", IsRequired = false)]
        public string AssetVersion { get; set; } = "1.20.0";

        /// <summary>
        /// The user id uniquely identifying the user within the scope of the application. Developers are free to decide what is appropriate unique id for their application, but the max length of this value is 256 characters
        /// </summary>
        [Documentation(
            Description = "The user id uniquely identifying the user within the scope of the application. Developers are free to decide what is appropriate unique id for their application, but the max length of this value is 256 characters")]
        public string UniqueUserId { get; set; }

        /// <summary>
        /// The desired username of the user, which is normally displayed to other users.
        /// If left empty, a username on the form Anonymous-0123456 will be generated for the user the first time they log in.
        /// </summary>
        [Documentation(
            Description = "The desired username of the user, which is normally displayed to other users. If left empty, a username on the form Anonymous-0123456 will be generated for the user the first time they log in.",
            IsRequired = false)]
        public string Username { get; set; }

        /// <summary>
        /// The platform the application is running on. Used for troubleshooting efforts and statistics.
        /// </summary>
        [Documentation(Description = "The platform the application is running on. Used for troubleshooting efforts and statistics.",
            AvailbleSince = "1.4", IsRequired = false)]
        public string RuntimePlatform { get; set; }

        /// <summary>
        /// The version of the platform runtime. Used for troubleshooting efforts and statistics.
        /// </summary>
        [Documentation(Description = "The version of the platform runtime. Used for troubleshooting efforts and statistics.",
            AvailbleSince = "1.4", IsRequired = false)]
        public string RuntimeVersion { get; set; }

        /// <summary>
        /// The runtime mode of the application. Used for troubleshooting efforts and statistics.
        /// </summary>
        [Documentation(Description = "The runtime mode of the application. Used for troubleshooting efforts and statistics.",
            AvailbleSince = "1.4", IsRequired = false)]
        public string RuntimeMode { get; set; }

        /// <summary>
        /// The system language the application is running under. Used for troubleshooting efforts and statistics.
        /// </summary>
        [Documentation(Description = "The system language the application is running under. Used for troubleshooting efforts and statistics.",
            AvailbleSince = "1.4", IsRequired = false)]
        public string SystemLanguage { get; set; }

        #region Serialization
        // UniqueUserId is written without a null fallback, so Validate should run first; the
        // optional strings go out as "".
        protected override void SerializeInternal(BinaryWriter writer)
        {
            writer.Write(UniqueUserId);
            writer.Write(Username ?? string.Empty);
            // The five diagnostic strings appear only from API 1.4 on, and always in this order.
            if (ApiVersion >= new Version(1, 4))
            {
                writer.Write(AssetVersion ?? string.Empty);
                writer.Write(RuntimePlatform ?? string.Empty);
                writer.Write(RuntimeVersion ?? string.Empty);
                writer.Write(RuntimeMode ?? string.Empty);
                writer.Write(SystemLanguage ?? string.Empty);
            }

            base.SerializeInternal(writer);
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            UniqueUserId = reader.ReadString();
            Username = reader.ReadString();
            if (ApiVersion >= new Version(1, 4))
            {
                AssetVersion = reader.ReadString();
                RuntimePlatform = reader.ReadString();
                RuntimeVersion = reader.ReadString();
                RuntimeMode = reader.ReadString();
                SystemLanguage = reader.ReadString();
            }
            else
            {
                // Older senders supply no asset version, so the default is replaced with a marker
                // value.
                AssetVersion = "undefined";
            }
            base.DeserializeInternal(reader);
        }

        // UniqueUserId must be non-blank and at most 256 chars. Username and the diagnostic fields
        // are not checked.
        public override void Validate()
        {
            if (string.IsNullOrWhiteSpace(UniqueUserId))
            {
                throw new ArgumentException("UniqueUserId must be set.");
            }

            if (UniqueUserId.Length > _maxUniqueUserIdLength)
            {
                throw new ArgumentException($"Unique user id must not exceed {_maxUniqueUserIdLength} characters");
            }

            base.Validate();
        }
        #endregion
    }
}
