/*
 * Gives managed code the next level of the same dual COM dialog interface. It repeats all 17
 * members of IAMEdmComDlg3 with new, keeping their order, signatures and DispIds, then appends
 * RunDialogEx as its only added member. The repetition is what gives the inherited methods slots
 * in this interface's own vtable, ahead of RunDialogEx, because a ComImport interface gets slots
 * only for members it declares. A caller holding an IAMEdmComDlg4 reference can therefore call
 * every older dialog method and the new one through the same pointer. Declaration order is
 * significant throughout the file.
 */
namespace FenveTor.IxvoRa.Interop.AMEdmUI
{

    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    
    
    /// <summary>
    /// Interface IAMEdmComDlg4
    /// </summary>
    [ComImportAttribute()]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [GuidAttribute("06079CCC-34C9-4CD0-9C27-5C4C799A43C1")]
    public interface IAMEdmComDlg4 : IAMEdmComDlg3
    {
        
        /// <summary>
        /// This is the first of the 17 redeclared members. Its position, not its name, decides the
        /// vtable slot used by early-bound calls, while the DispId decides the member for IDispatch
        /// calls.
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
        /// This returns its result as an IDispatch wrapped as object. RunDialogEx at the end takes
        /// the same five arguments but hands its result back through a ref VARIANT instead.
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
        /// Repository must be an object the runtime can expose as the AMDocumentRepository
        /// interface pointer. A null ExtDllFile reaches the callee as a null BSTR.
        /// </summary>
        [DispIdAttribute(0x60020002)]
        new void RegisterExtensions(
                        [InAttribute()] int ParentWindow, 
                        [InAttribute()] [MarshalAsAttribute(UnmanagedType.Interface)] 
                        FenveTor.IxvoRa.Interop.AMEdm.AMDocumentRepository Repository, 
                        [InAttribute()] [MarshalAsAttribute(UnmanagedType.BStr)] 
                        string ExtDllFile);
        
        /// <summary>
        /// Like RegisterExtensions and Roles, this has no optional parameters.
        /// </summary>
        [DispIdAttribute(0x60020003)]
        new void Permissions(
                        [InAttribute()] [MarshalAsAttribute(UnmanagedType.IDispatch)] 
                        object Object, 
                        [InAttribute()] int ParentWindow);
        
        /// <summary>
        /// AMServices and Flags come last and are optional, so a C# call may stop after
        /// ParentWindow. An explicit null AMServices also crosses as a null dispatch pointer.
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
        /// Document1 and Document2 are VARIANTs passed by reference. An omitted one becomes null
        /// and marshals as an empty VARIANT. ParentWindow is the only required argument.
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
        /// The Document argument must be marshalable as IDispatch. Flags falls back to 0 when
        /// omitted.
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
        /// This shares View's signature and differs only in its DispId and slot.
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
        /// This closes the 0x6002 DispId run, whose nine ids are consecutive from 0x60020000.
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
        /// This begins the 0x6003 DispId prefix, which the next five members share. Each id is
        /// copied unchanged from IAMEdmComDlg3.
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
        /// This takes the same arguments as Collections and returns IDispatch wrapped as object.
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
        /// This has the same signature as Users, with the next DispId and slot.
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
        /// This is the fourth consecutive member that returns an IDispatch result.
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
        /// When PageName is omitted, the string "0" is sent as a BSTR. The window handle parameter
        /// is named hParentWindow but is still a by-value int.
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
        /// This has only two required arguments, with nothing optional.
        /// </summary>
        [DispIdAttribute(0x60030005)]
        new void Roles(
                        [InAttribute()] [MarshalAsAttribute(UnmanagedType.IDispatch)] 
                        object Object, 
                        [InAttribute()] int hParentWindow);
        
        /// <summary>
        /// Scope is a VARIANT that is Optional without a default value, so omitting it from C#
        /// sends a missing-parameter marker rather than an empty VARIANT. Repository is typed as
        /// IDispatch here.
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
        /// This is the last inherited member. RunDialogEx must follow it so the new method takes
        /// the slot right after the inherited ones.
        /// </summary>
        [DispIdAttribute(0x60040001)]
        new void RolesEx(
                        [InAttribute()] [MarshalAsAttribute(UnmanagedType.IDispatch)] 
                        object Object, 
                        [InAttribute()] int hParentWindow, 
						[Optional()] [IDispatchConstantAttribute()]
                        [InAttribute()] [MarshalAsAttribute(UnmanagedType.IDispatch)] 
                        object AMServices);
        
        /// <summary>
        /// This is the only member without new and the only one with the 0x60050000 DispId prefix.
        /// Unlike RunDialog, AMServices and Flags are required here. The result comes back in pvar,
        /// a VARIANT passed in and out by reference, so callers pass a ref variable and read it
        /// after the call; the method itself returns nothing.
        /// </summary>
        [DispIdAttribute(0x60050000)]
        void RunDialogEx(
                        [InAttribute()] [MarshalAsAttribute(UnmanagedType.IDispatch)] 
                        object HostObject, 
                        [InAttribute()] AMEDM_DLG_TYPE Type, 
                        [InAttribute()] int ParentWindow, 
                        [InAttribute()] [MarshalAsAttribute(UnmanagedType.IDispatch)] 
                        object AMServices, 
                        [InAttribute()] int Flags, 
                        [InAttribute()] [OutAttribute()] [MarshalAsAttribute(UnmanagedType.Struct)] 
                        ref object pvar);
    }
}
