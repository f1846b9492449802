/*
 * Takes one snapshot of machine state (CPU load, power source, network reachability, memory use,
 * uptime and IPv4 TCP counters) and passes it to the collector as a single data class on each
 * call. CollectNewDataClasses drives the work, and each measurement is a protected virtual method,
 * so a subclass can replace any reading, for example with fixed values.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using IXVEVO.TouchpointAnalyticsClient.Commons;
using IXVEVO.TouchpointAnalyticsClient.Commons.Interfaces;
using IXVEVO.TouchpointAnalyticsClient.Commons.Objects;
using IXVEVO.TouchpointAnalyticsClient.Commons.Utils;
using IXVEVO.TouchpointAnalyticsClient.DataClasses.SystemState;

namespace IXVEVO.TouchpointAnalyticsClient.Providers.SystemState
{
    public class SystemStateProvider : Provider
    {
        /// <summary>
        /// IsNetworkAlive from the Windows notification API returns true when any network
        /// connection exists; flags receives the connection type.
        /// </summary>
        [DllImport("sensapi.dll")]
        private static extern bool IsNetworkAlive(out int flags);
        public override String Name => "SystemState";
        public override Type DataClassType => typeof (SystemStateDataClass);
        public override WindowsEventCodes DefaultErrorCode => WindowsEventCodes.SystemStateException;

        public override void CollectNewDataClasses(ProviderStateFile providerStateFile, IDataClassCollector dataClassCollector)
        {
            List<SystemStateDataClass> dataClasses = new List<SystemStateDataClass>();

            SystemStateDataClass systemStateData = new SystemStateDataClass();
            systemStateData.CpuUsage = CpuUsage();
            systemStateData.DateTime = DateTime.Now;
            systemStateData.RunningOnBatteries = RunningOnBatteries();
            systemStateData.NetworkConnection = NetworkConnection();
            systemStateData.MemoryUsage = MemoryUsage();
            // Uptime comes from the WMI boot time; the performance-counter method below is not
            // called here.
            systemStateData.TimeSinceLastBoot = TimeSinceLastBootWmi();

            // The TCP figures are read once and copied field by field into the snapshot.
            SystemStateTcpStatistics tcpStatistics = GetTcpStatistics();
            systemStateData.TcpCurrentConnections = tcpStatistics.CurrentConnections;
            systemStateData.TcpFailedConnectionAttempts = tcpStatistics.FailedConnectionAttempts;
            systemStateData.TcpErrorsReceived = tcpStatistics.ErrorsReceived;

            dataClasses.Add(systemStateData);

            // The list always holds exactly one snapshot.
            CollectDataClasses(dataClasses, dataClassCollector);
        }

        /// <summary>
        /// Internet is checked first, so a machine with internet access reports "Internet" and not
        /// "Network"; "None" is returned only when both checks fail.
        /// </summary>
        private string NetworkConnection()
        {
            if (HasInternetConnection())
            {
                return "Internet";
            }
            if (HasNetworkConnection())
            {
                return "Network";
            }
            return "None";
        }

        protected virtual double TimeSinceLastBoot()
        {
            PerformanceCounter upTime = new PerformanceCounter("System", "System Up Time");
            // The first NextValue call only primes the counter, and the second call returns the
            // reading.
            upTime.NextValue();
            return upTime.NextValue();
        }

        protected virtual double TimeSinceLastBootWmi()
        {
            // LastBootUpTime is a CIM datetime string; converting it to UTC lets it be subtracted
            // from UtcNow without a time-zone offset. If boot was two hours ago, the result is
            // 7200 seconds.
            DateTime lastBootTime = System.Management.ManagementDateTimeConverter.ToDateTime(WmiUtils.GetSingleWmiValue<String>(@"root\cimv2:Win32_OperatingSystem", "LastBootUpTime")).ToUniversalTime();
            return (DateTime.UtcNow - lastBootTime).TotalSeconds;
        }

        protected virtual double CpuUsage()
        {
            return SystemCPUUsage.GetCpuUsage();
        }

        protected virtual double MemoryUsage()
        {
            // The double cast forces floating-point division. With 4096 MiB available of 16384 MiB
            // total, 25% is available, so the method returns 75.
            double available = ((double)SystemMemoryUsage.GetPhysicalAvailableMemoryInMiB() / SystemMemoryUsage.GetTotalMemoryInMiB()) * 100.0;
            return 100.0 - available;
        }

        protected virtual bool RunningOnBatteries()
        {
            // Only Offline counts as battery power, so an Unknown line status reports false.
            return SystemInformation.PowerStatus.PowerLineStatus == PowerLineStatus.Offline;
        }

        protected virtual bool HasNetworkConnection()
        {
            return IsNetworkAlive(out int flags);
        }

        protected virtual bool HasInternetConnection()
        {
            return NetworkUtils.InternetConnectionAvailable;
        }

        protected virtual SystemStateTcpStatistics GetTcpStatistics()
        {
            TcpStatistics tcpStatistics = IPGlobalProperties.GetIPGlobalProperties().GetTcpIPv4Statistics();
            return new SystemStateTcpStatistics()
            {
                CurrentConnections = tcpStatistics.CurrentConnections,
                FailedConnectionAttempts = tcpStatistics.FailedConnectionAttempts,
                ErrorsReceived = tcpStatistics.ErrorsReceived
            };
        }
    }

    /// <summary>
    /// Holds the three IPv4 TCP counters that GetTcpStatistics copies out, so subclasses can return
    /// chosen values.
    /// </summary>
    public class SystemStateTcpStatistics
    {
        public Int64 CurrentConnections { get; set; }
        public Int64 FailedConnectionAttempts { get; set; }
        public Int64 ErrorsReceived { get; set; }
    }
}
