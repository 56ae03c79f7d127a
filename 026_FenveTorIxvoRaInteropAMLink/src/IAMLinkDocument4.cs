/*
 * Declares a COM interface that managed code uses to call a native document object, either
 * early-bound through its vtable or late-bound through IDispatch by DispId. The runtime's COM
 * wrapper implements every member, so no managed body exists, and the MarshalAs attributes decide
 * how each argument crosses the boundary. It extends IAMLinkDocument3 and repeats members with
 * their DispIds in a fixed order.
 */
namespace FenveTor.IxvoRa.Interop.AMLink
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// QueryInterface for this type uses this Guid. The dual and dispatchable flags allow both
    /// vtable calls and IDispatch calls by DispId.
    /// </summary>
    [ComImport, Guid("5D170080-67E8-459C-89A0-A94095396344"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IAMLinkDocument4 : IAMLinkDocument3
    {
        /// <summary>
        /// Other .NET languages see this indexer as CustomProperty. Values travel as VARIANTs, so
        /// the object can hold any automation type, and the getter and setter share DispId 2.
        /// </summary>
        [IndexerName("CustomProperty"), DispId(2)]
        object this[[In, MarshalAs(UnmanagedType.BStr)] string bsPropName] { [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        [DispId(12)]
        string FileLocation { [DispId(12), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(14)]
        bool DbaseLock { [DispId(14), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(14), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        [MethodImpl(MethodImplOptions.InternalCall), DispId(15)]
        bool CreateWorkingCopy();

        [MethodImpl(MethodImplOptions.InternalCall), DispId(17)]
        bool EditAMPropertiesDlg();

        [MethodImpl(MethodImplOptions.InternalCall), DispId(18)]
        bool ReplaceRefDocsDlg([In, MarshalAs(UnmanagedType.Interface)] AMLinkObjectCollection pReferences);

        /// <summary>
        /// If the caller omits the argument, true is passed. That default is compiled into the
        /// calling code, not read from the native side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(25)]
        void ApplayChangesToDbase([In] bool Commit = true);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(26)]
        uint AttachHybridPartsDlg([In, MarshalAs(UnmanagedType.Interface)] AMLinkObjectCollection pReferences);

        [DispId(27)]
        string HybridPartsExtentions { [DispId(27), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(28)]
        string RedlineFile { [DispId(28), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(29)]
        string StatusName { [DispId(29), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [MethodImpl(MethodImplOptions.InternalCall), DispId(34)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string CacheLock([In] bool vfSet);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(37)]
        void ReplaceDocContent([In, MarshalAs(UnmanagedType.BStr)] string NewPath, [In] bool vfSetCacheLock, [In] bool vfCommit, [In] bool vfDeleteOld);
    }
}
