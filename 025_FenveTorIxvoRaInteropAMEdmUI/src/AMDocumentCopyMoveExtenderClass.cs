/*
 * Wraps a COM object through runtime interop. Creating an instance makes the runtime create the
 * COM object registered under the class GUID. Every method is an extern with no managed body, so
 * each call goes to that object with its arguments marshalled as the attributes state. Four
 * numbered interface versions are listed, and each later one repeats earlier members and adds
 * more, so the same native operations can be reached through several interface types. Copy,
 * Derive, Replace and Move take only a target folder, and Init is the one member that accepts a
 * document.
 */
namespace FenveTor.IxvoRa.Interop.AMEdmUI {
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    using System;
    using FenveTor.IxvoRa.Interop.AMEdm;
    
    /// <summary>
    /// The type library flags mark the class as creatable, hidden and restricted.
    /// ClassInterfaceType.None means no class interface is generated, so callers reach the object
    /// only through its listed interfaces. ComImport tells the runtime the type is defined in COM
    /// rather than in managed code, which is why every member below can be an extern without a
    /// body.
    /// </summary>
    [TypeLibTypeAttribute((TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FRestricted))]
    [GuidAttribute("3FE65961-2731-4E40-AB33-FE64EDC2E3E0")]
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    [ComImportAttribute()]
    public class AMDocumentCopyMoveExtenderClass : AMDocumentCopyMoveExtender, IAMDocumentCopyMoveExtender, IAMDocumentCopyMoveExtender2, IAMDocumentCopyMoveExtender3, IAMDocumentCopyMoveExtender4 {
        
        /// <summary>
        /// The public virtual members answer calls made on the class type itself and through any
        /// listed interface whose member is not implemented explicitly further down. The explicit
        /// members answer only calls made through their own interface type. ParentWindow becomes 0
        /// when a caller omits it, and an omitted Services arrives as an IDispatch wrapper around
        /// null.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void Init([In] [MarshalAs(UnmanagedType.Interface)] AMDocument Document, [In] [Optional] [DefaultParameterValue(0)] int ParentWindow, [In] [Optional] [MarshalAs(UnmanagedType.IDispatch)] [IDispatchConstant()] object Services);
        
        /// <summary>
        /// Copy, Derive and Replace each hand the target folder to the COM object and return the
        /// document it gives back, marshalled as an interface pointer.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AMDocument Copy([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AMDocument Derive([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AMDocument Replace([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);
        
        /// <summary>
        /// Move returns nothing, so a caller learns of a failure only through the exception the
        /// runtime raises from the COM call's error result.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void Move([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);
        
        /// <summary>
        /// DestinationFolder is passed by reference in both directions, so the COM object may hand
        /// back a different folder. After the call, the caller's variable holds whichever folder
        /// the native side left in it.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeCopyWithReferences([In] [MarshalAs(UnmanagedType.Interface)] AMDocument OldParentDocument, [In] [MarshalAs(UnmanagedType.Interface)] AMDocument NewParentDocument, [In] [Out] [MarshalAs(UnmanagedType.Interface)] ref IAMFolder DestinationFolder);
        
        /// <summary>
        /// Takes three documents and returns nothing. Unlike BeforeCopyWithReferences, it has no
        /// by-reference parameter, so it cannot change anything the caller holds.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void AfterCopyWithReferences([In] [MarshalAs(UnmanagedType.Interface)] AMDocument SourceDocument, [In] [MarshalAs(UnmanagedType.Interface)] AMDocument OldParentDocument, [In] [MarshalAs(UnmanagedType.Interface)] AMDocument NewParentDocument);
        
        /// <summary>
        /// The Ex variants add an int Flags that is passed through to the COM object unchanged.
        /// Nothing here checks or interprets its value.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AMDocument CopyEx([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder, [In] int Flags);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AMDocument DeriveEx([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder, [In] int Flags);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AMDocument ReplaceEx([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder, [In] int Flags);
        
        /// <summary>
        /// Move2 adds a bool beside the target folder. Among the explicit sets below, it is
        /// implemented only for IAMDocumentCopyMoveExtender4.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void Move2([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder, [In] bool IgnoreSecurity);
        
        /// <summary>
        /// This explicit set for IAMDocumentCopyMoveExtender2 covers only Init, Copy, Derive,
        /// Replace and Move. Calls through a reference of that interface type land here rather than
        /// on the public members.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        extern void IAMDocumentCopyMoveExtender2.Init([In] [MarshalAs(UnmanagedType.Interface)] AMDocument Document, [In] [Optional] [DefaultParameterValue(0)] int ParentWindow, [In] [Optional] [MarshalAs(UnmanagedType.IDispatch)] [IDispatchConstant()] object Services);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern AMDocument IAMDocumentCopyMoveExtender2.Copy([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern AMDocument IAMDocumentCopyMoveExtender2.Derive([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern AMDocument IAMDocumentCopyMoveExtender2.Replace([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        extern void IAMDocumentCopyMoveExtender2.Move([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);
        
        /// <summary>
        /// IAMDocumentCopyMoveExtender3 repeats those five members and adds the two reference-copy
        /// members and the three Ex operations, but not Move2.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        extern void IAMDocumentCopyMoveExtender3.Init([In] [MarshalAs(UnmanagedType.Interface)] AMDocument Document, [In] [Optional] [DefaultParameterValue(0)] int ParentWindow, [In] [Optional] [MarshalAs(UnmanagedType.IDispatch)] [IDispatchConstant()] object Services);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern AMDocument IAMDocumentCopyMoveExtender3.Copy([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern AMDocument IAMDocumentCopyMoveExtender3.Derive([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern AMDocument IAMDocumentCopyMoveExtender3.Replace([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        extern void IAMDocumentCopyMoveExtender3.Move([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);
        
        /// <summary>
        /// Same in-out folder contract as the public BeforeCopyWithReferences: the caller's
        /// variable may be replaced by the folder the COM object returns.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        extern void IAMDocumentCopyMoveExtender3.BeforeCopyWithReferences([In] [MarshalAs(UnmanagedType.Interface)] AMDocument OldParentDocument, [In] [MarshalAs(UnmanagedType.Interface)] AMDocument NewParentDocument, [In] [Out] [MarshalAs(UnmanagedType.Interface)] ref IAMFolder DestinationFolder);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        extern void IAMDocumentCopyMoveExtender3.AfterCopyWithReferences([In] [MarshalAs(UnmanagedType.Interface)] AMDocument SourceDocument, [In] [MarshalAs(UnmanagedType.Interface)] AMDocument OldParentDocument, [In] [MarshalAs(UnmanagedType.Interface)] AMDocument NewParentDocument);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern AMDocument IAMDocumentCopyMoveExtender3.CopyEx([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder, [In] int Flags);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern AMDocument IAMDocumentCopyMoveExtender3.DeriveEx([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder, [In] int Flags);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern AMDocument IAMDocumentCopyMoveExtender3.ReplaceEx([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder, [In] int Flags);
        
        /// <summary>
        /// IAMDocumentCopyMoveExtender4 is the widest explicit set, carrying every member of the
        /// third version plus Move2.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        extern void IAMDocumentCopyMoveExtender4.Init([In] [MarshalAs(UnmanagedType.Interface)] AMDocument Document, [In] [Optional] [DefaultParameterValue(0)] int ParentWindow, [In] [Optional] [MarshalAs(UnmanagedType.IDispatch)] [IDispatchConstant()] object Services);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern AMDocument IAMDocumentCopyMoveExtender4.Copy([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern AMDocument IAMDocumentCopyMoveExtender4.Derive([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern AMDocument IAMDocumentCopyMoveExtender4.Replace([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        extern void IAMDocumentCopyMoveExtender4.Move([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);
        
        /// <summary>
        /// As in the earlier versions, DestinationFolder is in-out, so the caller must pass a
        /// variable rather than a value and read it again after the call.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        extern void IAMDocumentCopyMoveExtender4.BeforeCopyWithReferences([In] [MarshalAs(UnmanagedType.Interface)] AMDocument OldParentDocument, [In] [MarshalAs(UnmanagedType.Interface)] AMDocument NewParentDocument, [In] [Out] [MarshalAs(UnmanagedType.Interface)] ref IAMFolder DestinationFolder);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        extern void IAMDocumentCopyMoveExtender4.AfterCopyWithReferences([In] [MarshalAs(UnmanagedType.Interface)] AMDocument SourceDocument, [In] [MarshalAs(UnmanagedType.Interface)] AMDocument OldParentDocument, [In] [MarshalAs(UnmanagedType.Interface)] AMDocument NewParentDocument);

        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern AMDocument IAMDocumentCopyMoveExtender4.CopyEx([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder, [In] int Flags);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern AMDocument IAMDocumentCopyMoveExtender4.DeriveEx([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder, [In] int Flags);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern AMDocument IAMDocumentCopyMoveExtender4.ReplaceEx([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder, [In] int Flags);
        
        /// <summary>
        /// The only explicit implementation of Move2. Like the other void members, it reports
        /// failure only through the exception raised from the COM error result.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        extern void IAMDocumentCopyMoveExtender4.Move2([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder, [In] bool IgnoreSecurity);
    }
}
