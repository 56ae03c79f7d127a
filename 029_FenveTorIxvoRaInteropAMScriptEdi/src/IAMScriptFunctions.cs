/*
 * Declares a dual COM interface of helper functions whose bodies live in the native object. The
 * runtime marshals each string as a BSTR and each object as a VARIANT. Because it is flagged
 * non-extensible, its dispatch set is fixed to the members listed here.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMScriptEditor
{
    [Guid("9FC7495C-73EA-4E6E-878D-B9BB6FF0A80C")]
    [TypeLibType(TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    public interface IAMScriptFunctions
    {
        /// <summary>
        /// FHidden only hides IIf from type-library browsers. Both value arguments are evaluated by
        /// the caller before the call, so each one is computed whichever way Expr goes.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60020000)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object IIf([In] bool Expr, [In, MarshalAs(UnmanagedType.Struct)] object TrueExpr, [In, MarshalAs(UnmanagedType.Struct)] object FalseExpr);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60020001)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string FileExtension([In, MarshalAs(UnmanagedType.BStr)] string FileName);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60020002)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string FileRoot([In, MarshalAs(UnmanagedType.BStr)] string FullFileName);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60020003)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string FormatSequenceNum([In] int Value, [In] int Length);
        
        /// <summary>
        /// The optional defaults (empty prefix, zero length, false) are compiled into each calling
        /// site, so an omitted argument arrives as that value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60020004)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string FormatSequenceAlfa([In] int Value, [In, MarshalAs(UnmanagedType.BStr)] string PrefixChar = "", [In] int Length = 0, [In] bool Compatibility = false);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60020005)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string FormatSequenceAlfaNum([In] int Value, [In] int Length = 0, [In] bool Compatibility = false);
        
        /// <summary>
        /// DateTime crosses as a COM DATE, which is a double counting days from the OLE epoch, so
        /// the DateTime Kind and fractions finer than a millisecond do not survive the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60020006)]
        DateTime LocalTime2GMT([In] DateTime LocalTime);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60020007)]
        DateTime GMTTime2Local([In] DateTime GMTTime);

        /// <summary>
        /// Both arguments are BSTRs, so ReplacementChar is passed as a string rather than a char.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60020008)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string ValidateFolderName([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, MarshalAs(UnmanagedType.BStr)] string ReplacementChar);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60020009)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string Quote([In, MarshalAs(UnmanagedType.BStr)] string Value, [In, MarshalAs(UnmanagedType.BStr)] string QuoteChar = "");
        
        /// <summary>
        /// Table is passed by reference as a VARIANT, so the native side may replace the caller's
        /// object and the argument must be an assignable variable. ColumnIndx defaults to 0 when
        /// omitted.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6002000a)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ListFromColumn([In, MarshalAs(UnmanagedType.Struct)] ref object Table, [In] int ColumnIndx = 0);
    }
}
