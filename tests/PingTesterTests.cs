/*
 * Runs the host's ping tester against loopback TCP ports, one kept listening and one closed. Each
 * test starts a named run, stops it, and reads its counters by that name; an unknown name is
 * expected to raise ArgumentException.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using VHMediaCOMLib;
using Xunit;

public class PingTesterTests
{
    [Fact]
    public void PingsAListeningPortWithoutErrors()
    {
        // Port 0 lets the system pick a free port, read back from LocalEndpoint.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var pinger = HostObjectTests.Host<IXSplitPingTester>();
        pinger.Start("local", "http://127.0.0.1:" + ((IPEndPoint) listener.LocalEndpoint).Port + "/", 1000, 10);
        // The test expects at least three successful pings within these 300 ms.
        Thread.Sleep(300);
        pinger.Stop("local");
        pinger.GetStats("local", out uint count, out _, out uint errors, out _, out _, out uint min, out uint max, out float avg, out _);
        listener.Stop();
        Assert.True(count >= 3);
        Assert.Equal(0u, errors);
        // The average must fall between the smallest and largest times recorded.
        Assert.InRange(avg, min, max);
    }

    [Fact]
    public void RefusedPingsAndUnknownIdsAreErrors()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint) listener.LocalEndpoint).Port;
        // Stopping the listener leaves a port that refuses connections.
        listener.Stop();
        var pinger = HostObjectTests.Host<IXSplitPingTester>();
        pinger.Start("closed", "rtmp://127.0.0.1:" + port);
        pinger.Stop("closed");
        pinger.GetStats("closed", out uint count, out _, out uint errors, out uint errorLast, out _, out _, out _, out _, out _);
        // A single refused attempt should count as one error with no successes, and the last error
        // code is expected to be 111.
        Assert.Equal((0u, 1u, 111u), (count, errors, errorLast));
        Assert.Throws<ArgumentException>(() => pinger.GetStats("unknown", out count, out _, out _, out _, out _, out _, out _, out _, out _));
    }
}
