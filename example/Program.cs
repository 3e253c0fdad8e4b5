// Creates a gain filter, writes and reads back a value, enumerates NDI sources, and maps a screen
// point into the overlay layer that the host hands out.
using System;
using System.Runtime.InteropServices;
using VHMediaCOMLib;

static class Program
{
    [DllImport("ole32")]
    static extern int GetHostObject(ref Guid iid, out IntPtr ppv);

    static void Main()
    {
        var gain = new VHAudioGain();
        gain.set_PropertyU32("volume", 75);
        Console.WriteLine("gain volume: " + gain.get_PropertyU32("volume"));

        var ndi = new NdiSource();
        ndi.EnumStart();
        ndi.EnumGetList(out string sources);
        ndi.EnumStop();
        Console.WriteLine("NDI sources: " + sources);

        Guid iid = typeof(IXSplitGameSourceWebOverlayLayer).GUID;
        Marshal.ThrowExceptionForHR(GetHostObject(ref iid, out IntPtr p));
        var layer = (IXSplitGameSourceWebOverlayLayer) Marshal.GetObjectForIUnknown(p);
        Marshal.Release(p);
        layer.put_Position(100, 50, 1280, 720);
        int x = 400, y = 300;
        layer.MapCoordsScreenToOverlay(ref x, ref y);
        Console.WriteLine("screen (400, 300) in the overlay at (100, 50): (" + x + ", " + y + ")");
    }
}
