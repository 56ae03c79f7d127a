/*
 * Declares the managed signatures of three COM interfaces over the AMEdm document type: two
 * callback (event) interfaces for project-copy operations and one extender interface that starts
 * those operations. The runtime implements every member: ComImport together with
 * MethodImplOptions.InternalCall turns each call into a COM call through the interface pointer, so
 * the bodies are empty. The event interfaces are early-bound only (InterfaceIsIUnknown), and their
 * slots follow declaration order. The extender is dual, so it can also be reached late-bound
 * through its DispIds. No method uses PreserveSig, so a failing HRESULT returned by the COM side
 * surfaces as a managed exception.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
    /// <summary>
    /// Callback contract for project-copy operations. Its members are grouped per operation, mostly
    /// as Initialize, Before, After and Terminate sets. The TypeLibType flags are type-library
    /// metadata only and do not change how calls are made.
    /// </summary>
    [ComImport, Guid("30CF01B2-D1A2-4B64-AAB9-3DC2E2F46CF1"),
     TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FRestricted | TypeLibTypeFlags.FOleAutomation),
     InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IICPrjCopyEvents3 : IICPrjCopyEvents2
    {
        /// <summary>
        /// Slots are assigned in declaration order, so reordering, inserting or removing a member
        /// here shifts every later slot and breaks binding to existing COM implementations.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void InitializeReleaseToMaster();
        /// <summary>
        /// MarshalAs(Interface) passes the document as its own COM interface pointer, not as
        /// IUnknown or IDispatch. The bool crosses as a VARIANT_BOOL, the default for COM interface
        /// methods.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeReleaseToMaster([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc, [In] bool ProjectCopyChanged);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AfterReleaseToMaster([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc, [In] bool ProjectCopyChanged);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void TerminateReleaseToMaster();
        /// <summary>
        /// Unlike the other document-carrying events, the update pair receives the project copy and
        /// not the master. It has no Initialize or Terminate member.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeMasterUpdate([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument ProjectCopyDoc);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AfterMasterUpdate([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument ProjectCopyDoc);
        /// <summary>
        /// All four discard callbacks take no arguments, so a handler learns nothing about the
        /// document from the call itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void InitializeDiscardFromProject();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeDiscardFromProject();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AfterDiscardFromProject();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void TerminateDiscardFromProject();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void InitializeConfirmMerged();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeConfirmMerged([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AfterConfirmMerged([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void TerminateConfirmMerged();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void InitializeConfirmSuperseded();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeConfirmSuperseded([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AfterConfirmSuperseded([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void TerminateConfirmSuperseded();
        /// <summary>
        /// Linking and unlinking declare only Before and After members, without the Initialize and
        /// Terminate bracket used by the other operations.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeLinkToMaster([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AfterLinkToMaster([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeUnlinkFromMaster([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AfterUnlinkFromMaster([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void InitializeRequireMerge();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeRequireMerge([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AfterRequireMerge([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void TerminateRequireMerge();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void InitializeUndoMakeObsolete();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeUndoMakeObsolete([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AfterUndoMakeObsolete([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void TerminateUndoMakeObsolete();
    }

    /// <summary>
    /// Later callback contract. It repeats every member of IICPrjCopyEvents3 with the same
    /// signatures and in the same order, then adds one member. A managed COM interface lays out its
    /// slots only from the members it declares itself. Dropping the repeated members, or letting
    /// their order drift from the base interface, would make calls land in the wrong slots.
    /// </summary>
    [ComImport, Guid("3AE17E49-B789-46A6-BBC4-78D8F301E715"),
     TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FRestricted | TypeLibTypeFlags.FOleAutomation),
     InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IICPrjCopyEvents4 : IICPrjCopyEvents3
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void InitializeReleaseToMaster();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeReleaseToMaster([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc, [In] bool ProjectCopyChanged);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AfterReleaseToMaster([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc, [In] bool ProjectCopyChanged);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void TerminateReleaseToMaster();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeMasterUpdate([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument ProjectCopyDoc);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AfterMasterUpdate([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument ProjectCopyDoc);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void InitializeDiscardFromProject();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeDiscardFromProject();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AfterDiscardFromProject();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void TerminateDiscardFromProject();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void InitializeConfirmMerged();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeConfirmMerged([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AfterConfirmMerged([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void TerminateConfirmMerged();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void InitializeConfirmSuperseded();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeConfirmSuperseded([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AfterConfirmSuperseded([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void TerminateConfirmSuperseded();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeLinkToMaster([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AfterLinkToMaster([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeUnlinkFromMaster([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AfterUnlinkFromMaster([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void InitializeRequireMerge();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeRequireMerge([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AfterRequireMerge([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void TerminateRequireMerge();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void InitializeUndoMakeObsolete();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeUndoMakeObsolete([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AfterUndoMakeObsolete([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void TerminateUndoMakeObsolete();
        /// <summary>
        /// This is the only member not present in IICPrjCopyEvents3. Because it is declared last,
        /// the slots of all repeated members keep their positions.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ProjectCopyExist([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument ProjectCopy);
    }

    /// <summary>
    /// Operations a caller triggers on a project copy. No InterfaceType is given, so the interop
    /// default of dual applies, and FDual and FDispatchable mark it for both vtable and IDispatch
    /// calls. The DispIds run consecutively from 1610743808 in declaration order. Late-bound
    /// callers select methods by these numbers, so they must stay fixed.
    /// </summary>
    [ComImport, Guid("C5AA5265-01E4-4D17-8D86-BB73D20563EA"),
     TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IICPrjCopyExtender
    {
        /// <summary>
        /// ParentWindow is a 32-bit int defaulting to 0 when omitted. Because Services carries
        /// IDispatchConstant, a C# caller that omits it sends a null IDispatch rather than a
        /// missing-argument marker.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743808)]
        void Init([In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument Document, [In, Optional, DefaultParameterValue(0)] int ParentWindow, [In, Optional, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object Services);
        /// <summary>
        /// MasterDoc is optional with no stated default. A C# caller that omits it passes null,
        /// since the parameter is not typed as object. UnlockMasterDocument behaves the same way.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743809)]
        void LockMasterDocument([In, Optional, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743810)]
        void UnlockMasterDocument([In, Optional, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc);
        /// <summary>
        /// This method and DiscardFromProject take no arguments, so they act only on whatever the
        /// COM object was given earlier, such as the document passed to Init.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743811)]
        void UnlockFromProject();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743812)]
        void DiscardFromProject();
        /// <summary>
        /// If only MasterDoc is supplied, or both arguments are omitted, C# fills
        /// ProjectCopyChanged with true. For example, ReleaseToMaster(doc) sends doc and true.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743813)]
        void ReleaseToMaster([In, Optional, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc, [In] bool ProjectCopyChanged = true);
        /// <summary>
        /// This method and ConfirmSuperseded take no master document, while the matching Before and
        /// After callbacks in the event interfaces receive one.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743814)]
        void ConfirmMerged();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743815)]
        void ConfirmSuperseded();
    }
}
