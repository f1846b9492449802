/*
 * Holds one snapshot of machine state as plain settable properties with no validation. Run prints
 * it by reflection.
 */
using System;

namespace IXVEVO.TouchpointAnalyticsClient.DataClasses.SystemState
{
    public class SystemStateDataClass
    {
        public double CpuUsage { get; set; }
        public DateTime DateTime { get; set; }
        public bool RunningOnBatteries { get; set; }
        /// <summary>
        /// Tests accept only "Internet", "Network" or "None" here.
        /// </summary>
        public String NetworkConnection { get; set; }
        public double MemoryUsage { get; set; }
        /// <summary>
        /// Tests compare this with /proc/uptime, in seconds.
        /// </summary>
        public double TimeSinceLastBoot { get; set; }
        public Int64 TcpCurrentConnections { get; set; }
        public Int64 TcpFailedConnectionAttempts { get; set; }
        public Int64 TcpErrorsReceived { get; set; }
    }
}
