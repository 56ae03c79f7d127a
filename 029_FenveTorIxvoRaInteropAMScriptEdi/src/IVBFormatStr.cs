/*
 * Declares a COM dispatch interface that turns numbers, currency amounts, percentages and dates
 * into display strings returned as BSTRs. Each call goes through IDispatch by DispId 194 to 197,
 * passing the value to format as a VARIANT and the layout options as optional arguments.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using VBA;

namespace FenveTor.IxvoRa.Interop.AMScriptEditor
{
	[Guid("8D3E6615-232D-46EE-9892-CC7B3E9A6FA0"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComImport]
	public interface IVBFormatStr
	{
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(194)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string FormatNumber([MarshalAs(UnmanagedType.Struct)] object Expression, int NumDigitsAfterDecimal = -1, VbTriState IncludeLeadingDigit = VbTriState.vbUseDefault, VbTriState UseParensForNegativeNumbers = VbTriState.vbUseDefault, VbTriState GroupDigits = VbTriState.vbUseDefault);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(195)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string FormatCurrency([MarshalAs(UnmanagedType.Struct)] object Expression, int NumDigitsAfterDecimal = -1, VbTriState IncludeLeadingDigit = VbTriState.vbUseDefault, VbTriState UseParensForNegativeNumbers = VbTriState.vbUseDefault, VbTriState GroupDigits = VbTriState.vbUseDefault);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(196)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string FormatPercent([MarshalAs(UnmanagedType.Struct)] object Expression, int NumDigitsAfterDecimal = -1, VbTriState IncludeLeadingDigit = VbTriState.vbUseDefault, VbTriState UseParensForNegativeNumbers = VbTriState.vbUseDefault, VbTriState GroupDigits = VbTriState.vbUseDefault);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(197)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string FormatDateTime([MarshalAs(UnmanagedType.Struct)] object Date, VbDateTimeFormat NamedFormat = VbDateTimeFormat.vbGeneralDate);
	}
}
