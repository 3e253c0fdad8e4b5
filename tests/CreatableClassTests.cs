/*
 * Exercises the classes created with new: NDI enumeration, the overlay lock, and the three audio
 * filters' typed property store. Filters writes and reads each property kind under its key, and
 * the tests expect a read with the wrong key or wrong type to raise ArgumentException. Parallel
 * runs are turned off because tests set process-wide environment variables.
 */
using System;
using System.Runtime.InteropServices;
using VHMediaCOMLib;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CreatableClassTests
{
    /// <summary>
    /// Builds fresh instances on each call, so no test sees properties written by another.
    /// </summary>
    static IVHCOMConfigMap[] Filters() => new IVHCOMConfigMap[] { new VHAudioDSPClass(), new VHAudioDelayClass(), new VHAudioGainClass() };

    /// <summary>
    /// An empty managed implementation is enough, since the filter only receives and holds the
    /// pointer.
    /// </summary>
    class Map : IVHCOMPropertyMap { }

    [Fact]
    public void NdiEnumerationListsSourcesOnlyWhileStarted()
    {
        // The test expects the enumerator to report exactly this list, but only between EnumStart
        // and EnumStop; before and after, the list is empty.
        Environment.SetEnvironmentVariable("VH_NDI_SOURCES", "CAM1 (Studio);CAM2");
        var ndi = new NdiSource();
        ndi.EnumGetList(out string before);
        ndi.EnumStart();
        ndi.EnumGetList(out string during);
        ndi.EnumStop();
        ndi.EnumGetList(out string after);
        Assert.Equal(("", "CAM1 (Studio);CAM2", ""), (before, during, after));
    }

    [Fact]
    public void OverlayLockTakesAWindowButNotZero()
    {
        var overlayLock = new OverlayLock();
        overlayLock.Init(0x1234);
        // Zero is not a usable window handle, so the test expects it to be refused.
        Assert.Throws<ArgumentException>(() => overlayLock.Init(0));
    }

    [Fact]
    public void FilterScalarPropertiesReadBackUnderTheirKeyAndType()
    {
        foreach (var filter in Filters())
        {
            filter.set_PropertyU32("u32", 4000000000);
            filter.set_Property64("i64", -5000000000);
            filter.set_PropertyU64("u64", ulong.MaxValue);
            filter.set_PropertyStr("name", "Gain é");
            Assert.Equal(4000000000u, filter.get_PropertyU32("u32"));
            Assert.Equal(-5000000000, filter.get_Property64("i64"));
            Assert.Equal(ulong.MaxValue, filter.get_PropertyU64("u64"));
            Assert.Equal("Gain é", filter.get_PropertyStr("name"));
            // A key that was never written has no value to return.
            Assert.Throws<ArgumentException>(() => filter.get_PropertyU32("unwritten"));
            // "u32" holds an unsigned 32-bit value, so reading it as a signed 64-bit value fails
            // instead of converting.
            Assert.Throws<ArgumentException>(() => filter.get_Property64("u32"));
        }
        // A separate instance has its own store, so the key written in the loop is absent here.
        Assert.Throws<ArgumentException>(() => new VHAudioGain().get_PropertyU32("u32"));
    }

    [Fact]
    public void FilterGeometryPropertiesReadBackUnderTheirKeyAndType()
    {
        foreach (var filter in Filters())
        {
            filter.put_PropertyRect("area", 1, 2, 3, 4);
            filter.put_PropertySize("area", 640, 360);
            filter.put_PropertyPoint("origin", -5, 7);
            filter.get_PropertyRect("area", out int left, out int top, out int right, out int bottom);
            filter.get_PropertySize("area", out int cx, out int cy);
            filter.get_PropertyPoint("origin", out int x, out int y);
            Assert.Equal((1, 2, 3, 4, 640, 360, -5, 7), (left, top, right, bottom, cx, cy, x, y));
            // "area" was stored as a rect and a size but never as a point, so the point read
            // fails.
            Assert.Throws<ArgumentException>(() => filter.get_PropertyPoint("area", out x, out y));
        }
    }

    [Fact]
    public void FilterHoldsTheCallersPropertyMap()
    {
        foreach (var filter in Filters())
        {
            filter.put_PropertyMap(new Map());
            filter.put_PropertyMap(new Map());
            // A null map is expected to surface as NullReferenceException, not ArgumentException.
            Assert.Throws<NullReferenceException>(() => filter.put_PropertyMap(null));
            // Drops the wrapper's reference so the filter can release the maps it holds.
            Marshal.ReleaseComObject(filter);
        }
    }
}
