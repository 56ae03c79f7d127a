/*
 * Declares a late-bound COM dispatch interface through which managed code calls the script host's
 * date and time routines. These routines take dates or times apart, build dates from strings or
 * numbers, shift and compare dates, and name weekdays and months. Each call goes through IDispatch
 * by its DispId, so the number, not the member's position, selects the routine. Dates travel as
 * VARIANTs boxed in object, and strings travel as BSTRs.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using VBA;

namespace FenveTor.IxvoRa.Interop.AMScriptEditor
{
	/// <summary>
	/// ComImport with InterfaceIsIDispatch means there is no managed implementation: the runtime
	/// forwards each call to the COM object, and the cast to this interface fails unless the object
	/// answers to this GUID.
	/// </summary>
	[Guid("1A289C60-7552-487A-8DEF-AADCDD127CAD"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComImport]
	public interface IVBDateTime
	{
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(162)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object Day([MarshalAs(UnmanagedType.Struct)] object Date);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(163)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object Month([MarshalAs(UnmanagedType.Struct)] object Date);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(164)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object Weekday([MarshalAs(UnmanagedType.Struct)] object Date, VbDayOfWeek FirstDayOfWeek = VbDayOfWeek.vbSunday);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(165)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object Year([MarshalAs(UnmanagedType.Struct)] object Date);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(166)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object Hour([MarshalAs(UnmanagedType.Struct)] object Time);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(167)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object Minute([MarshalAs(UnmanagedType.Struct)] object Time);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(168)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object Second([MarshalAs(UnmanagedType.Struct)] object Time);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(169)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object DateValue([MarshalAs(UnmanagedType.BStr)] string Date);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(170)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object TimeValue([MarshalAs(UnmanagedType.BStr)] string Time);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(171)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object DateSerial(int Year, int Month, int Date);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(172)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object TimeSerial(int Hour, int Minute, int Second);

		/// <summary>
		/// DispIds jump from 172 to 177 here, so a new member must use the id the COM object
		/// actually exposes, not the next free number.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(177)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object DateAdd([MarshalAs(UnmanagedType.BStr)] string Interval, double Number, [MarshalAs(UnmanagedType.Struct)] object Date);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(178)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object DateDiff([MarshalAs(UnmanagedType.BStr)] string Interval, [MarshalAs(UnmanagedType.Struct)] object Date1, [MarshalAs(UnmanagedType.Struct)] object Date2, VbDayOfWeek FirstDayOfWeek = VbDayOfWeek.vbSunday, VbFirstWeekOfYear FirstDayOfYear = VbFirstWeekOfYear.vbFirstJan1);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(179)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object DatePart([MarshalAs(UnmanagedType.BStr)] string Interval, [MarshalAs(UnmanagedType.Struct)] object Date, VbDayOfWeek FirstDayOfWeek = VbDayOfWeek.vbSunday, VbFirstWeekOfYear FirstDayOfYear = VbFirstWeekOfYear.vbFirstJan1);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(198)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string WeekdayName(int Weekday, bool Abbreviate = false, VbDayOfWeek FirstDayOfWeek = VbDayOfWeek.vbUseSystemDayOfWeek);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(199)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string MonthName(int Month, bool Abbreviate = false);
	}
}
