/*
 * Declares runtime-callable wrappers for a set of COM classes and dual interfaces, so managed code
 * can create these objects and call them with no managed implementation behind them. Every method
 * is extern with InternalCall, and the runtime forwards each call to the COM object, either
 * through the interface vtable or through IDispatch by the DispId shown. Strings cross as BSTRs
 * and object values as VARIANTs. COM enumerators are wrapped as IEnumerator so foreach works.
 * Vtable slots follow declaration order, so the members of each interface have to keep their
 * current order.
 */
namespace FenveTor.IxvoRa.Interop.AMOm
{
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    using System.Collections;

	[ComImport, Guid("67CB6C14-B4AD-11D0-A75C-002018345407"), System.Reflection.DefaultMember("Name"), ClassInterface(ClassInterfaceType.None)]
	public partial class AMComRefClass : IAMComRef, AMComRef
	{
		/// <summary>
		/// Returns three BSTRs through out parameters. The marshaler converts each one to a managed
		/// string and frees the native copy, so the caller has nothing to release.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020009)]
		public virtual extern void ObjectTag([MarshalAs(UnmanagedType.BStr)] out string CLSID, [MarshalAs(UnmanagedType.BStr)] out string UNC, [MarshalAs(UnmanagedType.BStr)] out string Version);
	}

	[ComImport, Guid("68CB6CD1-B4AD-11D0-A75C-002018345407"), System.Reflection.DefaultMember("Name"), ClassInterface(ClassInterfaceType.None)]
	public partial class AMPropertyClass : DAMProperty, AMProperty
	{
		/// <summary>
		/// The getter and setter share one DispId because IDispatch tells a property get from a
		/// property put by invoke kind, not by id. The value crosses as a VARIANT.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000A)] [return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object get_DefaultValue();
		/// <summary>
		/// The value is passed by reference as a VARIANT, but In limits marshaling to the inbound
		/// direction. Any change the COM side makes to the argument is not copied back into the
		/// caller's variable.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000A)]
		public virtual extern void set_DefaultValue([In, MarshalAs(UnmanagedType.Struct)] ref object DefaultValue);
		/// <summary>
		/// Value follows the same get/put pairing as DefaultValue, under its own DispId, so
		/// late-bound callers reach the two separately.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030000)] [return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object get_Value();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030000)]
		public virtual extern void set_Value([In, MarshalAs(UnmanagedType.Struct)] ref object Value);
	}

	/// <summary>
	/// Creating an instance with new asks COM to activate the class whose CLSID is the Guid on this
	/// attribute.
	/// </summary>
	[ComImport, Guid("68CB6CD2-B4AD-11D0-A75C-002018345407"), ClassInterface(ClassInterfaceType.None), System.Reflection.DefaultMember("Name")]
	public class AMSafePropertyClass : DAMSafeProperty, AMSafeProperty
	{
		/// <summary>
		/// Value here uses DispId 0x60020005, not the 0x60030000 used by AMPropertyClass.
		/// Late-bound code therefore cannot assume that the two property types share dispatch ids.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020005)] [return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object get_Value();
		/// <summary>
		/// Like the other setters, this is marshaled inbound only, so the caller's variable is
		/// never updated by the call.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020005)]
		public virtual extern void set_Value([In, MarshalAs(UnmanagedType.Struct)] ref object Value);
	}

	/// <summary>
	/// Implementing IEnumerable lets foreach run over this collection, with the GetEnumerator
	/// declared below supplying the enumerator.
	/// </summary>
	[Guid("68CB6CD3-B4AD-11D0-A75C-002018345407"), ClassInterface(ClassInterfaceType.None), System.Reflection.DefaultMember("Name"), ComImport]
	public class AMSafePropertyCollectionClass : DAMSafePropertyCollection, AMSafePropertyCollection, IEnumerable
	{
		/// <summary>
		/// Looks an element up by a string key sent as a BSTR and returns it as an interface
		/// pointer. A failing HRESULT from the COM object, such as for an unknown name, surfaces as
		/// an exception.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020002)] [return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern AMSafeProperty Get([In, MarshalAs(UnmanagedType.BStr)] string Name);
		/// <summary>
		/// Gives positional access by an int. The valid range and the base index are set by the COM
		/// object, not by this declaration.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020003)] [return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern AMSafeProperty Item([In] int Item);
		/// <summary>
		/// DispId -4 is DISPID_NEWENUM. The COM side returns an IEnumVARIANT, and
		/// EnumeratorToEnumVariantMarshaler wraps it as an IEnumerator whose Current yields each
		/// VARIANT as a managed object.
		/// </summary>
		[DispId(-4), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler))]
		public virtual extern IEnumerator GetEnumerator();
	}

	[TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("67CB6C16-B4AD-11D0-A75C-002018345407"), ClassInterface(ClassInterfaceType.None), ComImport]
	public partial class AMTableViewROCollectionClass : IAMTableViewROCollection, AMTableViewROCollection, IAMTableView, IEnumerable
	{
		/// <summary>
		/// Count is a method here, not a property, so callers write Count().
		/// </summary>
		[DispId(0x60020000), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern int Count();
		/// <summary>
		/// DispId 0 is DISPID_VALUE, which makes Item the default member for late-bound callers.
		/// The key is a VARIANT, so the COM object decides which key types it accepts.
		/// </summary>
		[DispId(0), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object Item([In, MarshalAs(UnmanagedType.Struct)] ref object Key);
		[DispId(-4), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler))]
		public virtual extern IEnumerator GetEnumerator();
		/// <summary>
		/// Tag takes a key argument, which is why it is declared as a get accessor method rather
		/// than as a C# property.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030000)] [return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object get_Tag([In, MarshalAs(UnmanagedType.Struct)] ref object Key);
		/// <summary>
		/// Reads one cell by row and column and returns it as a managed object. The declaration
		/// adds no bounds check, so the limits on row and column are whatever the COM object
		/// enforces.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object GetRowColumn([In] int row, [In] int column);
		/// <summary>
		/// Returns the row's AMID as a BSTR, converted to a managed string.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string GetRowAMID([In] int row);
		[MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string GetRowClassID([In] int row);
		/// <summary>
		/// Fetches NumberOfRows rows starting at StartRow as one VARIANT. One call replaces a
		/// GetRowColumn call for each cell.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object GetMultipleRowColumns([In] int StartRow, [In] int NumberOfRows);
	}

	/// <summary>
	/// FDual together with FDispatchable lets callers bind either through the vtable, in
	/// declaration order, or by DispId through IDispatch.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("67CB6C01-B4AD-21D1-A75C-002018345407"), System.Reflection.DefaultMember("Name"), ComImport]
	public interface DAMDataStore
	{
		/// <summary>
		/// A C# default value is compiled into each call site, so a call that omits MaintainHistory
		/// always sends true. The bool crosses as VARIANT_BOOL, the default for COM interface
		/// methods.
		/// </summary>
		[DispId(0x60020004), MethodImpl(MethodImplOptions.InternalCall)]
		void CreateSection([In, MarshalAs(UnmanagedType.BStr)] string Name, [In] bool MaintainHistory = true);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020005)]
		void DestroySection([In, MarshalAs(UnmanagedType.BStr)] string Name);
		/// <summary>
		/// Role selects the entry for this method and for the Put and Update methods that follow. A
		/// failing HRESULT becomes an exception in place of a return value.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020007)]
		int GetDataVersionNumber([In, MarshalAs(UnmanagedType.BStr)] string Role);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020008)]
		void PutDataVersionNumber([In, MarshalAs(UnmanagedType.BStr)] string Role, [In] int DataVersionNumber);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020009)]
		void UpdateDataVersionNumber([In, MarshalAs(UnmanagedType.BStr)] string Role, [In] int DataVersionNumber);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000B)]
		void ResetRegisterBehavior([In, MarshalAs(UnmanagedType.BStr)] string ProgID);
		[DispId(0x60020012), MethodImpl(MethodImplOptions.InternalCall)]
		void Upgrade();
	}

	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("B34AA9B1-B4A7-41D6-A75B-002018345407"), ComImport]
	public interface DAMObjectQuery
	{
		/// <summary>
		/// Callers that omit SortOn and Ascending send -1 and true. propertyNames is marshaled as
		/// IDispatch, so the object passed must be exposable through IDispatch.
		/// </summary>
		[DispId(0x60020004), MethodImpl(MethodImplOptions.InternalCall)]
		void DoQuery([In, MarshalAs(UnmanagedType.Interface)] IAMTableView objectTable, [In, MarshalAs(UnmanagedType.IDispatch)] object propertyNames, [In] int SortOn = -1, [In] bool Ascending = true);
		/// <summary>
		/// All three switches default to false when omitted and are sent as VARIANT_BOOL.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020005)]
		void GetUniqueValues([In, MarshalAs(UnmanagedType.Interface)] IAMTableView objectTable, [In, MarshalAs(UnmanagedType.IDispatch)] object propertyNames, [In] bool fContextIndependent = false, [In] bool fIncludeNotCategorised = false, [In] bool fReadUncommitted = false);
	}

	[ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("68CB6CC1-B4AD-11D0-A75C-002018345407"), System.Reflection.DefaultMember("Name")]
	public partial interface DAMProperty : DAMPropertyDef
	{
		/// <summary>
		/// DefaultValue is redeclared even though DAMPropertyDef declares it. COM interop does not
		/// carry base interface slots into a derived interface, so the derived vtable comes only
		/// from the members declared on it.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000A)] [return: MarshalAs(UnmanagedType.Struct)]
		object get_DefaultValue();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000A)]
		void set_DefaultValue([In, MarshalAs(UnmanagedType.Struct)] ref object DefaultValue);
		/// <summary>
		/// Value's slots follow DefaultValue's in this vtable, in the same order as on
		/// AMPropertyClass.
		/// </summary>
		[DispId(0x60030000), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)]
		object get_Value();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030000)]
		void set_Value([In, MarshalAs(UnmanagedType.Struct)] ref object Value);
	}

	/// <summary>
	/// Unlike the safe collection, this one adds Add and Remove and hands out AMProperty rather
	/// than AMSafeProperty.
	/// </summary>
	[System.Reflection.DefaultMember("Name"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("68CB6CC4-B4AD-11D0-A75C-002018345407"), ComImport]
	public interface DAMPropertyCollection : IEnumerable
	{
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020002)] [return: MarshalAs(UnmanagedType.Interface)]
		AMProperty Get([In, MarshalAs(UnmanagedType.BStr)] string Name);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020003)] [return: MarshalAs(UnmanagedType.Interface)]
		AMProperty Item([In] int Item);
		/// <summary>
		/// The property is passed as an interface pointer. Under COM reference rules, the callee
		/// adds its own reference if it keeps the pointer.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020005)]
		void Add([In, MarshalAs(UnmanagedType.Interface)] AMProperty Property);
		[DispId(0x60020006), MethodImpl(MethodImplOptions.InternalCall)]
		void Remove([In, MarshalAs(UnmanagedType.Interface)] AMProperty Property);
		/// <summary>
		/// Because it is declared last, GetEnumerator takes the vtable slot after Remove.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(-4)] [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler))]
		IEnumerator GetEnumerator();
	}

	/// <summary>
	/// DefaultValue is the only member here. DAMProperty and DAMPropertyDef2 extend this interface
	/// and redeclare it.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("68CB6CC0-B4AD-11D1-A75C-002018345407"), System.Reflection.DefaultMember("Name"), ComImport]
	public interface DAMPropertyDef
	{
		[DispId(0x6002000A), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)]
		object get_DefaultValue();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000A)]
		void set_DefaultValue([In, MarshalAs(UnmanagedType.Struct)] ref object DefaultValue);
	}

	[ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("68CB6CC0-B4AD-11D1-A75C-102018345407"), System.Reflection.DefaultMember("Name")]
	public partial interface DAMPropertyDef2 : DAMPropertyDef
	{
		/// <summary>
		/// Only a get accessor is declared, so managed code can never send a put for ID.
		/// </summary>
		[DispId(0x60020000)]
		string ID { [DispId(0x60020000), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
		/// <summary>
		/// Name sits at DispId 0, DISPID_VALUE, which makes it the default member that the
		/// DefaultMember("Name") attribute also names.
		/// </summary>
		[DispId(0)]
		string Name { [DispId(0), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
		/// <summary>
		/// Both accessors use the same DispId and are told apart by invoke kind, as with
		/// DefaultValue.
		/// </summary>
		[DispId(0x60020003)]
		string DisplayName { [DispId(0x60020003), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x60020003), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
		/// <summary>
		/// Length is a 16-bit short, so only values from -32768 to 32767 fit, and a wider count
		/// needs an explicit cast by the caller.
		/// </summary>
		[DispId(0x60020007)]
		short Length { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020007)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020007)] [param: In] set; }
		/// <summary>
		/// DefaultValue is redeclared for the same reason as on DAMProperty. Its position here
		/// fixes its vtable slot, so moving it would send calls to a different native method.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000A)] [return: MarshalAs(UnmanagedType.Struct)]
		object get_DefaultValue();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000A)]
		void set_DefaultValue([In, MarshalAs(UnmanagedType.Struct)] ref object DefaultValue);
	}

	/// <summary>
	/// Only Value is exposed here, with no DefaultValue, under the same DispId that
	/// AMSafePropertyClass uses.
	/// </summary>
	[ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("68CB6CC2-B4AD-11D0-A75C-002018345407"), System.Reflection.DefaultMember("Name")]
	public interface DAMSafeProperty
	{
		[DispId(0x60020005), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)]
		object get_Value();
		[DispId(0x60020005), MethodImpl(MethodImplOptions.InternalCall)]
		void set_Value([In, MarshalAs(UnmanagedType.Struct)] ref object Value);
	}

	/// <summary>
	/// Offers lookup by name or index and enumeration, but has no Add or Remove.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("68CB6CC3-B4AD-11D0-A75C-002018345407"), System.Reflection.DefaultMember("Name"), ComImport]
	public interface DAMSafePropertyCollection : IEnumerable
	{
		[DispId(0x60020002), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)]
		AMSafeProperty Get([In, MarshalAs(UnmanagedType.BStr)] string Name);
		[DispId(0x60020003), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)]
		AMSafeProperty Item([In] int Item);
		/// <summary>
		/// Each element comes out of the enumeration as a managed object converted from its
		/// VARIANT.
		/// </summary>
		[DispId(-4), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler))]
		IEnumerator GetEnumerator();
	}
}
