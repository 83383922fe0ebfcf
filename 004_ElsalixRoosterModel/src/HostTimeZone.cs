using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A time zone a HAL can be set to, by its zoneinfo name. Unspecified marks a zone the HAL
    /// reported that this machine does not know.
    /// </summary>
    public class HostTimeZone
    {
        internal HostTimeZone(string name, TimeSpan utcOffset, bool unspecified)
        {
            Name = name;
            UtcOffset = utcOffset;
            Unspecified = unspecified;
        }

        public string Name { get; private set; }

        public TimeSpan UtcOffset { get; private set; }

        public bool Unspecified { get; private set; }

        /// <summary>
        /// The zone as a localtime file (TZif, version 1): one local time type at the zone's
        /// standard offset from UTC, no transitions.
        /// </summary>
        public byte[] GetBytes()
        {
            int offset = (int)UtcOffset.TotalSeconds;
            byte[] designation = Encoding.ASCII.GetBytes(
                "UTC" + (offset < 0 ? "-" : "+") + UtcOffset.Duration().ToString("hhmm") + "\0");
            using (MemoryStream stream = new MemoryStream())
            {
                stream.Write(Encoding.ASCII.GetBytes("TZif"), 0, 4);
                stream.Write(new byte[16], 0, 16);                    // version 1, reserved
                foreach (int count in new[] { 0, 0, 0, 0, 1, designation.Length })
                {
                    writeInt(stream, count);                           // isut, isstd, leap, time, type, char counts
                }
                writeInt(stream, offset);                              // the one local time type
                stream.WriteByte(0);                                   // not daylight saving
                stream.WriteByte(0);                                   // its designation's index
                stream.Write(designation, 0, designation.Length);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// The zones of this machine.
        /// </summary>
        internal static List<HostTimeZone> GetSystemTimeZones()
        {
            List<HostTimeZone> zones = new List<HostTimeZone>();
            foreach (TimeZoneInfo zone in TimeZoneInfo.GetSystemTimeZones())
            {
                zones.Add(new HostTimeZone(zone.Id, zone.BaseUtcOffset, false));
            }
            return zones;
        }

        private static void writeInt(Stream stream, int value)
        {
            stream.WriteByte((byte)(value >> 24));
            stream.WriteByte((byte)(value >> 16));
            stream.WriteByte((byte)(value >> 8));
            stream.WriteByte((byte)value);
        }
    }
}
