/*
 * Declares a managed proxy for a COM class that manages the parts of a hybrid document: creating,
 * importing, attaching, detaching and deleting them, plus converting a document to a hybrid from a
 * template. Construction instantiates the COM object registered under the GUID. Every member is
 * extern with a runtime-provided implementation, so calls go straight through COM interop. Init
 * receives the hybrid document as an interface pointer. The part methods take and return
 * AMDocument interface pointers, which come back to managed code as runtime-callable wrappers.
 */
namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
    using FenveTor.IxvoRa.Interop.AMEdm;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The type library flags mark this class creatable but, unlike the briefcase extender, not
    /// hidden. ClassInterfaceType.None leaves callers to use the implemented interfaces.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("3E1D570D-F563-4957-9B58-534098AB624D"), ClassInterface(ClassInterfaceType.None)]
    public class ICHybridExtenderClass : IICHybridExtender, ICHybridExtender, IICHybridExtender2
    {
        /// <summary>
        /// Optional arguments work as in the briefcase extender: ParentWindow defaults to 0, and an
        /// omitted Services is passed as a DispatchWrapper around null.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020000)]
        public virtual extern void Init([In, MarshalAs(UnmanagedType.Interface)] IAMHybridDocument HybridDocument, [Optional, In, DefaultParameterValue(0)] int ParentWindow, [Optional, In, IDispatchConstant, MarshalAs(UnmanagedType.IDispatch)] object Services);
        /// <summary>
        /// PartName has a C# default, so callers may omit it. The returned AMDocument is marshaled
        /// as an interface pointer rather than IDispatch.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x60020001), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern AMDocument CreatePart([In, MarshalAs(UnmanagedType.BStr)] string PartName = "");
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020002)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AMDocument ImportPart([In, MarshalAs(UnmanagedType.BStr)] string FilePath);
        [DispId(0x60020003), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AMDocument AttachPart([In, MarshalAs(UnmanagedType.Interface)] AMDocument Document);
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x60020004), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern AMDocument DetachPart([In, MarshalAs(UnmanagedType.Interface)] AMDocument Part, [Optional, In, MarshalAs(UnmanagedType.Interface)] AMDocumentType Type);
        [DispId(0x60020005), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void DeletePart([In, MarshalAs(UnmanagedType.Interface)] AMDocument Part);
        /// <summary>
        /// These explicit implementations give IICHybridExtender2 its own extern entry points with
        /// the same signatures as the public members. A call made through an IICHybridExtender2
        /// reference binds here, not to the public virtual methods, and these declarations carry no
        /// DispId.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IICHybridExtender2.Init([In, MarshalAs(UnmanagedType.Interface)] IAMHybridDocument HybridDocument, [Optional, In, DefaultParameterValue(0)] int ParentWindow, [Optional, In, IDispatchConstant, MarshalAs(UnmanagedType.IDispatch)] object Services);
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern AMDocument IICHybridExtender2.CreatePart([In, MarshalAs(UnmanagedType.BStr)] string PartName = "");
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern AMDocument IICHybridExtender2.ImportPart([In, MarshalAs(UnmanagedType.BStr)] string FilePath);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern AMDocument IICHybridExtender2.AttachPart([In, MarshalAs(UnmanagedType.Interface)] AMDocument Document);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern AMDocument IICHybridExtender2.DetachPart([In, MarshalAs(UnmanagedType.Interface)] AMDocument Part, [Optional, In, MarshalAs(UnmanagedType.Interface)] AMDocumentType Type);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IICHybridExtender2.DeletePart([In, MarshalAs(UnmanagedType.Interface)] AMDocument Part);
        /// <summary>
        /// Convert2Hybrid is callable on the class itself and takes the template as IDispatch.
        /// Unlike the other public members, it carries no DispId attribute.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Convert2Hybrid([In, MarshalAs(UnmanagedType.IDispatch)] object DocTempate);
    }
}
