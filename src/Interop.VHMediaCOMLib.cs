/*
 * Declares managed COM bindings to a native media library. It has three vtable-bound or dual
 * interfaces: an overlay layer, helper lookups and ping testing. It also has creatable classes for
 * source enumeration, overlay-window locking and three audio filters. Creating a class with new
 * makes the runtime activate the COM object registered under that class Guid, and each extern
 * member forwards to it. The three filter classes share one set of string-keyed typed property
 * accessors, so their members and DispIds must stay identical. No state is kept on the managed
 * side; all of it lives in the native objects.
 */
namespace VHMediaCOMLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Bound through the vtable (InterfaceIsIUnknown), so member order must
    /// match the native interface exactly; inserting, removing or reordering a member shifts every
    /// later slot and calls the wrong native method. Order, Visible and Transparent are plain int
    /// properties, so flags travel as integers rather than bool.
    /// </summary>
    [ComImport, Guid("709D124C-F003-49C2-BABB-4587ADBA3893"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IXSplitGameSourceWebOverlayLayer
    {
        [DispId(1)]
        int Order { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        [DispId(2)]
        int Visible { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        [DispId(3)]
        int Transparent { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        /// <summary>
        /// Reads all four rectangle values in one call, and put_Position always writes all four. To
        /// change only the size, read the current values first: read (10, 20, 640, 360) and put
        /// back (10, 20, 1280, 720).
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void get_Position(out int pX, out int pY, out int pWidth, out int pHeight);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void put_Position([In] int newX, [In] int newY, [In] int newWidth, [In] int newHeight);
        /// <summary>
        /// The frame comes back as a COM interface pointer wrapped in a runtime-callable wrapper.
        /// The native object stays referenced while the wrapper lives unless
        /// Marshal.ReleaseComObject releases it earlier.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IXSplitGameSourceWebOverlayFrame GetFrame();
        /// <summary>
        /// Both coordinates are passed by reference. The caller's values go in and the results
        /// overwrite the same variables, so copy them first if the originals are still needed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void MapCoordsScreenToOverlay([In, Out] ref int pX, [In, Out] ref int pY);
        /// <summary>
        /// Takes no input; both values come back only through out parameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetOverlayCursorCoords(out int pX, out int pY);
        /// <summary>
        /// Channel variant of the by-reference coordinate call. The string is marshalled as a BSTR,
        /// and the window handle is a 64-bit long in both 32- and 64-bit processes, so pass
        /// IntPtr.ToInt64(). The default of 0 is a C# optional parameter compiled into each call
        /// site.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ChannelMapCoordsScreenToOverlay([In, MarshalAs(UnmanagedType.BStr)] string ChannelId, [In, Out] ref int pX, [In, Out] ref int pY, [In] long hWndBackup = 0L);
        /// <summary>
        /// Same channel string and 64-bit handle rules as the call above, with both coordinates
        /// returned only as out values.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ChannelGetOverlayCursorCoords([In, MarshalAs(UnmanagedType.BStr)] string ChannelId, out int pX, out int pY, [In] long hWndBackup = 0L);
    }

    /// <summary>
    /// Carries no InterfaceType attribute, so the runtime treats it as dual by default. The DispId
    /// values give the dispatch identifiers used for late-bound calls.
    /// </summary>
    [ComImport, Guid("701CE257-2A4E-48D2-B9C8-ECA9B155196A"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IXSplitHelpers
    {
        /// <summary>
        /// Results return through a BSTR out parameter rather than a return value; the runtime
        /// converts it to a string and frees the native buffer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        void GetCameraUsedProcessListForMoniker([In, MarshalAs(UnmanagedType.BStr)] string Moniker, [MarshalAs(UnmanagedType.BStr)] out string List);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        void GetAssociatedAudioSourceForVideo([In, MarshalAs(UnmanagedType.BStr)] string VideoMoniker, [MarshalAs(UnmanagedType.BStr)] out string AudioMoniker);
    }

    /// <summary>
    /// Vtable-bound like the overlay layer interface, so member order must stay fixed. Start, Stop
    /// and GetStats all address a test by the caller-chosen Id string, so later calls must pass the
    /// same Id that was given to Start.
    /// </summary>
    [ComImport, Guid("F4D7F09D-001F-4035-85A8-8F644216447E"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IXSplitPingTester
    {
        /// <summary>
        /// Timeout defaults to 1000 and interval to 0, with no units stated here. As C#
        /// optional parameters these defaults are compiled into every call site, so changing them
        /// requires rebuilding the callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Start([In, MarshalAs(UnmanagedType.BStr)] string Id, [In, MarshalAs(UnmanagedType.BStr)] string Url, [In] int Timeout = 1000, [In] int interval = 0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Stop([In, MarshalAs(UnmanagedType.BStr)] string Id);
        /// <summary>
        /// Returns nine values in one call: seven unsigned integers followed by two floats. The out
        /// parameters map positionally onto the native signature, so they must not be reordered or
        /// retyped.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetStats([In, MarshalAs(UnmanagedType.BStr)] string Id, out uint PingCount, out uint PingLast, out uint PingErrorCount, out uint PingErrorLast, out uint PingSum, out uint PingMin, out uint PingMax, out float PingAvg, out float PingJitter);
    }

    /// <summary>
    /// Creatable class: new makes the runtime call CoCreateInstance with this Guid.
    /// ClassInterfaceType.None exposes only the listed interfaces, and the extern members have no
    /// managed body.
    /// </summary>
    [ComImport, Guid("789D0C00-3FE5-4F86-8C8B-48337E86628E"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
    public class NdiSourceClass : INdiEnum, NdiSource
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void EnumStart();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void EnumStop();
        /// <summary>
        /// The whole result arrives as a single BSTR string; any splitting into individual entries
        /// is left to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void EnumGetList([MarshalAs(UnmanagedType.BStr)] out string source_list);
    }

    /// <summary>
    /// Created with new like the enumeration class. Init takes the window handle as a 64-bit long,
    /// so convert an IntPtr with ToInt64() on every platform.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("B312F784-E2A1-4F99-8F2A-0B12463E31DC"), ClassInterface(ClassInterfaceType.None)]
    public class OverlayLockClass : IOverlayLock, OverlayLock
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        public virtual extern void Init([In] long HWND);
    }

    /// <summary>
    /// Every access names a property by string key. Each get_/set_ pair carries SpecialName and
    /// shares one DispId, which makes the pair the accessors of one indexed COM property per value
    /// type (U32, 64, U64, Str). Rect, Size and Point instead use separate DispIds for get and put
    /// and pass several values.
    /// </summary>
    [ComImport, Guid("61B5180C-CF9D-40C1-9E86-2FEA84879481"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
    public class VHAudioDSPClass : IVHCOMConfigMap, VHAudioDSP
    {
        /// <summary>
        /// Reads and writes of the same value use one DispId, 202, for both directions. A getter
        /// paired with a setter of another type would reach a different property.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(202), SpecialName]
        public virtual extern uint get_PropertyU32([In, MarshalAs(UnmanagedType.BStr)] string Prop);
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(202)]
        public virtual extern void set_PropertyU32([In, MarshalAs(UnmanagedType.BStr)] string Prop, [In] uint pVal);
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(203)]
        public virtual extern long get_Property64([In, MarshalAs(UnmanagedType.BStr)] string Prop);
        [SpecialName, DispId(203), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_Property64([In, MarshalAs(UnmanagedType.BStr)] string Prop, [In] long pVal);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(204), SpecialName]
        public virtual extern ulong get_PropertyU64([In, MarshalAs(UnmanagedType.BStr)] string Prop);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(204), SpecialName]
        public virtual extern void set_PropertyU64([In, MarshalAs(UnmanagedType.BStr)] string Prop, [In] ulong pVal);
        /// <summary>
        /// The returned BSTR is converted to a managed string and freed by the runtime;
        /// set_PropertyStr sends its value the same way.
        /// </summary>
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall), DispId(205)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_PropertyStr([In, MarshalAs(UnmanagedType.BStr)] string Prop);
        [SpecialName, DispId(205), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_PropertyStr([In, MarshalAs(UnmanagedType.BStr)] string Prop, [In, MarshalAs(UnmanagedType.BStr)] string pVal);
        /// <summary>
        /// The four values travel in left, top, right, bottom order. put_PropertyRect uses its own
        /// DispId, 207, rather than sharing 206.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(206)]
        public virtual extern void get_PropertyRect([In, MarshalAs(UnmanagedType.BStr)] string Prop, out int left, out int top, out int right, out int bottom);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(207)]
        public virtual extern void put_PropertyRect([In, MarshalAs(UnmanagedType.BStr)] string Prop, [In] int left, [In] int top, [In] int right, [In] int bottom);
        /// <summary>
        /// Size is two out values, cx then cy, under DispId 208; the matching put uses 209.
        /// </summary>
        [DispId(208), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void get_PropertySize([In, MarshalAs(UnmanagedType.BStr)] string Prop, out int cx, out int cy);
        [DispId(209), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void put_PropertySize([In, MarshalAs(UnmanagedType.BStr)] string Prop, [In] int cx, [In] int cy);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(210)]
        public virtual extern void get_PropertyPoint([In, MarshalAs(UnmanagedType.BStr)] string Prop, out int x, out int y);
        [DispId(211), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void put_PropertyPoint([In, MarshalAs(UnmanagedType.BStr)] string Prop, [In] int x, [In] int y);
        /// <summary>
        /// Write-only: no getter exists, and the map is handed to the native side as a COM
        /// interface pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(212)]
        public virtual extern void put_PropertyMap([In, MarshalAs(UnmanagedType.Interface)] IVHCOMPropertyMap pMap);
    }

    /// <summary>
    /// Same members, signatures and DispIds as the DSP class; only the Guid, and so the native
    /// object created, differs. All three filter classes implement the same config interface, so
    /// any member change must be made in every one of them.
    /// </summary>
    [ComImport, Guid("C723ED1E-C0C8-4FE6-A5A4-493194303DB6"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class VHAudioDelayClass : IVHCOMConfigMap, VHAudioDelay
    {
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(202)]
        public virtual extern uint get_PropertyU32([In, MarshalAs(UnmanagedType.BStr)] string Prop);
        [DispId(202), SpecialName, MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_PropertyU32([In, MarshalAs(UnmanagedType.BStr)] string Prop, [In] uint pVal);
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(203)]
        public virtual extern long get_Property64([In, MarshalAs(UnmanagedType.BStr)] string Prop);
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(203)]
        public virtual extern void set_Property64([In, MarshalAs(UnmanagedType.BStr)] string Prop, [In] long pVal);
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(204)]
        public virtual extern ulong get_PropertyU64([In, MarshalAs(UnmanagedType.BStr)] string Prop);
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(204)]
        public virtual extern void set_PropertyU64([In, MarshalAs(UnmanagedType.BStr)] string Prop, [In] ulong pVal);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(205), SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_PropertyStr([In, MarshalAs(UnmanagedType.BStr)] string Prop);
        [DispId(205), SpecialName, MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_PropertyStr([In, MarshalAs(UnmanagedType.BStr)] string Prop, [In, MarshalAs(UnmanagedType.BStr)] string pVal);
        [DispId(206), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void get_PropertyRect([In, MarshalAs(UnmanagedType.BStr)] string Prop, out int left, out int top, out int right, out int bottom);
        [DispId(207), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void put_PropertyRect([In, MarshalAs(UnmanagedType.BStr)] string Prop, [In] int left, [In] int top, [In] int right, [In] int bottom);
        [DispId(208), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void get_PropertySize([In, MarshalAs(UnmanagedType.BStr)] string Prop, out int cx, out int cy);
        [DispId(209), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void put_PropertySize([In, MarshalAs(UnmanagedType.BStr)] string Prop, [In] int cx, [In] int cy);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(210)]
        public virtual extern void get_PropertyPoint([In, MarshalAs(UnmanagedType.BStr)] string Prop, out int x, out int y);
        [DispId(211), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void put_PropertyPoint([In, MarshalAs(UnmanagedType.BStr)] string Prop, [In] int x, [In] int y);
        [DispId(212), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void put_PropertyMap([In, MarshalAs(UnmanagedType.Interface)] IVHCOMPropertyMap pMap);
    }

    /// <summary>
    /// Third filter class with the same accessors. Its attributes are listed in a different order,
    /// which has no effect on binding.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("B1367E5A-7B46-44F8-B8DD-AEA973561E75"), ComImport, ClassInterface(ClassInterfaceType.None)]
    public class VHAudioGainClass : IVHCOMConfigMap, VHAudioGain
    {
        [DispId(202), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        public virtual extern uint get_PropertyU32([In, MarshalAs(UnmanagedType.BStr)] string Prop);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(202), SpecialName]
        public virtual extern void set_PropertyU32([In, MarshalAs(UnmanagedType.BStr)] string Prop, [In] uint pVal);
        [DispId(203), SpecialName, MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern long get_Property64([In, MarshalAs(UnmanagedType.BStr)] string Prop);
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall), DispId(203)]
        public virtual extern void set_Property64([In, MarshalAs(UnmanagedType.BStr)] string Prop, [In] long pVal);
        [DispId(204), SpecialName, MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ulong get_PropertyU64([In, MarshalAs(UnmanagedType.BStr)] string Prop);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(204), SpecialName]
        public virtual extern void set_PropertyU64([In, MarshalAs(UnmanagedType.BStr)] string Prop, [In] ulong pVal);
        [SpecialName, DispId(205), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_PropertyStr([In, MarshalAs(UnmanagedType.BStr)] string Prop);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(205), SpecialName]
        public virtual extern void set_PropertyStr([In, MarshalAs(UnmanagedType.BStr)] string Prop, [In, MarshalAs(UnmanagedType.BStr)] string pVal);
        [DispId(206), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void get_PropertyRect([In, MarshalAs(UnmanagedType.BStr)] string Prop, out int left, out int top, out int right, out int bottom);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(207)]
        public virtual extern void put_PropertyRect([In, MarshalAs(UnmanagedType.BStr)] string Prop, [In] int left, [In] int top, [In] int right, [In] int bottom);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(208)]
        public virtual extern void get_PropertySize([In, MarshalAs(UnmanagedType.BStr)] string Prop, out int cx, out int cy);
        [DispId(209), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void put_PropertySize([In, MarshalAs(UnmanagedType.BStr)] string Prop, [In] int cx, [In] int cy);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(210)]
        public virtual extern void get_PropertyPoint([In, MarshalAs(UnmanagedType.BStr)] string Prop, out int x, out int y);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(211)]
        public virtual extern void put_PropertyPoint([In, MarshalAs(UnmanagedType.BStr)] string Prop, [In] int x, [In] int y);
        [DispId(212), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void put_PropertyMap([In, MarshalAs(UnmanagedType.Interface)] IVHCOMPropertyMap pMap);
    }
}
