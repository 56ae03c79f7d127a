/*
 * Declares an IUnknown-based COM interface whose calls fill or sort a collection through GUIDVB
 * identifiers, queries and property sets. The runtime calls members by vtable slot, so their order
 * must match the native interface.
 */
namespace FenveTor.IxvoRa.Interop.AMOm
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("77CB6B05-B4AD-21D1-A75C-002018345407")]
	public interface IAMTableViewCollectionWrite
	{
		/// <summary>
		/// Omitting SortOn passes -1. PropertyDefCollection is optional and marshals as an
		/// IDispatch pointer.
		/// </summary>
		void AddChildren([In] ref GUIDVB Role, [In] ref GUIDVB SortingRole, [In] int fOwning, [In, Optional, IDispatchConstant, MarshalAs(UnmanagedType.IDispatch)] object PropertyDefCollection, [In] int SortOn = -1);
		void AddParents([In] ref GUIDVB Role, [In] ref GUIDVB SortingRole, [In] int fOwning, [In, Optional, IDispatchConstant, MarshalAs(UnmanagedType.IDispatch)] object PropertyDefCollection, [In] int SortOn = -1);
		/// <summary>
		/// DateTime marshals as an OLE DATE, and Key and Tag marshal as VARIANTs that the native
		/// side may rewrite.
		/// </summary>
		void AddByID([In] int fUseContextMoment, [In] ref GUIDVB ContextID, [In] DateTime Effectivity, [In] ref GUIDVB ObjID, [In, MarshalAs(UnmanagedType.Struct)] ref object Key, [In, MarshalAs(UnmanagedType.Struct)] ref object Tag);
		void DoQuery([In, MarshalAs(UnmanagedType.Interface)] IAMObjectQuery lpAMObjectQuery, [In, MarshalAs(UnmanagedType.IDispatch)] object lpAMPropertySet, [In] int SortOn = -1);
		void SortTableView([In, MarshalAs(UnmanagedType.Interface)] IAMObject lpAMObject, [In] ref GUIDVB SortingRole);
	}
}
