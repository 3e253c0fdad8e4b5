// Creates a gain filter, writes and reads back a value, and enumerates NDI sources.
using System;
using VHMediaCOMLib;

static class Program
{
    static void Main()
    {
        var gain = new VHAudioGain();
        gain.set_PropertyU32("volume", 75);
        Console.WriteLine("gain volume: " + gain.get_PropertyU32("volume"));

        var ndi = new NdiSource();
        ndi.EnumStart();
        string sources;
        ndi.EnumGetList(out sources);
        ndi.EnumStop();
        Console.WriteLine("NDI sources: " + sources);
    }
}
