/*
 * Stand-in for WMI, which Mono lacks. Every instance is Win32_OperatingSystem, and every property its
 * LastBootUpTime from /proc/stat, as a CIM datetime: yyyyMMddHHmmss.ffffff, then the UTC offset in minutes.
 */
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;

namespace System.Management
{
    public class ManagementObject : Component
    {
        public object this[string propertyName]
        {
            get
            {
                long btime = long.Parse(File.ReadLines("/proc/stat").First(line => line.StartsWith("btime ")).Substring(6));
                DateTimeOffset boot = DateTimeOffset.FromUnixTimeSeconds(btime).ToLocalTime();
                return boot.ToString("yyyyMMddHHmmss.ffffff", CultureInfo.InvariantCulture) + ((int)boot.Offset.TotalMinutes).ToString("+000;-000");
            }
        }
    }

    public class ManagementClass : ManagementObject
    {
        public ManagementClass(string path)
        {
        }

        public ManagementObject[] GetInstances() => new[] { new ManagementObject() };
    }

    public static class ManagementDateTimeConverter
    {
        public static DateTime ToDateTime(string dmtfDate)
        {
            DateTime time = DateTime.ParseExact(dmtfDate.Substring(0, 21), "yyyyMMddHHmmss.ffffff", CultureInfo.InvariantCulture);
            return new DateTimeOffset(time, TimeSpan.FromMinutes(int.Parse(dmtfDate.Substring(21)))).LocalDateTime;
        }
    }
}
