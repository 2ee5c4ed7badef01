/*
 * Checks Validate on client requests at the edges of their rules: most tests show a value that
 * passes, then values that throw ArgumentException. One test shows that building a
 * MessageContainer around a request with an overlong metadata key throws as well. The last test
 * checks from which API version a server response may be sent.
 */
using System;
using System.Collections.Generic;
using RaldeNor.Model.Enums;
using RaldeNor.Model.Messages;
using RaldeNor.Model.Messages.Client;
using RaldeNor.Model.Messages.Common;
using RaldeNor.Model.Messages.Server;
using Xunit;
using Version = RaldeNor.Model.CustomTypes.Version;

namespace RaldeNor.Model.Tests
{
    public class ValidationTests
    {
        [Fact]
        public void ClientChatMessage_NeedsContentWithinTheLimit()
        {
            // 16384 characters pass and 16385 fail, so the limit includes 16384; empty content
            // fails too.
            new ClientChatMessage { ChannelName = "general", Content = new string('a', 16384) }.Validate();

            Assert.Throws<ArgumentException>(() => new ClientChatMessage { ChannelName = "general", Content = "" }.Validate());
            Assert.Throws<ArgumentException>(() => new ClientChatMessage { ChannelName = "general", Content = new string('a', 16385) }.Validate());
        }

        [Fact]
        public void EventRequests_NeedOneTargetTypeAndASubject()
        {
            // Accepted pairs: UserConnected with UserStatusUpdated for the subject alice#1, and
            // ChannelMetadataUpdated with UserLeftChannel for general.
            new ClientSubscribeEventRequest { EventTypes = EventType.UserConnected | EventType.UserStatusUpdated, Subject = "alice#1" }.Validate();
            new ClientUnsubscribeEventRequest { EventTypes = EventType.ChannelMetadataUpdated | EventType.UserLeftChannel, Subject = "general" }.Validate();

            // Rejected: UserConnected with UserJoinedChannel, UserMetadataUpdated with
            // ChannelMetadataUpdated, and a subject made only of spaces, so a blank subject fails
            // even though it is not empty.
            Assert.Throws<ArgumentException>(() => new ClientSubscribeEventRequest { EventTypes = EventType.UserConnected | EventType.UserJoinedChannel, Subject = "general" }.Validate());
            Assert.Throws<ArgumentException>(() => new ClientUnsubscribeEventRequest { EventTypes = EventType.UserMetadataUpdated | EventType.ChannelMetadataUpdated, Subject = "general" }.Validate());
            Assert.Throws<ArgumentException>(() => new ClientSubscribeEventRequest { EventTypes = EventType.UserConnected, Subject = "  " }.Validate());
        }

        [Fact]
        public void OtherRequests_RejectTheirMistakes()
        {
            new ClientSetUsernameRequest { Username = "Player-42" }.Validate();
            // Player-42, mixing letters, a hyphen and digits, passes, while the two-character ab
            // is rejected.
            Assert.Throws<ArgumentException>(() => new ClientSetUsernameRequest { Username = "ab" }.Validate());

            // A request with only GroupMoniker set, and no other field given, is rejected.
            Assert.Throws<ArgumentException>(() => new ClientAddUsersToPersonalGroupRequest { GroupMoniker = "friends" }.Validate());

            new ClientChatMessageTranslationRequest { TranslateMessageId = Guid.NewGuid(), TranslateTo = Language.French }.Validate();
            // Language.None and an unset TranslateMessageId each reject the request on their own,
            // with the other field valid.
            Assert.Throws<ArgumentException>(() => new ClientChatMessageTranslationRequest { TranslateMessageId = Guid.NewGuid(), TranslateTo = Language.None }.Validate());
            Assert.Throws<ArgumentException>(() => new ClientChatMessageTranslationRequest { TranslateTo = Language.French }.Validate());

            new ClientChatMessageTtsRequest { TtsMessageId = Guid.NewGuid() }.Validate();
            // A TTS request without its message id fails.
            Assert.Throws<ArgumentException>(() => new ClientChatMessageTtsRequest().Validate());
        }

        [Fact]
        public void ClientSetMetadataRequest_WithTooLongKey_StopsTheContainer()
        {
            var request = new ClientSetMetadataRequest
            {
                Metadata = new List<MetadataEntry> { new MetadataEntry { Key = new string('k', 129), Value = "v" } }
            };

            // The ArgumentException comes from the MessageContainer constructor, so this
            // 129-character key stops the request before any container or payload exists.
            Assert.Throws<ArgumentException>(() => new MessageContainer(request));
        }

        [Fact]
        public void ServerSetMetadataResponse_CanBeSentFrom11()
        {
            var response = new ServerSetMetadataResponse();

            // CanSend is false at 1.0 and true from 1.1 upward, including a later major version.
            Assert.False(response.CanSend(new Version(1, 0)));
            Assert.True(response.CanSend(new Version(1, 1)));
            Assert.True(response.CanSend(new Version(2, 0)));
        }
    }
}
