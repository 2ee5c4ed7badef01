/*
 * Carries a list of whisper messages as a server response. The writer emits an Int32 count, then
 * each ServerWhisperMessage's own encoding, then the base fields; the reader consumes them in that
 * order. ServerWhisperHistoryPagedResponse writes its page key before calling into these methods.
 */
using System.Collections.Generic;
using RaldeNor.Attributes;
using RaldeNor.Extensions;
using RaldeNor.Model.CustomTypes;
using RaldeNor.Model.Messages.Common;
using System.IO;


namespace RaldeNor.Model.Messages.Server
{
    /// <summary>
    /// Sent by the server in response to a ClientWhisperHistoryRequest,
    /// indicating the results of the request
    /// </summary>
    [Documentation(
        Description =
            "Sent by the server in response to a ClientWhisperHistoryRequest, " +
            "indicating the results of the request",
        AvailbleSince = API_V_0_6_STR)]
    public class ServerWhisperHistoryResponse : MessageBase
    {
        /// <summary>
        /// The list of whisper messages previously sent between
        /// two users retrieved from the server
        /// </summary>
        [Documentation(
            Description =
                "The list of whisper messages retrieved from the server.",
            AvailbleSince = API_V_0_6_STR)]
        public List<ServerWhisperMessage> WhisperMessages { get; set; } = new List<ServerWhisperMessage>();

        /// <inheritdoc />
        protected override void SerializeInternal(BinaryWriter writer)
        {
            // This is the count prefix: three messages write 3, followed by three message records.
            writer.Write(WhisperMessages.Count);
            foreach (var msg in WhisperMessages)
            {
                msg.Serialize(writer);
            }
            
            base.SerializeInternal(writer);
        }

        /// <inheritdoc />
        protected override void DeserializeInternal(BinaryReader reader)
        {
            // A count of zero or less reads nothing. Messages are appended to the existing list,
            // not replacing its entries.
            var msgCount = reader.ReadInt32();
            for (var i = 0; i < msgCount; ++i)
            {
                // Each record is parsed by a new ServerWhisperMessage, which builds its own ToUser
                // and FromUser.
                var msg = new ServerWhisperMessage();
                msg.Deserialize(reader);
                WhisperMessages.Add(msg);
            }
            
            base.DeserializeInternal(reader);
        }
        
        /// <inheritdoc />
        protected override void MigrateToInternal(Version targetApiVersion)
        {
            // Each nested message receives the same target version, and its own migration forwards
            // it to ToUser and FromUser.
            WhisperMessages.ForEach(m => m.MigrateTo(targetApiVersion));

            base.MigrateToInternal(targetApiVersion);
        }
    }
}
