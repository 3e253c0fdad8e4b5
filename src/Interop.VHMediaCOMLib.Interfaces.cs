/*
 * The interfaces that the creatable classes implement, their coclass interfaces (so that new works
 * on the interface name too), and the two interfaces that are only passed around as pointers: the
 * caller's property map, given to put_PropertyMap, and the overlay frame, returned by GetFrame.
 * Member order is slot order: vtable-bound ones start after IUnknown, dual ones after IDispatch.
 */
namespace VHMediaCOMLib
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The interface derives from IUnknown only, so its three methods take the vtable slots right
    /// after IUnknown's in the order declared, and reordering them would call the wrong native
    /// method.
    /// </summary>
    [ComImport, Guid("4EB20683-6B68-46FB-9FA0-2376AD012E11"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface INdiEnum
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void EnumStart();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void EnumStop();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void EnumGetList([MarshalAs(UnmanagedType.BStr)] out string source_list);
    }

    /// <summary>
    /// Shares the GUID of INdiEnum and adds nothing, so it is that interface; the CoClass attribute
    /// lets `new NdiSource()` create an NdiSourceClass and hand it back cast to this type, as
    /// Program does.
    /// </summary>
    [ComImport, Guid("4EB20683-6B68-46FB-9FA0-2376AD012E11"), CoClass(typeof(NdiSourceClass))]
    public interface NdiSource : INdiEnum
    {
    }

    /// <summary>
    /// Dual interface, so Init takes the first slot after IDispatch's seven and can also be called
    /// late-bound through DispId 1.
    /// </summary>
    [ComImport, Guid("92ECA94C-B2BC-40F1-B9D2-94F3DF6E9E65"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IOverlayLock
    {
        /// <summary>
        /// The window handle crosses as a 64-bit integer whatever the process bitness; the tests
        /// expect a nonzero value to be accepted and zero to raise ArgumentException.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        void Init([In] long HWND);
    }

    [ComImport, Guid("92ECA94C-B2BC-40F1-B9D2-94F3DF6E9E65"), CoClass(typeof(OverlayLockClass))]
    public interface OverlayLock : IOverlayLock
    {
    }

    /// <summary>
    /// Each scalar getter and setter pair shares one DispId (202 to 205) and is marked SpecialName,
    /// so they act as the get and put of one indexed property; the geometry and map members are
    /// plain methods with their own DispIds.
    /// </summary>
    [ComImport, Guid("6F521300-A740-43AB-BEA2-BD3D62CC398D"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IVHCOMConfigMap
    {
        /// <summary>
        /// First slot after IDispatch; getter and setter must stay adjacent and in this order to
        /// match the native vtable.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(202), SpecialName]
        uint get_PropertyU32([In, MarshalAs(UnmanagedType.BStr)] string Prop);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(202), SpecialName]
        void set_PropertyU32([In, MarshalAs(UnmanagedType.BStr)] string Prop, [In] uint pVal);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(203), SpecialName]
        long get_Property64([In, MarshalAs(UnmanagedType.BStr)] string Prop);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(203), SpecialName]
        void set_Property64([In, MarshalAs(UnmanagedType.BStr)] string Prop, [In] long pVal);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(204), SpecialName]
        ulong get_PropertyU64([In, MarshalAs(UnmanagedType.BStr)] string Prop);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(204), SpecialName]
        void set_PropertyU64([In, MarshalAs(UnmanagedType.BStr)] string Prop, [In] ulong pVal);
        /// <summary>
        /// The native method returns a BSTR, which the marshaler turns into a managed string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(205), SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_PropertyStr([In, MarshalAs(UnmanagedType.BStr)] string Prop);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(205), SpecialName]
        void set_PropertyStr([In, MarshalAs(UnmanagedType.BStr)] string Prop, [In, MarshalAs(UnmanagedType.BStr)] string pVal);
        /// <summary>
        /// Geometry values come back through out parameters rather than a return value; the tests
        /// expect a rect, a size and a point to be kept apart even under the same key.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(206)]
        void get_PropertyRect([In, MarshalAs(UnmanagedType.BStr)] string Prop, out int left, out int top, out int right, out int bottom);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(207)]
        void put_PropertyRect([In, MarshalAs(UnmanagedType.BStr)] string Prop, [In] int left, [In] int top, [In] int right, [In] int bottom);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(208)]
        void get_PropertySize([In, MarshalAs(UnmanagedType.BStr)] string Prop, out int cx, out int cy);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(209)]
        void put_PropertySize([In, MarshalAs(UnmanagedType.BStr)] string Prop, [In] int cx, [In] int cy);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(210)]
        void get_PropertyPoint([In, MarshalAs(UnmanagedType.BStr)] string Prop, out int x, out int y);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(211)]
        void put_PropertyPoint([In, MarshalAs(UnmanagedType.BStr)] string Prop, [In] int x, [In] int y);
        /// <summary>
        /// The caller's object crosses as an interface pointer, so a managed class implementing
        /// IVHCOMPropertyMap is exposed to native code through a COM wrapper.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(212)]
        void put_PropertyMap([In, MarshalAs(UnmanagedType.Interface)] IVHCOMPropertyMap pMap);
    }

    /// <summary>
    /// The three filter interfaces share the IVHCOMConfigMap GUID and differ only in which class
    /// `new` creates.
    /// </summary>
    [ComImport, Guid("6F521300-A740-43AB-BEA2-BD3D62CC398D"), CoClass(typeof(VHAudioDSPClass))]
    public interface VHAudioDSP : IVHCOMConfigMap
    {
    }

    [ComImport, Guid("6F521300-A740-43AB-BEA2-BD3D62CC398D"), CoClass(typeof(VHAudioDelayClass))]
    public interface VHAudioDelay : IVHCOMConfigMap
    {
    }

    [ComImport, Guid("6F521300-A740-43AB-BEA2-BD3D62CC398D"), CoClass(typeof(VHAudioGainClass))]
    public interface VHAudioGain : IVHCOMConfigMap
    {
    }

    /// <summary>
    /// No members are declared, so callers can use this type only as an opaque pointer with
    /// IUnknown's methods.
    /// </summary>
    [ComImport, Guid("E3BDE0A7-016F-49F9-8739-77C20CD2E929"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IVHCOMPropertyMap
    {
    }

    /// <summary>
    /// Also declares no members; GetFrame hands it out only as an object to hold and release.
    /// </summary>
    [ComImport, Guid("9D4C4582-F3D3-4CCF-BD89-F2E75D21C3A4"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IXSplitGameSourceWebOverlayFrame
    {
    }
}
