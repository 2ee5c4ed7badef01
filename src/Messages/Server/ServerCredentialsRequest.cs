/*
 * Asks the client for its credentials; it has no fields of its own, so its wire form is only what
 * MessageBase writes.
 */
using RaldeNor.Model.Messages;
using RaldeNor.Attributes;

namespace RaldeNor.Model.Messages.Server
{
    [Documentation(
        Description = "Sent by the server in response to a ServerHello message in an ongoing handshake (over TCP), or to start a new handshake over an already encrypted channel.",
        KnownResponses = new[]
        {
            "ClientCredentialsResponse|False|Expected to be sent by the client in response",
        })]
    public class ServerCredentialsRequest : MessageBase
    {
        
    }
}
