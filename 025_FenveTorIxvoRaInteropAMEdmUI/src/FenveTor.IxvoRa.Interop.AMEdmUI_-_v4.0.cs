/*
 * Declares a managed runtime callable wrapper for a creatable COM class, so .NET code can
 * construct it with new and call it through any of the five listed interfaces. Every member is an
 * extern InternalCall with no body, and the runtime forwards each call into the COM object.
 * Documents and folders cross as interface pointers, strings as BSTRs and object parameters as
 * VARIANTs. The class keeps no managed fields, so any state that one call sets and another reads
 * lives inside the COM object. Members repeated under IICPrjCopyExtender2, 3 and 4 are explicit
 * implementations that route each call through that interface's own slot, while public members
 * serve callers holding the class type.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using AMEdm = FenveTor.IxvoRa.Interop.AMEdm;

namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
    /// <summary>
    /// ClassInterfaceType.None generates no class interface, so COM clients reach members only
    /// through the listed interfaces. Guid is the class identifier the runtime uses to create the
    /// COM object when the class is instantiated, and ComImport marks the type as defined in COM
    /// rather than in .NET.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("B4A71694-2688-4a53-B911-047FA10DE00A")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComImport]
    public class ICPrjCopyExtenderClass : IICPrjCopyExtender, ICPrjCopyExtender, IICPrjCopyExtender2, IICPrjCopyExtender3, IICPrjCopyExtender4

    {
        /// <summary>
        /// ParentWindow defaults to 0 and Services carries an IDispatch default when omitted, so a
        /// C# caller can write Init(doc). The DispIds on this and the next seven methods run
        /// consecutively from 1610743808 to 1610743815 and identify these members when they are
        /// invoked late-bound through IDispatch.
        /// </summary>
        [DispId(1610743808)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void Init([In, MarshalAs(UnmanagedType.Interface)] AMEdm.AMDocument Document, [Optional, DefaultParameterValue(0), In] int ParentWindow, [Optional, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant, In] object Services);

        /// <summary>
        /// MasterDoc is optional with no explicit default, and UnlockMasterDocument below takes the
        /// same optional argument.
        /// </summary>
        [DispId(1610743809)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void LockMasterDocument([Optional, MarshalAs(UnmanagedType.Interface), In] AMEdm.AMDocument MasterDoc);

        [DispId(1610743810)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void UnlockMasterDocument([Optional, MarshalAs(UnmanagedType.Interface), In] AMEdm.AMDocument MasterDoc);

        /// <summary>
        /// UnlockFromProject and DiscardFromProject take no arguments, so they act only on state
        /// the COM object already holds.
        /// </summary>
        [DispId(1610743811)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void UnlockFromProject();

        [DispId(1610743812)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void DiscardFromProject();

        /// <summary>
        /// ProjectCopyChanged defaults to true, so a call that omits it passes true, and false must
        /// be written out explicitly.
        /// </summary>
        [DispId(1610743813)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void ReleaseToMaster([Optional, MarshalAs(UnmanagedType.Interface), In] AMEdm.AMDocument MasterDoc, [Optional, DefaultParameterValue(true), In] bool ProjectCopyChanged);

        [DispId(1610743814)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void ConfirmMerged();

        [DispId(1610743815)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void ConfirmSuperseded();

        /// <summary>
        /// Explicit implementation for IICPrjCopyExtender2: a call made through a reference typed
        /// as that interface lands here instead of on the public Init and goes to that interface's
        /// slot. The eight members from here to ConfirmSuperseded mirror the public ones above with
        /// identical marshaling, so any signature change must be made in every copy.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjCopyExtender2.Init([In, MarshalAs(UnmanagedType.Interface)] AMEdm.AMDocument Document, [Optional, DefaultParameterValue(0), In] int ParentWindow, [Optional, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant, In] object Services);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjCopyExtender2.LockMasterDocument([Optional, MarshalAs(UnmanagedType.Interface), In] AMEdm.AMDocument MasterDoc);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjCopyExtender2.UnlockMasterDocument([Optional, MarshalAs(UnmanagedType.Interface), In] AMEdm.AMDocument MasterDoc);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjCopyExtender2.UnlockFromProject();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjCopyExtender2.DiscardFromProject();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjCopyExtender2.ReleaseToMaster([Optional, MarshalAs(UnmanagedType.Interface), In] AMEdm.AMDocument MasterDoc, [Optional, DefaultParameterValue(true), In] bool ProjectCopyChanged);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjCopyExtender2.ConfirmMerged();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjCopyExtender2.ConfirmSuperseded();

        /// <summary>
        /// The public members suffixed 2 carry no DispId and have no explicit copies for
        /// IICPrjCopyExtender2. IICPrjCopyExtender3 and IICPrjCopyExtender4 each get their own
        /// explicit copies further down.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void UnlockProjectCopyDocument2();

        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void LockMasterDocument2([Optional, MarshalAs(UnmanagedType.Interface), In] AMEdm.AMDocument MasterDocument);

        /// <summary>
        /// vbUpdateMaster is an out parameter written by the COM object. The caller must supply a
        /// variable, and the value it receives comes only from the unmanaged side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void UnlockMasterDocument2([MarshalAs(UnmanagedType.Interface), In] AMEdm.AMDocument MasterDocument, out bool vbUpdateMaster);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void ProcessExistingMasterDocument2([MarshalAs(UnmanagedType.Interface), In] AMEdm.AMDocument MasterDocument, out bool vbUpdateMaster);

        /// <summary>
        /// ProjectID crosses as a BSTR, and TargetFolder comes back as an interface pointer that
        /// the runtime wraps before handing it to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void CalculateTargetFolder2([MarshalAs(UnmanagedType.BStr), In] string ProjectID, [MarshalAs(UnmanagedType.Interface)] out AMEdm.IAMFolder TargetFolder);

        /// <summary>
        /// RefDocs is returned as a VARIANT and converted to a managed object, so its runtime type
        /// depends on what the COM object stores in it. Type and dummy are passed by value as
        /// 32-bit integers.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void CollectProjectCopyReferences2([In] int Type, [In] int dummy, [MarshalAs(UnmanagedType.Struct)] out object RefDocs);

        /// <summary>
        /// saRefInfo and saNewIDs travel by reference as VARIANTs, so callers must pass assignable
        /// variables with ref rather than plain values.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void UpdateMasterReferences2([MarshalAs(UnmanagedType.Interface), In] AMEdm.AMDocument MasterDocument, [In] int Type, [MarshalAs(UnmanagedType.Struct), In] ref object saRefInfo, [MarshalAs(UnmanagedType.Struct), In] ref object saNewIDs);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void UpdateMasterModified2([In, MarshalAs(UnmanagedType.Interface)] AMEdm.AMDocument MasterDocument, [MarshalAs(UnmanagedType.Interface), In] AMEdm.AMDocument ProjectCopyDocument);

        /// <summary>
        /// Both documents cross as interface pointers and TargetProjectID as a BSTR, in
        /// from-then-to order.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void RedirectProjectDocuments2([MarshalAs(UnmanagedType.Interface), In] AMEdm.AMDocument FromDoc, [MarshalAs(UnmanagedType.Interface), In] AMEdm.AMDocument ToDoc, [MarshalAs(UnmanagedType.BStr), In] string TargetProjectID);

        /// <summary>
        /// Each object identifier crosses as a BSTR next to its ID collection, which goes by
        /// reference as a VARIANT, in old-then-new order. Because OldIDs and NewIDs share a type,
        /// as do OldObjID and NewObjID, swapped arguments still compile.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void CopyReferencesToProjectCopy2([In, MarshalAs(UnmanagedType.BStr)] string OldObjID, [MarshalAs(UnmanagedType.Struct), In] ref object OldIDs, [In, MarshalAs(UnmanagedType.BStr)] string NewObjID, [MarshalAs(UnmanagedType.Struct), In] ref object NewIDs);

        /// <summary>
        /// Start of the IICPrjCopyExtender3 explicit block. It repeats the eight base members and
        /// then the ten members suffixed 2, and each one routes to that interface's slots with
        /// marshaling matching its public counterpart.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjCopyExtender3.Init([In, MarshalAs(UnmanagedType.Interface)] AMEdm.AMDocument Document, [Optional, DefaultParameterValue(0), In] int ParentWindow, [Optional, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant, In] object Services);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjCopyExtender3.LockMasterDocument([Optional, MarshalAs(UnmanagedType.Interface), In] AMEdm.AMDocument MasterDoc);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjCopyExtender3.UnlockMasterDocument([Optional, MarshalAs(UnmanagedType.Interface), In] AMEdm.AMDocument MasterDoc);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjCopyExtender3.UnlockFromProject();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjCopyExtender3.DiscardFromProject();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjCopyExtender3.ReleaseToMaster([Optional, MarshalAs(UnmanagedType.Interface), In] AMEdm.AMDocument MasterDoc, [Optional, DefaultParameterValue(true), In] bool ProjectCopyChanged);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjCopyExtender3.ConfirmMerged();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjCopyExtender3.ConfirmSuperseded();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjCopyExtender3.UnlockProjectCopyDocument2();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjCopyExtender3.LockMasterDocument2([Optional, MarshalAs(UnmanagedType.Interface), In] AMEdm.AMDocument MasterDocument);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjCopyExtender3.UnlockMasterDocument2([MarshalAs(UnmanagedType.Interface), In] AMEdm.AMDocument MasterDocument, out bool vbUpdateMaster);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjCopyExtender3.ProcessExistingMasterDocument2([MarshalAs(UnmanagedType.Interface), In] AMEdm.AMDocument MasterDocument, out bool vbUpdateMaster);
 
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjCopyExtender3.CalculateTargetFolder2([MarshalAs(UnmanagedType.BStr), In] string ProjectID, [MarshalAs(UnmanagedType.Interface)] out AMEdm.IAMFolder TargetFolder);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjCopyExtender3.CollectProjectCopyReferences2([In] int Type, [In] int dummy, [MarshalAs(UnmanagedType.Struct)] out object RefDocs);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjCopyExtender3.UpdateMasterReferences2([MarshalAs(UnmanagedType.Interface), In] AMEdm.AMDocument MasterDocument, [In] int Type, [MarshalAs(UnmanagedType.Struct), In] ref object saRefInfo, [MarshalAs(UnmanagedType.Struct), In] ref object saNewIDs);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjCopyExtender3.UpdateMasterModified2([In, MarshalAs(UnmanagedType.Interface)] AMEdm.AMDocument MasterDocument, [MarshalAs(UnmanagedType.Interface), In] AMEdm.AMDocument ProjectCopyDocument);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjCopyExtender3.RedirectProjectDocuments2([MarshalAs(UnmanagedType.Interface), In] AMEdm.AMDocument FromDoc, [MarshalAs(UnmanagedType.Interface), In] AMEdm.AMDocument ToDoc, [MarshalAs(UnmanagedType.BStr), In] string TargetProjectID);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjCopyExtender3.CopyReferencesToProjectCopy2([In, MarshalAs(UnmanagedType.BStr)] string OldObjID, [MarshalAs(UnmanagedType.Struct), In] ref object OldIDs, [In, MarshalAs(UnmanagedType.BStr)] string NewObjID, [MarshalAs(UnmanagedType.Struct), In] ref object NewIDs);

        /// <summary>
        /// LockMaster defaults to false, so linking without the second argument passes false.
        /// IICPrjCopyExtender4 repeats this member explicitly below, while the IICPrjCopyExtender3
        /// block has no copy of it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void LinkToMaster([MarshalAs(UnmanagedType.Interface), In] AMEdm.AMDocument MasterDocument, [Optional, DefaultParameterValue(false), In] bool LockMaster);

        /// <summary>
        /// Start of the IICPrjCopyExtender4 explicit block: the eight base members, the ten
        /// suffixed 2 and LinkToMaster, nineteen in all. Each keeps the marshaling of its public
        /// counterpart.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjCopyExtender4.Init([In, MarshalAs(UnmanagedType.Interface)] AMEdm.AMDocument Document, [Optional, DefaultParameterValue(0), In] int ParentWindow, [Optional, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant, In] object Services);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjCopyExtender4.LockMasterDocument([Optional, MarshalAs(UnmanagedType.Interface), In] AMEdm.AMDocument MasterDoc);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjCopyExtender4.UnlockMasterDocument([Optional, MarshalAs(UnmanagedType.Interface), In] AMEdm.AMDocument MasterDoc);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjCopyExtender4.UnlockFromProject();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjCopyExtender4.DiscardFromProject();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjCopyExtender4.ReleaseToMaster([Optional, MarshalAs(UnmanagedType.Interface), In] AMEdm.AMDocument MasterDoc, [Optional, DefaultParameterValue(true), In] bool ProjectCopyChanged);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjCopyExtender4.ConfirmMerged();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjCopyExtender4.ConfirmSuperseded();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjCopyExtender4.UnlockProjectCopyDocument2();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjCopyExtender4.LockMasterDocument2([Optional, MarshalAs(UnmanagedType.Interface), In] AMEdm.AMDocument MasterDocument);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjCopyExtender4.UnlockMasterDocument2([MarshalAs(UnmanagedType.Interface), In] AMEdm.AMDocument MasterDocument, out bool vbUpdateMaster);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjCopyExtender4.ProcessExistingMasterDocument2([MarshalAs(UnmanagedType.Interface), In] AMEdm.AMDocument MasterDocument, out bool vbUpdateMaster);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjCopyExtender4.CalculateTargetFolder2([MarshalAs(UnmanagedType.BStr), In] string ProjectID, [MarshalAs(UnmanagedType.Interface)] out AMEdm.IAMFolder TargetFolder);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjCopyExtender4.CollectProjectCopyReferences2([In] int Type, [In] int dummy, [MarshalAs(UnmanagedType.Struct)] out object RefDocs);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjCopyExtender4.UpdateMasterReferences2([MarshalAs(UnmanagedType.Interface), In] AMEdm.AMDocument MasterDocument, [In] int Type, [MarshalAs(UnmanagedType.Struct), In] ref object saRefInfo, [MarshalAs(UnmanagedType.Struct), In] ref object saNewIDs);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjCopyExtender4.UpdateMasterModified2([In, MarshalAs(UnmanagedType.Interface)] AMEdm.AMDocument MasterDocument, [MarshalAs(UnmanagedType.Interface), In] AMEdm.AMDocument ProjectCopyDocument);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjCopyExtender4.RedirectProjectDocuments2([MarshalAs(UnmanagedType.Interface), In] AMEdm.AMDocument FromDoc, [MarshalAs(UnmanagedType.Interface), In] AMEdm.AMDocument ToDoc, [MarshalAs(UnmanagedType.BStr), In] string TargetProjectID);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjCopyExtender4.CopyReferencesToProjectCopy2([In, MarshalAs(UnmanagedType.BStr)] string OldObjID, [MarshalAs(UnmanagedType.Struct), In] ref object OldIDs, [In, MarshalAs(UnmanagedType.BStr)] string NewObjID, [MarshalAs(UnmanagedType.Struct), In] ref object NewIDs);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IICPrjCopyExtender4.LinkToMaster([MarshalAs(UnmanagedType.Interface), In] AMEdm.AMDocument MasterDocument, [Optional, DefaultParameterValue(false), In] bool LockMaster);

        /// <summary>
        /// UnlockMaster defaults to true while LinkToMaster's LockMaster defaults to false, so a
        /// link made with defaults passes false and an unlink made with defaults passes true.
        /// UnlinkFromMaster, RequireMerge and UndoMakeObsolete appear only as public declarations,
        /// with no explicit copies.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void UnlinkFromMaster([Optional, DefaultParameterValue(true), In] bool UnlockMaster);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void RequireMerge();

        /// <summary>
        /// Takes no arguments and returns nothing. A failure HRESULT from the COM object reaches
        /// the caller only as an exception raised by the runtime, which holds for every member of
        /// this class.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void UndoMakeObsolete();
    }
}
