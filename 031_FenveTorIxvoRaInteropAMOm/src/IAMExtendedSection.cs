/*
 * Declares a vtable-only COM interface through which managed code drives an unmanaged section
 * object. Every member is marked new to mirror an inherited IAMSection member, because the runtime
 * builds a derived COM interface's vtable only from the members it declares itself, in declaration
 * order. Each call goes through a runtime-generated stub (InternalCall, Runtime), so there is no
 * managed body, and arguments and results are converted by each member's MarshalAs rules.
 * Inserting, removing or reordering a member shifts every later slot and sends calls to the wrong
 * native method.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMOm
{
    [ComImport]
    [ComConversionLoss]
    [Guid("67CB6CC0-B4AD-41D2-A75C-002018345407")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public partial interface IAMExtendedSection : IAMSection
    {
        /// <summary>
        /// Because the interface is InterfaceIsIUnknown, it is reached only through its vtable, so
        /// the DispId attributes below do not choose which method runs; slot position does.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        new void Revoke();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        new void Commit();
        [DispId(1610678277)]
        new IAMObject RootObject
        {
            // The returned interface pointer is wrapped as an IAMObject runtime callable wrapper,
            // and a null pointer comes back as null.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        [DispId(0)]
        new string Name
        {
            // DispId 0 marks Name as the default member for IDispatch clients; the BSTR result is
            // copied into a managed string and freed by the marshaller.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        [DispId(1610678279)]
        new string Address
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        [DispId(1610678285)]
        new int IsWorkingContext
        {
            // IsWorkingContext comes back as a raw 32-bit int rather than bool, so callers test
            // the numeric value themselves.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
        /// <summary>
        /// IndexerName exposes this indexer to other .NET languages as the WorkingList property;
        /// both arguments are optional, SortOn defaults to -1 when omitted, and
        /// PropertyDefCollection is passed as an IDispatch pointer.
        /// </summary>
        [DispId(1610678287)]
        [IndexerName("WorkingList")]
        new AMTableViewROCollection this[[Optional, IDispatchConstant, MarshalAs(UnmanagedType.IDispatch), In] object PropertyDefCollection, [In] int SortOn = -1]
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
        [DispId(1610678289)]
        new DateTime QueryEffectivityDate
        {
            // DateTime values cross the boundary as OLE Automation dates, which are a double count
            // of days, so full DateTime tick precision may not survive the trip.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
        /// <summary>
        /// The result is typed as IAMSection, not IAMExtendedSection; casting the wrapper performs
        /// a QueryInterface to reach this interface's members.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        new IAMSection ConnectAtMoment([In] DateTime Moment);
        [DispId(1610678292)]
        new object SectionHost
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
        [DispId(1610678293)]
        new string SectionHostCOMClass
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // The setter has no MarshalAs on its value, so default COM string marshalling sends it
            // as a BSTR.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            set;
        }
        [DispId(1610678295)]
        new IAMDataStore DataStore
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        new void FlushCache();
        [DispId(1610678299)]
        new string User
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        [DispId(1610678301)]
        new bool UsesExternalMetaStore
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
        [DispId(1610678302)]
        new DateTime CreationDate
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
        [DispId(1610678303)]
        new string ContextPath
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        /// <summary>
        /// Properties and the return value travel as VARIANTs; ErrorPos is optional, starts at 0
        /// when omitted, and is In/Out, so the value the callee writes is copied back to the
        /// caller's variable.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        new object LoadPropertyValues([In, MarshalAs(UnmanagedType.IDispatch)] object Object, [In, MarshalAs(UnmanagedType.Struct)] ref object Properties, [DefaultParameterValue(0), In, Out, Optional] ref int ErrorPos);
        /// <summary>
        /// Properties and Values are passed by reference as VARIANTs with only In applied, unlike
        /// ErrorPos above, which also carries Out.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        new object SavePropertyValues([In, MarshalAs(UnmanagedType.IDispatch)] object Object, [In, MarshalAs(UnmanagedType.Struct)] ref object Properties, [In, MarshalAs(UnmanagedType.Struct)] ref object Values);
        [DispId(1610678310)]
        new Guid InstanceID
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        new void RevokeDeletions();
        [DispId(1610678313)]
        new string RootContextHostCOMClass
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            set;
        }
        [DispId(1610678315)]
        new string ContextHostCOMClass
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            set;
        }
        [DispId(1610678317)]
        new string UserContextHostCOMClass
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            set;
        }
        /// <summary>
        /// C# cannot declare a named property that takes an argument, so this parameterized COM
        /// property appears as a plain get_Path method.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        new string get_Path([In] bool AMFSPath);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        new void RemoveContextHistory();
        [DispId(1610678321)]
        new DateTime UpdateEffectivityDate
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        new void StartNewEffectivity();
        [DispId(1610678324)]
        new int IsRevoked
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        new AMTableViewROCollection GetHistoryObjects([In] DateTime Before);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        new void RemoveHistory([In] DateTime Before, [In] bool StorageOnly);
        [DispId(1610678327)]
        new object AMLicense
        {
            // The licence object arrives as a bare IUnknown wrapped in object, and callers must
            // cast it to a known interface to use it.
            [return: MarshalAs(UnmanagedType.IUnknown)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
        /// <summary>
        /// Each of the three ref parameters is optional, defaults to 0 and is In/Out, so values the
        /// callee writes are copied back; the uint return is a separate fourth value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        new uint GetDiskSizes([DefaultParameterValue(0u), In, Out, Optional] ref uint TotalAllocationSizeHigh, [DefaultParameterValue(0u), In, Out, Optional] ref uint TotalAllocationSizeLow, [DefaultParameterValue(0u), In, Out, Optional] ref uint AvailableAllocationSizeHigh);
        /// <summary>
        /// All three results are out BSTRs; the caller passes nothing in and receives managed
        /// strings.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        new void GetDBDriverVersionInfo([MarshalAs(UnmanagedType.BStr)] out string DllName, [MarshalAs(UnmanagedType.BStr)] out string VersionNr, [MarshalAs(UnmanagedType.BStr)] out string Description);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        new void CooperateWithSection([In, MarshalAs(UnmanagedType.Interface)] IAMSection lpAMSection);
        /// <summary>
        /// ppCtxIDs is a raw IntPtr passed by value, so the marshaller neither allocates nor frees
        /// anything for it; the caller owns whatever memory that address refers to, while plNumCtx
        /// comes back as a separate out count.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        new void GetSimpleContext(out int plNumCtx, [Out] IntPtr ppCtxIDs);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        new object MakePropertiesDispatch([In, MarshalAs(UnmanagedType.Struct)] ref object Properties);
        /// <summary>
        /// fCreateValuesOnly and fRequiredValuesNotCategorized are int flags rather than bool, so
        /// the caller passes the numeric value directly.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        new object SaveComplexPropertyValues([In, MarshalAs(UnmanagedType.IDispatch)] object Object, [In, MarshalAs(UnmanagedType.Struct)] ref object Properties, [In, MarshalAs(UnmanagedType.Struct)] ref object Values, [In] int fCreateValuesOnly, [In] int fRequiredValuesNotCategorized);
        /// <summary>
        /// Nothing in these declarations pairs ClaimExclusiveAccess with ReleaseExclusiveAccess, so
        /// a caller that claims access has to make the release call itself, for example in a
        /// finally block.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        new void ClaimExclusiveAccess();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        new void ReleaseExclusiveAccess();
    }
}
