/*
 * Sends two messages through MessageContainer and reads them back. Each message is wrapped, and
 * its Payload is printed. A new container built from that Payload alone then returns a copy
 * through GetAs<T>. The first message is a client chat message with one metadata entry. The second
 * is a server welcome holding one channel with one member, and its nested channel and member
 * fields are printed from the decoded copy.
 */
using System;
using System.Collections.Generic;
using RaldeNor.Model;
using RaldeNor.Model.Messages;
using RaldeNor.Model.Messages.Client;
using RaldeNor.Model.Messages.Common;
using RaldeNor.Model.Messages.Server;

// A client sends a chat message
var chat = new ClientChatMessage { ChannelName = "general", Content = "Hello, world" };
chat.Metadata.Add(new MetadataEntry { Key = "color", Value = "red" });
var chatPayload = new MessageContainer(chat).Payload;
Console.WriteLine($"ClientChatMessage payload: {chatPayload}");

// The receiving container is given only the payload, so whatever is printed below, including
// ApiVersion, which the sender never set, comes from the payload itself.
var chatBack = new MessageContainer { Payload = chatPayload }.GetAs<ClientChatMessage>();
Console.WriteLine($"  decoded: v{chatBack.ApiVersion} #{chatBack.ChannelName}: {chatBack.Content} (color={chatBack.Metadata[0].Value})");

// The server welcomes a user with a channel that has a member
var channel = new ChannelInfo { Id = Guid.NewGuid(), Name = "general", IsDefault = true };
channel.Members.Add(new UserInfo { Name = "Alice", DisplayId = "alice#1", IsOnline = true });
var welcome = new ServerWelcome { DisplayId = "bob#2", AvailableChannels = new List<ChannelInfo> { channel } };
var welcomePayload = new MessageContainer(welcome).Payload;
Console.WriteLine($"ServerWelcome payload: {welcomePayload}");

var welcomeBack = new MessageContainer { Payload = welcomePayload }.GetAs<ServerWelcome>();
Console.WriteLine($"  decoded: v{welcomeBack.ApiVersion} welcome {welcomeBack.DisplayId}");
foreach (var c in welcomeBack.AvailableChannels)
{
    foreach (var m in c.Members)
    {
        Console.WriteLine($"  channel {c.Name} (default: {c.IsDefault}): {m.Name} ({m.DisplayId}), online: {m.IsOnline}, last seen {m.LastSeen:u}");
    }
}
