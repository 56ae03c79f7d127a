/*
 * Declares a COM interface that lets managed code drive a document object held by an unmanaged
 * server. None of it runs in .NET: the runtime forwards each call to the object's vtable, or
 * through IDispatch by DispId for late-bound callers. The interface is dual by default, so its
 * slots follow IDispatch's in the exact order the members are declared. Reordering, inserting or
 * deleting a member shifts every later slot and sends calls to the wrong native method. Strings
 * cross as BSTR and object values as VARIANT, and a failing HRESULT surfaces as an exception
 * instead of a return code.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMLink
{
    /// <summary>
    /// The flags record the type as dual and non-extensible. The Guid is the interface ID the
    /// runtime passes to QueryInterface when a wrapper is cast to this type, so it must match the
    /// server's registration exactly.
    /// </summary>
    [TypeLibType((TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual))]
    [Guid("57F3CDE4-7EC8-4CFD-ABC5-96FB21B47CF4")]
    [ComImport]
    public interface IAMLinkDocument8 : IAMLinkDocument7
    {
        /// <summary>
        /// IndexerName makes the C# indexer compile to get_CustomProperty and set_CustomProperty.
        /// The name travels as a BSTR and the value travels both ways as a VARIANT, so any object
        /// the marshaler can turn into a VARIANT can be stored.
        /// </summary>
        [IndexerName("CustomProperty")]
        [DispId(2)]
        object this[[MarshalAs(UnmanagedType.BStr), In] string bsPropName] { [return: MarshalAs(UnmanagedType.Struct)][DispId(2)][MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]get; [DispId(2)][param: In][param: MarshalAs(UnmanagedType.Struct)][MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]set; }

        [DispId(12)]
        string FileLocation { [return: MarshalAs(UnmanagedType.BStr)][MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(12)]get; }

        /// <summary>
        /// DbaseLock has both a getter and a setter, so it takes two vtable slots, in the order the
        /// compiler emits them for the property.
        /// </summary>
        [DispId(14)]
        bool DbaseLock { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(14)]get; [DispId(14)][param: In][MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]set; }

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(15)]
        bool CreateWorkingCopy();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(17)]
        bool EditAMPropertiesDlg();

        [DispId(18)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        bool ReplaceRefDocsDlg([MarshalAs(UnmanagedType.Interface), In] AMLinkObjectCollection pReferences);

        /// <summary>
        /// The default of true is compiled into each caller as an optional parameter, so a call
        /// with no argument sends true.
        /// </summary>
        [DispId(25)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void ApplayChangesToDbase([In] bool Commit = true);

        [DispId(26)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        uint AttachHybridPartsDlg([MarshalAs(UnmanagedType.Interface), In] AMLinkObjectCollection pReferences);

        [DispId(27)]
        string HybridPartsExtentions { [return: MarshalAs(UnmanagedType.BStr)][DispId(27)][MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]get; }

        [DispId(28)]
        string RedlineFile { [return: MarshalAs(UnmanagedType.BStr)][DispId(28)][MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]get; }

        [DispId(29)]
        string StatusName { [return: MarshalAs(UnmanagedType.BStr)][MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(29)]get; }

        [DispId(34)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string CacheLock([In] bool vfSet);

        [DispId(37)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void ReplaceDocContent([MarshalAs(UnmanagedType.BStr), In] string NewPath, [In] bool vfSetCacheLock, [In] bool vfCommit, [In] bool vfDeleteOld);

        [DispId(39)]
        bool IsRetired { [DispId(39)][MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]get; }

        [DispId(40)]
        bool IsWritable { [DispId(40)][MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]get; }

        /// <summary>
        /// SpecialName with a get_ prefix lets C# expose a getter that takes an argument, which it
        /// can otherwise declare only as an indexer. Callers invoke it as a method, and omitting
        /// the argument sends false.
        /// </summary>
        [DispId(41)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [SpecialName]
        bool get_CanEdit([In] bool CanLockInBFA = false);

        /// <summary>
        /// Uses the same parameterized-getter form as get_CanEdit, and sends false when the
        /// argument is left out.
        /// </summary>
        [SpecialName]
        [DispId(42)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        bool get_IsReleased([In] bool InThisArea = false);

        [DispId(43)]
        bool CanBeEdit { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(43)]get; }

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(44)]
        void ReleaseWorkingCopy();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(46)]
        bool OpenReadOnlyDlg();
    }
}
