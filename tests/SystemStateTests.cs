/*
 * Checks the system-state provider both on this machine and in isolation. The first test runs
 * Program.Run and compares the single snapshot with live values from /proc/uptime and the clock.
 * The second uses a subclass that pins the two connectivity checks. The third redirects standard
 * error and passes a null collector to force a failure.
 */
using System;
using System.Globalization;
using System.IO;
using IXVEVO.TouchpointAnalyticsClient;
using IXVEVO.TouchpointAnalyticsClient.Commons;
using IXVEVO.TouchpointAnalyticsClient.DataClasses.SystemState;
using IXVEVO.TouchpointAnalyticsClient.Providers.SystemState;
using Xunit;

public class SystemStateTests
{
    [Fact]
    public void StartCollectsOneSnapshotOfThisMachine()
    {
        DataClassCollector collector = new DataClassCollector();

        Assert.Equal(0, Program.Run(new SystemStateProvider(), collector));

        SystemStateDataClass snapshot = (SystemStateDataClass)Assert.Single(collector.DataClasses);
        // The first field of /proc/uptime is seconds since boot, so "3612.45 1200.10" gives
        // 3612.45. The snapshot was taken before this read, so the window allows ten seconds below
        // and one above.
        double upTime = double.Parse(File.ReadAllText("/proc/uptime").Split(' ')[0], CultureInfo.InvariantCulture);
        Assert.InRange(snapshot.CpuUsage, 0, 100);
        Assert.InRange(snapshot.MemoryUsage, 0, 100);
        Assert.InRange(snapshot.TimeSinceLastBoot, upTime - 10, upTime + 1);
        // The snapshot time must fall within the last minute of local time.
        Assert.InRange(snapshot.DateTime, DateTime.Now.AddMinutes(-1), DateTime.Now);
        Assert.Contains(snapshot.NetworkConnection, new[] { "Internet", "Network", "None" });
    }

    [Theory]
    [InlineData(true, true, "Internet")]
    [InlineData(false, true, "Network")]
    [InlineData(false, false, "None")]
    public void InternetWinsOverNetworkWhichWinsOverNone(bool internet, bool network, string expected)
    {
        DataClassCollector collector = new DataClassCollector();

        // The state file is null, and the test expects collection to succeed anyway.
        new ConnectivityProvider { Internet = internet, Network = network }.CollectNewDataClasses(null, collector);

        Assert.Equal(expected, ((SystemStateDataClass)collector.DataClasses[0]).NetworkConnection);
    }

    [Fact]
    public void StartReportsProviderAndErrorCodeWhenCollectingThrows()
    {
        StringWriter error = new StringWriter();
        // Captures standard error so the message written by Run can be checked below.
        Console.SetError(error);

        Assert.Equal(1, Program.Run(new SystemStateProvider(), null));
        // The prefix is the provider's Name and DefaultErrorCode.
        Assert.StartsWith("SystemState: SystemStateException: ", error.ToString());
    }

    /// <summary>
    /// Overrides only the two connectivity checks, so the naming precedence is tested without the
    /// real network.
    /// </summary>
    private class ConnectivityProvider : SystemStateProvider
    {
        public bool Internet, Network;

        protected override bool HasInternetConnection() => Internet;
        protected override bool HasNetworkConnection() => Network;
    }
}
