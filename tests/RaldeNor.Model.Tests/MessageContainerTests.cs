/*
 * Round-trip tests for the message model. Each test builds a message, passes it through one
 * MessageContainer and reads it back with GetAs<T> from a second container that holds only the
 * payload, then compares the fields. Shared helpers build a fully populated UserInfo and check
 * one, so nested users get the same checks in every test. The last two tests migrate a message to
 * an older API version before sending. They check which fields are kept, which are lost and which
 * version the message and its nested parts report.
 */
using System;
using System.Collections.Generic;
using System.IO;
using RaldeNor.Extensions;
using RaldeNor.Model.Enums;
using RaldeNor.Model.Messages;
using RaldeNor.Model.Messages.Client;
using RaldeNor.Model.Messages.Common;
using RaldeNor.Model.Messages.Server;
using Xunit;
using Version = RaldeNor.Model.CustomTypes.Version;

namespace RaldeNor.Model.Tests
{
    public class MessageContainerTests
    {
        /// <summary>
        /// Only Payload passes from the sending container to the receiving one, and the receiver is
        /// given nothing else, so a field survives the trip only if it is carried in that payload.
        /// </summary>
        private static T RoundTrip<T>(MessageBase message) where T : MessageBase
        {
            var payload = new MessageContainer(message).Payload;
            return new MessageContainer { Payload = payload }.GetAs<T>();
        }

        /// <summary>
        /// Every field gets a non-default value, so a dropped or misread field shows up as a
        /// mismatch. LastSeen is a fixed UTC time so it can be compared exactly, and isOnline lets
        /// a test make one user differ from another.
        /// </summary>
        private static UserInfo User(string name, bool isOnline = true)
        {
            return new UserInfo
            {
                Name = name,
                DisplayId = name + "#1",
                UserType = UserType.Moderator,
                Metadata = new List<MetadataEntry> { new MetadataEntry { Key = "rank", Value = "gold" } },
                LastSeen = new DateTime(2026, 3, 4, 5, 6, 7, DateTimeKind.Utc),
                IsOnline = isOnline
            };
        }

        /// <summary>
        /// Metadata is checked against the fixed rank=gold entry that User always sets, not against
        /// expected, and Assert.Single also fails if that entry came back duplicated or was lost.
        /// </summary>
        private static void AssertUser(UserInfo expected, UserInfo actual)
        {
            Assert.Equal(expected.Name, actual.Name);
            Assert.Equal(expected.DisplayId, actual.DisplayId);
            Assert.Equal(expected.UserType, actual.UserType);
            Assert.Equal("rank=gold", Assert.Single(actual.Metadata).Key + "=" + actual.Metadata[0].Value);
            Assert.Equal(expected.LastSeen, actual.LastSeen);
            // DateTime equality compares ticks only and ignores Kind, so the line above would
            // still pass if a UTC time came back as Local or Unspecified; this separate check
            // catches that.
            Assert.Equal(DateTimeKind.Utc, actual.LastSeen.Kind);
            Assert.Equal(expected.IsOnline, actual.IsOnline);
        }

        [Fact]
        public void ClientChatMessage_ComesBackWithItsFields()
        {
            var sent = new ClientChatMessage
            {
                ChannelName = "general",
                Content = "hello world",
                Metadata = new List<MetadataEntry>
                {
                    new MetadataEntry { Key = "color", Value = "red" },
                    new MetadataEntry { Key = "mood", Value = "happy" }
                },
                ScheduleSendAt = new DateTime(2027, 1, 2, 3, 4, 5, DateTimeKind.Utc)
            };

            var received = RoundTrip<ClientChatMessage>(sent);

            // A message that was not migrated is expected to arrive reporting 1.7.0, even though
            // the test never sets a version.
            Assert.Equal("1.7.0", received.ApiVersion.ToString());
            Assert.Equal(sent.MessageId, received.MessageId);
            Assert.Equal("general", received.ChannelName);
            Assert.Equal("hello world", received.Content);
            Assert.Equal(new[] { "color=red", "mood=happy" }, received.Metadata.ConvertAll(m => m.Key + "=" + m.Value));
            Assert.Equal(sent.ScheduleSendAt, received.ScheduleSendAt);
            // As in AssertUser, the equality above ignores Kind, so the UTC kind of the nullable
            // ScheduleSendAt is checked on its own.
            Assert.Equal(DateTimeKind.Utc, received.ScheduleSendAt.Value.Kind);
        }

        [Fact]
        public void RequestsWithEnums_ComeBackWithTheirValues()
        {
            var translation = RoundTrip<ClientChatMessageTranslationRequest>(
                new ClientChatMessageTranslationRequest { TranslateMessageId = Guid.NewGuid(), TranslateTo = Language.German });
            Assert.Equal(Language.German, translation.TranslateTo);

            var pageKey = Guid.NewGuid();
            // One request covers a bool, a Guid and a second enum type, each set to a non-default
            // value, so a lost field would read back differently.
            var history = RoundTrip<ClientWhisperHistoryPagedRequest>(
                new ClientWhisperHistoryPagedRequest { NewMessagesOnly = true, PageKey = pageKey, MessageDirection = MessageDirection.Sent });
            Assert.True(history.NewMessagesOnly);
            Assert.Equal(pageKey, history.PageKey);
            Assert.Equal(MessageDirection.Sent, history.MessageDirection);

            // A value the enum does not define reads as its default
            var stream = new MemoryStream();
            new BinaryWriter(stream).Write(99);
            // The writer leaves the position after the four bytes it wrote; without rewinding to
            // zero, the reader would start at the end of the stream.
            stream.Position = 0;
            Assert.Equal(Language.None, new BinaryReader(stream).ReadEnum<Language>());
        }

        [Fact]
        public void ServerWelcome_ComesBackWithChannelsAndMembers()
        {
            var channelId = Guid.NewGuid();
            var sent = new ServerWelcome
            {
                DisplayId = "me#1",
                AvailableChannels = new List<ChannelInfo>
                {
                    new ChannelInfo
                    {
                        Id = channelId,
                        Name = "general",
                        IsDefault = true,
                        IsSilenced = true,
                        Members = new List<UserInfo> { User("alice"), User("bob", false) },
                        Metadata = new List<MetadataEntry> { new MetadataEntry { Key = "topic", Value = "news" } }
                    }
                }
            };

            var received = RoundTrip<ServerWelcome>(sent);

            Assert.Equal("me#1", received.DisplayId);
            var channel = Assert.Single(received.AvailableChannels);
            Assert.Equal(channelId, channel.Id);
            Assert.Equal("general", channel.Name);
            Assert.True(channel.IsDefault);
            Assert.True(channel.IsSilenced);
            Assert.Equal("news", Assert.Single(channel.Metadata).Value);
            // The offline member comes second, so the two AssertUser calls show both that member
            // order is kept and that IsOnline false survives next to true.
            Assert.Equal(2, channel.Members.Count);
            AssertUser(sent.AvailableChannels[0].Members[0], channel.Members[0]);
            AssertUser(sent.AvailableChannels[0].Members[1], channel.Members[1]);
        }

        [Fact]
        public void ServerWhisperHistoryPagedResponse_ComesBackWhole()
        {
            var sent = new ServerWhisperHistoryPagedResponse { NextPageKey = Guid.NewGuid() };
            sent.WhisperMessages.Add(new ServerWhisperMessage
            {
                SentAt = new DateTime(2026, 5, 6, 7, 8, 9, DateTimeKind.Utc),
                ToUser = User("alice"),
                FromUser = User("bob"),
                Content = "psst",
                MessageId = Guid.NewGuid(),
                IsNew = true,
                Metadata = new List<MetadataEntry> { new MetadataEntry { Key = "rank", Value = "gold" } }
            });

            var received = RoundTrip<ServerWhisperHistoryPagedResponse>(sent);

            Assert.Equal(sent.NextPageKey, received.NextPageKey);
            var whisper = Assert.Single(received.WhisperMessages);
            Assert.Equal(sent.WhisperMessages[0].SentAt, whisper.SentAt);
            AssertUser(sent.WhisperMessages[0].ToUser, whisper.ToUser);
            AssertUser(sent.WhisperMessages[0].FromUser, whisper.FromUser);
            Assert.Equal("psst", whisper.Content);
            Assert.Equal(sent.WhisperMessages[0].MessageId, whisper.MessageId);
            Assert.True(whisper.IsNew);
            Assert.Equal("gold", Assert.Single(whisper.Metadata).Value);
        }

        [Fact]
        public void ServerUserInfoResponse_ComesBackWithResponseFields()
        {
            var sent = new ServerUserInfoResponse
            {
                ResponseToMessageId = Guid.NewGuid(),
                Success = false,
                FailureReason = "partly",
                Username = "alice",
                UserDisplayId = "alice#1",
                Metadata = new List<MetadataEntry> { new MetadataEntry { Key = "rank", Value = "gold" } },
                LastSeen = new DateTime(2026, 7, 8, 9, 10, 11, DateTimeKind.Utc),
                IsOnline = true
            };

            var received = RoundTrip<ServerUserInfoResponse>(sent);

            Assert.Equal(sent.ResponseToMessageId, received.ResponseToMessageId);
            Assert.False(received.Success);
            Assert.Equal("partly", received.FailureReason);
            Assert.Equal("alice", received.Username);
            Assert.Equal("alice#1", received.UserDisplayId);
            Assert.Equal("gold", Assert.Single(received.Metadata).Value);
            Assert.Equal(sent.LastSeen, received.LastSeen);
            Assert.True(received.IsOnline);
        }

        [Fact]
        public void GetAs_AnotherClass_GivesNull()
        {
            var container = new MessageContainer(new ClientJoinChannelRequest { ChannelName = "general" });

            // Asking for a class other than the one the container holds gives null instead of
            // throwing, and the right class can still be read from the same container afterwards.
            Assert.Null(container.GetAs<ClientLeaveChannelRequest>());
            Assert.Equal("general", container.GetAs<ClientJoinChannelRequest>().ChannelName);
        }

        [Fact]
        public void MigratedMessage_TravelsAtTheOlderVersion()
        {
            var sent = new ServerUserInfosResponse { Success = false, Reason = "some unknown" };
            sent.UserInfos.Add(User("alice"));
            // The message is lowered to 1.2 before it is wrapped; the asserts below show that this
            // version travels in the payload and reaches the nested UserInfo too.
            sent.MigrateTo(new Version(1, 2));

            var received = RoundTrip<ServerUserInfosResponse>(sent);

            Assert.Equal("1.2.0", received.ApiVersion.ToString());
            Assert.False(received.Success);
            Assert.Equal("some unknown", received.Reason);
            var user = Assert.Single(received.UserInfos);
            Assert.Equal("1.2.0", user.ApiVersion.ToString());
            // LastSeen, which already exists at 1.2, arrives unchanged, while IsOnline, which User
            // set to true, arrives false.
            Assert.Equal(sent.UserInfos[0].LastSeen, user.LastSeen);
            Assert.False(user.IsOnline); // IsOnline came in 1.7
        }

        [Fact]
        public void ZeroVersionMessage_IsSentAsZeroNine_NestedPartsToo()
        {
            var sent = new ServerWelcome { DisplayId = "me#1" };
            sent.AvailableChannels.Add(new ChannelInfo
            {
                Id = Guid.NewGuid(),
                Name = "general",
                IsSilenced = true,
                Members = new List<UserInfo> { User("alice") },
                Metadata = new List<MetadataEntry> { new MetadataEntry { Key = "topic", Value = "news" } }
            });
            // Asked to migrate to 0.6, the message is expected to arrive at 0.9.0, and so is each
            // nested channel and member.
            sent.MigrateTo(new Version(0, 6));

            var received = RoundTrip<ServerWelcome>(sent);

            Assert.Equal("0.9.0", received.ApiVersion.ToString());
            var channel = Assert.Single(received.AvailableChannels);
            Assert.Equal("0.9.0", channel.ApiVersion.ToString());
            Assert.True(channel.IsSilenced);
            Assert.Empty(channel.Metadata); // channel metadata came in 1.1
            var member = Assert.Single(channel.Members);
            Assert.Equal("0.9.0", member.ApiVersion.ToString());
            // UserType, member metadata and IsSilenced survive at 0.9, while channel metadata and
            // LastSeen do not, so this one trip checks fields on both sides of the version cut.
            Assert.Equal(UserType.Moderator, member.UserType);
            Assert.Equal("gold", Assert.Single(member.Metadata).Value);
            Assert.NotEqual(sent.AvailableChannels[0].Members[0].LastSeen, member.LastSeen); // LastSeen came in 0.10
        }
    }
}
