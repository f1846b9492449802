// Stand-in for SystemInformation.PowerStatus, which Mono lacks on Linux: the line status of the mains
// adapters in /sys/class/power_supply, Unknown when there is none.
using System.IO;
using System.Linq;

namespace System.Windows.Forms
{
    public enum PowerLineStatus
    {
        Offline,
        Online,
        Unknown
    }

    public static class SystemInformation
    {
        public static PowerStatus PowerStatus => new PowerStatus();
    }

    public class PowerStatus
    {
        public PowerLineStatus PowerLineStatus
        {
            get
            {
                string[] online = Directory.GetDirectories("/sys/class/power_supply")
                    .Where(supply => File.ReadAllText(supply + "/type") == "Mains\n")
                    .Select(supply => File.ReadAllText(supply + "/online")).ToArray();
                return online.Length == 0 ? PowerLineStatus.Unknown : online.Contains("1\n") ? PowerLineStatus.Online : PowerLineStatus.Offline;
            }
        }
    }
}
