/*
 * Declares COM classes and interfaces so .NET code can create and call them; each class carries
 * its CLSID in the Guid and, with ClassInterfaceType.None, exposes only the interfaces it lists.
 * Methods have no bodies: the runtime forwards each call to the wrapped COM object, passing object
 * parameters as VARIANTs and strings as BSTRs. Classes and their matching dispatch interfaces
 * repeat the same DispIds, so late-bound callers reach the same member either way.
 * AMClipboardClass exchanges AMDataObject instances, and AMErrObjectClass.ShowOnError returns an
 * AMMBB code.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Collections;
using System.Reflection;

namespace FenveTor.IxvoRa.Interop.AMUI
{
   /// <summary>
   /// FCanCreate with ComImport lets new create the COM class whose CLSID is this Guid.
   /// </summary>
   [ ComImport, ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate), Guid( "08076A3E-E2CF-11D3-8310-00E02944A7CD") ]
   public class AMSecurityEditorClass : IAMSecurityEditor, AMSecurityEditor
   {
      /// <summary>
      /// GenericMask and AccessRights go in as VARIANTs by reference; DefaultItem may be omitted
      /// and is then passed as 0.
      /// </summary>
      [ MethodImpl( MethodImplOptions.InternalCall ), DispId( 8 ) ]
      public virtual extern void SetAccessRights([In, MarshalAs( UnmanagedType.Struct )] ref object GenericMask, [In, MarshalAs( UnmanagedType.Struct )] ref object AccessRights, [In] int DefaultItem = 0);
      [ MethodImpl( MethodImplOptions.InternalCall ), DispId( 9 ) ]
      public virtual extern void SetDefaults();
      /// <summary>
      /// The parent window handle is passed as a 32-bit int; vSecurityData is In/Out, so the
      /// VARIANT the COM method writes back replaces the caller's object.
      /// </summary>
      [ MethodImpl( MethodImplOptions.InternalCall ), DispId( 10 ) ]
      public virtual extern bool EditSecurity([In] int hWndParent, [In, Out, MarshalAs( UnmanagedType.Struct )] ref object vSecurityData);
      /// <summary>
      /// Works like EditSecurity but also reports two flags through out parameters, which hold the
      /// callee's values once the call returns.
      /// </summary>
      [ MethodImpl( MethodImplOptions.InternalCall ), DispId( 11 ) ]
      public virtual extern bool EditContainerSecurity([In] int hWndParent, [In, Out, MarshalAs( UnmanagedType.Struct )] ref object vSecurityData, out bool ReplaceOnFiles, out bool ReplaceOnSubDirs);
   }
   /// <summary>
   /// Implementing IEnumerable lets foreach run over the COM collection through GetEnumerator.
   /// </summary>
   [ ComImport, Guid( "06C33401-9A6B-11D2-867D-00409512402F" ), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None) ]
   public class AMClientCollectionClass : IAMClientCollection, AMClientCollection, IEnumerable
   {
      /// <summary>
      /// Only Item is required; Key, Before and After are Optional ref VARIANTs that C# callers may
      /// omit, and the compiler then passes Type.Missing, which COM sees as a missing argument.
      /// </summary>
      [ MethodImpl( MethodImplOptions.InternalCall ), DispId( 1610743809 )]
      public virtual extern void Add([In, MarshalAs( UnmanagedType.Struct )] ref object Item, [In, Optional, MarshalAs( UnmanagedType.Struct )] ref object Key, [In, Optional, MarshalAs( UnmanagedType.Struct )] ref object Before, [In, Optional, MarshalAs( UnmanagedType.Struct )] ref object After);
      /// <summary>
      /// lpvIndex is a VARIANT, so the .NET side does not check or convert the index type.
      /// </summary>
      [ MethodImpl( MethodImplOptions.InternalCall ), DispId( 1610743811 ) ]
      public virtual extern void Remove([In, MarshalAs( UnmanagedType.Struct )] ref object lpvIndex);
      /// <summary>
      /// DispId -4 is the standard COM new-enumerator id; the custom marshaler turns the returned
      /// IEnumVARIANT into an IEnumerator whose elements arrive as object.
      /// </summary>
      [ DispId( -4), MethodImpl( MethodImplOptions.InternalCall ) ]
      [ return: MarshalAs( UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a" ) ]
      public virtual extern  IEnumerator GetEnumerator();
   }
   /// <summary>
   /// Creatable data object whose six members mirror DAMDataObject with the same DispIds.
   /// </summary>
   [ ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None), Guid( "3601A08A-06BB-11D2-9F31-008048EC4CE4" ) ]
   public class AMDataObjectClass : DAMDataObject, AMDataObject
   {
      /// <summary>
      /// The format key goes in as a VARIANT, and the result comes back as a VARIANT unboxed to
      /// object, so callers must cast it.
      /// </summary>
      [ DispId( 1610743808 ), MethodImpl( MethodImplOptions.InternalCall ) ]
      [ return: MarshalAs( UnmanagedType.Struct ) ]
      public virtual extern object GetAMData([In, MarshalAs( UnmanagedType.Struct )] ref object lpvarFormat);
      /// <summary>
      /// Format and data both travel as VARIANTs, so any type a VARIANT can hold may be passed.
      /// </summary>
      [ DispId( 1610743809 ), MethodImpl( MethodImplOptions.InternalCall ) ]
      public virtual extern void SetAMData([In, MarshalAs( UnmanagedType.Struct )] ref object lpvarFormat, [In, MarshalAs( UnmanagedType.Struct )] ref object lpvarData);
      [ MethodImpl( MethodImplOptions.InternalCall ), DispId( 1610743810 ) ]
      public virtual extern bool GetFormat([In, MarshalAs( UnmanagedType.Struct )] ref object lpvarFormat);
      [ MethodImpl( MethodImplOptions.InternalCall ), DispId( 1610743811 ) ]
      public virtual extern short RegisterFormat([In, MarshalAs( UnmanagedType.BStr )] string bstrFormat);
      [ MethodImpl( MethodImplOptions.InternalCall ), DispId( 1610743812 ) ]
      public virtual extern void Clear();
      [ MethodImpl( MethodImplOptions.InternalCall ), DispId( 1610743813 ) ]
      public virtual extern void DoCopy();
   }
   /// <summary>
   /// Dual, dispatchable and hidden: callers can reach it through the vtable or through IDispatch
   /// by DispId, so each DispId must stay equal to the one in AMDataObjectClass.
   /// </summary>
   [ ComImport, TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable), Guid( "3601A088-06BB-11D2-9F31-008048EC4CE4" ) ]
   public interface DAMDataObject
   {
      [ MethodImpl( MethodImplOptions.InternalCall ), DispId( 1610743808 ) ]
      [ return: MarshalAs( UnmanagedType.Struct ) ]
      object GetAMData([In, MarshalAs( UnmanagedType.Struct )] ref object lpvarFormat);
      [ DispId( 1610743809 ), MethodImpl( MethodImplOptions.InternalCall ) ]
      void SetAMData([In, MarshalAs( UnmanagedType.Struct )] ref object lpvarFormat, [In, MarshalAs( UnmanagedType.Struct )] ref object lpvarData);
      [ DispId( 1610743810 ), MethodImpl( MethodImplOptions.InternalCall ) ]
      bool GetFormat([In, MarshalAs( UnmanagedType.Struct )] ref object lpvarFormat);
      [ DispId( 1610743811 ), MethodImpl( MethodImplOptions.InternalCall ) ]
      short RegisterFormat([In, MarshalAs( UnmanagedType.BStr )] string bstrFormat);
      [ MethodImpl( MethodImplOptions.InternalCall ), DispId( 1610743812 ) ]
      void Clear();
      [ MethodImpl( MethodImplOptions.InternalCall ), DispId( 1610743813 ) ]
      void DoCopy();
   }
   /// <summary>
   /// DefaultMember marks Number as the member that late-bound callers reach when they use the
   /// object without naming a member.
   /// </summary>
   [ ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), DefaultMember( "Number" ), ClassInterface(ClassInterfaceType.None), Guid( "3601A082-06BB-11D2-9F31-008048EC4CE4" ) ]
   public class AMErrObjectClass : IAMErrObject, AMErrObject
   {
      [ DispId( 7), MethodImpl( MethodImplOptions.InternalCall ) ]
      public virtual extern void Clear();
      /// <summary>
      /// err is an optional IDispatch, and Number and the strings have defaults, so a call may pass
      /// only some of them.
      /// </summary>
      [ MethodImpl( MethodImplOptions.InternalCall ), DispId( 8 ) ]
      public virtual extern void RaiseOnError([In, Optional, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object err, [In] int Number = 0, [In, MarshalAs( UnmanagedType.BStr )] string Source = "", [In, MarshalAs( UnmanagedType.BStr )] string Description = "");
      /// <summary>
      /// Takes the same optional arguments as RaiseOnError plus an EBBS value that defaults to
      /// EBBS_OKOnly; the returned int is read as AMMBB, so a value outside 0–7 yields an unnamed
      /// enum value.
      /// </summary>
      [ MethodImpl( MethodImplOptions.InternalCall ), DispId( 9 ) ]
      public virtual extern AMMBB ShowOnError([In, Optional, MarshalAs(UnmanagedType.IDispatch), IDispatchConstant] object err, [In] int Number = 0, [In, MarshalAs( UnmanagedType.BStr )] string Source = "", [In, MarshalAs( UnmanagedType.BStr )] string Description = "", [In] EBBS EBBS = EBBS.EBBS_OKOnly);
      [ DispId( 10 ), MethodImpl( MethodImplOptions.InternalCall ) ]
      public virtual extern void Raise([In] int errnr = 0, [In, MarshalAs( UnmanagedType.BStr )] string errdesc = "");
      [ MethodImpl( MethodImplOptions.InternalCall ), DispId( 13 ) ]
      public virtual extern void CopyError([In, MarshalAs(UnmanagedType.IDispatch)] object err);
      /// <summary>
      /// err is In/Out by reference, so the callee may fill or replace the IDispatch object, and
      /// the caller then sees the result in its variable.
      /// </summary>
      [ MethodImpl( MethodImplOptions.InternalCall ), DispId( 14 ) ]
      public virtual extern void FillError([In, Out, MarshalAs( UnmanagedType.IDispatch )] ref object err);
      [ DispId( 15 ), MethodImpl( MethodImplOptions.InternalCall ) ]
      public virtual extern void AppendError([In, MarshalAs( UnmanagedType.BStr )] string Description);
   }
   /// <summary>
   /// Creatable clipboard object; data moves in and out as AMDataObject, the interface that
   /// AMDataObjectClass implements.
   /// </summary>
   [ ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), Guid( "3601A08C-06BB-11D2-9F31-008048EC4CE4" ), ClassInterface(ClassInterfaceType.None) ]
   public class AMClipboardClass : DAMClipboard, AMClipboard
   {
      /// <summary>
      /// The returned interface pointer comes back wrapped by the runtime as AMDataObject.
      /// </summary>
      [ MethodImpl( MethodImplOptions.InternalCall ), DispId( 1610743808 ) ]
      [ return: MarshalAs( UnmanagedType.Interface ) ]
      public virtual extern AMDataObject GetData();
      [ MethodImpl( MethodImplOptions.InternalCall ), DispId( 1610743809 ) ]
      public virtual extern void SetData([In, MarshalAs( UnmanagedType.Interface )] AMDataObject pData);
      [ MethodImpl( MethodImplOptions.InternalCall ), DispId( 1610743810 ) ]
      public virtual extern void Clear();
      [ DispId( 1610743811 ), MethodImpl( MethodImplOptions.InternalCall ) ]
      public virtual extern bool GetFormat([In, MarshalAs( UnmanagedType.Struct )] ref object lpvarFormat);
   }
   /// <summary>
   /// Dispatch interface matching AMClipboardClass member for member and DispId for DispId.
   /// </summary>
   [ ComImport, TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable), Guid( "3601A08B-06BB-11D2-9F31-008048EC4CE4" ) ]
   public interface DAMClipboard
   {
      [ MethodImpl( MethodImplOptions.InternalCall ), DispId( 1610743808 ) ]
      [ return: MarshalAs( UnmanagedType.Interface ) ]
      AMDataObject GetData();
      [ DispId( 1610743809 ), MethodImpl( MethodImplOptions.InternalCall ) ]
      void SetData([In, MarshalAs( UnmanagedType.Interface )] AMDataObject pData);
      [ DispId( 1610743810 ), MethodImpl( MethodImplOptions.InternalCall ) ]
      void Clear();
      [ DispId( 1610743811 ), MethodImpl( MethodImplOptions.InternalCall ) ]
      bool GetFormat([In, MarshalAs( UnmanagedType.Struct )] ref object lpvarFormat);
   }
   [ ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), Guid( "4E6D1AC9-4656-11D3-A418-00E0291B82AD" ), ClassInterface(ClassInterfaceType.None) ]
   public partial class AMServiceProviderClass : DAMServiceProvider, AMServiceProvider
   {
      /// <summary>
      /// The service name is passed as a BSTR.
      /// </summary>
      [ DispId( 1610743810 ), MethodImpl( MethodImplOptions.InternalCall ) ]
      public virtual extern void Remove([In, MarshalAs( UnmanagedType.BStr )] string bstrService);
   }
   [ ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid( "4E6D1ACA-4656-11D3-A418-00E0291B82AD" ) ]
   public partial interface DAMServiceProvider
   {
      [ MethodImpl( MethodImplOptions.InternalCall ), DispId( 1610743810 ) ]
      void Remove([In, MarshalAs( UnmanagedType.BStr )] string bstrService);
   }
   /// <summary>
   /// Uses new to re-declare GetEnumerator, so the COM slot with DispId -4 and its custom marshaler
   /// replace the plain IEnumerable method.
   /// </summary>
   [ ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid( "38262120-98F8-11D2-867D-00409512402F" ) ]
   public interface IAMClientCollection : IEnumerable
   {
      /// <summary>
      /// Member order here sets the vtable slots, so reordering breaks vtable calls; the DispIds
      /// must also stay equal to those in AMClientCollectionClass.
      /// </summary>
      [ MethodImpl( MethodImplOptions.InternalCall ), DispId( 1610743809 ) ]
      void Add([In, MarshalAs( UnmanagedType.Struct )] ref object Item, [In, Optional, MarshalAs( UnmanagedType.Struct )] ref object Key, [In, Optional, MarshalAs( UnmanagedType.Struct )] ref object Before, [In, Optional, MarshalAs( UnmanagedType.Struct )] ref object After);
      [ DispId( 1610743811 ), MethodImpl( MethodImplOptions.InternalCall ) ]
      void Remove([In, MarshalAs( UnmanagedType.Struct )] ref object lpvIndex);
      [ DispId( -4), MethodImpl( MethodImplOptions.InternalCall ) ]
      [ return: MarshalAs( UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a" ) ]
      new IEnumerator GetEnumerator();
   }
}
