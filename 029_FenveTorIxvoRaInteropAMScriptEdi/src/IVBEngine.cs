/*
 * Declares a COM dispatch interface that reports which script engine backs the host, along with
 * its major, minor and build version numbers. Each getter takes no arguments and returns a VARIANT
 * boxed in object, so callers must cast or convert the value, and calls resolve by DispIds 190 to
 * 193.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMScriptEditor
{
	[Guid("830412AB-6FAA-41DB-B104-398CAA62C196"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComImport]
	public interface IVBEngine
	{
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(190)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object ScriptEngine();

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(191)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object ScriptEngineMajorVersion();

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(192)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object ScriptEngineMinorVersion();

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(193)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object ScriptEngineBuildVersion();
	}
}
