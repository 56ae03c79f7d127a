/*
 * Declares a dual COM interface that the runtime binds to an unmanaged object by the GUID below,
 * so its methods can be called through the vtable or through IDispatch. Its eighteen methods fall
 * into two DispId groups: eight numbered from 1610743808 (0x60020000) and ten from 1610809344
 * (0x60030000). A ComImport interface lays out its vtable from its own declarations only, so the
 * order of these members is the slot order and must not change. The interfaces that derive from it
 * repeat them in this same order.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using FenveTor.IxvoRa.Interop.AMEdm;

namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
	[ComImport, Guid("0C8421DA-43F7-4991-968B-F05D9310FA93"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface IICPrjCopyExtender2 : IICPrjCopyExtender
	{
		/// <summary>
		/// ParentWindow is an int that defaults to 0 when omitted. Services crosses as an IDispatch
		/// pointer and, when omitted, takes the IDispatch constant default marked here.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(1610743808)]
		void Init([In][MarshalAs(UnmanagedType.Interface)] AMDocument Document, [In][Optional][DefaultParameterValue(0)] int ParentWindow, [In][Optional][MarshalAs(UnmanagedType.IDispatch)][IDispatchConstant] object Services);

		[MethodImpl(MethodImplOptions.InternalCall), DispId(1610743809)]
		void LockMasterDocument([In][Optional][MarshalAs(UnmanagedType.Interface)] AMDocument MasterDoc);

		[MethodImpl(MethodImplOptions.InternalCall), DispId(1610743810)]
		void UnlockMasterDocument([In][Optional][MarshalAs(UnmanagedType.Interface)] AMDocument MasterDoc);

		[MethodImpl(MethodImplOptions.InternalCall), DispId(1610743811)]
		void UnlockFromProject();

		[MethodImpl(MethodImplOptions.InternalCall), DispId(1610743812)]
		void DiscardFromProject();

		/// <summary>
		/// ProjectCopyChanged marshals as a VARIANT_BOOL, and callers that leave it out pass true.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(1610743813)]
		void ReleaseToMaster([In][Optional][MarshalAs(UnmanagedType.Interface)] AMDocument MasterDoc, [In] bool ProjectCopyChanged = true);

		[MethodImpl(MethodImplOptions.InternalCall), DispId(1610743814)]
		void ConfirmMerged();

		[MethodImpl(MethodImplOptions.InternalCall), DispId(1610743815)]
		void ConfirmSuperseded();

		/// <summary>
		/// The DispId step from 1610743815 to 1610809344 (0x60020007 to 0x60030000) starts the
		/// second group, so a new member takes the next free number in its group rather than
		/// reusing one.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(1610809344)]
		void UnlockProjectCopyDocument2();

		[MethodImpl(MethodImplOptions.InternalCall), DispId(1610809345)]
		void LockMasterDocument2([In][Optional][MarshalAs(UnmanagedType.Interface)] AMDocument MasterDocument);

		/// <summary>
		/// vbUpdateMaster is an out VARIANT_BOOL filled by the callee, so nothing needs to be set
		/// before the call.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(1610809346)]
		void UnlockMasterDocument2([In][MarshalAs(UnmanagedType.Interface)] AMDocument MasterDocument, out bool vbUpdateMaster);

		[MethodImpl(MethodImplOptions.InternalCall), DispId(1610809347)]
		void ProcessExistingMasterDocument2([In][MarshalAs(UnmanagedType.Interface)] AMDocument MasterDocument, out bool vbUpdateMaster);

		[MethodImpl(MethodImplOptions.InternalCall), DispId(1610809348)]
		void CalculateTargetFolder2([In][MarshalAs(UnmanagedType.BStr)] string ProjectID, [MarshalAs(UnmanagedType.Interface)] out IAMFolder TargetFolder);

		/// <summary>
		/// RefDocs comes back as a VARIANT boxed into object, so callers inspect its runtime type
		/// before using it. Type and dummy pass as plain 32-bit integers.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(1610809349)]
		void CollectProjectCopyReferences2([In] int Type, [In] int dummy, [MarshalAs(UnmanagedType.Struct)] out object RefDocs);

		[MethodImpl(MethodImplOptions.InternalCall), DispId(1610809350)]
		void UpdateMasterReferences2([In][MarshalAs(UnmanagedType.Interface)] AMDocument MasterDocument, [In] int Type, [In][MarshalAs(UnmanagedType.Struct)] ref object saRefInfo, [In][MarshalAs(UnmanagedType.Struct)] ref object saNewIDs);

		[MethodImpl(MethodImplOptions.InternalCall), DispId(1610809351)]
		void UpdateMasterModified2([In][MarshalAs(UnmanagedType.Interface)] AMDocument MasterDocument, [In][MarshalAs(UnmanagedType.Interface)] AMDocument ProjectCopyDocument);

		[MethodImpl(MethodImplOptions.InternalCall), DispId(1610809352)]
		void RedirectProjectDocuments2([In][MarshalAs(UnmanagedType.Interface)] AMDocument FromDoc, [In][MarshalAs(UnmanagedType.Interface)] AMDocument ToDoc, [In][MarshalAs(UnmanagedType.BStr)] string TargetProjectID);

		/// <summary>
		/// The object IDs cross as BSTR strings, and the ID sets cross as VARIANTs passed by
		/// reference.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(1610809353)]
		void CopyReferencesToProjectCopy2([In][MarshalAs(UnmanagedType.BStr)] string OldObjID, [In][MarshalAs(UnmanagedType.Struct)] ref object OldIDs, [In][MarshalAs(UnmanagedType.BStr)] string NewObjID, [In][MarshalAs(UnmanagedType.Struct)] ref object NewIDs);
	}
}
