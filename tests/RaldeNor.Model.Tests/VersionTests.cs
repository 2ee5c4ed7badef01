/*
 * Tests the library's own Version type: parsing from text, the ordering and equality operators,
 * and conversion to and from System.Version. The operator tests include comparisons with a string
 * on the right. It also tests the SignalR method suffix and the splitting of an EventType value
 * into its single flags with GetFlags.
 */
using System;
using System.Linq;
using RaldeNor.Model.Enums;
using Xunit;
using Version = RaldeNor.Model.CustomTypes.Version;

namespace RaldeNor.Model.Tests
{
    public class VersionTests
    {
        [Fact]
        public void Parse_ReadsOneToThreeParts_AndRejectsOtherText()
        {
            // Missing parts are filled with zero, so 1.7 becomes 1.7.0 and 2 becomes 2.0.0;
            // non-numeric text, a fourth part or an empty string throw ArgumentException.
            Assert.Equal("1.7.0", new Version("1.7").ToString());
            Assert.Equal("2.0.0", new Version("2").ToString());
            Assert.Equal("1.2.3", new Version("1.2.3").ToString());

            Assert.Throws<ArgumentException>(() => new Version("one.two"));
            Assert.Throws<ArgumentException>(() => new Version("1.2.3.4"));
            Assert.Throws<ArgumentException>(() => new Version(""));
        }

        [Fact]
        public void Operators_CompareMajorThenMinorThenBuild()
        {
            Assert.True(new Version(2, 0, 0) > new Version(1, 9, 9));
            Assert.False(new Version(1, 9, 9) > new Version(2, 0, 0));
            Assert.True(new Version(1, 9, 9) < new Version(2, 0, 0));
            // Parts compare as numbers, not as text: 1.10 is greater than 1.9, and 0.10 is less
            // than 1.0, with the string operand read as a version.
            Assert.True(new Version(1, 10) > "1.9");
            Assert.True(new Version(0, 10) < "1.0");
            Assert.True(new Version(1, 2, 3) < "1.2.4");

            Assert.True(new Version(1, 5) >= new Version(1, 5));
            Assert.True(new Version(1, 5) <= "1.5");
            Assert.False(new Version(1, 4, 9) >= "1.5");
            // 1.5.1 is not <= 1.5, because 1.5 reads as 1.5.0 and the build part decides.
            Assert.False(new Version(1, 5, 1) <= new Version(1, 5));
            Assert.True(new Version(2, 0, 0) >= new Version(1, 9, 9));
            Assert.True(new Version(1, 9, 9) <= new Version(2, 0, 0));

            Assert.True(new Version(1, 7) == "1.7.0");
            Assert.True(new Version(1, 7) != new Version(1, 7, 1));
            // A null Version is not equal to a default-constructed one.
            Assert.False((Version)null == new Version());
        }

        [Fact]
        public void StdConversions_AndSignalRSuffix()
        {
            Assert.Equal(new System.Version(1, 2, 3), new Version(1, 2, 3).AsStd());
            Assert.Equal("4.5.6", Version.FromStd(new System.Version(4, 5, 6)).ToString());
            // FromStd(null) gives 0.0.0 instead of throwing, and the suffix keeps only major and
            // minor, so 2.5.9 becomes _2_5.
            Assert.Equal("0.0.0", Version.FromStd(null).ToString());
            Assert.Equal("_2_5", new Version(2, 5, 9).AsSignalRMethodSuffix());
        }

        [Fact]
        public void EventTypeGetFlags_ListsSingleFlags_UnknownOnlyWhenAsked()
        {
            var combined = EventType.ChannelMetadataUpdated | EventType.UserJoinedChannel;

            // GetFlags splits a combined value into its single flags. Unknown is added, first in
            // the list, only when includeUnknown is true, and a single flag comes back as itself.
            Assert.Equal(new[] { EventType.ChannelMetadataUpdated, EventType.UserJoinedChannel }, combined.GetFlags().ToArray());
            Assert.Equal(new[] { EventType.Unknown, EventType.ChannelMetadataUpdated, EventType.UserJoinedChannel }, combined.GetFlags(includeUnknown: true).ToArray());
            Assert.Equal(new[] { EventType.UserDisconnected }, EventType.UserDisconnected.GetFlags().ToArray());
        }
    }
}
