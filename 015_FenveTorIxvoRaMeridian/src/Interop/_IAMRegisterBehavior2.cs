/*
 * Extends _IAMRegisterBehavior with a per-section integer lookup and an unregister call.
 * RegisterSystemBehaviors is redeclared with new so that it keeps its base slot and dispatch ID
 * ahead of the added members.
 */
using FenveTor.IxvoRa.Interop.AMOm;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Meridian.Interop
{
    [Guid("F4EC3659-7CCD-4210-BEB9-3CA8CA57EC83")]
    [ComImport]
    internal interface _IAMRegisterBehavior2 : _IAMRegisterBehavior
    {
        [DispId(1610743808)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void RegisterSystemBehaviors([In] [MarshalAs(UnmanagedType.Interface)] AMSection Section);

        /// <summary>
        /// This is a read-only indexed property: indexing by an AMSection returns an int.
        /// </summary>
        [DispId(1610809344)]
        int this[AMSection Section] { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610809344)] get; }

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809345)]
        void UnregisterSystemBehaviors([In] [MarshalAs(UnmanagedType.Interface)] AMSection Section);
    }
}
