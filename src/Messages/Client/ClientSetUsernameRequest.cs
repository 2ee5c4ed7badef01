/*
 * Carries a requested username and checks it against a pattern that allows only Unicode letters,
 * decimal digits and hyphens, 3 to 25 characters long.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using RaldeNor.Attributes;

namespace RaldeNor.Model.Messages.Client
{
    /// <summary>
    /// Sent by the client when sending a username update request.
    /// </summary>
    [Documentation(Description = "Sent by the client when requesting to update their username",
        KnownResponses = new [] {
        "ServerSetUsernameResponse|False|Sent by the server in response to this request, " +
        "indicating the result of the request to update the username"
        })]
    public class ClientSetUsernameRequest : ClientMessageBase
    {
        // Each instance builds its own Regex. For example, "Jo-99" matches, "ab" is too short, and
        // "Jo 99" fails on the space.
        private Regex _validUsernameRegex = new Regex(@"^([\p{L}\-\d]){3,25}$");

        /// <summary>
        /// The desired username (nickname). Note that usernames do not need to be unique.
        /// </summary>
        [Documentation(Description = "The new username for the user.")]
        public string Username { get; set; }

        protected override void SerializeInternal(BinaryWriter writer)
        {
            // Uses the plain BinaryWriter string overload rather than the encoding-taking calls,
            // so the read must use the matching plain ReadString.
            writer.Write(Username);
            base.SerializeInternal(writer);
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            Username = reader.ReadString();
            base.DeserializeInternal(reader);
        }

        public override void Validate()
        {
            // This check comes first because Regex.IsMatch throws ArgumentNullException on null.
            // Checking here gives an ArgumentException with its own message instead.
            if (string.IsNullOrEmpty(Username))
            {
                throw new ArgumentException("Invalid username. Username cannot be empty.");
            }

            if (!_validUsernameRegex.IsMatch(Username))
            {
                throw new ArgumentException("Invalid username. Username must conform to regular expression: ^([\\p{L}\\-]){3,15}$");
            }

            base.Validate();
        }
    }
}
