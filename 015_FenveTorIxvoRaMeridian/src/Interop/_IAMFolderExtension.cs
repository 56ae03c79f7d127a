/*
 * Declares the COM interface a folder extension implements so that it is called before and after a
 * move into TargetFolder, an IAMFolder interface pointer. In BeforeMove, Abort is passed by
 * reference, so the caller sees the value the implementation leaves in it.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Meridian.Interop
{
    [Guid("11141E0F-990A-42C5-8D29-E6A10015CD1B")]
    [ComImport]
    internal interface _IAMFolderExtension
    {
        [DispId(1610743808)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeMove([MarshalAs(UnmanagedType.Interface)] [In] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder, [In] [Out] ref bool Abort);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743809)]
        void AfterMove([MarshalAs(UnmanagedType.Interface)] [In] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder);
    }
}
