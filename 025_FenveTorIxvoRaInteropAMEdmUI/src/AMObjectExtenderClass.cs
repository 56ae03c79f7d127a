/*
 * Exposes a COM-creatable native object to managed code as a class whose methods are all extern
 * and have no managed bodies or fields, so the runtime's COM interop forwards each call to the
 * object registered under the class Guid. The members are notifications and actions around a
 * document's life: initialization, creation wizards, rename, delete, verb invocation, redline
 * editing, printing, content replacement and outgoing references. Each extension interface repeats
 * the members of the one before it, so the class pairs public virtual members with explicit
 * per-interface copies, and all of them reach the same native object. No managed state is kept and
 * no call order is enforced here; arguments cross as BSTR, IDispatch, interface pointers or
 * VARIANT, as each MarshalAs states.
 */
namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using FenveTor.IxvoRa.Interop.AMEdm;

    /// <summary>
    /// ComImport together with FCanCreate means that constructing this class asks COM to create the
    /// object registered under this Guid, so the Guid must match the registered class. Every
    /// interface in the list must be one the native object answers for. Otherwise, casting to it or
    /// calling through it fails at run time rather than at compile time.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FHidden), ClassInterface(ClassInterfaceType.None), Guid("D7500171-FA87-11D3-A4FB-00E0291B82AD")]
    public class AMObjectExtenderClass : IAMObjectExtender, AMObjectExtender, IAMObjectExtenderEx, IAMObjectExtenderEx2, IAMObjectExtenderEx3, IAMObjectExtenderEx4, IAMObjectExtenderEx5, IAMObjectExtenderEx6
    {
        /// <summary>
        /// The DispIds on this member and the next six are the numbers late-bound IDispatch callers
        /// use to reach them, so they must stay unchanged. Object and AMServices cross as IDispatch
        /// pointers. ParentWindow defaults to 0 when omitted. AMServices is optional with no
        /// explicit default value and relies on IDispatchConstant instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020000)]
        public virtual extern void Init([In, MarshalAs(UnmanagedType.IDispatch)] object Object, [In, Optional, DefaultParameterValue(0)] int ParentWindow, [In, Optional, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object AMServices);
        /// <summary>
        /// The int comes back from the native object unchanged, and its meaning is not interpreted
        /// anywhere in this class.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020001)]
        public virtual extern int RunNewWizard();
        /// <summary>
        /// NewName is sent as a BSTR. RenameEx below is the variant that also takes a flag about
        /// the rename privilege check.
        /// </summary>
        [DispId(0x60020002), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Rename([MarshalAs(UnmanagedType.BStr)] string NewName);
        /// <summary>
        /// BeforeDelete and AfterDelete are separate calls with no state carried between them here,
        /// so pairing them is the caller's job.
        /// </summary>
        [DispId(0x60020003), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeDelete();
        /// <summary>
        /// AfterDeleteEx further down is the form that also passes the parent folder path.
        /// </summary>
        [DispId(0x60020004), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterDelete();
        /// <summary>
        /// Verb is an object marshalled as a VARIANT, so any value the marshaller can convert, such
        /// as a string or an int, is accepted. The matching AfterInvoke comes in two overloads: a
        /// parameterless one with a DispId and one taking the verb as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020005)]
        public virtual extern void BeforeInvoke([In, MarshalAs(UnmanagedType.Struct)] object Verb);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020006)]
        public virtual extern void AfterInvoke();
        /// <summary>
        /// The default for NewName is the string "0", not null or empty, so a caller that omits it
        /// sends a BSTR holding "0". Omitting ParentFolder passes a null interface, and
        /// OldDocStateFlags defaults to 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int RunNewWizardEx([In, Optional, DefaultParameterValue("0"), MarshalAs(UnmanagedType.BStr)] string NewName, [In, Optional, MarshalAs(UnmanagedType.Interface)] IAMFolder ParentFolder, [In] int OldDocStateFlags = 0);
        /// <summary>
        /// PrinterSetup is passed straight through, and any dialog or printing behaviour belongs to
        /// the native object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Print([In] bool PrinterSetup);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeforeEditRedline();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterEditRedline();
        /// <summary>
        /// This overload sits beside the parameterless AfterInvoke. C# picks by argument count:
        /// AfterInvoke() reaches the DispId-bearing member and AfterInvoke("x") reaches this one.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterInvoke([In, MarshalAs(UnmanagedType.BStr)] string Verb);
        /// <summary>
        /// The returned BSTR is copied into a managed string by the marshaller, and a null BSTR
        /// arrives as null.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string CalculateFileName();
        /// <summary>
        /// NewType crosses as a COM interface pointer, so a managed object passed here must itself
        /// be usable as that interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ChangeDocumentType([In, MarshalAs(UnmanagedType.Interface)] AMDocumentType NewType);
        /// <summary>
        /// FHidden and FRestricted only affect type-library browsing and use from macro languages.
        /// The method is still callable from C# through this class.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden | TypeLibFuncFlags.FRestricted)]
        public virtual extern void BeforePrint();
        /// <summary>
        /// From here each extension interface gets its own explicit copy of the members it repeats.
        /// A call through an IAMObjectExtenderEx2 reference lands here, while a call on the class
        /// type uses the public virtual member. Both forward to the same native object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern int IAMObjectExtenderEx2.RunNewWizardEx([In, Optional, DefaultParameterValue("0"), MarshalAs(UnmanagedType.BStr)] string NewName, [In, Optional, MarshalAs(UnmanagedType.Interface)] IAMFolder ParentFolder, [In] int OldDocStateFlags = 0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMObjectExtenderEx2.Print([In] bool PrinterSetup);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMObjectExtenderEx2.BeforeEditRedline();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMObjectExtenderEx2.AfterEditRedline();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMObjectExtenderEx2.AfterInvoke([In, MarshalAs(UnmanagedType.BStr)] string Verb);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        extern string IAMObjectExtenderEx2.CalculateFileName();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMObjectExtenderEx2.ChangeDocumentType([In, MarshalAs(UnmanagedType.Interface)] AMDocumentType NewType);
        [TypeLibFunc(TypeLibFuncFlags.FHidden | TypeLibFuncFlags.FRestricted), MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMObjectExtenderEx2.BeforePrint();
        /// <summary>
        /// BeforePrintEx adds an IsPreview flag to what BeforePrint passes. AfterPrint follows as
        /// its own call with no link to either kept here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden | TypeLibFuncFlags.FRestricted)]
        public virtual extern void BeforePrintEx([In] bool IsPreview);
        [TypeLibFunc(TypeLibFuncFlags.FHidden | TypeLibFuncFlags.FRestricted), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterPrint();
        /// <summary>
        /// IAMObjectExtenderEx3 repeats every Ex2 member, so each needs its own explicit
        /// declaration. Dropping one would leave that interface member unimplemented by this class.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern int IAMObjectExtenderEx3.RunNewWizardEx([In, Optional, DefaultParameterValue("0"), MarshalAs(UnmanagedType.BStr)] string NewName, [In, Optional, MarshalAs(UnmanagedType.Interface)] IAMFolder ParentFolder, [In] int OldDocStateFlags = 0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMObjectExtenderEx3.Print([In] bool PrinterSetup);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMObjectExtenderEx3.BeforeEditRedline();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMObjectExtenderEx3.AfterEditRedline();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMObjectExtenderEx3.AfterInvoke([In, MarshalAs(UnmanagedType.BStr)] string Verb);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        extern string IAMObjectExtenderEx3.CalculateFileName();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMObjectExtenderEx3.ChangeDocumentType([In, MarshalAs(UnmanagedType.Interface)] AMDocumentType NewType);
        [TypeLibFunc(TypeLibFuncFlags.FHidden | TypeLibFuncFlags.FRestricted), MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMObjectExtenderEx3.BeforePrint();
        [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden | TypeLibFuncFlags.FRestricted)]
        extern void IAMObjectExtenderEx3.BeforePrintEx([In] bool IsPreview);
        [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden | TypeLibFuncFlags.FRestricted)]
        extern void IAMObjectExtenderEx3.AfterPrint();
        /// <summary>
        /// SourceFile is a BSTR path or name given to both the Before and After replace calls.
        /// Nothing here checks that the same value is used for both.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden | TypeLibFuncFlags.FRestricted)]
        public virtual extern void BeforeReplaceContent([In, MarshalAs(UnmanagedType.BStr)] string SourceFile);
        [TypeLibFunc(TypeLibFuncFlags.FHidden | TypeLibFuncFlags.FRestricted), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AfterReplaceContent([In, MarshalAs(UnmanagedType.BStr)] string SourceFile);
        /// <summary>
        /// IAMObjectExtenderEx4 repeats the Ex3 members plus the two ReplaceContent calls. Its
        /// explicit copies mirror the public ones with the same marshalling, and the MarshalAs
        /// settings must match the interface declaration exactly.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern int IAMObjectExtenderEx4.RunNewWizardEx([In, Optional, DefaultParameterValue("0"), MarshalAs(UnmanagedType.BStr)] string NewName, [In, Optional, MarshalAs(UnmanagedType.Interface)] IAMFolder ParentFolder, [In] int OldDocStateFlags = 0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMObjectExtenderEx4.Print([In] bool PrinterSetup);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMObjectExtenderEx4.BeforeEditRedline();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMObjectExtenderEx4.AfterEditRedline();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMObjectExtenderEx4.AfterInvoke([In, MarshalAs(UnmanagedType.BStr)] string Verb);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        extern string IAMObjectExtenderEx4.CalculateFileName();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMObjectExtenderEx4.ChangeDocumentType([In, MarshalAs(UnmanagedType.Interface)] AMDocumentType NewType);
        [TypeLibFunc(TypeLibFuncFlags.FHidden | TypeLibFuncFlags.FRestricted), MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMObjectExtenderEx4.BeforePrint();
        [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden | TypeLibFuncFlags.FRestricted)]
        extern void IAMObjectExtenderEx4.BeforePrintEx([In] bool IsPreview);
        [TypeLibFunc(TypeLibFuncFlags.FHidden | TypeLibFuncFlags.FRestricted), MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMObjectExtenderEx4.AfterPrint();
        [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden | TypeLibFuncFlags.FRestricted)]
        extern void IAMObjectExtenderEx4.BeforeReplaceContent([In, MarshalAs(UnmanagedType.BStr)] string SourceFile);
        [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden | TypeLibFuncFlags.FRestricted)]
        extern void IAMObjectExtenderEx4.AfterReplaceContent([In, MarshalAs(UnmanagedType.BStr)] string SourceFile);
        /// <summary>
        /// RefType and TargetDocument cross as interface pointers, and the returned AMDocRef
        /// arrives as a runtime-callable wrapper. RefDisplayName is an optional VARIANT: omitting
        /// it in C# sends Type.Missing, which the marshaller turns into the COM "parameter not
        /// found" value rather than a null string.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FHidden | TypeLibFuncFlags.FRestricted), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AMDocRef CreateOutgoingReference([In, MarshalAs(UnmanagedType.Interface)] AMDocRefType RefType, [In, MarshalAs(UnmanagedType.Interface)] AMDocument TargetDocument, [In, Optional, MarshalAs(UnmanagedType.Struct)] object RefDisplayName);
        /// <summary>
        /// The reference is identified only by its RefID string, so the caller must keep the ID to
        /// delete the reference later.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden | TypeLibFuncFlags.FRestricted)]
        public virtual extern void DeleteOutgoingReference([In, MarshalAs(UnmanagedType.BStr)] string RefID);
        /// <summary>
        /// IAMObjectExtenderEx5 adds the outgoing-reference pair to the Ex4 set. This block
        /// therefore repeats all earlier Ex4 members as well.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern int IAMObjectExtenderEx5.RunNewWizardEx([In, Optional, DefaultParameterValue("0"), MarshalAs(UnmanagedType.BStr)] string NewName, [In, Optional, MarshalAs(UnmanagedType.Interface)] IAMFolder ParentFolder, [In] int OldDocStateFlags = 0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMObjectExtenderEx5.Print([In] bool PrinterSetup);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMObjectExtenderEx5.BeforeEditRedline();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMObjectExtenderEx5.AfterEditRedline();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMObjectExtenderEx5.AfterInvoke([In, MarshalAs(UnmanagedType.BStr)] string Verb);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        extern string IAMObjectExtenderEx5.CalculateFileName();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMObjectExtenderEx5.ChangeDocumentType([In, MarshalAs(UnmanagedType.Interface)] AMDocumentType NewType);
        [TypeLibFunc(TypeLibFuncFlags.FHidden | TypeLibFuncFlags.FRestricted), MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMObjectExtenderEx5.BeforePrint();
        [TypeLibFunc(TypeLibFuncFlags.FHidden | TypeLibFuncFlags.FRestricted), MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMObjectExtenderEx5.BeforePrintEx([In] bool IsPreview);
        [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden | TypeLibFuncFlags.FRestricted)]
        extern void IAMObjectExtenderEx5.AfterPrint();
        [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden | TypeLibFuncFlags.FRestricted)]
        extern void IAMObjectExtenderEx5.BeforeReplaceContent([In, MarshalAs(UnmanagedType.BStr)] string SourceFile);
        [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden | TypeLibFuncFlags.FRestricted)]
        extern void IAMObjectExtenderEx5.AfterReplaceContent([In, MarshalAs(UnmanagedType.BStr)] string SourceFile);
        [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden | TypeLibFuncFlags.FRestricted)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern AMDocRef IAMObjectExtenderEx5.CreateOutgoingReference([In, MarshalAs(UnmanagedType.Interface)] AMDocRefType RefType, [In, MarshalAs(UnmanagedType.Interface)] AMDocument TargetDocument, [In, Optional, MarshalAs(UnmanagedType.Struct)] object RefDisplayName);
        [TypeLibFunc(TypeLibFuncFlags.FHidden | TypeLibFuncFlags.FRestricted), MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMObjectExtenderEx5.DeleteOutgoingReference([In, MarshalAs(UnmanagedType.BStr)] string RefID);
        /// <summary>
        /// This is AfterDelete with the deleted object's parent folder path as a BSTR. The plain
        /// AfterDelete remains available beside it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden | TypeLibFuncFlags.FRestricted)]
        public virtual extern void AfterDeleteEx([In, MarshalAs(UnmanagedType.BStr)] string bstrParentFolderPath);
        /// <summary>
        /// IAMObjectExtenderEx6 repeats every Ex5 member, including AfterDeleteEx below. Each must
        /// keep the same parameter defaults as its public twin so that calls through either route
        /// send identical arguments.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern int IAMObjectExtenderEx6.RunNewWizardEx([In, Optional, DefaultParameterValue("0"), MarshalAs(UnmanagedType.BStr)] string NewName, [In, Optional, MarshalAs(UnmanagedType.Interface)] IAMFolder ParentFolder, [In] int OldDocStateFlags = 0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMObjectExtenderEx6.Print([In] bool PrinterSetup);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMObjectExtenderEx6.BeforeEditRedline();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMObjectExtenderEx6.AfterEditRedline();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMObjectExtenderEx6.AfterInvoke([In, MarshalAs(UnmanagedType.BStr)] string Verb);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        extern string IAMObjectExtenderEx6.CalculateFileName();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMObjectExtenderEx6.ChangeDocumentType([In, MarshalAs(UnmanagedType.Interface)] AMDocumentType NewType);
        [TypeLibFunc(TypeLibFuncFlags.FHidden | TypeLibFuncFlags.FRestricted), MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMObjectExtenderEx6.BeforePrint();
        [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden | TypeLibFuncFlags.FRestricted)]
        extern void IAMObjectExtenderEx6.BeforePrintEx([In] bool IsPreview);
        [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden | TypeLibFuncFlags.FRestricted)]
        extern void IAMObjectExtenderEx6.AfterPrint();
        [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden | TypeLibFuncFlags.FRestricted)]
        extern void IAMObjectExtenderEx6.BeforeReplaceContent([In, MarshalAs(UnmanagedType.BStr)] string SourceFile);
        [TypeLibFunc(TypeLibFuncFlags.FHidden | TypeLibFuncFlags.FRestricted), MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMObjectExtenderEx6.AfterReplaceContent([In, MarshalAs(UnmanagedType.BStr)] string SourceFile);
        [TypeLibFunc(TypeLibFuncFlags.FHidden | TypeLibFuncFlags.FRestricted), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern AMDocRef IAMObjectExtenderEx6.CreateOutgoingReference([In, MarshalAs(UnmanagedType.Interface)] AMDocRefType RefType, [In, MarshalAs(UnmanagedType.Interface)] AMDocument TargetDocument, [In, Optional, MarshalAs(UnmanagedType.Struct)] object RefDisplayName);
        [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden | TypeLibFuncFlags.FRestricted)]
        extern void IAMObjectExtenderEx6.DeleteOutgoingReference([In, MarshalAs(UnmanagedType.BStr)] string RefID);
        /// <summary>
        /// This explicit copy serves calls made through an IAMObjectExtenderEx6 reference. The
        /// public AfterDeleteEx serves the class type.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden | TypeLibFuncFlags.FRestricted)]
        extern void IAMObjectExtenderEx6.AfterDeleteEx([In, MarshalAs(UnmanagedType.BStr)] string bstrParentFolderPath);
        /// <summary>
        /// vbDoNotCheckRenamePrivilege defaults to false, so the privilege check is skipped only
        /// when a caller passes true. This member has no explicit counterpart, so every listed
        /// interface that declares it is served by this public virtual member.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden | TypeLibFuncFlags.FRestricted)]
        public virtual extern void RenameEx([In, MarshalAs(UnmanagedType.BStr)] string NewName, [In] bool vbDoNotCheckRenamePrivilege = false);
    }
}
