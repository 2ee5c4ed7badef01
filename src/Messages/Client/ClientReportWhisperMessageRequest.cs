/*
 * Has the same fields, serialization and order as the chat report request.
 */
using RaldeNor.Attributes;
using RaldeNor.Extensions;

namespace RaldeNor.Model.Messages.Client
{
    public class ClientReportWhisperMessageRequest : ClientReportChatMessageRequest
    {

    }
}
