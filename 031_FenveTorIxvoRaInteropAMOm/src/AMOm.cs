/*
 * Declares COM interop wrappers for query, privilege, property-collection and property-definition
 * objects, plus the enums and struct they exchange. Each ComImport class is bound to the COM class
 * named by its Guid. Every extern member is forwarded by the runtime to the matching COM method,
 * with arguments converted as the MarshalAs attributes direct: strings as BSTR, objects as
 * interface or IDispatch pointers, DefaultValue as a VARIANT. No member keeps managed state, so
 * all state lives in the COM object behind each instance. Query methods return AMObjectQuery
 * interfaces, so calls can be chained, and the property collection also raises IAMPropertyEvents
 * events to .NET subscribers.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMOm
{
	// Classes============================================================
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[Guid("F24B8C9A-0267-11D1-A37B-000000000000")]
	[ClassInterface(ClassInterfaceType.None)]
	public class AMObjectQueryClass : DAMObjectQuery, AMObjectQuery
	{
		//All implementations are internal.

		[DispId(1610743808)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern AMObjectQuery GetChildren([In, MarshalAs(UnmanagedType.BStr)] string Role, [In] bool fContextIndependent = false);
		/// <summary>
		/// GetParents has the same shape as GetChildren. Optional defaults like this false are
		/// filled in by the C# compiler at the call site, so GetParents("r") sends false to the COM
		/// object explicitly.
		/// </summary>
		[DispId(1610743809)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern AMObjectQuery GetParents([In, MarshalAs(UnmanagedType.BStr)] string Role, [In] bool fContextIndependent = false);
		[DispId(1610743810)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern AMObjectQuery GetClassObjects([In] bool fContextIndependent = false);
		/// <summary>
		/// The property names and values are handed over as IDispatch pointers, so each argument
		/// must be an object that can be exposed through IDispatch. The boolean flags cross as
		/// VARIANT_BOOL, the default for bool in COM interop.
		/// </summary>
		[DispId(1610743811)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern AMObjectQuery GetRestrictedSet([In] bool OR, [In, MarshalAs(UnmanagedType.IDispatch)] object propertyNames, [In, MarshalAs(UnmanagedType.IDispatch)] object propertyValues, [In] bool fContextIndependent = false, [In] bool fReadUncommitted = false);
		/// <summary>
		/// Omitting the last two arguments sends SortOn = -1 and Ascending = true. The method
		/// returns no value.
		/// </summary>
		[DispId(1610743812)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void DoQuery([In, MarshalAs(UnmanagedType.Interface)] IAMTableView objectTable, [In, MarshalAs(UnmanagedType.IDispatch)] object propertyNames, [In] int SortOn = -1, [In] bool Ascending = true);
		/// <summary>
		/// All three optional flags default to false. Because they are positional, setting only
		/// fReadUncommitted needs a named argument or explicit values for the two before it.
		/// </summary>
		[DispId(1610743813)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void GetUniqueValues([In, MarshalAs(UnmanagedType.Interface)] IAMTableView objectTable, [In, MarshalAs(UnmanagedType.IDispatch)] object propertyNames, [In] bool fContextIndependent = false, [In] bool fIncludeNotCategorised = false, [In] bool fReadUncommitted = false);
		/// <summary>
		/// GetUnion, GetIntersection and GetDifference each take a second query as the right-hand
		/// operand and return another AMObjectQuery, so set operations nest, for example
		/// a.GetUnion(b).GetDifference(c).
		/// </summary>
		[DispId(1610743814)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern AMObjectQuery GetUnion([In, MarshalAs(UnmanagedType.Interface)] AMObjectQuery pRightQuery);
		[DispId(1610743815)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern AMObjectQuery GetIntersection([In, MarshalAs(UnmanagedType.Interface)] AMObjectQuery pRightQuery);
		[DispId(1610743816)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern AMObjectQuery GetDifference([In, MarshalAs(UnmanagedType.Interface)] AMObjectQuery pRightQuery);
		/// <summary>
		/// GetInverse takes no operand and works on this query alone.
		/// </summary>
		[DispId(1610743817)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern AMObjectQuery GetInverse();
		/// <summary>
		/// Owning defaults to true, unlike the false defaults of the query flags, so a call with
		/// only a parent and a role sends true.
		/// </summary>
		[DispId(1610743818)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void CreateLinkSet([In, MarshalAs(UnmanagedType.Interface)] AMObject ParentObject, [In, MarshalAs(UnmanagedType.BStr)] string Role, [In] bool Owning = true);
		/// <summary>
		/// DeleteLinkSet takes the same parent and role pair as CreateLinkSet but has no Owning
		/// flag.
		/// </summary>
		[DispId(1610743819)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void DeleteLinkSet([In, MarshalAs(UnmanagedType.Interface)] AMObject ParentObject, [In, MarshalAs(UnmanagedType.BStr)] string Role);
		/// <summary>
		/// ContextFilter takes no arguments and returns a query interface, so it can sit at any
		/// point in a chain.
		/// </summary>
		[DispId(1610743821)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern AMObjectQuery ContextFilter();
		/// <summary>
		/// GetChildLinks, GetParentLinks, GetLinkChildren and GetLinkParents all follow the
		/// GetChildren pattern: a role string plus an optional flag that is false when omitted.
		/// </summary>
		[DispId(1610743822)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern AMObjectQuery GetChildLinks([In, MarshalAs(UnmanagedType.BStr)] string Role, [In] bool fContextIndependent = false);
		[DispId(1610743823)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern AMObjectQuery GetParentLinks([In, MarshalAs(UnmanagedType.BStr)] string Role, [In] bool fContextIndependent = false);
		[DispId(1610743824)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern AMObjectQuery GetLinkChildren([In, MarshalAs(UnmanagedType.BStr)] string Role, [In] bool fContextIndependent = false);
		[DispId(1610743825)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern AMObjectQuery GetLinkParents([In, MarshalAs(UnmanagedType.BStr)] string Role, [In] bool fContextIndependent = false);
		/// <summary>
		/// GetObjectClasses takes only the optional flag, like GetClassObjects.
		/// </summary>
		[DispId(1610743826)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern AMObjectQuery GetObjectClasses([In] bool fContextIndependent = false);
	}

	/// <summary>
	/// Creating this class with new activates the COM class registered under its Guid, and
	/// FCanCreate marks it as creatable. Its one declared member, ChangePassword, sends the
	/// instance name and both passwords as BSTRs.
	/// </summary>
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[Guid("67CB6C24-B4AD-11D0-A75C-002018345407")]
	[ClassInterface(ClassInterfaceType.None)]
	public class AMOracleEngineParametersClass : IAMOracleEngineParameters, AMOracleEngineParameters
	{
		//All implementations are internal.

		[DispId(1610743811)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void ChangePassword([In, MarshalAs(UnmanagedType.BStr)] string Instance, [In, MarshalAs(UnmanagedType.BStr)] string OldPassword, [In, MarshalAs(UnmanagedType.BStr)] string NewPassword);

	}

	/// <summary>
	/// These explicit values must match the numbers the COM side uses, because the enum crosses the
	/// boundary as its integer. Renumbering a member changes what is sent.
	/// </summary>
	[Guid("67CB6CAB-B4AD-11D1-A75C-002018345407")]
	public enum AMPROPERTYEFFECTIVITYTYPES
	{
		PET_GLOBAL = 0,
		PET_SYNCVERSIONED = 1,
		PET_ASYNCVERSIONED = 2,
		PET_WORKGLOBAL = 3,
		PET_CONSTANT = 4,
		PET_TIMEGLOBAL = 5,
	}

	/// <summary>
	/// Sequential layout with Pack = 4 keeps the int on a 4-byte boundary. On 64-bit: the BSTR
	/// pointer takes bytes 0–7, OleType 8–9, two bytes of padding, then Flags 12–15, for 16 bytes
	/// in total. On 32-bit the offsets are 0, 4 and 8, for 12 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public struct AMPROPERTYFLAGS
	{
		/// <summary>
		/// The native struct holds only a BSTR pointer here, so the string's length does not change
		/// the struct size.
		/// </summary>
		[MarshalAs(UnmanagedType.BStr)]
		public string PropertyName;
		public ushort OleType;
		public int Flags;
	}

	/// <summary>
	/// Values start at 0, so default(AMPROPERTYLOCATION) is PROPERTYLOCATION_REMOTE.
	/// </summary>
	[Guid("67CB6CAA-B4AD-11D1-A75C-002018345407")]
	public enum AMPROPERTYLOCATION
	{
		PROPERTYLOCATION_REMOTE = 0,
		PROPERTYLOCATION_LOCAL = 1,
		PROPERTYLOCATION_LOCALRO = 2,
	}

	/// <summary>
	/// Values start at 1, so default(AMPROPERTYTYPES), which is 0, matches no named member. Code
	/// reading a Type value should allow for unnamed values.
	/// </summary>
	[Guid("67CB6CAA-B4AD-11D0-A75C-002018345407")]
	public enum AMPROPERTYTYPES
	{
		PROPERTYTYPE_STRING = 1,
		PROPERTYTYPE_BYTE = 2,
		PROPERTYTYPE_INT = 3,
		PROPERTYTYPE_LONG = 4,
		PROPERTYTYPE_SINGLE = 5,
		PROPERTYTYPE_DOUBLE = 6,
		PROPERTYTYPE_BOOLEAN = 7,
		PROPERTYTYPE_DATE = 8,
		PROPERTYTYPE_CURRENCY = 9,
		PROPERTYTYPE_BLOB = 10,
		PROPERTYTYPE_PLAINMEMO = 11,
		PROPERTYTYPE_RTFMEMO = 12,
	}

	[ComImport]
	[DefaultMember("Name")]
	[Guid("67CB6C31-B4AD-11D0-A75C-002018345407")]
	[ClassInterface(ClassInterfaceType.None)]
	public partial class AMPrivilegeClass : IAMPrivilege, AMPrivilege, IAMPrivilege2
	{
		//All implementations are internal.

		extern string IAMPrivilege2.Name
		{
			// Name is get-only. As an explicit implementation it is reachable only through an
			// IAMPrivilege2 reference, as in ((IAMPrivilege2)p).Name. DefaultMember on the class
			// makes it the default member for reflection-based late binding.
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		extern string IAMPrivilege2.DisplayName
		{
			// DisplayName and Category both have getters and setters; each setter sends the new
			// value as an input BSTR.
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[param: MarshalAs(UnmanagedType.BStr)]
			[param: In]
			set;
		}

		extern string IAMPrivilege2.Category
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[param: MarshalAs(UnmanagedType.BStr)]
			[param: In]
			set;
		}

		/// <summary>
		/// SubCategory is get-only, unlike Category, so it cannot be assigned through this
		/// interface.
		/// </summary>
		extern string IAMPrivilege2.SubCategory
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		/// <summary>
		/// AssociatedObject crosses as an IAMObject interface pointer in both directions.
		/// </summary>
		extern IAMObject IAMPrivilege2.AssociatedObject
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Interface)]
			set;
		}

	}

	[ComImport]
	[DefaultMember("Name")]
	[ComSourceInterfaces("FenveTor.IxvoRa.Interop.AMOm.IAMPropertyEvents\0\0")]
	[Guid("68CB6CD4-B4AD-11D0-A75C-002018345407")]
	[ClassInterface(ClassInterfaceType.None)]
	public partial class AMPropertyCollectionClass : DAMPropertyCollection, AMPropertyCollection, IAMPropertyEvents_Event, System.Collections.IEnumerable
	{
		//All implementations are internal.

		[DispId(1610743810)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern AMProperty Get([In, MarshalAs(UnmanagedType.BStr)] string Name);
		/// <summary>
		/// Item looks a property up by integer position, while Get looks it up by name; both return
		/// an AMProperty interface.
		/// </summary>
		[DispId(1610743811)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern AMProperty Item([In] int Item);
		/// <summary>
		/// NewProperty takes a name and one AMPROPERTYEFFECTIVITYTYPES value, which is sent as its
		/// integer.
		/// </summary>
		[DispId(1610743812)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern AMProperty NewProperty([In, MarshalAs(UnmanagedType.BStr)] string Name, [In] AMPROPERTYEFFECTIVITYTYPES PropertyEffectivityType);
		/// <summary>
		/// Add and Remove take an AMProperty interface pointer and return nothing.
		/// </summary>
		[DispId(1610743813)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void Add([In, MarshalAs(UnmanagedType.Interface)] AMProperty Property);
		[DispId(1610743814)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void Remove([In, MarshalAs(UnmanagedType.Interface)] AMProperty Property);
		/// <summary>
		/// DispId -4 is the standard COM dispatch id for a new enumerator. The custom marshaler
		/// wraps the returned COM enumerator as an IEnumerator, which lets foreach walk the
		/// collection through the IEnumerable interface the class lists.
		/// </summary>
		[DispId(-4)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		public virtual extern System.Collections.IEnumerator GetEnumerator();

	}

	[ComImport]
	[DefaultMember("Name")]
	[Guid("68CB6CD0-B4AD-11D0-A75C-002018345407")]
	[ClassInterface(ClassInterfaceType.None)]
	public partial class AMPropertyDefClass : DAMPropertyDef, AMPropertyDef, DAMPropertyDef2
	{
		//All implementations are internal.

		[DispId(1610743818)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object get_DefaultValue();

		/// <summary>
		/// The setter shares the getter's DispId because COM distinguishes property get from put by
		/// invoke kind, not by id. The value goes as a VARIANT by reference, so the caller must
		/// pass a variable with ref.
		/// </summary>
		[DispId(1610743818)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void set_DefaultValue([In, MarshalAs(UnmanagedType.Struct)] ref object DefaultValue);

		/// <summary>
		/// DAMPropertyDef2 members are explicit implementations, reachable only through a
		/// DAMPropertyDef2 reference.
		/// </summary>
		extern string DAMPropertyDef2.ID
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		/// <summary>
		/// PropertySet is get-only and returns an AMPropertySet interface.
		/// </summary>
		extern AMPropertySet DAMPropertyDef2.PropertySet
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		extern string DAMPropertyDef2.Name
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		extern string DAMPropertyDef2.DisplayName
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[param: MarshalAs(UnmanagedType.BStr)]
			[param: In]
			set;
		}

		/// <summary>
		/// Type is read and written as the integer of an AMPROPERTYTYPES value, so an unnamed
		/// number such as 0 can pass through unchanged.
		/// </summary>
		extern AMPROPERTYTYPES DAMPropertyDef2.Type
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[param: In]
			set;
		}

		/// <summary>
		/// Length is a 16-bit short, so it cannot hold values above 32767.
		/// </summary>
		extern short DAMPropertyDef2.Length
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[param: In]
			set;
		}

		/// <summary>
		/// PropertyEffectivityType uses the same enum that NewProperty takes, so a definition's
		/// value can be compared directly with the one used to create a property.
		/// </summary>
		extern AMPROPERTYEFFECTIVITYTYPES DAMPropertyDef2.PropertyEffectivityType
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[param: In]
			set;
		}

	}
}
