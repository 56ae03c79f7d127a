/*
 * Declares a COM dispatch interface that passes script text, as a VARIANT, to the host through
 * Eval (DispId 203) and Execute (DispId 204), each returning its result as a VARIANT boxed in
 * object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMScriptEditor
{
	[Guid("B2E0F3FD-3CC5-494F-9045-50D0B5E17AA6"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComImport]
	public interface IVBExpressions
	{
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(203)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object Eval([MarshalAs(UnmanagedType.Struct)] object @String);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(204)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object Execute([MarshalAs(UnmanagedType.Struct)] object @String);
	}
}
