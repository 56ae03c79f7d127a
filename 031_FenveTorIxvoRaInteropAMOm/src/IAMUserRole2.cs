/*
 * Declares a COM interface extending IAMUserRole. With no InterfaceType attribute it defaults to
 * dual, so it can be called through the vtable or through IDispatch. DefaultMember("Name")
 * together with DispId(0) makes Name the default member for late-bound callers.
 */
namespace FenveTor.IxvoRa.Interop.AMOm
{
	using System.Reflection;
	using System.Runtime.InteropServices;

	[ComImport, Guid("A2BFFDA2-B17B-4CEB-BE10-E76C38009268"), TypeLibType(TypeLibTypeFlags.FDispatchable), DefaultMember("Name")]
	public interface IAMUserRole2 : IAMUserRole
	{
		[DispId(0)]
		string Name
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
		[DispId(0x60030001)]
		string DisplayName
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[param: In, MarshalAs(UnmanagedType.BStr)]
			set;
		}
		/// <summary>
		/// FSource on these getters is type-library metadata only and does not change how C# calls
		/// them.
		/// </summary>
		[DispId(0x60030003)]
		AMTableViewCollection Privileges
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			[TypeLibFunc(TypeLibFuncFlags.FSource)]
			get;
		}
		[DispId(0x60030004)]
		AMTableViewROCollection Assignments
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			[TypeLibFunc(TypeLibFuncFlags.FSource)]
			get;
		}
		[return: MarshalAs(UnmanagedType.Interface)]
		IAMCompoundItemQuery GetDependentsList();
		void PrepareForRemove();
	}
}
