/*
 * Tells the client the connection is about to close, and carries whether it may reconnect and an
 * optional reason. Both fields use BinaryReader and BinaryWriter directly, with no presence flag.
 * The reader takes them in the order the writer emits them, before the base fields.
 */
using RaldeNor.Model.Messages;
using RaldeNor.Attributes;
using System.IO;

namespace RaldeNor.Model.Messages.Server
{
    [Documentation(Description = "Sent by the serer as an indication that the connection with the client will be dropped momentarily.")]
    public class ServerGoodbye : MessageBase
    {
        [Documentation(Description = "Indicates if the client should attempt to reconnect to the server after the connection is dropped.\n\n" +
            "Allowing the client to reconnect is useful for example when the client is being asked to hand over to a different server instance for re-balancing purposes. In this case, the client can safely establish a new connection using a normal handshake procedure.\n\n" +
            "The server may also indicate that the client should not attempt reconnection. This rule applies for clients that have been misconfigured, are running an outdated and " +
            "unsupported API version, or are in some other way exhibiting unacceptable behavior. The server expects clients to stop reconnecting in this case, and should they continue to do so anyway, the client will soon see their connection attempts dropped.")]
        public bool AllowAutoReconnect { get; set; }

        [Documentation(Description = "When the server is dropping the connection, it may provide a reason for doing so.")]
        public string Reason { get; set; }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            AllowAutoReconnect = reader.ReadBoolean();
            // This is the plain length-prefixed string read, not the flagged helper, so the reason
            // always arrives as a string, possibly empty, and never as null.
            Reason = reader.ReadString();

            base.DeserializeInternal(reader);
        }

        protected override void SerializeInternal(BinaryWriter writer)
        {
            writer.Write(AllowAutoReconnect);
            // BinaryWriter.Write(string) requires a non-null value, so Reason must be set before
            // serializing.
            writer.Write(Reason);

            base.SerializeInternal(writer);
        }
    }
}
