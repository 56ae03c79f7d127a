/*
 * Declares the .NET view of a dual COM interface, so managed code can call an external component's
 * dialog operations either through its vtable or through IDispatch. Every member is redeclared
 * with new from its base interfaces, and the interface adds none of its own. The redeclaration
 * matters because COM interop gives a ComImport interface vtable slots only for the members it
 * declares, in declaration order, so dropping or reordering one shifts every later slot. Each
 * DispId must match the component's type library for late-bound calls. Most methods take a target
 * object, a parent window value, and optional AMServices and Flags arguments.
 */
#pragma warning disable 1591

namespace FenveTor.IxvoRa.Interop.AMEdmUI
{

    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    
    
    /// <summary>
    /// Interface IAMEdmComDlg3
    /// </summary>
    [ComImportAttribute()]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [GuidAttribute("CC74B865-2C95-4B30-A4F0-1FA9AC7E2FC6")]
    public interface IAMEdmComDlg3 : IAMEdmComDlg2
    {
        /// <summary>
        /// This must stay the first declared member, so it takes the first slot after the IUnknown
        /// and IDispatch slots that a dual interface begins with. Object is marshaled as an
        /// IDispatch pointer. An omitted AMServices sends a null dispatch pointer because of
        /// IDispatchConstant, and an omitted Flags sends 0.
        /// </summary>
        [DispIdAttribute(0x60020000)]
        new void Properties(
                        [InAttribute()] [MarshalAsAttribute(UnmanagedType.IDispatch)] 
                        object Object, 
                        [InAttribute()] int ParentWindow, 
						[Optional()] [IDispatchConstantAttribute()]
                        [InAttribute()] [MarshalAsAttribute(UnmanagedType.IDispatch)] 
                        object AMServices, 
						[Optional()] [DefaultParameterValueAttribute(0)]
                        [InAttribute()] int Flags);
        
        /// <summary>
        /// Unlike Properties, this returns a value: an IDispatch pointer that the runtime wraps as
        /// object, which callers cast or use late-bound. Type carries an AMEDM_DLG_TYPE value
        /// across as its underlying integer.
        /// </summary>
        [DispIdAttribute(0x60020001)]
        [return: MarshalAsAttribute(UnmanagedType.IDispatch)]
        new object RunDialog(
                        [InAttribute()] [MarshalAsAttribute(UnmanagedType.IDispatch)] 
                        object HostObject, 
                        [InAttribute()] AMEDM_DLG_TYPE Type, 
                        [InAttribute()] int ParentWindow, 
						[Optional()] [IDispatchConstantAttribute()]
                        [InAttribute()] [MarshalAsAttribute(UnmanagedType.IDispatch)] 
                        object AMServices, 
						[Optional()] [DefaultParameterValueAttribute(0)]
                        [InAttribute()] int Flags);
        
        /// <summary>
        /// This method has no optional arguments, so every call supplies all three. Repository
        /// crosses as a plain interface pointer of the interop type rather than as IDispatch.
        /// ExtDllFile is converted to a BSTR for the duration of the call.
        /// </summary>
        [DispIdAttribute(0x60020002)]
        new void RegisterExtensions(
                        [InAttribute()] int ParentWindow, 
                        [InAttribute()] [MarshalAsAttribute(UnmanagedType.Interface)] 
                        FenveTor.IxvoRa.Interop.AMEdm.AMDocumentRepository Repository, 
                        [InAttribute()] [MarshalAsAttribute(UnmanagedType.BStr)] 
                        string ExtDllFile);
        
        /// <summary>
        /// Only the object and the window value are passed, so there is no way to hand this call an
        /// AMServices or Flags value.
        /// </summary>
        [DispIdAttribute(0x60020003)]
        new void Permissions(
                        [InAttribute()] [MarshalAsAttribute(UnmanagedType.IDispatch)] 
                        object Object, 
                        [InAttribute()] int ParentWindow);
        
        /// <summary>
        /// References, View, DraftPrint and Revisions share one argument shape: an IDispatch
        /// document, the window value, then the two optional trailing arguments. The DispIds
        /// 0x60020000 through 0x60020008 run consecutively across the first nine members.
        /// </summary>
        [DispIdAttribute(0x60020004)]
        new void References(
                        [InAttribute()] [MarshalAsAttribute(UnmanagedType.IDispatch)] 
                        object Document, 
                        [InAttribute()] int ParentWindow, 
						[Optional()] [IDispatchConstantAttribute()]
                        [InAttribute()] [MarshalAsAttribute(UnmanagedType.IDispatch)] 
                        object AMServices, 
						[Optional()] [DefaultParameterValueAttribute(0)]
                        [InAttribute()] int Flags);
        
        /// <summary>
        /// Both documents are VARIANTs passed by reference. Because this is a COM interface, a C#
        /// call may leave out ref here. An omitted document defaults to null, which marshals as an
        /// empty VARIANT.
        /// </summary>
        [DispIdAttribute(0x60020005)]
        new void Compare(
                        [InAttribute()] int ParentWindow, 
						[Optional()] [DefaultParameterValueAttribute(null)]
                        [InAttribute()] [MarshalAsAttribute(UnmanagedType.Struct)] 
                        ref object Document1, 
						[Optional()] [DefaultParameterValueAttribute(null)]
                        [InAttribute()] [MarshalAsAttribute(UnmanagedType.Struct)] 
                        ref object Document2, 
						[Optional()] [IDispatchConstantAttribute()]
                        [InAttribute()] [MarshalAsAttribute(UnmanagedType.IDispatch)] 
                        object AMServices, 
						[Optional()] [DefaultParameterValueAttribute(0)]
                        [InAttribute()] int Flags);
        
        /// <summary>
        /// Same marshaling as References. Only Document and ParentWindow are required.
        /// </summary>
        [DispIdAttribute(0x60020006)]
        new void View(
                        [InAttribute()] [MarshalAsAttribute(UnmanagedType.IDispatch)] 
                        object Document, 
                        [InAttribute()] int ParentWindow, 
						[Optional()] [IDispatchConstantAttribute()]
                        [InAttribute()] [MarshalAsAttribute(UnmanagedType.IDispatch)] 
                        object AMServices, 
						[Optional()] [DefaultParameterValueAttribute(0)]
                        [InAttribute()] int Flags);
        
        /// <summary>
        /// This follows the References pattern. Flags defaults to 0 when a caller stops after
        /// AMServices or ParentWindow.
        /// </summary>
        [DispIdAttribute(0x60020007)]
        new void DraftPrint(
                        [InAttribute()] [MarshalAsAttribute(UnmanagedType.IDispatch)] 
                        object Document, 
                        [InAttribute()] int ParentWindow, 
						[Optional()] [IDispatchConstantAttribute()]
                        [InAttribute()] [MarshalAsAttribute(UnmanagedType.IDispatch)] 
                        object AMServices, 
						[Optional()] [DefaultParameterValueAttribute(0)]
                        [InAttribute()] int Flags);
        
        /// <summary>
        /// This is the last member in the 0x6002 DispId run. Its signature matches View and
        /// DraftPrint.
        /// </summary>
        [DispIdAttribute(0x60020008)]
        new void Revisions(
                        [InAttribute()] [MarshalAsAttribute(UnmanagedType.IDispatch)] 
                        object Document, 
                        [InAttribute()] int ParentWindow, 
						[Optional()] [IDispatchConstantAttribute()]
                        [InAttribute()] [MarshalAsAttribute(UnmanagedType.IDispatch)] 
                        object AMServices, 
						[Optional()] [DefaultParameterValueAttribute(0)]
                        [InAttribute()] int Flags);
        
        /// <summary>
        /// The DispId prefix changes to 0x60030000 here and the low part restarts at zero. The
        /// value still has to match the type library exactly. Like RunDialog, this returns an
        /// IDispatch result.
        /// </summary>
        [DispIdAttribute(0x60030000)]
        [return: MarshalAsAttribute(UnmanagedType.IDispatch)]
        new object Collections(
                        [InAttribute()] [MarshalAsAttribute(UnmanagedType.IDispatch)] 
                        object Object, 
                        [InAttribute()] int ParentWindow, 
						[Optional()] [IDispatchConstantAttribute()]
                        [InAttribute()] [MarshalAsAttribute(UnmanagedType.IDispatch)] 
                        object AMServices, 
						[Optional()] [DefaultParameterValueAttribute(0)]
                        [InAttribute()] int Flags);
        
        /// <summary>
        /// This takes the same arguments as Collections and also returns an IDispatch wrapped as
        /// object.
        /// </summary>
        [DispIdAttribute(0x60030001)]
        [return: MarshalAsAttribute(UnmanagedType.IDispatch)]
        new object Users(
                        [InAttribute()] [MarshalAsAttribute(UnmanagedType.IDispatch)] 
                        object Object, 
                        [InAttribute()] int ParentWindow, 
						[Optional()] [IDispatchConstantAttribute()]
                        [InAttribute()] [MarshalAsAttribute(UnmanagedType.IDispatch)] 
                        object AMServices, 
						[Optional()] [DefaultParameterValueAttribute(0)]
                        [InAttribute()] int Flags);
        
        /// <summary>
        /// This has the Collections signature; its DispId ends in 2 within the 0x6003 run.
        /// </summary>
        [DispIdAttribute(0x60030002)]
        [return: MarshalAsAttribute(UnmanagedType.IDispatch)]
        new object Baselines(
                        [InAttribute()] [MarshalAsAttribute(UnmanagedType.IDispatch)] 
                        object Object, 
                        [InAttribute()] int ParentWindow, 
						[Optional()] [IDispatchConstantAttribute()]
                        [InAttribute()] [MarshalAsAttribute(UnmanagedType.IDispatch)] 
                        object AMServices, 
						[Optional()] [DefaultParameterValueAttribute(0)]
                        [InAttribute()] int Flags);
        
        /// <summary>
        /// This is the last of the four IDispatch-returning members in the 0x6003 run.
        /// </summary>
        [DispIdAttribute(0x60030003)]
        [return: MarshalAsAttribute(UnmanagedType.IDispatch)]
        new object DocTypes(
                        [InAttribute()] [MarshalAsAttribute(UnmanagedType.IDispatch)] 
                        object Object, 
                        [InAttribute()] int ParentWindow, 
						[Optional()] [IDispatchConstantAttribute()]
                        [InAttribute()] [MarshalAsAttribute(UnmanagedType.IDispatch)] 
                        object AMServices, 
						[Optional()] [DefaultParameterValueAttribute(0)]
                        [InAttribute()] int Flags);
        
        /// <summary>
        /// A fifth argument, PageName, is a BSTR whose default when omitted is the one-character
        /// string "0", not an empty or null string. The window parameter is named hParentWindow but
        /// is marshaled as the same int.
        /// </summary>
        [DispIdAttribute(0x60030004)]
        new void PropertyPage(
                        [InAttribute()] [MarshalAsAttribute(UnmanagedType.IDispatch)] 
                        object Object, 
                        [InAttribute()] int hParentWindow, 
						[Optional()] [IDispatchConstantAttribute()]
                        [InAttribute()] [MarshalAsAttribute(UnmanagedType.IDispatch)] 
                        object AMServices, 
						[Optional()] [DefaultParameterValueAttribute(0)]
                        [InAttribute()] int Flags, 
						[Optional()] [DefaultParameterValueAttribute("0")]
                        [InAttribute()] [MarshalAsAttribute(UnmanagedType.BStr)] 
                        string PageName);
        
        /// <summary>
        /// This has two required arguments and no optional ones, like Permissions.
        /// </summary>
        [DispIdAttribute(0x60030005)]
        new void Roles(
                        [InAttribute()] [MarshalAsAttribute(UnmanagedType.IDispatch)] 
                        object Object, 
                        [InAttribute()] int hParentWindow);
        
        /// <summary>
        /// The DispId prefix moves to 0x60040000. Here Repository is an IDispatch object, unlike
        /// the typed interface pointer in RegisterExtensions. Scope is a VARIANT marked Optional
        /// with no default, so a C# caller that omits it sends a missing-parameter marker rather
        /// than null.
        /// </summary>
        [DispIdAttribute(0x60040000)]
        [return: MarshalAsAttribute(UnmanagedType.IDispatch)]
        new object Reports(
                        [InAttribute()] [MarshalAsAttribute(UnmanagedType.IDispatch)] 
                        object Repository, 
                        [InAttribute()] int ParentWindow, 
						[Optional()] [IDispatchConstantAttribute()]
                        [InAttribute()] [MarshalAsAttribute(UnmanagedType.IDispatch)] 
                        object AMServices, 
						[Optional()] [DefaultParameterValueAttribute(0)]
                        [InAttribute()] int Flags, 
						[Optional()]
                        [InAttribute()] [MarshalAsAttribute(UnmanagedType.Struct)] 
                        object Scope);
        
        /// <summary>
        /// This is the last slot of the interface. AMServices is optional here, but there is no
        /// Flags argument at all.
        /// </summary>
        [DispIdAttribute(0x60040001)]
        new void RolesEx(
                        [InAttribute()] [MarshalAsAttribute(UnmanagedType.IDispatch)] 
                        object Object, 
                        [InAttribute()] int hParentWindow, 
						[Optional()] [IDispatchConstantAttribute()]
                        [InAttribute()] [MarshalAsAttribute(UnmanagedType.IDispatch)] 
                        object AMServices);
    }
}
#pragma warning restore 1591
