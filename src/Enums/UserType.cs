using RaldeNor.Attributes;

namespace RaldeNor.Model.Enums
{
    /// <summary>
    /// The type of a user. Used to determine the role of the user in the system, such as of the author of a message
    /// </summary>
    [Documentation(Description = "The type of a user. Used to determine the role of the user in the system, such as of the author of a message", AvailbleSince = "0.6")]
    public enum UserType
    {
        /// <summary>
        /// A user with no extra privileges
        /// </summary>
        Standard = 0,
        /// <summary>
        /// For system messages
        /// </summary>
        System = 1,
        /// <summary>
        /// For users with moderator privileges
        /// </summary>
        Moderator = 2,
        /// <summary>
        /// For users with support privileges
        /// </summary>
        Support = 3,
        /// <summary>
        /// Reserved for artificial intelligence users
        /// </summary>
        Ai = 4
    }
}
