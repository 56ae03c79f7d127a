/*
 * Declares a COM dispatch interface for the script host's math routines: trigonometry, exponent,
 * logarithm and square root on doubles, plus seeding and drawing random numbers. Unlike the other
 * interfaces here, most members take and return plain doubles, so no VARIANT unboxing is needed.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMScriptEditor
{
	[Guid("CE6E2225-D3C6-4595-BE68-3ECE226C2D95"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComImport]
	public interface IVBMath
	{
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(118)]
		double Atn(double Number);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(119)]
		double Cos(double Number);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(120)]
		double Sin(double Number);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(121)]
		double Tan(double Number);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(122)]
		double Exp(double Number);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(123)]
		double Log(double Number);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(124)]
		double Sqr(double Number);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(125)]
		void Randomize([Optional, MarshalAs(UnmanagedType.Struct)] object Number);

		/// <summary>
		/// Returns float, a single-precision value unlike the double results above, and shares
		/// Randomize's optional VARIANT argument.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(126)]
		float Rnd([Optional, MarshalAs(UnmanagedType.Struct)] object Number);
	}
}
