/*
 * Asks for the names of the user's personal groups. It declares no fields, so its body on the wire
 * consists only of what ClientMessageBase and its base write.
 */
using RaldeNor.Attributes;
using RaldeNor.Extensions;
using RaldeNor.Model.Messages.Client;

namespace RaldeNor.Model.Messages.Client
{
    [Documentation(
        Description = "Sent by the client in order to list all personal groups owned by the user, if any.",
        AvailbleSince = API_V_1_5_STR,
        KnownResponses = new string[] {
                "ServerListPersonalGroupNamesResponse|False|Sent by the server in response to a ClientListPersonalGroupNamesRequest message."
        })]
    public class ClientListPersonalGroupNamesRequest : ClientMessageBase
    {
    }
}
