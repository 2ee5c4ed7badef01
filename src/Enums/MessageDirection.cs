using RaldeNor.Attributes;

namespace RaldeNor.Model.Enums
{
    /// <summary>
    /// The direction of messages to query for, whether it was sent, received, or either.
    /// </summary>
    [Documentation(Description = "The direction of messages to query for, whether it was sent, received, or either.", AvailbleSince = "1.4")]
    public enum MessageDirection
    {
        /// <summary>
        /// Any message regardless of direction
        /// </summary>
        All = 0,
        /// <summary>
        /// Only messages sent
        /// </summary>
        Sent = 1,
        /// <summary>
        /// Only messages received
        /// </summary>
        Received = 2
    }
}
