/*
 * Static helpers that sample machine state: a WMI property read, processor load over one second,
 * physical memory in MiB, and a reachability check by ping. Each call creates its own counter, WMI
 * class or ping and keeps nothing between calls, so they can be called in any order. The CPU read
 * blocks the calling thread for about a second.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using Microsoft.VisualBasic.Devices;

namespace IXVEVO.TouchpointAnalyticsClient.Commons.Utils
{
    public static class WmiUtils
    {
        public static T GetSingleWmiValue<T>(String path, String property)
        {
            using (ManagementClass managementClass = new ManagementClass(path))
            {
                // Reads only the first instance and casts the raw value to T. An empty instance
                // list makes First throw, and a mismatched T throws InvalidCastException.
                return (T)managementClass.GetInstances().Cast<ManagementObject>().First()[property];
            }
        }
    }

    public static class SystemCPUUsage
    {
        public static double GetCpuUsage()
        {
            using (PerformanceCounter cpuCounter = new PerformanceCounter("Processor", "% Processor Time", "_Total"))
            {
                // A fresh counter has no earlier sample, so its first reading is discarded. The
                // reading taken after the one-second sleep is the average load over that second.
                cpuCounter.NextValue();
                Thread.Sleep(1000);
                return cpuCounter.NextValue();
            }
        }
    }

    public static class SystemMemoryUsage
    {
        /// <summary>
        /// Integer division truncates, so 2,000,000 bytes gives 1 MiB and anything below 1,048,576
        /// bytes gives 0.
        /// </summary>
        public static ulong GetPhysicalAvailableMemoryInMiB() => new ComputerInfo().AvailablePhysicalMemory / (1024 * 1024);

        public static ulong GetTotalMemoryInMiB() => new ComputerInfo().TotalPhysicalMemory / (1024 * 1024);
    }

    public static class NetworkUtils
    {
        public static bool InternetConnectionAvailable
        {
            get
            {
                try
                {
                    // Waits up to 1000 ms for one echo reply from the InternetCheckHost setting. A
                    // timeout or unreachable status returns false without throwing.
                    return new Ping().Send(ConfigurationManager.AppSettings["InternetCheckHost"], 1000).Status == IPStatus.Success;
                }
                catch (Exception exception) when (exception is PingException || exception is SocketException)
                {
                    return false;
                }
            }
        }
    }
}
