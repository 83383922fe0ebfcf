/*
 * Holds a four-part version number and orders versions numerically, part by part from Major down
 * to Build. CompareTo does the ordering; Equals, the hash code and the six comparison operators
 * all build on it, so they agree with one another. Null is treated as older than any version.
 */
using System;

namespace Elsalix.Firmware
{
    /// <summary>
    /// A version of the application, a configuration or a HAL's firmware:
    /// Major.Minor.Revision.Build, compared part by part in that order. A null version is older
    /// than any other.
    /// </summary>
    public class ElsalixVersion : IComparable<ElsalixVersion>
    {
        #region Constructors
        public ElsalixVersion(int major, int minor, int revision, int build)
        {
            Major = major;
            Minor = minor;
            Revision = revision;
            Build = build;
        }
        #endregion

        #region Properties
        public int Major { get; private set; }
        public int Minor { get; private set; }
        public int Revision { get; private set; }
        public int Build { get; private set; }
        #endregion

        #region Methods
        public int CompareTo(ElsalixVersion other)
        {
            // A non-null version always ranks above null.
            if (other == null)
            {
                return 1;
            }
            int result = Major.CompareTo(other.Major);
            if (result == 0)
            {
                result = Minor.CompareTo(other.Minor);
            }
            if (result == 0)
            {
                result = Revision.CompareTo(other.Revision);
            }
            if (result == 0)
            {
                result = Build.CompareTo(other.Build);
            }
            return result;
        }

        public override bool Equals(object obj)
        {
            ElsalixVersion other = obj as ElsalixVersion;
            return other != null && CompareTo(other) == 0;
        }

        /// <summary>
        /// Mixes all four parts, so versions that Equals treats as equal get the same hash.
        /// </summary>
        public override int GetHashCode()
        {
            return ((Major * 397 ^ Minor) * 397 ^ Revision) * 397 ^ Build;
        }

        public override string ToString()
        {
            return Major + "." + Minor + "." + Revision + "." + Build;
        }

        /// <summary>
        /// Lets null appear on the left, where calling a.CompareTo on null would throw. Two nulls
        /// compare equal, and a null left side is lower than any version.
        /// </summary>
        private static int compare(ElsalixVersion a, ElsalixVersion b)
        {
            if (ReferenceEquals(a, null))
            {
                return ReferenceEquals(b, null) ? 0 : -1;
            }
            return a.CompareTo(b);
        }

        public static bool operator >(ElsalixVersion a, ElsalixVersion b) { return compare(a, b) > 0; }
        public static bool operator <(ElsalixVersion a, ElsalixVersion b) { return compare(a, b) < 0; }
        public static bool operator >=(ElsalixVersion a, ElsalixVersion b) { return compare(a, b) >= 0; }
        public static bool operator <=(ElsalixVersion a, ElsalixVersion b) { return compare(a, b) <= 0; }
        public static bool operator ==(ElsalixVersion a, ElsalixVersion b) { return compare(a, b) == 0; }
        public static bool operator !=(ElsalixVersion a, ElsalixVersion b) { return compare(a, b) != 0; }
        #endregion
    }
}
