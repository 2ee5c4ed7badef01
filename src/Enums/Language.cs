using RaldeNor.Attributes;

namespace RaldeNor.Model.Enums
{
    /// <summary>
    /// Languages supported by the service when using translation services
    /// </summary>
    [Documentation(Description = "Languages supported by the service when using translation services", AvailbleSince = "0.9")]
    public enum Language
    {
        /// <summary>
        /// None is zero, the value of an unset field. The numbers belong to the shared contract, so
        /// new languages take the next unused number.
        /// </summary>
        None = 0,
        English = 1,
        German = 2,
        French = 3,
        Italian = 4,
        Spanish = 5,
        Swedish = 6,
        Polish = 7,
        Greek = 8,
        Russian = 9
    }
}
