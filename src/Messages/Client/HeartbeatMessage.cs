/*
 * Heartbeat message that adds no fields of its own and carries only what ClientMessageBase
 * defines.
 */
using RaldeNor.Attributes;

namespace RaldeNor.Model.Messages.Client
{
    [Documentation(Description = "Sent by the client in order to let the server know it is still alive and to keep the connection open.", AvailbleSince = API_V_0_6_STR)]
    public class HeartbeatMessage : ClientMessageBase
    {
    }
}
