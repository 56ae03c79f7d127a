/*
 * Declares a COM script-host interface, bound by vtable like IAMMScriptHost3. Its calls take an
 * integer id together with code strings, names or expressions to run, parse-check, query and close
 * script engines, and it adds debugger controls. Members fill vtable slots in the order they are
 * written, so reordering them changes which native function each call reaches.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMScriptEditor
{
    [Guid("A2F92EC8-5353-453C-9490-F222A1BBFE1B")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [TypeLibType(TypeLibTypeFlags.FDual)]
    [ComImport]
    public interface IAMMScriptHost4 : IAMMScriptHost2
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610678272)]
        int GetClone();

        /// <summary>
        /// fParseOnly is an int flag passed by value rather than a bool, and the code string is
        /// converted to a BSTR for the call.
        /// </summary>
        [DispId(1610678273), MethodImpl(MethodImplOptions.InternalCall)]
        void Execute([In] int lId, [In, MarshalAs(UnmanagedType.BStr)] string bstrCode, [In] int fParseOnly);

        [DispId(1610678274), MethodImpl(MethodImplOptions.InternalCall)]
        void Run([In] int lId);

        /// <summary>
        /// The result comes back as an IDispatch pointer wrapped in a runtime-callable object, so
        /// members on it are reached late-bound through dispatch.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610678275)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object GetScriptDisp([In] int lId, [In, MarshalAs(UnmanagedType.BStr)] string bstrName);

        [DispId(1610678276), MethodImpl(MethodImplOptions.InternalCall)]
        void CloseEngine([In] int lId);

        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        void StartDebugger();

        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        bool CanLaunchDebugger();

        /// <summary>
        /// Getter and setter share DispId 3, forming the propget/propput pair of a single property.
        /// </summary>
        [DispId(3)]
        bool DebugOnError { [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        [DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
        void BreakOnNextStatement();

        [DispId(5), MethodImpl(MethodImplOptions.InternalCall)]
        bool IsDebuggerAvailable();

        /// <summary>
        /// The result is a VARIANT unmarshaled to object, so its runtime type depends on what the
        /// evaluated expression yields.
        /// </summary>
        [DispId(1610743808), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object EvaluateExp([In] int ID, [In, MarshalAs(UnmanagedType.BStr)] string Exp);
    }
}
