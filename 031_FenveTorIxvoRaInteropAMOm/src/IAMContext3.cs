/*
 * Adds a read-only IsWorkIsolationContext flag and a SetWorkIsolationContext method taking a bool
 * on top of IAMContext2. Every inherited member is declared again with new, in the same order as
 * in IAMContext2, because this interface's COM vtable is built only from the members declared
 * here. The two added members come last so the inherited slots keep their positions. Each
 * redeclaration keeps the base dispatch id and marshaling attributes, which early-bound and
 * late-bound callers both depend on.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace FenveTor.IxvoRa.Interop.AMOm
{
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("77CB6B11-B4AD-21D2-A75C-002018345407")]
    [ComImport]
    public partial interface IAMContext3 : IAMContext2
    {
        /// <summary>
        /// Dispatch id 0 keeps Name as the default member for late-bound access, as in IAMContext2.
        /// </summary>
        [DispId(0)]
        new string Name
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// The only read-write property in this interface; both accessors share one dispatch id and
        /// marshal the value as a BSTR.
        /// </summary>
        [DispId(0x60020001)]
        new string DisplayName
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(0x60020001)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(0x60020001)]
            [param: MarshalAs(UnmanagedType.BStr)]
            [param: In]
            set;
        }

        [DispId(0x60020003)]
        new string ID
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(0x60020003)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(0x60020006)]
        new bool IsUserContext
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(0x60020006)]
            get;
        }

        /// <summary>
        /// Each optional argument mirrors get_UserContexts: false for fContextHosts, a null
        /// IDispatch for PropertyDefCollection and -1 for SortOn.
        /// </summary>
        [IndexerName("SubContexts")]
        [DispId(0x60020007)]
        new AMTableViewROCollection this[[In] [Optional] [DefaultParameterValue(false)] bool fContextHosts, [In] [Optional] [IDispatchConstant] [MarshalAs(UnmanagedType.IDispatch)] object PropertyDefCollection, [In] int SortOn = -1]
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [TypeLibFunc(TypeLibFuncFlags.FSource)]
            [DispId(0x60020007)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [SpecialName]
        [DispId(0x6002000b)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        new object get_SecurityData();

        /// <summary>
        /// The setter still takes its VARIANT by reference, so C# callers must pass a variable.
        /// </summary>
        [DispId(0x6002000b)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        new void set_SecurityData([In] [MarshalAs(UnmanagedType.Struct)] ref object SecurityData);

        [DispId(0x60020010)]
        new DateTime CreationDate
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(0x60020010)]
            get;
        }

        /// <summary>
        /// Returned as a bare IDispatch typed as object, so callers must cast it or bind late.
        /// </summary>
        [DispId(0x60020011)]
        new object ContextHost
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [DispId(0x60020011)]
            get;
        }

        [DispId(0x60020012)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [TypeLibFunc(TypeLibFuncFlags.FSource)]
        [SpecialName]
        new AMTableViewROCollection get_UserContexts([Optional] [DefaultParameterValue(false)] [In] bool fContextHosts, [In] [Optional] [IDispatchConstant] [MarshalAs(UnmanagedType.IDispatch)] object PropertyDefCollection, [In] int SortOn = -1);

        /// <summary>
        /// Declared after every inherited member so that its vtable slot follows theirs; the bool
        /// is marshaled as a VARIANT_BOOL.
        /// </summary>
        [DispId(0x60030002)]
        bool IsWorkIsolationContext
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(0x60030002)]
            get;
        }

        /// <summary>
        /// This is the last vtable slot of this interface, so any member added later must go below
        /// it to keep the existing slots in place.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(0x60040000)]
        void SetWorkIsolationContext([In] bool WorkIsolationContext);
    }
}
