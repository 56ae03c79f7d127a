/*
 * Declares the last dual COM interface in the chain, which derives from IICPrjCopyExtender3 and is
 * bound by the GUID below to an unmanaged object whose methods the runtime calls directly. It
 * restates all nineteen members of IICPrjCopyExtender3 in their slot order and with their DispIds,
 * then adds UnlinkFromMaster, RequireMerge and UndoMakeObsolete as slots twenty to twenty-two.
 * Each ComImport interface lays out its vtable only from its own declarations, so any added member
 * belongs after UndoMakeObsolete and every repeated one must keep its place.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using FenveTor.IxvoRa.Interop.AMEdm;

namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
	[ComImport, Guid("E7A8BB04-345D-4CC5-85C9-E89491CF7174"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface IICPrjCopyExtender4 : IICPrjCopyExtender3
	{
		/// <summary>
		/// The repeated block begins here. The first eight DispIds run from 1610743808 to
		/// 1610743815 and the next ten from 1610809344 to 1610809353, matching the two base
		/// interfaces exactly.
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
		/// A caller that omits ProjectCopyChanged passes true, as in the base declarations.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(1610743813)]
		void ReleaseToMaster([In][Optional][MarshalAs(UnmanagedType.Interface)] AMDocument MasterDoc, [In] bool ProjectCopyChanged = true);

		[MethodImpl(MethodImplOptions.InternalCall), DispId(1610743814)]
		void ConfirmMerged();

		[MethodImpl(MethodImplOptions.InternalCall), DispId(1610743815)]
		void ConfirmSuperseded();

		[MethodImpl(MethodImplOptions.InternalCall), DispId(1610809344)]
		void UnlockProjectCopyDocument2();

		[MethodImpl(MethodImplOptions.InternalCall), DispId(1610809345)]
		void LockMasterDocument2([In][Optional][MarshalAs(UnmanagedType.Interface)] AMDocument MasterDocument);

		[MethodImpl(MethodImplOptions.InternalCall), DispId(1610809346)]
		void UnlockMasterDocument2([In][MarshalAs(UnmanagedType.Interface)] AMDocument MasterDocument, out bool vbUpdateMaster);

		[MethodImpl(MethodImplOptions.InternalCall), DispId(1610809347)]
		void ProcessExistingMasterDocument2([In][MarshalAs(UnmanagedType.Interface)] AMDocument MasterDocument, out bool vbUpdateMaster);

		[MethodImpl(MethodImplOptions.InternalCall), DispId(1610809348)]
		void CalculateTargetFolder2([In][MarshalAs(UnmanagedType.BStr)] string ProjectID, [MarshalAs(UnmanagedType.Interface)] out IAMFolder TargetFolder);

		[MethodImpl(MethodImplOptions.InternalCall), DispId(1610809349)]
		void CollectProjectCopyReferences2([In] int Type, [In] int dummy, [MarshalAs(UnmanagedType.Struct)] out object RefDocs);

		[MethodImpl(MethodImplOptions.InternalCall), DispId(1610809350)]
		void UpdateMasterReferences2([In][MarshalAs(UnmanagedType.Interface)] AMDocument MasterDocument, [In] int Type, [In][MarshalAs(UnmanagedType.Struct)] ref object saRefInfo, [In][MarshalAs(UnmanagedType.Struct)] ref object saNewIDs);

		[MethodImpl(MethodImplOptions.InternalCall), DispId(1610809351)]
		void UpdateMasterModified2([In][MarshalAs(UnmanagedType.Interface)] AMDocument MasterDocument, [In][MarshalAs(UnmanagedType.Interface)] AMDocument ProjectCopyDocument);

		[MethodImpl(MethodImplOptions.InternalCall), DispId(1610809352)]
		void RedirectProjectDocuments2([In][MarshalAs(UnmanagedType.Interface)] AMDocument FromDoc, [In][MarshalAs(UnmanagedType.Interface)] AMDocument ToDoc, [In][MarshalAs(UnmanagedType.BStr)] string TargetProjectID);

		[MethodImpl(MethodImplOptions.InternalCall), DispId(1610809353)]
		void CopyReferencesToProjectCopy2([In][MarshalAs(UnmanagedType.BStr)] string OldObjID, [In][MarshalAs(UnmanagedType.Struct)] ref object OldIDs, [In][MarshalAs(UnmanagedType.BStr)] string NewObjID, [In][MarshalAs(UnmanagedType.Struct)] ref object NewIDs);

		/// <summary>
		/// LinkToMaster keeps slot nineteen and DispId 0x60040000 from IICPrjCopyExtender3, and
		/// LockMaster still defaults to false.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(1610874880)]
		void LinkToMaster([In][MarshalAs(UnmanagedType.Interface)] AMDocument MasterDocument, [In] bool LockMaster = false);

		/// <summary>
		/// The three new members share the fourth group: 1610940416 is 0x60050000, and RequireMerge
		/// and UndoMakeObsolete follow at +1 and +2. UnlockMaster defaults to true when omitted,
		/// the opposite of LinkToMaster's LockMaster default.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(1610940416)]
		void UnlinkFromMaster([In] bool UnlockMaster = true);

		/// <summary>
		/// RequireMerge and UndoMakeObsolete take no arguments and return nothing, so a failure can
		/// only show up as a failing HRESULT, which the runtime raises as an exception.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(1610940417)]
		void RequireMerge();

		[MethodImpl(MethodImplOptions.InternalCall), DispId(1610940418)]
		void UndoMakeObsolete();
	}
}
