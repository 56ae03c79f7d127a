/*
 * Declares an IUnknown-based COM callback interface for early copy notifications. Its Guid and the
 * order of its three members must match the native vtable.
 */
using System;
using System.Runtime.InteropServices;
using FenveTor.IxvoRa.Interop.AMEdm;
namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
	[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FRestricted)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[ComImport]
	[Guid("5F22E33E-5CA7-4B92-BBE0-D5006D1FC5F6")]
	public interface IAMDocCopyMovePreEvents
	{
		void PreInitializeCopy([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);

		void PreBeforeCopy([In] [MarshalAs(UnmanagedType.Interface)] IAMFolder TargetFolder);

		/// <summary>
		/// TargetFolder travels in and out, so an implementation can redirect the target before
		/// returning.
		/// </summary>
		void PreBeforeCopyWithReferences([In] [MarshalAs(UnmanagedType.Interface)] AMDocument OldParentDocument, [In] [MarshalAs(UnmanagedType.Interface)] AMDocument NewParentDocument, [In] [Out] [MarshalAs(UnmanagedType.Interface)] ref IAMFolder TargetFolder);
	}
}
