/*
 * Inherits the whole wire form of ServerGenerateChannelResponse, so both responses are encoded
 * identically and differ only by type.
 */
using RaldeNor.Attributes;

namespace RaldeNor.Model.Messages.Server
{
    [Documentation(Description = "Sent by the serer in response to a ClientGenerateNamedChannelRequest message, containing the result of the channel generation. See ServerGenerateChannelResponse for parameters.")]
    public class ServerGenerateNamedChannelResponse : ServerGenerateChannelResponse
    {
        
    }
}
