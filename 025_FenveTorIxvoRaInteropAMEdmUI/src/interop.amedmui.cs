#pragma warning disable 1591

namespace FenveTor.IxvoRa.Interop.AMEdmUI {
    using System.Runtime.InteropServices;
    using System;
    
    
    /// <summary>
    /// The GUID is the interface identity the host asks for through QueryInterface, so it must stay
    /// unchanged. Because the interface is IUnknown-based, calls bind by vtable position rather
    /// than by name. Inserting, removing or reordering any method below therefore shifts every
    /// later slot and sends calls to the wrong method. The type library flags mark it hidden,
    /// restricted and automation-compatible.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("106D1682-EFF0-477B-AE75-2CF88D7B669B")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute((System.Int16)((System.Runtime.InteropServices.TypeLibTypeFlags.FHidden | System.Runtime.InteropServices.TypeLibTypeFlags.FRestricted) 
                | System.Runtime.InteropServices.TypeLibTypeFlags.FOleAutomation))]
    public interface IAMDocGenericEvents2 : IAMDocGenericEvents {
        
        /// <summary>
        /// NewName arrives as a BSTR that is converted to a managed string and passed inward only,
        /// so assigning to the parameter sends nothing back. The other rename methods take the same
        /// single argument.
        /// </summary>
        void InitializeRename([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string NewName);
        
        void BeforeRename([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string NewName);
        
        void AfterRename([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string NewName);
        
        void TerminateRename([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string NewName);
        
        /// <summary>
        /// The delete methods take no arguments, so a handler that needs to know which document is
        /// involved must get it from state it already holds.
        /// </summary>
        void InitializeDelete();
        
        void BeforeDelete();
        
        void AfterDelete();
        
        void TerminateDelete();
        
        /// <summary>
        /// AppName is an inbound BSTR, the same as in the other three open-in-application methods.
        /// </summary>
        void InitializeOpenInApplication([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string AppName);
        
        void BeforeOpenInApplication([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string AppName);
        
        void AfterOpenInApplication([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string AppName);
        
        void TerminateOpenInApplication([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string AppName);
        
        /// <summary>
        /// The ComAliasName attribute keeps the type library alias for the enum. The AMIMPORT_TYPE
        /// value itself crosses as its underlying integer.
        /// </summary>
        void InitializeNewDocument([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.ComAliasNameAttribute("FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_TYPE")] AMIMPORT_TYPE Action);
        
        /// <summary>
        /// The Before and After new-document methods share one signature of action, source file
        /// path, document type interface and template string. Only Initialize and Terminate take
        /// just the action.
        /// </summary>
        void BeforeNewDocument([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.ComAliasNameAttribute("FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_TYPE")] AMIMPORT_TYPE Action, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string SourceFile, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocumentType DocType, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string DocTemplate);
        
        void AfterNewDocument([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.ComAliasNameAttribute("FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_TYPE")] AMIMPORT_TYPE Action, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string SourceFile, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocumentType DocType, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string DocTemplate);
        
        void TerminateNewDocument([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.ComAliasNameAttribute("FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_TYPE")] AMIMPORT_TYPE Action);
        
        void InitializePrint();
        
        void BeforePrint();
        
        void AfterPrint();
        
        void TerminatePrint();
        
        /// <summary>
        /// Edit redlines has only Before and After methods, with no Initialize or Terminate pair.
        /// </summary>
        void BeforeEditRedlines();
        
        void AfterEditRedlines();
        
        void InitializeCalculateFileName();
        
        void BeforeCalculateFileName();
        
        void AfterCalculateFileName();
        
        void TerminateCalculateFileName();
        
        void InitializeChangeDocumentType();
        
        /// <summary>
        /// The Before method receives the type being switched to, named NewType.
        /// </summary>
        void BeforeChangeDocumentType([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocumentType NewType);
        
        /// <summary>
        /// The After method receives OldType instead, so the two type-change methods pass different
        /// values even though both take an AMDocumentType.
        /// </summary>
        void AfterChangeDocumentType([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocumentType OldType);
        
        void TerminateChangeDocumentType();
        
        /// <summary>
        /// Replace content has only Before and After methods, and each receives the source file
        /// path as an inbound BSTR.
        /// </summary>
        void BeforeReplaceContent([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string SourceFile);
        
        void AfterReplaceContent([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string SourceFile);
        
        void InitializePrepareForOffline();
        
        void BeforePrepareForOffline();
        
        void AfterPrepareForOffline();
        
        void TerminatePrepareForOffline();
        
        void InitializeUpdateThumbnail();
        
        void BeforeUpdateThumbnail();
        
        void AfterUpdateThumbnail();
        
        void TerminateUpdateThumbnail();
        
        /// <summary>
        /// PropCommand is a 32-bit integer passed by value. Its meaning depends on values the host
        /// defines.
        /// </summary>
        void OnProperties([System.Runtime.InteropServices.InAttribute()] int PropCommand);
        
        /// <summary>
        /// Batch crosses as an IDispatch pointer, so a handler can only use it through late
        /// binding. CmdID is a VARIANT passed by reference, which lets the handler replace its
        /// value and have the change seen by the caller.
        /// </summary>
        void PrepareCommand([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object Batch, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object CmdID);
        
        /// <summary>
        /// NewFolder crosses as an interface pointer, and the runtime wraps it in a
        /// runtime-callable wrapper for managed code.
        /// </summary>
        void DocumentFolderSelected([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder NewFolder);
        
        /// <summary>
        /// RefDisplayName carries both In and Out with ref, so it is a VARIANT the handler can read
        /// and overwrite. For example, assigning a string places that text in the caller's VARIANT
        /// when the call returns.
        /// </summary>
        void BeforeCreateReference([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocRefType RefType, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument TargetDocument, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object RefDisplayName);
        
        /// <summary>
        /// The display name is passed by value here, so changes made by the handler are not
        /// returned. It is the one value that reflects any edit made in the Before method.
        /// </summary>
        void AfterCreateReference([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocRefType RefType, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument TargetDocument, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object RefDisplayName);
        
        /// <summary>
        /// This has the same three-argument shape as the reference-creation methods, but the
        /// display name is passed by value and cannot be changed.
        /// </summary>
        void BeforeDeleteReference([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocRefType RefType, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument TargetDocument, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object RefDisplayName);
        
        /// <summary>
        /// This repeats the by-value signature of the Before method for the step after a reference
        /// is deleted.
        /// </summary>
        void AfterDeleteReference([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocRefType RefType, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument TargetDocument, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object RefDisplayName);
    }
}
