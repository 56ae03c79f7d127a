/*
 * Extends the context interface with a name, display name, ID, user-context flag, creation date,
 * context host and a SubContexts indexer. A .NET ComImport interface does not inherit its base's
 * vtable slots, so the base members are declared again here with new, in their COM order, among
 * the added ones. Every member must keep its position for calls to land in the right slot.
 */
namespace FenveTor.IxvoRa.Interop.AMOm
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("77CB6B11-B4AD-21D1-A75C-002018345407")]
    public partial interface IAMContext2 : IAMContext
    {
        /// <summary>
        /// DispId 0 makes Name the default value that a late-bound client reads when it uses the
        /// object itself as a value.
        /// </summary>
        [DispId(0)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x60020001)]
        string DisplayName { [DispId(0x60020001), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x60020001), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x60020003)]
        string ID { [DispId(0x60020003), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x60020006)]
        bool IsUserContext { [DispId(0x60020006), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        /// <summary>
        /// IndexerName keeps the COM parameterized property's name as SubContexts. Its arguments
        /// carry the same defaults as get_UserContexts: false, a null IDispatch, and -1.
        /// </summary>
        [DispId(0x60020007), IndexerName("SubContexts")]
        AMTableViewROCollection this[[Optional, DefaultParameterValue(false), In] bool fContextHosts, [Optional, In, IDispatchConstant, MarshalAs(UnmanagedType.IDispatch)] object PropertyDefCollection, [In] int SortOn = -1] { [DispId(0x60020007), TypeLibFunc(TypeLibFuncFlags.FSource), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// Declared again from IAMContext with new so that its vtable slot is repeated here. The
        /// getter and setter still share one dispatch id as a property pair.
        /// </summary>
        [DispId(0x6002000b), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        new object get_SecurityData();
        [SpecialName, DispId(0x6002000b), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        new void set_SecurityData([In, MarshalAs(UnmanagedType.Struct)] ref object SecurityData);
        /// <summary>
        /// CreationDate arrives as an OLE Automation DATE and the marshaler converts it to
        /// DateTime.
        /// </summary>
        [DispId(0x60020010)]
        DateTime CreationDate { [DispId(0x60020010), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        /// <summary>
        /// The host comes back as a bare IDispatch typed as object, so callers must cast it or use
        /// late binding to reach its members.
        /// </summary>
        [DispId(0x60020011)]
        object ContextHost { [DispId(0x60020011), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020012), TypeLibFunc(TypeLibFuncFlags.FSource), SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        new AMTableViewROCollection get_UserContexts([Optional, DefaultParameterValue(false), In] bool fContextHosts, [MarshalAs(UnmanagedType.IDispatch), In, Optional, IDispatchConstant] object PropertyDefCollection, [In] int SortOn = -1);
    }
}
