/*
 * Declares the managed view of a COM-creatable compare class: two enums of integer IDs, and a
 * class whose methods are extern InternalCall stubs tagged with DispIds, so each call is carried
 * out by the registered COM component rather than by a managed body. The class also exposes the
 * events of the _IAMCompareEvents source interface named in ComSourceInterfaces.
 */
namespace FenveTor.IxvoRa.Interop.AMViewX2Ex
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Values run from 1 to 13 with no gaps and no zero member, so default(AMCMP_EVENTDISPIDS)
    /// matches no named value.
    /// </summary>
    public enum AMCMP_EVENTDISPIDS
    {
        AMCMP_ID_HELP = 1,
        AMCMP_ID_LEFTBROWSE = 2,
        AMCMP_ID_RIGHTBROWSE = 3,
        AMCMP_ID_CMPCOMPLETED = 4,
        AMCMP_ID_SUBFILE = 5,
        AMCMP_ID_BEFORECONTEXTMENU = 6,
        AMCMP_ID_AFTERCONTEXTMENU = 7,
        AMCMP_ID_CHANGING_ACTIVE_PANE = 8,
        AMCMP_ID_CHANGE_ACTIVE_PANE = 9,
        AMCMP_ID_CHANGECMDINFO = 10,
        AMCMP_ID_VIEWCOMPLETED = 11,
        AMCMP_ID_DATAPATHCHANGED = 12,
        AMCMP_ID_DROP_FILE = 13,
    }

    /// <summary>
    /// As with the event IDs, numbering starts at 1, so 0 is not a named pane.
    /// </summary>
    public enum AMCOMPARE_PANES
    {
        ID_LEFT_PANE = 1,
        ID_RIGHT_PANE = 2,
        ID_MIX_PANE = 3,
    }

    [ ComImport, ComConversionLoss, 
      Guid( "F8A86685-98C9-11D2-AE8E-008048EC3E75" ), TypeLibType( TypeLibTypeFlags.FCanCreate ), 
      ClassInterface( ClassInterfaceType.None ), ComSourceInterfaces( typeof(FenveTor.IxvoRa.Interop.AMViewX2Ex._IAMCompareEvents) ) ]
    public partial class AMCompareClass : ICompareControlEx, FenveTor.IxvoRa.Interop.AMViewX2Ex.AMCompare, FenveTor.IxvoRa.Interop.AMViewX2Ex._IAMCompareEvents_Event
    {
        [ MethodImpl( MethodImplOptions.InternalCall ), DispId( 11 ) ]
        public virtual extern void PrintDiff( [In] int pdf );

        [ MethodImpl( MethodImplOptions.InternalCall ), DispId( 12 ) ]
        public virtual extern void Compare( int lFlags );

        [ MethodImpl( MethodImplOptions.InternalCall ), DispId( 13 ) ]
        public virtual extern void EnumCommands( [In] int lCmdID, [Out, MarshalAs( UnmanagedType.Interface )] out IEnumCommands ppCommands );

        /// <summary>
        /// pvarParams is passed by ref as a VARIANT, so callers must pass a variable; pvarResult is
        /// filled in by the COM side when the call returns.
        /// </summary>
        [ MethodImpl( MethodImplOptions.InternalCall ), DispId( 14 ) ]
        public virtual extern void ExecuteCmd( [In] uint nCmd, [In, MarshalAs( UnmanagedType.Struct )] ref object pvarParams, [Out, MarshalAs( UnmanagedType.Struct )] out object pvarResult );

        [ MethodImpl( MethodImplOptions.InternalCall ), DispId( 17 ) ]
        public virtual extern void PutProperty( [In, MarshalAs( UnmanagedType.Struct )] ref object pvarID, [In, MarshalAs( UnmanagedType.Struct )] ref object pvarValue );

        /// <summary>
        /// pvarDefault is optional, so callers may leave it out and pass only the property ID.
        /// </summary>
        [ MethodImpl( MethodImplOptions.InternalCall ), DispId( 18 ) ]
        [ return: MarshalAs( UnmanagedType.Struct ) ]
        public virtual extern object GetProperty( [In, MarshalAs( UnmanagedType.Struct )] ref object pvarID, [In, Optional, MarshalAs( UnmanagedType.Struct )] ref object pvarDefault );
    }
}
