/*
 * Declares the base COM context interface. It has a VARIANT SecurityData property split into get_
 * and set_ methods that share one dispatch id, and a parameterized get_UserContexts that returns a
 * table-view collection.
 */
namespace FenveTor.IxvoRa.Interop.AMOm
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("77CB6B11-B4AD-21D0-A75C-002018345407")]
    public partial interface IAMContext
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x6002000b)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_SecurityData();
        /// <summary>
        /// The setter takes the VARIANT by reference, so C# callers must pass a variable rather
        /// than a literal value.
        /// </summary>
        [DispId(0x6002000b), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_SecurityData([In, MarshalAs(UnmanagedType.Struct)] ref object SecurityData);
        /// <summary>
        /// When PropertyDefCollection is omitted, IDispatchConstant makes the runtime send a null
        /// IDispatch. fContextHosts defaults to false and SortOn to -1.
        /// </summary>
        [DispId(0x60020012), TypeLibFunc(TypeLibFuncFlags.FSource), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        AMTableViewROCollection get_UserContexts([Optional, DefaultParameterValue(false), In] bool fContextHosts, [Optional, IDispatchConstant, In, MarshalAs(UnmanagedType.IDispatch)] object PropertyDefCollection, [In] int SortOn = -1);
    }
}
