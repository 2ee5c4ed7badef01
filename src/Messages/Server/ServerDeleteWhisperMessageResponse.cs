/*
 * Adds no fields of its own; the deletion result travels in the inherited id, Success and
 * FailureReason, which exist from API 1.5.
 */
using RaldeNor.Attributes;

namespace RaldeNor.Model.Messages.Server
{
    [Documentation(Description = "Sent by the server in response to a ClientDeleteWhisperMessageRequest message, containing the result of the message deletion.", AvailbleSince = "1.6")]
    public class ServerDeleteWhisperMessageResponse : ServerResponseMessageBase
    {
    }
}
