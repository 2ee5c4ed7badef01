using System;

namespace RaldeNor.Attributes
{
    /// <summary>
    /// Describes a message, enum or field of the shared API: what it is, since which API version it
    /// exists and which messages answer it.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class DocumentationAttribute : Attribute
    {
        public string Description { get; set; }

        public string AvailbleSince { get; set; }

        public bool IsDeprecated { get; set; }

        public bool IsRequired { get; set; } = true;

        /// <summary>
        /// Each entry reads "MessageName|flag|description".
        /// </summary>
        public string[] KnownResponses { get; set; }
    }
}
