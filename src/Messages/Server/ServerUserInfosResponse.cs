/*
 * Carries info on several users as one server response. The writer emits a legacy success flag and
 * reason only when ApiVersion is below API_V_1_7, then an Int32 count, then each UserInfo's own
 * encoding, then the base fields. The reader consumes the same fields in the same order. Migration
 * passes the target version to every contained UserInfo before the base class migrates.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using RaldeNor.Attributes;
using RaldeNor.Extensions;
using RaldeNor.Model.CustomTypes;

namespace RaldeNor.Model.Messages.Server
{
    /// <summary>
    /// Sent by the server in response to a ClientUserInfoRequest message when
    /// group moniker is set, containing user information about multiple users
    /// </summary>
    [Documentation(
        Description =
            "Sent by the server in response to a ClientUserInfoRequest message " +
            "when group moniker is set, containing user information about multiple users",
        AvailbleSince = API_V_1_5_STR)]
    public class ServerUserInfosResponse : ServerResponseMessageBase
    {
        /// <summary>
        /// List of user information for the requested users.
        /// </summary>
        [Documentation(
            Description =
                "List of user information for the requested users.")]
        public List<UserInfo> UserInfos { get; set; } = new List<UserInfo>();

        /// <summary>
        /// Deprecated but still used
        /// </summary>
        [Documentation(
            Description = "Deprecated and will be removed. Use FailureReason instead.", 
            IsDeprecated = true,
            IsRequired = false)]
        public string Reason { get; set; }
        
        /// <inheritdoc />
        protected override void SerializeInternal(BinaryWriter writer)
        {
            // The reader checks this same ApiVersion condition; if the two checks differed, every
            // later field would be read from the wrong position.
            if (ApiVersion < API_V_1_7)
            {
                writer.Write(Success);
                // A null Reason is written as an empty string, so a reader gets back an empty
                // string, not null.
                writer.Write(Reason ?? string.Empty, Encoding.UTF8);
            }
            
            // The count prefix tells the reader how many records follow; for two users, 2 is
            // written, then two UserInfo records.
            writer.Write(UserInfos.Count);
            foreach (var user in UserInfos)
            {
                user.Serialize(writer);
            }

            base.SerializeInternal(writer);
        }

        /// <inheritdoc />
        protected override void DeserializeInternal(BinaryReader reader)
        {
            if (ApiVersion < API_V_1_7)
            {
                Success = reader.ReadBoolean();
                Reason = reader.ReadString(Encoding.UTF8);
            }
            
            // A count of zero or less reads no records. Read users are appended to whatever
            // UserInfos already holds; a new instance starts empty.
            var ucount = reader.ReadInt32();
            for (var i = 0; i < ucount; ++i)
            {
                var user = new UserInfo();
                user.Deserialize(reader);
                UserInfos.Add(user);
            }

            // Base fields come after this class's fields, matching the order in which the writer
            // emitted them.
            base.DeserializeInternal(reader);
        }
        
        /// <inheritdoc />
        protected override void MigrateToInternal(Version targetApiVersion)
        {
            // Each UserInfo gets the same target version as this message.
            UserInfos.ForEach(m => m.MigrateTo(targetApiVersion));

            base.MigrateToInternal(targetApiVersion);
        }
    }
}
