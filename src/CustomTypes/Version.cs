/*
 * Represents a three-part Major.Minor.Build version that can be built from integers, parsed from a
 * dotted string, or converted to and from System.Version, with missing parts defaulting to zero.
 * The comparison and equality operators compare the three components in order. Each has a string
 * overload that parses its right operand through the string constructor, so a malformed string
 * throws ArgumentException during the comparison itself. The version can also format itself as
 * text, or as an underscore suffix that holds only major and minor.
 */
using System;
using System.Linq;

namespace RaldeNor.Model.CustomTypes
{
    public class Version
    {
        public int Major { get; }
        public int Minor { get; }
        public int Build { get; }

        public Version() : this(0, 0, 0)
        { }

        public Version(int major, int minor) : this(major, minor, 0)
        { }

        public Version(int major, int minor, int build)
        {
            Major = major;
            Minor = minor;
            Build = build;
        }
        public Version(string versionString)
        {
            int major = 0;
            int minor = 0;
            int build = 0;
            string[] versionStringParts = versionString.Split(new[] { "." }, StringSplitOptions.RemoveEmptyEntries);
            if (1 > versionStringParts.Length || versionStringParts.Length > 3)
            {
                throw new ArgumentException($"Could not parse version <Major>.[Minor].[Build] from string input '{ versionString }'");
            }
            if (!int.TryParse(versionStringParts[0], out major))
            {
                throw new ArgumentException($"Could not parse integer major version in pattern <Major>.[Minor].[Build] from string input '{ versionString }'");
            }
            // Minor and build are parsed only when their segment exists; otherwise the zero
            // defaults set above remain.
            if (versionStringParts.Length >= 2 && !int.TryParse(versionStringParts[1], out minor))
            {
                throw new ArgumentException($"Could not parse integer minor version in pattern <Major>.[Minor].[Build] from string input '{ versionString }'");
            }
            if (versionStringParts.Length == 3 && !int.TryParse(versionStringParts[2], out build))
            {
                throw new ArgumentException($"Could not parse integer build version in pattern <Major>.[Minor].[Build] from string input '{ versionString }'");
            }
            Major = major;
            Minor = minor;
            Build = build;
        }

        /// <summary>
        /// Always prints all three parts, so a version parsed from "3" prints "3.0.0".
        /// </summary>
        public override string ToString()
        {
            return $"{ Major }.{ Minor }.{ Build }";
        }

        /// <summary>
        /// Compares major first, then minor only when the majors are equal, then build only when
        /// major and minor are both equal. For example, 2.0.0 &gt; 1.9.9 is true from the major
        /// alone, and equal versions return false.
        /// </summary>
        public static bool operator >(Version self, Version other)
        {
            if (self.Major > other.Major)
            {
                return true;
            }
            else if (self.Major == other.Major && self.Minor > other.Minor)
            {
                return true;
            }
            else if (self.Major == other.Major && self.Minor == other.Minor && self.Build > other.Build)
            {
                return true;
            }
            return false;
        }
        public static bool operator >(Version self, string otherStr)
        {
            return self > new Version(otherStr);
        }

        public static bool operator <(Version self, Version other)
        {
            if (self.Major < other.Major)
            {
                return true;
            }
            else if (self.Major == other.Major && self.Minor < other.Minor)
            {
                return true;
            }
            else if (self.Major == other.Major && self.Minor == other.Minor && self.Build < other.Build)
            {
                return true;
            }
            return false;
        }
        public static bool operator <(Version self, string otherStr)
        {
            return self < new Version(otherStr);
        }

        /// <summary>
        /// Runs the same ordered checks as &gt;, then falls back to a componentwise check that
        /// succeeds when no part is smaller. That fallback is what makes 1.2.3 &gt;= 1.2.3 true.
        /// </summary>
        public static bool operator >=(Version self, Version other)
        {
            if (self.Major > other.Major)
            {
                return true;
            }
            else if (self.Major == other.Major && self.Minor > other.Minor)
            {
                return true;
            }
            else if (self.Major == other.Major && self.Minor == other.Minor && self.Build > other.Build)
            {
                return true;
            }
            else if (self.Major >= other.Major && self.Minor >= other.Minor && self.Build >= other.Build)
            {
                return true;
            }
            return false;
        }
        public static bool operator >=(Version self, string otherStr)
        {
            return self >= new Version(otherStr);
        }

        /// <summary>
        /// The third check already admits equal builds, so 1.2.3 &lt;= 1.2.3 returns true there.
        /// The last check accepts when no component is larger.
        /// </summary>
        public static bool operator <=(Version self, Version other)
        {
            if (self.Major < other.Major)
            {
                return true;
            }
            else if (self.Major == other.Major && self.Minor < other.Minor)
            {
                return true;
            }
            else if (self.Major == other.Major && self.Minor == other.Minor && self.Build <= other.Build)
            {
                return true;
            }
            else if (self.Major <= other.Major && self.Minor <= other.Minor && self.Build <= other.Build)
            {
                return true;
            }
            return false;
        }
        public static bool operator <=(Version self, string otherStr)
        {
            return self <= new Version(otherStr);
        }

        /// <summary>
        /// Casts to object so the null test does not recurse into this operator. A null on either
        /// side, including both, yields false, so != yields true for two nulls.
        /// </summary>
        public static bool operator ==(Version self, Version other)
        {
            if ((object)self == null || (object)other == null)
            {
                return false;
            }

            return (self.Major == other.Major && self.Minor == other.Minor && self.Build == other.Build);
        }
        public static bool operator ==(Version self, string otherStr)
        {
            return self == new Version(otherStr);
        }
        public static bool operator !=(Version self, Version other)
        {
            return !(self == other);
        }
        public static bool operator !=(Version self, string otherStr)
        {
            return !(self == new Version(otherStr));
        }

        /// <summary>
        /// System.Version rejects negative components, so a Version built with a negative part
        /// throws here.
        /// </summary>
        public System.Version AsStd()
        {
            return new System.Version(Major, Minor, Build);
        }
        /// <summary>
        /// A null source maps to 0.0.0. System.Version reports Build as -1 when it was created
        /// without one, and that value is copied as is.
        /// </summary>
        public static Version FromStd(System.Version source)
        {
            if (source == null)
            {
                return new Version(0, 0, 0);
            }
            return new Version(source.Major, source.Minor, source.Build);
        }
        /// <summary>
        /// Drops the build, so 2.5.7 gives "_2_5", and versions that differ only in build share the
        /// same suffix.
        /// </summary>
        public string AsSignalRMethodSuffix()
        {
            return $"_{ Major }_{ Minor }";
        }
    }
}
