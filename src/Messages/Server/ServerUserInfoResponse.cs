using System;
using System.Collections.Generic;
using RaldeNor.Attributes;
using RaldeNor.Extensions;
using RaldeNor.Model.CustomTypes;
using RaldeNor.Model.Messages.Common;
using System.IO;
using System.Text;

#pragma warning disable 618


namespace RaldeNor.Model.Messages.Server
{
    /// <summary>
    /// Sent by the server in response to a ClientUserInfoRequest message 
    /// </summary>
    [Documentation(
        Description = "Sent by the server in response to a ClientUserInfoRequest message ",
        AvailbleSince = API_V_0_4_STR)]
    public class ServerUserInfoResponse : ServerResponseMessageBase
    {
        /// <summary>
        /// Deprecated reason field, kept for clients older than API version 1.7.
        /// </summary>
        [Documentation(
            Description = "Deprecated and will be removed. Use FailureReason instead.",
            IsRequired = false,
            IsDeprecated = true,
            AvailbleSince = API_V_0_4_STR)]
        public string Reason { get; set; }

        /// <summary>
        /// If the from user info could was successfully looked up, this field
        /// will contain the username of the user - otherwise empty.
        /// </summary>
        [Documentation(
            Description = "If the request was successful, this field will contain the username of the user - otherwise empty.",
            IsRequired = false,
            AvailbleSince = API_V_0_4_STR)]
        public string Username { get; set; }

        /// <summary>
        /// If the from user info could was successfully looked up, this field
        /// will contain the display id of the user - otherwise empty.
        /// </summary>
        [Documentation(
            Description = "If the request was successful, this field will contain the DisplayId of the user - otherwise empty.",
            IsRequired = false, 
            AvailbleSince = API_V_0_4_STR)]
        public string UserDisplayId { get; set; }

        /// <summary>
        /// If the user info could was successfully looked up, this field will contain the metadata
        /// attached to the user - otherwise empty.
        /// </summary>
        [Documentation(
            Description = "If the request was successful, this field will contain the metadata attached to the user - otherwise empty.",
            IsRequired = false, 
            AvailbleSince = API_V_0_8_STR)]
        public List<MetadataEntry> Metadata { get; set; } = new List<MetadataEntry>();

        /// <summary>
        /// If the user info could was successfully looked up, this field will contain information
        /// on the last activity of the user.
        /// </summary>
        [Documentation(
            Description = "If the request was successful, this field will contain the last time the user " +
                          "had any activity - otherwise current time. Given in UTC.",
            IsRequired = false, 
            AvailbleSince = API_V_0_10_STR)]
        public DateTime LastSeen { get; set; } = DateTime.UtcNow;

        /// <summary>
        /// If the user info could be successfully looked up, this field will indicate
        /// whether the user is currently online.
        /// </summary>
        [Documentation(
            Description = "If the request was successful, this field will contain a flag " +
                          "indicating if the user is currently online",
            IsRequired = false,
            AvailbleSince = API_V_1_7_STR)]
        public bool IsOnline { get; set; }

        /// <inheritdoc />
        protected override void SerializeInternal(BinaryWriter writer)
        {
            // Before 1.7 the success flag and the text reason are part of this message's own body;
            // from 1.7 on they are left out here, and the Reason property is not sent at all.
            if (ApiVersion < API_V_1_7)
            {
                writer.Write(Success);
                writer.Write(Reason ?? string.Empty, Encoding.UTF8);
            }
                
            // Null names go out as empty strings, so a failed lookup reads back as "" rather than
            // null.
            writer.Write(Username ?? string.Empty, Encoding.UTF8);
            writer.Write(UserDisplayId ?? string.Empty, Encoding.UTF8);

            // Each field group is gated on the version that introduced it, so an older peer never
            // sees bytes it cannot parse. The read side must use the same thresholds.
            if (ApiVersion >= API_V_0_8)
            {
                // The count is a 32-bit int followed by key and value pairs; a zero count writes
                // no entries. Key and Value have no null fallback, so both must be set.
                writer.Write(Metadata.Count);
                foreach (var md in Metadata)
                {
                    writer.Write(md.Key, Encoding.UTF8);
                    writer.Write(md.Value, Encoding.UTF8);
                }
            }

            // LastSeen defaults to DateTime.UtcNow, so when it is unset the send time goes out.
            if (ApiVersion >= API_V_0_10)
            {
                writer.Write(LastSeen);
            }

            if (ApiVersion >= API_V_1_7)
            {
                writer.Write(IsOnline);
            }

            base.SerializeInternal(writer);
        }

        /// <inheritdoc />
        protected override void DeserializeInternal(BinaryReader reader)
        {
            // This must use the same version test as SerializeInternal, or every later field is
            // read at the wrong offset.
            if (ApiVersion < API_V_1_7)
            {
                Success = reader.ReadBoolean();
                Reason = reader.ReadString(Encoding.UTF8);
            }
                
            Username = reader.ReadString(Encoding.UTF8);
            UserDisplayId = reader.ReadString(Encoding.UTF8);

            if (ApiVersion >= API_V_0_8)
            {
                Metadata.Clear();
                var mdCount = reader.ReadInt32();
                for (int i = 0; i < mdCount; ++i)
                {
                    Metadata.Add(new MetadataEntry
                    {
                        Key = reader.ReadString(Encoding.UTF8),
                        Value = reader.ReadString(Encoding.UTF8)
                    });
                }
            }

            if (ApiVersion >= API_V_0_10)
            {
                // Read only from 0.10 on; for older versions LastSeen keeps its construction-time
                // default.
                LastSeen = reader.ReadDateTime();
            }

            if (ApiVersion >= API_V_1_7)
            {
                IsOnline = reader.ReadBoolean();
            }

            base.DeserializeInternal(reader);
        }
    }
}
