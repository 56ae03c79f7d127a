/*
 * Declares a dispatch-only COM interface of conversion and numeric functions. Because it is
 * InterfaceIsIDispatch, every call goes through IDispatch by DispId rather than through vtable
 * slots, so the DispIds must match the native object but the member order need not. Values typed
 * object travel as VARIANTs, so the CLR type of each returned object depends on the variant the
 * native side produces, and callers must cast it.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMScriptEditor
{
    [Guid("D0013F53-8EE8-4729-9C61-99DCF8D1477F")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport]
    public interface IVBConversion
    {
        /// <summary>
        /// Abs returns a boxed VARIANT value whose numeric type is chosen by the native side, so
        /// the caller has to check or cast it before using it as a number.
        /// </summary>
        [DispId(155)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Abs([MarshalAs(UnmanagedType.Struct)] object Number);

        /// <summary>
        /// Asc, AscB and AscW all take a BSTR and differ in return width: AscB yields a single
        /// byte, while the other two yield a 32-bit int.
        /// </summary>
        [DispId(151)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int Asc([MarshalAs(UnmanagedType.BStr)] string String);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(149)]
        byte AscB([MarshalAs(UnmanagedType.BStr)] string String);

        [DispId(153)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int AscW([MarshalAs(UnmanagedType.BStr)] string String);

        /// <summary>
        /// Chr, ChrB and ChrW return a VARIANT rather than a string, so the result arrives as an
        /// object that must be cast to string.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(152)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Chr(int CharCode);

        /// <summary>
        /// ChrB takes a byte, so a code above 255 has to be narrowed by the caller before the call.
        /// </summary>
        [DispId(150)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ChrB(byte CharCode);

        [DispId(154)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ChrW(int CharCode);
        
        /// <summary>
        /// Each C* conversion takes a VARIANT, so a boxed CLR value is first turned into a variant;
        /// for example, a boxed int becomes a VT_I4 variant.
        /// </summary>
        [DispId(103)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool CBool([MarshalAs(UnmanagedType.Struct)] object Expression);

        [DispId(104)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        byte CByte([MarshalAs(UnmanagedType.Struct)] object Expression);

        /// <summary>
        /// The Currency return is a 64-bit integer scaled by 10,000, which the marshaller divides
        /// back out: 15000 arrives as 1.5, and no more than four decimal places can appear.
        /// </summary>
        [DispId(100)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Currency)]
        decimal CCur([MarshalAs(UnmanagedType.Struct)] object Expression);

        /// <summary>
        /// The returned DATE is converted to a DateTime whose Kind is Unspecified, so no time zone
        /// is attached.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(105)]
        DateTime CDate([MarshalAs(UnmanagedType.Struct)] object Expression);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(106)]
        double CDbl([MarshalAs(UnmanagedType.Struct)] object Expression);

        /// <summary>
        /// CInt and CLng both come back as a 32-bit int in this declaration.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(101)]
        int CInt([MarshalAs(UnmanagedType.Struct)] object Expression);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(102)]
        int CLng([MarshalAs(UnmanagedType.Struct)] object Expression);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(107)]
        float CSng([MarshalAs(UnmanagedType.Struct)] object Expression);

        [DispId(108)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string CStr([MarshalAs(UnmanagedType.Struct)] object Expression);

        /// <summary>
        /// DateSerial takes three plain ints and returns a VARIANT, so the built date comes back
        /// boxed and must be unboxed by the caller.
        /// </summary>
        [DispId(171)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object DateSerial(int Year, int Month, int Date);

        /// <summary>
        /// The text crosses as a BSTR, and how it is parsed is left entirely to the native side.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(169)]
        object DateValue([MarshalAs(UnmanagedType.BStr)] string Date);

        /// <summary>
        /// Hex takes and returns a VARIANT, so the text result must be cast from object.
        /// </summary>
        [DispId(109)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Hex([MarshalAs(UnmanagedType.Struct)] object Number);

        [DispId(110)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Oct([MarshalAs(UnmanagedType.Struct)] object Number);

        [DispId(156)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Fix([MarshalAs(UnmanagedType.Struct)] object Number);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(157)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Int([MarshalAs(UnmanagedType.Struct)] object Number);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(158)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Sgn([MarshalAs(UnmanagedType.Struct)] object Number);

        /// <summary>
        /// Like DateSerial, TimeSerial returns its value boxed in a VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(172)]
        object TimeSerial(int Hour, int Minute, int Second);

        [DispId(170)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        object TimeValue([MarshalAs(UnmanagedType.BStr)] string Time);
    }
}
