using RaldeNor.Attributes;
using RaldeNor.Model.Enums;

#pragma warning disable 618

namespace RaldeNor.Model.Messages.Server
{
    /// <summary>
    /// Sent by the server in response to a ClientCredentialsResponse message in an
    /// ongoing handshake.
    /// </summary>
    [Documentation(
        Description = "Sent by the server in response to a ClientCredentialsResponse message in an " +
                      "ongoing handshake.",
        KnownResponses = new[]
        {
            "ServerWelcome|False|Expected to be sent by the client in response"
        })]
    public class ServerUserInfoRequest : MessageBase
    {
    }
}
