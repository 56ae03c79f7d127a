/*
 * Declares the next dual COM interface in the chain, which derives from IICPrjCopyExtender2 and is
 * bound to its unmanaged object by the GUID below. It repeats all eighteen members of
 * IICPrjCopyExtender2 with the same signatures, order and DispIds, then appends LinkToMaster as
 * the nineteenth slot. The repetition is needed because a ComImport interface builds its vtable
 * only from its own declarations. Leaving any member out or moving it would shift every later slot
 * and call the wrong unmanaged method.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using FenveTor.IxvoRa.Interop.AMEdm;

namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
	[ComImport, Guid("EBDD160D-27AC-4C2B-B08D-A0FD122FBFB0"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface IICPrjCopyExtender3 : IICPrjCopyExtender2
	{
		/// <summary>
		/// Init opens the repeated block. From here through CopyReferencesToProjectCopy2, each line
		/// must stay identical to IICPrjCopyExtender2, including its marshaling attributes, or the
		/// slots and DispIds no longer match.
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
		/// ReleaseToMaster keeps the true default for ProjectCopyChanged, just as the base
		/// declaration does.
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

		/// <summary>
		/// vbUpdateMaster is returned through an out VARIANT_BOOL, here as in
		/// ProcessExistingMasterDocument2 below.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(1610809346)]
		void UnlockMasterDocument2([In][MarshalAs(UnmanagedType.Interface)] AMDocument MasterDocument, out bool vbUpdateMaster);

		[MethodImpl(MethodImplOptions.InternalCall), DispId(1610809347)]
		void ProcessExistingMasterDocument2([In][MarshalAs(UnmanagedType.Interface)] AMDocument MasterDocument, out bool vbUpdateMaster);

		[MethodImpl(MethodImplOptions.InternalCall), DispId(1610809348)]
		void CalculateTargetFolder2([In][MarshalAs(UnmanagedType.BStr)] string ProjectID, [MarshalAs(UnmanagedType.Interface)] out IAMFolder TargetFolder);

		/// <summary>
		/// RefDocs is an out VARIANT, while Type and dummy pass as plain 32-bit integers.
		/// </summary>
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
		/// LinkToMaster is the only member new at this level. Its DispId 1610874880 is 0x60040000,
		/// the start of a third group, and LockMaster is a VARIANT_BOOL that defaults to false when
		/// omitted.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(1610874880)]
		void LinkToMaster([In][MarshalAs(UnmanagedType.Interface)] AMDocument MasterDocument, [In] bool LockMaster = false);
	}
}
