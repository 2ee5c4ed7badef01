using RaldeNor.Attributes;
using RaldeNor.Extensions;
using System;
using System.IO;


namespace RaldeNor.Model.Messages.Server
{
    /// <summary>
    /// Sent by the server in response to a ClientWhisperHistoryPagedRequest, indicating the results of the request
    /// </summary>
    [Documentation(
        Description = "Sent by the server in response to a ClientWhisperHistoryPagedRequest, indicating the results of the request",
        AvailbleSince = API_V_1_2_STR)]
    public class ServerWhisperHistoryPagedResponse : ServerWhisperHistoryResponse
    {
        /// <summary>
        /// Key the the next page in history enumeration, if available.
        /// </summary>
        [Documentation(
            Description = "Key for the next page in history enumeration, if available.",
            AvailbleSince = API_V_1_2_STR)]
        public Guid? NextPageKey { get; set; }

        /// <inheritdoc />
        protected override void SerializeInternal(BinaryWriter writer)
        {
            // A missing key is written as Guid.Empty, which is the "no next page" marker. A real
            // page key can therefore never be Guid.Empty.
            writer.Write(NextPageKey ?? Guid.Empty);

            // The page key comes before the inherited whisper list, so it is the first thing the
            // reader consumes.
            base.SerializeInternal(writer);
        }

        /// <inheritdoc />
        protected override void DeserializeInternal(BinaryReader reader)
        {
            var pageKey = reader.ReadGuid();
            // Guid.Empty maps back to null, so a reader sees no next page.
            if (pageKey != Guid.Empty)
            {
                NextPageKey = pageKey;
            }

            base.DeserializeInternal(reader);
        }
    }
}
