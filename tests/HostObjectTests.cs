/*
 * Tests the objects the host hands out as raw pointers: the overlay layer, the helpers and,
 * through the shared Host method, the ping tester. Host asks GetHostObject for the interface's
 * IID, wraps the pointer and releases the raw reference. The mapping tests place the layer at (10,
 * 20), so each screen-to-overlay mapping subtracts that offset.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using VHMediaCOMLib;
using Xunit;

public class HostObjectTests
{
    [DllImport("ole32")]
    static extern int GetHostObject(ref Guid iid, out IntPtr ppv);

    // Does the host's part, as a caller would: the object comes as a pointer that is wrapped and cast.
    internal static T Host<T>()
    {
        // The GUID attribute on the interface type is the IID passed to the host.
        Guid iid = typeof(T).GUID;
        Marshal.ThrowExceptionForHR(GetHostObject(ref iid, out IntPtr p));
        // GetObjectForIUnknown takes its own reference for the wrapper, so the finally releases
        // only the one GetHostObject returned.
        try { return (T) Marshal.GetObjectForIUnknown(p); } finally { Marshal.Release(p); }
    }

    static IXSplitGameSourceWebOverlayLayer LayerAt(int x, int y)
    {
        var layer = Host<IXSplitGameSourceWebOverlayLayer>();
        // Only the x and y offset matters to the mapping checks; 640 by 360 just fills the size.
        layer.put_Position(x, y, 640, 360);
        return layer;
    }

    [Fact]
    public void LayerSettingsReadBackWhatWasWritten()
    {
        var layer = Host<IXSplitGameSourceWebOverlayLayer>();
        // A newly fetched layer is expected to start with all three settings at zero.
        Assert.Equal((0, 0, 0), (layer.Order, layer.Visible, layer.Transparent));
        layer.Order = 3;
        layer.Visible = 1;
        layer.Transparent = 2;
        Assert.Equal((3, 1, 2), (layer.Order, layer.Visible, layer.Transparent));
    }

    [Fact]
    public void LayerPositionReadsBackAllFourValues()
    {
        var layer = Host<IXSplitGameSourceWebOverlayLayer>();
        layer.get_Position(out int x, out int y, out int width, out int height);
        Assert.Equal((0, 0, 0, 0), (x, y, width, height));
        layer.put_Position(10, 20, 1280, 720);
        layer.get_Position(out x, out y, out width, out height);
        Assert.Equal((10, 20, 1280, 720), (x, y, width, height));
    }

    [Fact]
    public void FrameIsFreedOnRelease()
    {
        var frame = Host<IXSplitGameSourceWebOverlayLayer>().GetFrame();
        // A zero count means the wrapper held the last reference.
        Assert.Equal(0, Marshal.ReleaseComObject(frame));
    }

    [Fact]
    public void ScreenPointsMapIntoTheLayer()
    {
        var layer = LayerAt(10, 20);
        int x = 110, y = 220;
        layer.MapCoordsScreenToOverlay(ref x, ref y);
        // Each coordinate loses the layer offset: 110 - 10 = 100 and 220 - 20 = 200.
        Assert.Equal((100, 200), (x, y));
        layer.ChannelMapCoordsScreenToOverlay("main", ref x, ref y, 0x42);
        // The values already mapped are mapped again: 100 - 10 = 90 and 200 - 20 = 180.
        Assert.Equal((90, 180), (x, y));
        // An empty channel name is rejected.
        Assert.Throws<ArgumentException>(() => layer.ChannelMapCoordsScreenToOverlay("", ref x, ref y));
    }

    [Fact]
    public void CursorIsMappedIntoTheLayer()
    {
        Environment.SetEnvironmentVariable("VH_CURSOR", "50,70");
        var layer = LayerAt(10, 20);
        layer.GetOverlayCursorCoords(out int x, out int y);
        layer.ChannelGetOverlayCursorCoords("main", out int channelX, out int channelY);
        // The cursor at (50, 70) minus the layer offset (10, 20) gives (40, 50), both with and
        // without a channel name.
        Assert.Equal((40, 50, 40, 50), (x, y, channelX, channelY));
        Assert.Throws<ArgumentException>(() => layer.ChannelGetOverlayCursorCoords("", out x, out y));
    }

    [Fact]
    public void CameraUsersAreTheProcessesHoldingTheDevice()
    {
        var helpers = Host<IXSplitHelpers>();
        string device = Path.GetTempFileName();
        // While this handle is open, the process reading /proc/self/comm is the one using the
        // file, so it is expected as the only user.
        using (File.OpenRead(device))
        {
            helpers.GetCameraUsedProcessListForMoniker(device, out string users);
            Assert.Equal(File.ReadAllText("/proc/self/comm").Trim(), users);
        }
        // Once the handle is closed, no process holds the file and the list is empty.
        helpers.GetCameraUsedProcessListForMoniker(device, out string none);
        Assert.Equal("", none);
        Assert.Throws<ArgumentException>(() => helpers.GetCameraUsedProcessListForMoniker("", out none));
        File.Delete(device);
    }

    [Fact]
    public void AudioSourceIsTheOnePairedWithTheVideo()
    {
        Environment.SetEnvironmentVariable("VH_AUDIO_FOR_VIDEO", "cam1=mic1;cam2=mic2");
        var helpers = Host<IXSplitHelpers>();
        helpers.GetAssociatedAudioSourceForVideo("cam2", out string audio);
        // A video with no pairing in the variable gets an empty string rather than an error.
        helpers.GetAssociatedAudioSourceForVideo("cam3", out string unpaired);
        Assert.Equal(("mic2", ""), (audio, unpaired));
    }
}
