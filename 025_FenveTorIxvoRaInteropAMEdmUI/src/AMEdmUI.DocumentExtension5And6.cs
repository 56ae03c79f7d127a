namespace FenveTor.IxvoRa.Interop.AMEdmUI {
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// Identifies the AMDocumentExtension5 interface
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("DB952BA9-8DA6-409D-AE31-91EFEAB54948")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FOleAutomation | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface IAMDocumentExtension5 : IAMDocumentExtension4 {
        
        /// <summary>
        /// Called before a document is copied. A value for the abort parameter of True
        /// on exit will cancel the operation.
        /// </summary>
        /// <param name="TargetFolder">The target folder.</param>
        /// <param name="Abort">Boolean passed value that return whether to abort the copy (True or False).</param>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void BeforeCopy([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref bool Abort);
        
        /// <summary>
        /// Called after the document has been copied.
        /// </summary>
        /// <param name="TargetFolder">The folder the document has been copied to.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AfterCopy([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder);
        
        /// <summary>
        /// Called before a document is derived. A value for the abort parameter of True
        /// on exit will cancel the operation.
        /// </summary>
        /// <param name="TargetFolder">Document Manager will pass the target folder</param>
        /// <param name="Abort">Boolean passed value that return whether to abort the derive (True or False).</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void BeforeDerive([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref bool Abort);
        
        /// <summary>
        /// Called after the document has been derived.
        /// </summary>
        /// <param name="TargetFolder">The folder that the document has been derived to.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AfterDerive([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder);
        
        /// <summary>
        /// Called before a document is replaced. A value for the abort parameter of True
        /// on exit will cancel the operation.
        /// </summary>
        /// <param name="TargetFolder">Document Manager will pass the target folder</param>
        /// <param name="Abort">Boolean passed value that return whether to abort the replace (True or False).</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void BeforeReplace([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref bool Abort);
        
        /// <summary>
        /// Called after the documents has been replaced.
        /// </summary>
        /// <param name="TargetFolder">The folder where the document has been replaced.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AfterReplace([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder);
        
        /// <summary>
        /// Called before a document is moved. A value for the abort parameter of True
        /// on exit will cancel the operation.
        /// </summary>
        /// <param name="TargetFolder">Document Manager will pass the target folder</param>
        /// <param name="Abort">Boolean passed value that return whether to abort the move (True or False).</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void BeforeMove([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref bool Abort);
        
        /// <summary>
        /// Called after the document has been moved.
        /// </summary>
        /// <param name="TargetFolder">The folder the document has been moved to.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AfterMove([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder);
        
        /// <summary>
        /// Called before a draft print is done. A value for the abort parameter of True
        /// on exit will cancel the operation.
        /// </summary>
        /// <param name="Abort">Boolean passed value that return whether to abort the draft print (True or False).</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void BeforeDraftPrint([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref bool Abort);
        
        /// <summary>
        /// Called after a draft print has been done.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AfterDraftPrint();
        
        /// <summary>
        /// Called before redlines are edited. A value for the abort parameter of True
        /// on exit will cancel the operation.
        /// </summary>
        /// <param name="Abort">Boolean passed value that return whether to abort the redlines (True or False).</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void BeforeEditRedline([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref bool Abort);
        
        /// <summary>
        /// Called after redlines have been edited.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AfterEditRedline();
        
        /// <summary>
        /// Called before the filename is being calculated. A value for the abort parameter of True
        /// on exit will cancel the name calculation.
        /// </summary>
        /// <param name="Abort">Boolean passed value that return whether to abort the filename calculation (True or False).</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void BeforeCalculateFileName([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref bool Abort);
        
        /// <summary>
        /// Called after the filename has been calculated.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AfterCalculateFileName();
        
        /// <summary>
        /// Called before a document type is being changed. A value for the abort parameter of True
        /// on exit will cancel the operation.
        /// </summary>
        /// <param name="NewType">New document type the document will be set too.</param>
        /// <param name="Abort">Boolean passed value that return whether to abort the change from happening (True or False).</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void BeforeChangeDocumentType([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocumentType NewType, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref bool Abort);
        
        /// <summary>
        /// Called after the documents type has been changed.
        /// </summary>
        /// <param name="OldType">Old document type the document had before being changed.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AfterChangeDocumentType([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocumentType OldType);
        
        /// <summary>
        /// Called before copy with references occurs and allows to change destination folder
        /// or cancel a reference to be copied.  Cancel applies only to this instance of reference.
        /// The destination folder will be the folder the parent document was copied to by default.
        /// For example if you were to copy the document in my documents to multi documents the 
        /// destination folder would be multi documents. To recieve the source documents parent
        /// folder, query the OldParentDocument&apos;s PrimaryFolder property, which will give you 
        /// the folder that the SourceDocument&apos;s parent document used to live in prior to being
        /// copied. 
        /// 
        /// It is important to note that the references that people taking this event need
        /// to honor and prompt the user for are those exposed by the AMDocumentReferences
        /// collection on the AMDocument object.
        ///   
        /// </summary>
        /// <param name="OldParentDocument">Original parent document that was used in the copy.</param>
        /// <param name="NewParentDocument">New destination parent document for the SourceDocument.</param>
        /// <param name="DestinationFolder">Destination folder for the reference; may be changed.</param>
        /// <param name="Abort">Boolean passed value that return whether to abort the copy (True or False).</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void BeforeCopyWithReferences([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument OldParentDocument, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument NewParentDocument, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ref FenveTor.IxvoRa.Interop.AMEdm.IAMFolder DestinationFolder, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref bool Abort);
        
        /// <summary>
        /// Called After the reference document has been copied.
        /// </summary>
        /// <param name="SourceDocument">Document that was copied.</param>
        /// <param name="OldParentDocument">Old parent document that was being copied (source copy).</param>
        /// <param name="NewParentDocument">The new parent document that was being copied to.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AfterCopyWithReferences([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument SourceDocument, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument OldParentDocument, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument NewParentDocument);
        
        /// <summary>
        /// Called before a document&apos;s primary content is being replaced. A value for the
        /// abort parameter of True on exit will cancel the operation.
        /// </summary>
        /// <param name="SourceFile">Path to the new source file that will replace the document.</param>
        /// <param name="Abort">Boolean passed value that return whether to abort the replace (True or False).</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void BeforeReplaceContent([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string SourceFile, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref bool Abort);
        
        /// <summary>
        /// Called after a document&apos;s primary content has been replaced.
        /// </summary>
        /// <param name="SourceFile">Source file of the new content.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AfterReplaceContent([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string SourceFile);
        
        /// <summary>
        /// Called Before a project copy has been released to master. A value for the
        /// abort parameter of True on exit will cancel the operation.
        /// </summary>
        /// <param name="MasterDoc">Document that the project copy belongs too.</param>
        /// <param name="ProjectCopyChanged">True or false value to determine if the project copy was changed.</param>
        /// <param name="Abort">Boolean passed value that return whether to abort the release (True or False).</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void BeforeReleaseToMaster([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc, [System.Runtime.InteropServices.In] bool ProjectCopyChanged, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref bool Abort);
        
        /// <summary>
        /// Called After a project copy has been released to master.
        /// </summary>
        /// <param name="MasterDoc">The master document that was updated.</param>
        /// <param name="ProjectCopyChanged">True or false value to determine if the project copy was changed.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AfterReleaseToMaster([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc, [System.Runtime.InteropServices.In] bool ProjectCopyChanged);
        
        /// <summary>
        /// Called Before a project copy is updated from master. A value for the
        /// abort parameter of True on exit will cancel the operation.
        /// </summary>
        /// <param name="ProjectCopyDoc">Document that the project copy belongs too.</param>
        /// <param name="Abort">Boolean passed value that return whether to abort the update (True or False).</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void BeforeMasterUpdate([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument ProjectCopyDoc, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref bool Abort);
        
        /// <summary>
        /// Called After a project copy has been updated from master.
        /// </summary>
        /// <param name="ProjectCopyDoc">Document that the project copy belongs too.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AfterMasterUpdate([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument ProjectCopyDoc);
        
        /// <summary>
        /// Called Before a project copy is discarded.
        /// </summary>
        /// <param name="Abort">Boolean passed value that return whether to abort the discard (True or False).</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void BeforeDiscardFromProject([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref bool Abort);
        
        /// <summary>
        /// Called After a project copy is discarded.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AfterDiscardFromProject();
    }
    
    /// <summary>
    /// Identifies the AMDocumentExtension6 interface
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("2EE21980-2D79-4381-93F6-71F5B567DD8D")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FOleAutomation | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface IAMDocumentExtension6 : IAMDocumentExtension5 {
        
        /// <summary>
        /// Called before a document is copied. A value for the abort parameter of True
        /// on exit will cancel the operation.
        /// </summary>
        /// <param name="TargetFolder">The target folder.</param>
        /// <param name="Abort">Boolean passed value that return whether to abort the copy (True or False).</param>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void BeforeCopy([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref bool Abort);
        
        /// <summary>
        /// Called After a document has been copied.
        /// </summary>
        /// <param name="TargetFolder">Folder that the document was copied into.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AfterCopy([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder);
        
        /// <summary>
        /// Called before a document is derived. A value for the abort parameter of True
        /// on exit will cancel the operation.
        /// </summary>
        /// <param name="TargetFolder">Document Manager will pass the target folder</param>
        /// <param name="Abort">Boolean passed value that return whether to abort the derive (True or False).</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void BeforeDerive([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref bool Abort);
        
        /// <summary>
        /// Called After a document has been derived.
        /// </summary>
        /// <param name="TargetFolder">Folder that the document was derived to.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AfterDerive([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder);
        
        /// <summary>
        /// Called before a document is replaced. A value for the abort parameter of True
        /// on exit will cancel the operation.
        /// </summary>
        /// <param name="TargetFolder">Document Manager will pass the target folder</param>
        /// <param name="Abort">Boolean passed value that return whether to abort the replace (True or False).</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void BeforeReplace([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref bool Abort);
        
        /// <summary>
        /// Called After a document has been replaced.
        /// </summary>
        /// <param name="TargetFolder">Folder that the document was replaced into.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AfterReplace([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder);
        
        /// <summary>
        /// Called before a document is moved. A value for the abort parameter of True
        /// on exit will cancel the operation.
        /// </summary>
        /// <param name="TargetFolder">Document Manager will pass the target folder</param>
        /// <param name="Abort">Boolean passed value that return whether to abort the move (True or False).</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void BeforeMove([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref bool Abort);
        
        /// <summary>
        /// Called After a document has been move.
        /// </summary>
        /// <param name="TargetFolder">Folder that the document was moved to.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AfterMove([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.IAMFolder TargetFolder);
        
        /// <summary>
        /// Called before a draft print is done. A value for the abort parameter of True
        /// on exit will cancel the operation.
        /// </summary>
        /// <param name="Abort">Boolean passed value that return whether to abort the draft print (True or False).</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void BeforeDraftPrint([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref bool Abort);
        
        /// <summary>
        /// Called After draft print has occurred.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AfterDraftPrint();
        
        /// <summary>
        /// Called before redlines are edited. A value for the abort parameter of True
        /// on exit will cancel the operation.
        /// </summary>
        /// <param name="Abort">Boolean passed value that return whether to abort the redlines (True or False).</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void BeforeEditRedline([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref bool Abort);
        
        /// <summary>
        /// Called After redlines are edited.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AfterEditRedline();
        
        /// <summary>
        /// Called before the filename is being calculated. A value for the abort parameter of True
        /// on exit will cancel the name calculation.
        /// </summary>
        /// <param name="Abort">Boolean passed value that return whether to abort the filename calculation (True or False).</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void BeforeCalculateFileName([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref bool Abort);
        
        /// <summary>
        /// Called After filename is calculated.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AfterCalculateFileName();
        
        /// <summary>
        /// Called before a document type is being changed. A value for the abort parameter of True
        /// on exit will cancel the operation.
        /// </summary>
        /// <param name="NewType">New document type the document will be set too.</param>
        /// <param name="Abort">Boolean passed value that return whether to abort the change from happening (True or False).</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void BeforeChangeDocumentType([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocumentType NewType, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref bool Abort);
        
        /// <summary>
        /// Called After a documents type has been changed..
        /// </summary>
        /// <param name="OldType">Previous document type.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AfterChangeDocumentType([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocumentType OldType);
        
        /// <summary>
        /// Called before copy with references occurs and allows to change destination folder
        /// or cancel a reference to be copied.  Cancel applies only to this instance of reference.
        /// The destination folder will be the folder the parent document was copied to by default.
        /// For example if you were to copy the document in my documents to multi documents the 
        /// destination folder would be multi documents. To recieve the source documents parent
        /// folder, query the OldParentDocument&apos;s PrimaryFolder property, which will give you 
        /// the folder that the SourceDocument&apos;s parent document used to live in prior to being
        /// copied. 
        /// 
        /// It is important to note that the references that people taking this event need
        /// to honor and prompt the user for are those exposed by the AMDocumentReferences
        /// collection on the AMDocument object.
        ///   
        /// </summary>
        /// <param name="OldParentDocument">Original parent document that was used in the copy.</param>
        /// <param name="NewParentDocument">New destination parent document for the SourceDocument.</param>
        /// <param name="DestinationFolder">Destination folder for the reference; may be changed.</param>
        /// <param name="Abort">Boolean passed value that return whether to abort the copy (True or False).</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void BeforeCopyWithReferences([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument OldParentDocument, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument NewParentDocument, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ref FenveTor.IxvoRa.Interop.AMEdm.IAMFolder DestinationFolder, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref bool Abort);
        
        /// <summary>
        /// Called After the reference document has been copied.
        /// </summary>
        /// <param name="SourceDocument">Document that was copied.</param>
        /// <param name="OldParentDocument">Old parent document that was being copied (source copy).</param>
        /// <param name="NewParentDocument">The new parent document that was being copied to.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AfterCopyWithReferences([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument SourceDocument, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument OldParentDocument, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument NewParentDocument);
        
        /// <summary>
        /// Called before a document&apos;s primary content is being replaced. A value for the
        /// abort parameter of True on exit will cancel the operation.
        /// </summary>
        /// <param name="SourceFile">Path to the new source file that will replace the document.</param>
        /// <param name="Abort">Boolean passed value that return whether to abort the replace (True or False).</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void BeforeReplaceContent([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string SourceFile, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref bool Abort);
        
        /// <summary>
        /// Called after a document&apos;s primary content has been replaced.
        /// </summary>
        /// <param name="SourceFile">Source file of the new content.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AfterReplaceContent([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string SourceFile);
        
        /// <summary>
        /// Called Before a project copy has been released to master. A value for the
        /// abort parameter of True on exit will cancel the operation.
        /// </summary>
        /// <param name="MasterDoc">Document that the project copy belongs too.</param>
        /// <param name="ProjectCopyChanged">True or false value to determine if the project copy was changed.</param>
        /// <param name="Abort">Boolean passed value that return whether to abort the release (True or False).</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void BeforeReleaseToMaster([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc, [System.Runtime.InteropServices.In] bool ProjectCopyChanged, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref bool Abort);
        
        /// <summary>
        /// Called After a project copy has been released to master.
        /// </summary>
        /// <param name="MasterDoc">The master document that was updated.</param>
        /// <param name="ProjectCopyChanged">True or false value to determine if the project copy was changed.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AfterReleaseToMaster([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc, [System.Runtime.InteropServices.In] bool ProjectCopyChanged);
        
        /// <summary>
        /// Called Before a project copy is updated from master. A value for the
        /// abort parameter of True on exit will cancel the operation.
        /// </summary>
        /// <param name="ProjectCopyDoc">Document that the project copy belongs too.</param>
        /// <param name="Abort">Boolean passed value that return whether to abort the update (True or False).</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void BeforeMasterUpdate([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument ProjectCopyDoc, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref bool Abort);
        
        /// <summary>
        /// Called After a project copy has been updated from master.
        /// </summary>
        /// <param name="ProjectCopyDoc">Document that the project copy belongs too.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AfterMasterUpdate([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument ProjectCopyDoc);
        
        /// <summary>
        /// Called Before a project copy is discarded.
        /// </summary>
        /// <param name="Abort">Boolean passed value that return whether to abort the discard (True or False).</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void BeforeDiscardFromProject([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref bool Abort);
        
        /// <summary>
        /// Called After a project copy is discarded.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AfterDiscardFromProject();
        
        /// <summary>
        /// Called Before a project copy had been merged on a project document. A value for the
        /// abort parameter of True on exit will cancel the merge.
        /// </summary>
        /// <param name="MasterDoc">Document that the project rev has been merged on.</param>
        /// <param name="Abort">Boolean passed value that return whether to abort the merge (True or False).</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void BeforeConfirmMerged([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref bool Abort);
        
        /// <summary>
        /// Called after a project copy has been merged on a project document.
        /// </summary>
        /// <param name="MasterDoc">Document that the project rev has been merged on.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AfterConfirmMerged([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc);
        
        /// <summary>
        /// Called Before a project copy had been superseded on a project document. A value for the
        /// abort parameter of True on exit will cancel the superseding.
        /// </summary>
        /// <param name="MasterDoc">Document that the project rev has been superseded by.</param>
        /// <param name="Abort">Boolean passed value that return whether to abort the superseding (True or False).</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void BeforeConfirmSuperseded([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref bool Abort);
        
        /// <summary>
        /// Called After a project copy has been superseded on a project document.
        /// </summary>
        /// <param name="MasterDoc">Document that the project rev has been superseded by.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AfterConfirmSuperseded([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc);
        
        /// <summary>
        /// Called Before a project has been linked to master on a project. A value for the
        /// abort parameter of True on exit will cancel the link.
        /// </summary>
        /// <param name="MasterDoc">Document that the project is going to be linked to.</param>
        /// <param name="Abort">Boolean passed value that return whether to abort the linking (True or False).</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void BeforeLinkToMaster([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref bool Abort);
        
        /// <summary>
        /// Called After a project has been linked to master on a project. 
        /// </summary>
        /// <param name="MasterDoc">Document that the project is going to be linked to.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AfterLinkToMaster([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMEdm.AMDocument MasterDoc);
    }
}
