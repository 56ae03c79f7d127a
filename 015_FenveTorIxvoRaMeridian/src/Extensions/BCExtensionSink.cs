/*
 * Receives callbacks from the COM host through a long list of versioned extension interfaces and
 * forwards each one to the single IBCExtension passed to the constructor. Most raw COM arguments
 * are wrapped first, through ExtensionHost.Repository or ExtensionHost.ScriptObjects. The wrapper
 * and the raw argument are then handed to Utils.DisposeOrRelease in a finally block. Every version
 * of _IAMDocumentExtension, and _IAMFolderExtension, calls the same private helpers, so a helper's
 * behavior reaches all interface versions at once. Cancelable "Before" callbacks set abort to the
 * negation of the extension's boolean answer, while "After" callbacks only notify. _extensionHost
 * is the one piece of shared mutable state. InitWithData sets it and ReleaseData clears it, and
 * every callback that reads ExtensionHost throws InvalidOperationException outside that window.
 * RegisterExtension and the hybrid callbacks work without a host.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using FenveTor.IxvoRa.Meridian.Interop;
using FenveTor.IxvoRa.Meridian.Properties;
using AMEdm = FenveTor.IxvoRa.Interop.AMEdm;
using AMOm = FenveTor.IxvoRa.Interop.AMOm;
using AMOmlUI = FenveTor.IxvoRa.Interop.AMOmlUI;
using AMUI = FenveTor.IxvoRa.Interop.AMUI;
using FenveTor.IxvoRa.Meridian.Factory;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Proxies;
using System.Reflection;

using FenveTor.IxvoRa.Meridian.Server;
using FenveTor.IxvoRa.Meridian.Scripting;
using FenveTor.IxvoRa.Meridian.Client;

namespace FenveTor.IxvoRa.Meridian.Extensions
{
    /// <summary>
    /// Represents a proxy object that passes all callback method invocations to <b>Meridian</b>
    /// extension callback interfaces to an associated managed extension.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The <see cref="BCExtensionSink"/> class is the proxy layer object responsible for processing
    /// <b>Meridian</b> extension invocations. It passes the information it receives to an associated
    /// managed code extension.
    /// </para>
    /// </remarks>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("7A3A6A54-2A6C-3E31-B027-1879A0F3E146")]
    public class BCExtensionSink :
        FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension5,
        FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension4,
        FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension3,
        FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension2,
        FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension,
        FenveTor.IxvoRa.Meridian.Interop._IAMFolderExtension,
        FenveTor.IxvoRa.Meridian.Interop._IBCHybridExtension,
        FenveTor.IxvoRa.Meridian.Interop._IAMObjectExtensionEx,
        FenveTor.IxvoRa.Meridian.Interop._IAMObjectExtension,
        FenveTor.IxvoRa.Meridian.Interop._IAMRegisterExtension,
        FenveTor.IxvoRa.Meridian.Interop._IAMInitUIExtension,
        FenveTor.IxvoRa.Meridian.Interop._IAMInterfaceExtension,
        FenveTor.IxvoRa.Meridian.Interop._IAMVersionableExtension,
        FenveTor.IxvoRa.Meridian.Interop._IAMWPTemplateExtension,
        FenveTor.IxvoRa.Meridian.Interop._IAMSDWFExtension,
        FenveTor.IxvoRa.Meridian.Interop._IAMCWFExtension2,
        FenveTor.IxvoRa.Meridian.Interop._IAMCWFExtension,
        FenveTor.IxvoRa.Meridian.Interop._IICPrjWFExtension,
        FenveTor.IxvoRa.Meridian.Interop._IAMSecurityExtension,
        FenveTor.IxvoRa.Meridian.Interop._IICBriefcaseExtension
    {
        /// <summary>
        /// Built in the constructor from GetType(), so in a class derived from this sink it carries
        /// the derived type's full name rather than this class's name.
        /// </summary>
        private readonly string _traceId;
        /// <summary>
        /// Null from construction until InitWithData succeeds, and null again after release().
        /// throwIfNotInitialized tests this field, so most callbacks fail with
        /// InvalidOperationException while it is null. release() also uses a non-null value here to
        /// decide whether a host must be released.
        /// </summary>
        private BCExtensionHost _extensionHost;

        /// <summary>
        /// Gets the extension host. Throws if the sink has not been initialized.
        /// </summary>
        internal BCExtensionHost ExtensionHost
        {
            // Every callback that reaches the host goes through this getter rather than the field.
            // A call that arrives before InitWithData, or after ReleaseData, therefore fails with
            // a described InvalidOperationException instead of a NullReferenceException deeper in
            // the call.
            get
            {
                throwIfNotInitialized();
                return _extensionHost;
            }
        }

        /// <summary>
        /// Gets the managed extension that receives the callbacks.
        /// </summary>
        public IBCExtension Extension
        {
            // Assigned only by the constructor, which rejects null, so every callback can
            // dereference Extension without a null test.
            get;
            private set;
        }

        /// <summary>
        /// Construction only records the extension; no host exists yet. Until the COM host calls
        /// InitWithData, only registration, the hybrid callbacks and the wizard page list can be
        /// used, because they never touch ExtensionHost.
        /// </summary>
        public BCExtensionSink(IBCExtension extension)
        {
            if (extension == null)
                throw new ArgumentNullException("extension");

            Extension = extension;
            // This is the full type name in brackets followed by a space, for example
            // "[FenveTor.IxvoRa.Meridian.Extensions.BCExtensionSink] ".
            _traceId = "[" + GetType().FullName + "] ";
        }

        /// <summary>
        /// The message comes from a resource format string filled with the runtime type's full
        /// name. A derived sink is therefore reported under its own name.
        /// </summary>
        private void throwIfNotInitialized()
        {
            if (_extensionHost == null)
                throw new InvalidOperationException(String.Format(Resources.InvalidOperation_UIExtension_NotInitialized, GetType().FullName));
        }

        #region AMDocumentExtension

        #region IAMDocumentExtension5 Members

        /// <summary>
        /// Shared by BeforeCopy of every _IAMDocumentExtension version. The branch is chosen by the
        /// runtime type of ExtensionHost.CurrentObject, and BCFolder is tested first. For a folder,
        /// OnFolderCopying is called and abort is left as the caller passed it. For a document,
        /// abort becomes the negation of OnDocumentCopying. If the object is neither, no extension
        /// method runs and abort is unchanged.
        /// </summary>
        private void beforeCopy(
            AMEdm.IAMFolder targetFolder,
            ref bool abort)
        {
            // Declared before the try so the finally block can see it. If GetWrapper throws, it is
            // still null when handed to Utils.DisposeOrRelease.
            BCFolder targetFolderW = null;
            try
            {
                // Raise specific document operation events.
                Type currObjType = ExtensionHost.CurrentObject.GetType();
                // A null target folder is passed on to the extension as a null wrapper; GetWrapper
                // is never called with null here.
                targetFolderW = targetFolder != null ? ExtensionHost.Repository.GetWrapper<BCFolder>(targetFolder) : null;

                // FOLDER
                if (typeof(BCFolder).IsAssignableFrom(currObjType))
                {
                    Extension.OnFolderCopying((BCFolder)ExtensionHost.CurrentObject, targetFolderW);
                    // The early return keeps a type that is both a BCFolder and a BCDocument from
                    // raising both events; the folder event wins.
                    return;
                }

                // DOCUMENT
                if (typeof(BCDocument).IsAssignableFrom(currObjType))
                    abort = !Extension.OnDocumentCopying((BCDocument)ExtensionHost.CurrentObject, targetFolderW);
            }
            finally
            {
                // Runs on success and when the extension throws, so the per-call wrapper and the
                // raw COM folder are handed off on every path out of this method.
                Utils.DisposeOrRelease(targetFolderW, targetFolder);
            }
        }
		
        /// <summary>
        /// Counterpart of beforeCopy and uses the same folder-first dispatch. It returns nothing to
        /// the host, so the results of the extension's notifications do not reach the caller.
        /// </summary>
        private void afterCopy(AMEdm.IAMFolder targetFolder)
        {
            BCFolder targetFolderW = null;
            try
            {
                // Raise specific document operation events.
                Type currObjType = ExtensionHost.CurrentObject.GetType();
                targetFolderW = targetFolder != null ? ExtensionHost.Repository.GetWrapper<BCFolder>(targetFolder) : null;

                // FOLDER
                if (typeof(BCFolder).IsAssignableFrom(currObjType))
                {
                    Extension.OnFolderCopied((BCFolder)ExtensionHost.CurrentObject, targetFolderW);
                    return;
                }

                // DOCUMENT
                if (typeof(BCDocument).IsAssignableFrom(currObjType))
                    Extension.OnDocumentCopied((BCDocument)ExtensionHost.CurrentObject, targetFolderW);
            }
            finally
            {
                Utils.DisposeOrRelease(targetFolderW, targetFolder);
            }
        }

        /// <summary>
        /// Derive is treated as document-only. CurrentObject is cast straight to BCDocument with no
        /// type test, so a non-document current object raises InvalidCastException. The target
        /// folder is always passed through GetWrapper, without the null test used by copy.
        /// </summary>
        private void beforeDerive(
            AMEdm.IAMFolder targetFolder,
            ref bool abort)
        {
            BCFolder targetFolderW = null;
            try
            {
                targetFolderW = ExtensionHost.Repository.GetWrapper<BCFolder>(targetFolder);
                // Returning false from OnDocumentDeriving sets abort to true, which is how the
                // extension cancels the derive.
                abort = !Extension.OnDocumentDeriving((BCDocument)ExtensionHost.CurrentObject, targetFolderW);
            }
            finally
            {
                Utils.DisposeOrRelease(targetFolderW, targetFolder);
            }
        }
		
        /// <summary>
        /// Notification after a derive. As in beforeDerive, the current object must be a BCDocument
        /// or the cast throws.
        /// </summary>
        private void afterDerive(AMEdm.IAMFolder targetFolder)
        {
            BCFolder targetFolderW = null;
            try
            {
                targetFolderW = ExtensionHost.Repository.GetWrapper<BCFolder>(targetFolder);
                Extension.OnDocumentDerived((BCDocument)ExtensionHost.CurrentObject, targetFolderW);
            }
            finally
            {
                Utils.DisposeOrRelease(targetFolderW, targetFolder);
            }
        }

        /// <summary>
        /// Replace follows the same document-only pattern as derive: wrap the target folder, cast
        /// CurrentObject to BCDocument and negate the extension's answer into abort.
        /// </summary>
        private void beforeReplace(
            AMEdm.IAMFolder targetFolder,
            ref bool abort)
        {
            BCFolder targetFolderW = null;
            try
            {
                targetFolderW = ExtensionHost.Repository.GetWrapper<BCFolder>(targetFolder);
                abort = !Extension.OnDocumentReplacing((BCDocument)ExtensionHost.CurrentObject, targetFolderW);
            }
            finally
            {
                Utils.DisposeOrRelease(targetFolderW, targetFolder);
            }
        }
		
        private void afterReplace(AMEdm.IAMFolder targetFolder)
        {
            BCFolder targetFolderW = null;
            try
            {
                targetFolderW = ExtensionHost.Repository.GetWrapper<BCFolder>(targetFolder);
                Extension.OnDocumentReplaced((BCDocument)ExtensionHost.CurrentObject, targetFolderW);
            }
            finally
            {
                Utils.DisposeOrRelease(targetFolderW, targetFolder);
            }
        }

        /// <summary>
        /// Unlike beforeCopy, the wrapper is created before the type test, and the folder branch
        /// also sets abort. This lets OnFolderMoving cancel a folder move. The same helper also
        /// serves _IAMFolderExtension.BeforeMove.
        /// </summary>
        private void beforeMove(
            AMEdm.IAMFolder targetFolder,
            ref bool abort)
        {
            BCFolder targetFolderW = null;
            try
            {
                // Wrapped before dispatch, so the finally block releases it on the folder branch's
                // early return as well.
                targetFolderW = ExtensionHost.Repository.GetWrapper<BCFolder>(targetFolder);

                // Raise specific document operation events.
                Type currObjType = ExtensionHost.CurrentObject.GetType();

                // FOLDER
                if (typeof(BCFolder).IsAssignableFrom(currObjType))
                {
                    abort = !Extension.OnFolderMoving((BCFolder)ExtensionHost.CurrentObject, targetFolderW);
                    return;
                }

                // DOCUMENT
                if (typeof(BCDocument).IsAssignableFrom(currObjType))
                    abort = !Extension.OnDocumentMoving((BCDocument)ExtensionHost.CurrentObject, targetFolderW);
            }
            finally
            {
                Utils.DisposeOrRelease(targetFolderW, targetFolder);
            }
        }
		
        /// <summary>
        /// Folder-first dispatch as in beforeMove. This is also reached from
        /// _IAMFolderExtension.AfterMove.
        /// </summary>
        private void afterMove(AMEdm.IAMFolder targetFolder)
        {
            BCFolder targetFolderW = null;
            try
            {
                targetFolderW = ExtensionHost.Repository.GetWrapper<BCFolder>(targetFolder);

                // Raise specific document operation events.
                Type currObjType = ExtensionHost.CurrentObject.GetType();

                // FOLDER
                if (typeof(BCFolder).IsAssignableFrom(currObjType))
                {
                    Extension.OnFolderMoved((BCFolder)ExtensionHost.CurrentObject, targetFolderW);
                    return;
                }

                // DOCUMENT
                if (typeof(BCDocument).IsAssignableFrom(currObjType))
                    Extension.OnDocumentMoved((BCDocument)ExtensionHost.CurrentObject, targetFolderW);
            }
            finally
            {
                Utils.DisposeOrRelease(targetFolderW, targetFolder);
            }
        }

        /// <summary>
        /// These callbacks take no COM arguments, so nothing needs wrapping or releasing. They only
        /// cast CurrentObject to BCDocument and relay the extension's answer.
        /// </summary>
        private void beforeDraftPrint(ref bool abort)
        {
            abort = !Extension.OnDocumentDraftPrinting((BCDocument)ExtensionHost.CurrentObject);
        }

        private void afterDraftPrint()
        {
            Extension.OnDocumentDraftPrinted((BCDocument)ExtensionHost.CurrentObject);
        }

        private void beforeEditRedline(ref bool abort)
        {
            abort = !Extension.OnDocumentRedlineEditing((BCDocument)ExtensionHost.CurrentObject);
        }
		
        private void afterEditRedline()
        {
            Extension.OnDocumentRedlineEdited((BCDocument)ExtensionHost.CurrentObject);
        }

        /// <summary>
        /// A folder gets its own event, OnFolderNameCalculating, and a document gets
        /// OnDocumentFileNameCalculating. Any other object type leaves abort as supplied.
        /// </summary>
        private void beforeCalculateFileName(ref bool abort)
        {
            // Raise specific document operation events.
            Type currObjType = ExtensionHost.CurrentObject.GetType();

            // FOLDER
            if (typeof(BCFolder).IsAssignableFrom(currObjType))
            {
                abort = !Extension.OnFolderNameCalculating((BCFolder)ExtensionHost.CurrentObject);
                return;
            }

            // DOCUMENT
            if (typeof(BCDocument).IsAssignableFrom(currObjType))
                abort = !Extension.OnDocumentFileNameCalculating((BCDocument)ExtensionHost.CurrentObject);
        }
		
        /// <summary>
        /// Mirrors beforeCalculateFileName with the same folder-first order, and only notifies.
        /// </summary>
        private void afterCalculateFileName()
        {
            // Raise specific document operation events.
            Type currObjType = ExtensionHost.CurrentObject.GetType();

            // FOLDER
            if (typeof(BCFolder).IsAssignableFrom(currObjType))
            {
                Extension.OnFolderNameCalculated((BCFolder)ExtensionHost.CurrentObject);
                return;
            }

            // DOCUMENT
            if (typeof(BCDocument).IsAssignableFrom(currObjType))
                Extension.OnDocumentFileNameCalculated((BCDocument)ExtensionHost.CurrentObject);
        }

        /// <summary>
        /// The before callback receives the type about to be applied, wrapped as BCDocumentType.
        /// The matching after callback receives the type that was replaced. The extension therefore
        /// sees both sides of the change without querying the document.
        /// </summary>
        private void beforeChangeDocumentType(
            AMEdm.AMDocumentType newType,
            ref bool abort)
        {
            BCDocumentType newTypeW = null;
            try
            {
                newTypeW = ExtensionHost.Repository.GetWrapper<BCDocumentType>(newType);
                abort = !Extension.OnDocumentTypeChanging((BCDocument)ExtensionHost.CurrentObject, newTypeW);
            }
            finally
            {
                Utils.DisposeOrRelease(newTypeW, newType);
            }
        }

        /// <summary>
        /// CurrentObject already has the new type at this point; the old type is passed in so the
        /// extension can compare.
        /// </summary>
        private void afterChangeDocumentType(AMEdm.AMDocumentType oldType)
        {
            BCDocumentType oldTypeW = null;
            try
            {
                oldTypeW = ExtensionHost.Repository.GetWrapper<BCDocumentType>(oldType);
                Extension.OnDocumentTypeChanged((BCDocument)ExtensionHost.CurrentObject, oldTypeW);
            }
            finally
            {
                Utils.DisposeOrRelease(oldTypeW, oldType);
            }
        }

        /// <summary>
        /// Each _IAMDocumentExtension5 member below only forwards to its private helper. A change
        /// in behavior belongs in the helper, where it also reaches versions 4 down to 1.
        /// </summary>
        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension5.BeforeCopy(
            FenveTor.IxvoRa.Interop.AMEdm.IAMFolder targetFolder,
            ref bool abort)
        {
            beforeCopy(targetFolder, ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension5.AfterCopy(FenveTor.IxvoRa.Interop.AMEdm.IAMFolder targetFolder)
        {
            afterCopy(targetFolder);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension5.BeforeDerive(
            FenveTor.IxvoRa.Interop.AMEdm.IAMFolder targetFolder,
            ref bool abort)
        {
            beforeDerive(targetFolder, ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension5.AfterDerive(FenveTor.IxvoRa.Interop.AMEdm.IAMFolder targetFolder)
        {
            afterDerive(targetFolder);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension5.BeforeReplace(
            FenveTor.IxvoRa.Interop.AMEdm.IAMFolder targetFolder,
            ref bool abort)
        {
            beforeReplace(targetFolder, ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension5.AfterReplace(FenveTor.IxvoRa.Interop.AMEdm.IAMFolder targetFolder)
        {
            afterReplace(targetFolder);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension5.BeforeMove(
            FenveTor.IxvoRa.Interop.AMEdm.IAMFolder targetFolder,
            ref bool abort)
        {
            beforeMove(targetFolder, ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension5.AfterMove(FenveTor.IxvoRa.Interop.AMEdm.IAMFolder targetFolder)
        {
            afterMove(targetFolder);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension5.BeforeDraftPrint(ref bool abort)
        {
            beforeDraftPrint(ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension5.AfterDraftPrint()
        {
            afterDraftPrint();
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension5.BeforeEditRedline(ref bool abort)
        {
            beforeEditRedline(ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension5.AfterEditRedline()
        {
            afterEditRedline();
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension5.BeforeCalculateFileName(ref bool abort)
        {
            beforeCalculateFileName(ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension5.AfterCalculateFileName()
        {
            afterCalculateFileName();
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension5.BeforeChangeDocumentType(
            FenveTor.IxvoRa.Interop.AMEdm.AMDocumentType newType,
            ref bool abort)
        {
            beforeChangeDocumentType(newType, ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension5.AfterChangeDocumentType(FenveTor.IxvoRa.Interop.AMEdm.AMDocumentType oldType)
        {
            afterChangeDocumentType(oldType);
        }

        /// <summary>
        /// destinationFolder is an in/out COM argument. The extension receives it as a wrapper by
        /// ref and may replace it. The result is converted back to a raw COM folder or to null
        /// before it is returned to the host. A missing destination or missing parent document
        /// reaches the extension as a null wrapper.
        /// </summary>
        private void beforeCopyWithReferences(
            AMEdm.AMDocument oldParentDocument,
            AMEdm.AMDocument newParentDocument,
            ref AMEdm.IAMFolder destinationFolder,
            ref bool abort)
        {
            BCFolder destinationFolderW;
            BCDocument newParentDocumentW = null;
            BCDocument oldParentDocumentW = null;
            try
            {
                destinationFolderW = destinationFolder != null ? ExtensionHost.Repository.GetWrapper<BCFolder>(destinationFolder) : null;
                oldParentDocumentW = oldParentDocument != null ? ExtensionHost.Repository.GetWrapper<BCDocument>(oldParentDocument) : null;
                newParentDocumentW = newParentDocument != null ? ExtensionHost.Repository.GetWrapper<BCDocument>(newParentDocument) : null;

                // destinationFolderW is passed by ref, so after this call it may refer to a
                // different folder wrapper, or be null, as chosen by the extension.
                abort = !Extension.OnDocumentCopyingWithReferences((BCDocument)ExtensionHost.CurrentObject,
                    oldParentDocumentW, newParentDocumentW, ref destinationFolderW);
                // If the folder was changed in the extension, update the folder COM object as well.
                if (destinationFolderW != null)
                {
                    // Use a tricky extraction to get to the raw COM object, which is not a COM proxy.
                    ComInterceptor destination = (ComInterceptor)RemotingServices.GetRealProxy(destinationFolderW.UnderlyingObject);
                    // The wrapper's UnderlyingObject is a transparent proxy whose real proxy is a
                    // ComInterceptor. TargetObject is the object the interceptor wraps, and that
                    // is what goes back to the host. If the extension returns a folder not backed
                    // by a ComInterceptor, this cast throws InvalidCastException.
                    destinationFolder = (AMEdm.IAMFolder)destination.TargetObject;
                }
                else
                    destinationFolder = null;
            }
            finally
            {
                // The finally block hands off the two parent document wrappers together with their
                // raw arguments, newer parent first. These calls run whether or not the extension
                // threw or changed the destination.
                Utils.DisposeOrRelease(newParentDocumentW, newParentDocument);
                Utils.DisposeOrRelease(oldParentDocumentW, oldParentDocument);
            }
        }
        
        /// <summary>
        /// All three document arguments are optional. Each one is wrapped only when non-null, so
        /// the extension can receive null for any of them.
        /// </summary>
        private void afterCopyWithReferences(
            AMEdm.AMDocument sourceDocument,
            AMEdm.AMDocument oldParentDocument,
            AMEdm.AMDocument newParentDocument)
        {
            BCDocument sourceDocumentW = null;
            BCDocument newParentDocumentW = null;
            BCDocument oldParentDocumentW = null;
            try
            {
                sourceDocumentW = sourceDocument != null ? ExtensionHost.Repository.GetWrapper<BCDocument>(sourceDocument) : null;
                oldParentDocumentW = oldParentDocument != null ? ExtensionHost.Repository.GetWrapper<BCDocument>(oldParentDocument) : null;
                newParentDocumentW = newParentDocument != null ? ExtensionHost.Repository.GetWrapper<BCDocument>(newParentDocument) : null;

                Extension.OnDocumentCopiedWithReferences((BCDocument)ExtensionHost.CurrentObject, sourceDocumentW, oldParentDocumentW, newParentDocumentW);
            }
            finally
            {
                // Hand-off runs in the finally in a fixed order: source, then new parent, then old
                // parent. A null wrapper is passed for any argument that was null or failed to
                // wrap.
                Utils.DisposeOrRelease(sourceDocumentW, sourceDocument);
                Utils.DisposeOrRelease(newParentDocumentW, newParentDocument);
                Utils.DisposeOrRelease(oldParentDocumentW, oldParentDocument);
            }
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension5.BeforeCopyWithReferences(
            FenveTor.IxvoRa.Interop.AMEdm.AMDocument oldParentDocument,
            FenveTor.IxvoRa.Interop.AMEdm.AMDocument newParentDocument,
            ref FenveTor.IxvoRa.Interop.AMEdm.IAMFolder destinationFolder,
            ref bool abort)
        {
            beforeCopyWithReferences(oldParentDocument, newParentDocument, ref destinationFolder, ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension5.AfterCopyWithReferences(
            FenveTor.IxvoRa.Interop.AMEdm.AMDocument sourceDocument,
            FenveTor.IxvoRa.Interop.AMEdm.AMDocument oldParentDocument,
            FenveTor.IxvoRa.Interop.AMEdm.AMDocument newParentDocument)
        {
            afterCopyWithReferences(sourceDocument, oldParentDocument, newParentDocument);
        }

        /// <summary>
        /// sourceFile is passed to the extension unchanged and is not checked for null or existence
        /// here.
        /// </summary>
        private void beforeReplaceContent(
            string sourceFile,
            ref bool abort)
        {
            abort = !Extension.OnDocumentContentReplacing((BCDocument)ExtensionHost.CurrentObject, sourceFile);
        }

        private void afterReplaceContent(string sourceFile)
        {
            Extension.OnDocumentContentReplaced((BCDocument)ExtensionHost.CurrentObject, sourceFile);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension5.BeforeReplaceContent(string sourceFile, ref bool abort)
        {
            beforeReplaceContent(sourceFile, ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension5.AfterReplaceContent(string sourceFile)
        {
            afterReplaceContent(sourceFile);
        }

        /// <summary>
        /// projectCopyChanged is forwarded as given. The extension decides with it whether
        /// releasing to the master may continue.
        /// </summary>
        private void beforeReleaseToMaster(
            AMEdm.AMDocument masterDoc,
            bool projectCopyChanged,
            ref bool abort)
        {
            BCDocument masterDocW = null;
            try
            {
                // Raise specific document operation events.
                masterDocW = (BCDocument)ExtensionHost.Repository.GetWrapper<BCDocument>(masterDoc);
                // The cast on the previous line duplicates the type already given by
                // GetWrapper<BCDocument>. The extension receives CurrentObject and the master
                // document as two separate wrappers.
                abort = !Extension.OnDocumentReleasingToMaster((BCDocument)ExtensionHost.CurrentObject, masterDocW, projectCopyChanged);
            }
            finally
            {
                Utils.DisposeOrRelease(masterDocW, masterDoc);
            }
        }

        private void afterReleaseToMaster(
            AMEdm.AMDocument masterDoc,
            bool projectCopyChanged)
        {
            BCDocument masterDocW = null;
            try
            {
                // Raise specific document operation events.
                masterDocW = (BCDocument)ExtensionHost.Repository.GetWrapper<BCDocument>(masterDoc);
                Extension.OnDocumentReleasedToMaster((BCDocument)ExtensionHost.CurrentObject, masterDocW, projectCopyChanged);
            }
            finally
            {
                Utils.DisposeOrRelease(masterDocW, masterDoc);
            }
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension5.BeforeReleaseToMaster(
            FenveTor.IxvoRa.Interop.AMEdm.AMDocument masterDoc,
            bool projectCopyChanged,
            ref bool abort)
        {
            beforeReleaseToMaster(masterDoc, projectCopyChanged, ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension5.AfterReleaseToMaster(
            FenveTor.IxvoRa.Interop.AMEdm.AMDocument masterDoc,
            bool projectCopyChanged)
        {
            afterReleaseToMaster(masterDoc, projectCopyChanged);
        }

        /// <summary>
        /// The project copy argument is wrapped and passed next to CurrentObject. A false return
        /// from OnDocumentMasterUpdating cancels the update through abort.
        /// </summary>
        private void beforeMasterUpdate(AMEdm.AMDocument projectCopy, ref bool abort)
        {
            BCDocument projectCopyW = null;
            try
            {
                // Raise specific document operation events.
                projectCopyW = (BCDocument)ExtensionHost.Repository.GetWrapper<BCDocument>(projectCopy);
                abort = !Extension.OnDocumentMasterUpdating((BCDocument)ExtensionHost.CurrentObject, projectCopyW);
            }
            finally
            {
                Utils.DisposeOrRelease(projectCopyW, projectCopy);
            }
        }

        /// <summary>
        /// Notification after the master update, with the same wrap-and-release handling as the
        /// before callback.
        /// </summary>
        private void afterMasterUpdate(AMEdm.AMDocument projectCopy)
        {
            BCDocument projectCopyW = null;
            try
            {
                // Raise specific document operation events.
                projectCopyW = (BCDocument)ExtensionHost.Repository.GetWrapper<BCDocument>(projectCopy);
                Extension.OnDocumentMasterUpdated((BCDocument)ExtensionHost.CurrentObject, projectCopyW);
            }
            finally
            {
                Utils.DisposeOrRelease(projectCopyW, projectCopy);
            }
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension5.BeforeMasterUpdate(
            FenveTor.IxvoRa.Interop.AMEdm.AMDocument projectCopy,
            ref bool abort)
        {
            beforeMasterUpdate(projectCopy, ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension5.AfterMasterUpdate(FenveTor.IxvoRa.Interop.AMEdm.AMDocument projectCopy)
        {
            afterMasterUpdate(projectCopy);
        }

        /// <summary>
        /// Only _IAMDocumentExtension5 declares discard-from-project. The helper exists for the
        /// same shape as the others, with no COM arguments to wrap.
        /// </summary>
        private void beforeDiscardFromProject(ref bool abort)
        {
            abort = !Extension.OnDocumentDiscardingFromProject((BCDocument)ExtensionHost.CurrentObject);
        }

        private void afterDiscardFromProject()
        {
            Extension.OnDocumentDiscardedFromProject((BCDocument)ExtensionHost.CurrentObject);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension5.BeforeDiscardFromProject(ref bool abort)
        {
            beforeDiscardFromProject(ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension5.AfterDiscardFromProject()
        {
            afterDiscardFromProject();
        }

        #endregion IAMDocumentExtension5 Members

        #region IAMDocumentExtension4 Members

        /// <summary>
        /// Version 4 forwards the same set as version 5 except master update and discard from
        /// project, which it does not declare.
        /// </summary>
        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension4.BeforeCopy(
            FenveTor.IxvoRa.Interop.AMEdm.IAMFolder targetFolder,
            ref bool abort)
        {
            beforeCopy(targetFolder, ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension4.AfterCopy(FenveTor.IxvoRa.Interop.AMEdm.IAMFolder targetFolder)
        {
            afterCopy(targetFolder);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension4.BeforeDerive(
            FenveTor.IxvoRa.Interop.AMEdm.IAMFolder targetFolder,
            ref bool abort)
        {
            beforeDerive(targetFolder, ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension4.AfterDerive(FenveTor.IxvoRa.Interop.AMEdm.IAMFolder targetFolder)
        {
            afterDerive(targetFolder);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension4.BeforeReplace(
            FenveTor.IxvoRa.Interop.AMEdm.IAMFolder targetFolder,
            ref bool abort)
        {
            beforeReplace(targetFolder, ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension4.AfterReplace(FenveTor.IxvoRa.Interop.AMEdm.IAMFolder targetFolder)
        {
            afterReplace(targetFolder);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension4.BeforeMove(
            FenveTor.IxvoRa.Interop.AMEdm.IAMFolder targetFolder,
            ref bool abort)
        {
            beforeMove(targetFolder, ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension4.AfterMove(FenveTor.IxvoRa.Interop.AMEdm.IAMFolder targetFolder)
        {
            afterMove(targetFolder);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension4.BeforeDraftPrint(ref bool abort)
        {
            beforeDraftPrint(ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension4.AfterDraftPrint()
        {
            afterDraftPrint();
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension4.BeforeEditRedline(ref bool abort)
        {
            beforeEditRedline(ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension4.AfterEditRedline()
        {
            afterEditRedline();
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension4.BeforeCalculateFileName(ref bool abort)
        {
            beforeCalculateFileName(ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension4.AfterCalculateFileName()
        {
            afterCalculateFileName();
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension4.BeforeChangeDocumentType(
            FenveTor.IxvoRa.Interop.AMEdm.AMDocumentType newType,
            ref bool abort)
        {
            beforeChangeDocumentType(newType, ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension4.AfterChangeDocumentType(FenveTor.IxvoRa.Interop.AMEdm.AMDocumentType oldType)
        {
            afterChangeDocumentType(oldType);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension4.BeforeCopyWithReferences(
            FenveTor.IxvoRa.Interop.AMEdm.AMDocument oldParentDocument,
            FenveTor.IxvoRa.Interop.AMEdm.AMDocument newParentDocument,
            ref FenveTor.IxvoRa.Interop.AMEdm.IAMFolder destinationFolder,
            ref bool abort)
        {
            beforeCopyWithReferences(oldParentDocument, newParentDocument,
                ref destinationFolder, ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension4.AfterCopyWithReferences(
            FenveTor.IxvoRa.Interop.AMEdm.AMDocument sourceDocument,
            FenveTor.IxvoRa.Interop.AMEdm.AMDocument oldParentDocument,
            FenveTor.IxvoRa.Interop.AMEdm.AMDocument newParentDocument)
        {
            afterCopyWithReferences(sourceDocument, oldParentDocument, newParentDocument);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension4.BeforeReplaceContent(string sourceFile, ref bool abort)
        {
            beforeReplaceContent(sourceFile, ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension4.AfterReplaceContent(string sourceFile)
        {
            afterReplaceContent(sourceFile);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension4.BeforeReleaseToMaster(
            FenveTor.IxvoRa.Interop.AMEdm.AMDocument masterDoc,
            bool projectCopyChanged,
            ref bool abort)
        {
            beforeReleaseToMaster(masterDoc, projectCopyChanged, ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension4.AfterReleaseToMaster(
            FenveTor.IxvoRa.Interop.AMEdm.AMDocument masterDoc,
            bool projectCopyChanged)
        {
            afterReleaseToMaster(masterDoc, projectCopyChanged);
        }

        #endregion IAMDocumentExtension4 Members

        #region IAMDocumentExtension3 Members

        /// <summary>
        /// Version 3 further omits release to master. Copy with references and replace content are
        /// still routed to the shared helpers.
        /// </summary>
        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension3.BeforeCopy(
            FenveTor.IxvoRa.Interop.AMEdm.IAMFolder targetFolder,
            ref bool abort)
        {
            beforeCopy(targetFolder, ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension3.AfterCopy(FenveTor.IxvoRa.Interop.AMEdm.IAMFolder targetFolder)
        {
            afterCopy(targetFolder);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension3.BeforeDerive(
            FenveTor.IxvoRa.Interop.AMEdm.IAMFolder targetFolder,
            ref bool abort)
        {
            beforeDerive(targetFolder, ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension3.AfterDerive(FenveTor.IxvoRa.Interop.AMEdm.IAMFolder targetFolder)
        {
            afterDerive(targetFolder);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension3.BeforeReplace(
            FenveTor.IxvoRa.Interop.AMEdm.IAMFolder targetFolder,
            ref bool abort)
        {
            beforeReplace(targetFolder, ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension3.AfterReplace(FenveTor.IxvoRa.Interop.AMEdm.IAMFolder targetFolder)
        {
            afterReplace(targetFolder);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension3.BeforeMove(
            FenveTor.IxvoRa.Interop.AMEdm.IAMFolder targetFolder,
            ref bool abort)
        {
            beforeMove(targetFolder, ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension3.AfterMove(FenveTor.IxvoRa.Interop.AMEdm.IAMFolder targetFolder)
        {
            afterMove(targetFolder);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension3.BeforeDraftPrint(ref bool abort)
        {
            beforeDraftPrint(ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension3.AfterDraftPrint()
        {
            afterDraftPrint();
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension3.BeforeEditRedline(ref bool abort)
        {
            beforeEditRedline(ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension3.AfterEditRedline()
        {
            afterEditRedline();
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension3.BeforeCalculateFileName(ref bool abort)
        {
            beforeCalculateFileName(ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension3.AfterCalculateFileName()
        {
            afterCalculateFileName();
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension3.BeforeChangeDocumentType(
            FenveTor.IxvoRa.Interop.AMEdm.AMDocumentType newType,
            ref bool abort)
        {
            beforeChangeDocumentType(newType, ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension3.AfterChangeDocumentType(FenveTor.IxvoRa.Interop.AMEdm.AMDocumentType oldType)
        {
            afterChangeDocumentType(oldType);
        }

        /// <summary>
        /// Parameter types are written with the AMEdm alias here, but the method still implements
        /// the same interface member and feeds the same helper as versions 4 and 5.
        /// </summary>
        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension3.BeforeCopyWithReferences(
            AMEdm.AMDocument oldParentDocument,
            AMEdm.AMDocument newParentDocument,
            ref AMEdm.IAMFolder destinationFolder,
            ref bool abort)
        {
            beforeCopyWithReferences(oldParentDocument, newParentDocument,
                ref destinationFolder, ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension3.AfterCopyWithReferences(
            AMEdm.AMDocument sourceDocument,
            AMEdm.AMDocument oldParentDocument,
            AMEdm.AMDocument newParentDocument)
        {
            afterCopyWithReferences(sourceDocument, oldParentDocument, newParentDocument);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension3.BeforeReplaceContent(string sourceFile, ref bool abort)
        {
            beforeReplaceContent(sourceFile, ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension3.AfterReplaceContent(string sourceFile)
        {
            afterReplaceContent(sourceFile);
        }

        #endregion IAMDocumentExtension3 Members

        #region IAMDocumentExtension2 Members

        /// <summary>
        /// Version 2 omits replace content as well. It keeps copy with references, which the
        /// original interface does not have.
        /// </summary>
        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension2.BeforeCopy(
            FenveTor.IxvoRa.Interop.AMEdm.IAMFolder targetFolder,
            ref bool abort)
        {
            beforeCopy(targetFolder, ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension2.AfterCopy(FenveTor.IxvoRa.Interop.AMEdm.IAMFolder targetFolder)
        {
            afterCopy(targetFolder);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension2.BeforeDerive(
            FenveTor.IxvoRa.Interop.AMEdm.IAMFolder targetFolder,
            ref bool abort)
        {
            beforeDerive(targetFolder, ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension2.AfterDerive(FenveTor.IxvoRa.Interop.AMEdm.IAMFolder targetFolder)
        {
            afterDerive(targetFolder);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension2.BeforeReplace(
            FenveTor.IxvoRa.Interop.AMEdm.IAMFolder targetFolder,
            ref bool abort)
        {
            beforeReplace(targetFolder, ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension2.AfterReplace(FenveTor.IxvoRa.Interop.AMEdm.IAMFolder targetFolder)
        {
            afterReplace(targetFolder);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension2.BeforeMove(
            FenveTor.IxvoRa.Interop.AMEdm.IAMFolder targetFolder,
            ref bool abort)
        {
            beforeMove(targetFolder, ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension2.AfterMove(FenveTor.IxvoRa.Interop.AMEdm.IAMFolder targetFolder)
        {
            afterMove(targetFolder);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension2.BeforeDraftPrint(ref bool abort)
        {
            beforeDraftPrint(ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension2.AfterDraftPrint()
        {
            afterDraftPrint();
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension2.BeforeEditRedline(ref bool abort)
        {
            beforeEditRedline(ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension2.AfterEditRedline()
        {
            afterEditRedline();
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension2.BeforeCalculateFileName(ref bool abort)
        {
            beforeCalculateFileName(ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension2.AfterCalculateFileName()
        {
            afterCalculateFileName();
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension2.BeforeChangeDocumentType(
            FenveTor.IxvoRa.Interop.AMEdm.AMDocumentType newType,
            ref bool abort)
        {
            beforeChangeDocumentType(newType, ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension2.AfterChangeDocumentType(FenveTor.IxvoRa.Interop.AMEdm.AMDocumentType oldType)
        {
            afterChangeDocumentType(oldType);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension2.BeforeCopyWithReferences(
            AMEdm.AMDocument oldParentDocument,
            AMEdm.AMDocument newParentDocument,
            ref AMEdm.IAMFolder destinationFolder,
            ref bool abort)
        {
            beforeCopyWithReferences(oldParentDocument, newParentDocument,
                ref destinationFolder, ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension2.AfterCopyWithReferences(
            AMEdm.AMDocument sourceDocument,
            AMEdm.AMDocument oldParentDocument,
            AMEdm.AMDocument newParentDocument)
        {
            afterCopyWithReferences(sourceDocument, oldParentDocument, newParentDocument);
        }
        #endregion IAMDocumentExtension2 Members

        #region IAMDocumentExtension Members

        /// <summary>
        /// The original interface covers copy, derive, replace, move, draft print, redline editing,
        /// file name calculation and document type change. Each is forwarded to the same helper
        /// used by the later versions.
        /// </summary>
        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension.BeforeCopy(
            FenveTor.IxvoRa.Interop.AMEdm.IAMFolder targetFolder,
            ref bool abort)
        {
            beforeCopy(targetFolder, ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension.AfterCopy(FenveTor.IxvoRa.Interop.AMEdm.IAMFolder targetFolder)
        {
            afterCopy(targetFolder);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension.BeforeDerive(
            FenveTor.IxvoRa.Interop.AMEdm.IAMFolder targetFolder,
            ref bool abort)
        {
            beforeDerive(targetFolder, ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension.AfterDerive(FenveTor.IxvoRa.Interop.AMEdm.IAMFolder targetFolder)
        {
            afterDerive(targetFolder);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension.BeforeReplace(
            FenveTor.IxvoRa.Interop.AMEdm.IAMFolder targetFolder,
            ref bool abort)
        {
            beforeReplace(targetFolder, ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension.AfterReplace(FenveTor.IxvoRa.Interop.AMEdm.IAMFolder targetFolder)
        {
            afterReplace(targetFolder);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension.BeforeMove(
            FenveTor.IxvoRa.Interop.AMEdm.IAMFolder targetFolder,
            ref bool abort)
        {
            beforeMove(targetFolder, ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension.AfterMove(FenveTor.IxvoRa.Interop.AMEdm.IAMFolder targetFolder)
        {
            afterMove(targetFolder);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension.BeforeDraftPrint(ref bool abort)
        {
            beforeDraftPrint(ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension.AfterDraftPrint()
        {
            afterDraftPrint();
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension.BeforeEditRedline(ref bool abort)
        {
            beforeEditRedline(ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension.AfterEditRedline()
        {
            afterEditRedline();
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension.BeforeCalculateFileName(ref bool abort)
        {
            beforeCalculateFileName(ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension.AfterCalculateFileName()
        {
            afterCalculateFileName();
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension.BeforeChangeDocumentType(
            FenveTor.IxvoRa.Interop.AMEdm.AMDocumentType newType,
            ref bool abort)
        {
            beforeChangeDocumentType(newType, ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMDocumentExtension.AfterChangeDocumentType(FenveTor.IxvoRa.Interop.AMEdm.AMDocumentType oldType)
        {
            afterChangeDocumentType(oldType);
        }
        #endregion IAMDocumentExtension Members

        #region IAMFolderExtension Members

        /// <summary>
        /// The folder interface declares only move. It reuses the document helpers, whose runtime
        /// type test sends a folder to OnFolderMoving and OnFolderMoved.
        /// </summary>
        void FenveTor.IxvoRa.Meridian.Interop._IAMFolderExtension.BeforeMove(FenveTor.IxvoRa.Interop.AMEdm.IAMFolder targetFolder, ref bool abort)
        {
            beforeMove(targetFolder, ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMFolderExtension.AfterMove(FenveTor.IxvoRa.Interop.AMEdm.IAMFolder targetFolder)
        {
            afterMove(targetFolder);
        }
        #endregion IAMFolderExtension Members

        #endregion AMDocumentExtension

        #region IBCHybridExtension

        /// <summary>
        /// Hybrid support is optional for the extension. If it does not implement
        /// IBCHybridExtension, abort keeps the caller's value and nothing is raised. The int action
        /// is cast to HybridActionKind without range checking, so any value reaches the extension.
        /// </summary>
        void FenveTor.IxvoRa.Meridian.Interop._IBCHybridExtension.BeforeHybridPart(int action, string partName, ref bool abort)
        {
            IBCHybridExtension extension = Extension as IBCHybridExtension;
            if (extension != null)
                abort = !extension.OnHybridPartChanging((HybridActionKind)action, partName);
        }

        /// <summary>
        /// Same optional-interface test as the before callback. No ExtensionHost access happens
        /// here, so this works even before InitWithData.
        /// </summary>
        void FenveTor.IxvoRa.Meridian.Interop._IBCHybridExtension.AfterHybridPart(int action, string partName)
        {
            IBCHybridExtension extension = Extension as IBCHybridExtension;
            if (extension != null)
                extension.OnHybridPartChanged((HybridActionKind)action, partName);
        }

        #endregion IBCHybridExtension

        #region IAMObjectExtensionEx

        /// <summary>
        /// Builds a fresh client collection on every read, with one new BCPageSink per page
        /// returned by Extension.WizardPages. When that list is null or empty, the result is null
        /// rather than an empty collection. This getter never checks initialization.
        /// </summary>
        private object wizardPages
        {
            get
            {
                AMUI.AMClientCollection pages = null;
                IList<IBCPage> extPages = Extension.WizardPages;
                if (extPages != null && extPages.Count > 0)
                {
                    pages = new AMUI.AMClientCollectionClass();
                    foreach (IBCPage page in extPages)
                    {                        
                        // Each sink keeps both the extension and its page. Reading the property
                        // twice creates two separate sets of sinks.
                        object pageSink = new BCPageSink(Extension, page);

                        // NOTE: We have to convert this to a runtime-annotated Missing.Value object here,
                        // since passing in C# null fails at runtime.
                        object clsID = null;
                        object helpContext = null;
                        object caption = null;
                        // Add takes all four arguments by ref, so each value has to be held in a
                        // local object variable first.
                        pages.Add(ref pageSink, ref clsID, ref helpContext, ref caption);
                    }
                }

                return pages;
            }
        }
        
        /// <summary>
        /// Sets new values to the Display Name and Location fields.
        /// </summary>
        /// <param name="valid">Indicates whether subsequent user save operation should
        /// continue or stop because of calculation process error or input values are not valid.</param>
        /// <returns>Returns a string that will be assigned to the Display Name field, and possibly,
        /// after a location calculation process, to the Location field.
        /// </returns>
        private string calculateDisplayName(out bool valid)
        {
            // Use a default display name in the extension dialog.
            AMOm.IPersistAMObject persistObj = Utils.QueryInterface<AMOm.IPersistAMObject>(ExtensionHost.CurrentObject.UnderlyingObject, false);
            // If the underlying object yields no IPersistAMObject, the starting name is
            // String.Empty. Otherwise it is the object's current display name. The extension then
            // edits it by ref; for example, if "Plan 7" comes in and the extension leaves it,
            // "Plan 7" is returned.
            string newName = persistObj != null ? persistObj.AMObject.DisplayName : String.Empty;
            // valid comes directly from the extension's return value, independent of whether
            // newName was changed.
            valid = Extension.OnWizardCalculateDisplayName(ExtensionHost.CurrentObject, ref newName);
            return newName;
        }

        /// <summary>
        /// Sets a new value to the Location field.
        /// </summary>
        /// <param name="defaultLocation">Default location returned by the Meridian API call.</param>
        /// <param name="valid">Indicates whether subsequent user save operation should
        /// continue or stop because of calculation process error or input values are not valid.</param>
        /// <returns>Returns a string that will be assigned to the Location field.</returns>
        private string calculateLocation(string defaultLocation, out bool valid)
        {
            // The host's default is the starting value. If the extension does not assign the ref
            // parameter, the default location is returned unchanged.
            string newLocation = defaultLocation;
            valid = Extension.OnWizardCalculateLocation(ExtensionHost.CurrentObject, ref newLocation);
            return newLocation;
        }

        /// <summary>
        /// Raises a before-operation event.
        /// </summary>
        /// <param name="newName">Proposed new name.</param>
        /// <param name="abort">Whether to abort operation.</param>
        private void beforeRename(string newName, ref bool abort)
        {
            // Works on any current object type; unlike the document callbacks, there is no cast to
            // BCDocument.
            abort = !Extension.OnWizardRenaming(ExtensionHost.CurrentObject, newName);
        }

        /// <summary>
        /// Raises an after-operation event.
        /// </summary>
        private void afterRename()
        {
            Extension.OnWizardRenamed(ExtensionHost.CurrentObject);
        }

        /// <summary>
        /// Raises a before-operation event.
        /// </summary>
        /// <param name="abort">Whether to abort operation.</param>
        private void beforeDelete(ref bool abort)
        {
            abort = !Extension.OnWizardDeleting(ExtensionHost.CurrentObject);
        }

        /// <summary>
        /// Raises an after-operation event.
        /// </summary>
        private void afterDelete()
        {
            Extension.OnWizardDeleted(ExtensionHost.CurrentObject);
        }

        /// <summary>
        /// Raises a before-operation event.
        /// </summary>
        /// <param name="verb">String name of client function.</param>
        /// <param name="abort">Whether to abort operation.</param>
        private void beforeInvoke(object verb, ref bool abort)
        {
            // A null verb is rejected with ArgumentNullException, which propagates back to the COM
            // caller. Any other value is passed on as its ToString() text.
            if (verb == null)
                throw new ArgumentNullException("verb");

            abort = !Extension.OnWizardInvoking(ExtensionHost.CurrentObject, verb.ToString());
        }

        /// <summary>
        /// Raises an after-operation event.
        /// </summary>
        private void afterInvoke()
        {
            Extension.OnWizardInvoked(ExtensionHost.CurrentObject);
        }

        /// <summary>
        /// Raises a before-operation event.
        /// </summary>
        /// <param name="parentFolder">Folder in which the object will be created.</param>
        /// <param name="calculateDisplayName">Indicates whether subsequent user save operation should
        /// be processed with a display name calculated at runtime.</param>
        /// <param name="calculateLocation">Indicates whether subsequent user save operation should
        /// be processed with a location calculated at runtime.</param>
        /// <param name="abort">Whether to abort operation.</param>
        private void beforeWizard(
            object parentFolder,
            ref bool calculateDisplayName,
            ref bool calculateLocation,
            ref bool abort)
        {
			// parentFolder is null when called through BeforeWizard and the host's object when
			// called through BeforeWizardEx. A null parent reaches the extension as a null
			// wrapper. The two calculate flags are passed by ref, so the extension can change what
			// the caller sees in them.
			BCFolder parentFolderW = null;
			try
			{
	            parentFolderW = parentFolder != null ? ExtensionHost.Repository.GetWrapper<BCFolder>(parentFolder) : null;
	            // The abort result and the two ref flags are all written before the finally runs,
	            // so they reach the caller even though the parent wrapper is released.
	            abort = !Extension.OnWizardLoad(ExtensionHost.CurrentObject, parentFolderW, ref calculateDisplayName, ref calculateLocation);
			}
            finally
            {
                Utils.DisposeOrRelease(parentFolderW, parentFolder);
            }
        }

        /// <summary>
        /// Raises an after-operation event.
        /// </summary>
        private void afterWizard()
        {
            Extension.OnWizardClose(ExtensionHost.CurrentObject);
        }
        
        #region IAMObjectExtensionEx Members

        /// <summary>
        /// The Ex interface and the plain _IAMObjectExtension share every helper. The only
        /// difference is BeforeWizardEx, which can supply a parent folder.
        /// </summary>
        object FenveTor.IxvoRa.Meridian.Interop._IAMObjectExtensionEx.WizardPages
        {
            get 
            { 
                return wizardPages;
            }
        }
        
        string FenveTor.IxvoRa.Meridian.Interop._IAMObjectExtensionEx.CalculateDisplayName(out bool valid)
        {
            return calculateDisplayName(out valid);
        }
        
        string FenveTor.IxvoRa.Meridian.Interop._IAMObjectExtensionEx.CalculateLocation(string defaultLocation, out bool valid)
        {
            return calculateLocation(defaultLocation, out valid);
        }
        
        void FenveTor.IxvoRa.Meridian.Interop._IAMObjectExtensionEx.BeforeWizard(ref bool calculateDisplayName, ref bool calculateLocation, ref bool abort)
        {
            // This older entry point has no parent folder, so null is supplied and the extension
            // receives a null parent wrapper.
            beforeWizard(null, ref calculateDisplayName, ref calculateLocation, ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMObjectExtensionEx.AfterWizard()
        {
            afterWizard();
        }
        
        void FenveTor.IxvoRa.Meridian.Interop._IAMObjectExtensionEx.BeforeRename(string newName, ref bool abort)
        {
            beforeRename(newName, ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMObjectExtensionEx.AfterRename()
        {
            afterRename();
        }
        
        void FenveTor.IxvoRa.Meridian.Interop._IAMObjectExtensionEx.BeforeDelete(ref bool abort)
        {
            beforeDelete(ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMObjectExtensionEx.AfterDelete()
        {
            afterDelete();
        }
        
        void FenveTor.IxvoRa.Meridian.Interop._IAMObjectExtensionEx.BeforeInvoke(object verb, ref bool abort)
        {
            beforeInvoke(verb, ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMObjectExtensionEx.AfterInvoke()
        {
            afterInvoke();
        }
        
        void FenveTor.IxvoRa.Meridian.Interop._IAMObjectExtensionEx.BeforeWizardEx(
            object parentFolder,
            ref bool calculateDisplayName,
            ref bool caculateLocation,
            ref bool abort)
        {
            // The Ex variant passes the host's parent folder so OnWizardLoad can see where the
            // object will be created.
            beforeWizard(parentFolder, ref calculateDisplayName, ref caculateLocation, ref abort);
        }

        #endregion

        #region IAMObjectExtension Members
        
        /// <summary>
        /// Identical routing to the Ex interface members above, kept so hosts using either
        /// interface reach the same extension methods.
        /// </summary>
        object FenveTor.IxvoRa.Meridian.Interop._IAMObjectExtension.WizardPages
        {
            get
            {
                return wizardPages;
            }
        }
        
        string FenveTor.IxvoRa.Meridian.Interop._IAMObjectExtension.CalculateDisplayName(out bool valid)
        {
            return calculateDisplayName(out valid);
        }
        
        string FenveTor.IxvoRa.Meridian.Interop._IAMObjectExtension.CalculateLocation(string defaultLocation, out bool valid)
        {
            return calculateLocation(defaultLocation, out valid);
        }
        
        void FenveTor.IxvoRa.Meridian.Interop._IAMObjectExtension.BeforeWizard(ref bool calculateDisplayName, ref bool caculateLocation, ref bool abort)
        {
            beforeWizard(null, ref calculateDisplayName, ref caculateLocation, ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMObjectExtension.AfterWizard()
        {
            afterWizard();
        }
        
        void FenveTor.IxvoRa.Meridian.Interop._IAMObjectExtension.BeforeRename(string newName, ref bool abort)
        {
            beforeRename(newName, ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMObjectExtension.AfterRename()
        {
            afterRename();
        }
        
        void FenveTor.IxvoRa.Meridian.Interop._IAMObjectExtension.BeforeDelete(ref bool abort)
        {
            beforeDelete(ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMObjectExtension.AfterDelete()
        {
            afterDelete();
        }
        
        void FenveTor.IxvoRa.Meridian.Interop._IAMObjectExtension.BeforeInvoke(object verb, ref bool abort)
        {
            beforeInvoke(verb, ref abort);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMObjectExtension.AfterInvoke()
        {
            afterInvoke();
        }
        #endregion

        #endregion IAMObjectExtensionEx

        #region IAMRegisterExtension

        /// <summary>
        /// Registers an extension with a section.
        /// </summary>
        /// <param name="section">The section being registered.</param>
        /// <param name="comRef">The component registration object holding the extension information.</param>
        void FenveTor.IxvoRa.Meridian.Interop._IAMRegisterExtension.RegisterExtension(AMOm.AMSection section, AMOm.AMComRef comRef)
        {
            // Registration does not use ExtensionHost, so it works on a sink that InitWithData was
            // never called on. Only section is null-checked here; comRef is passed on as given.
            if (section == null)
                throw new ArgumentNullException("section");

            // The tracer lives for the whole registration. It is disposed after the nested
            // repository, because the inner using block ends first.
            using (ComTracer objectTracer = new ComTracer())
            {
                // Trace this invocation.
                AMOm.AMSection sectionTraced = (AMOm.AMSection)getTracedComInstance(section, typeof(AMOm.AMSection), objectTracer, true);
                // Both arguments go through getTracedComInstance with trace set to true. An
                // argument that is already a transparent proxy is reused as is.
                AMOm.AMComRef comRefTraced = (AMOm.AMComRef)getTracedComInstance(comRef, typeof(AMOm.AMComRef), objectTracer, true);
                    
                // Create a script wrapper of the extension reference and associate it with the extension repository.
                using (BCRepository repository = new BCRepository(Utils.QueryInterface<AMEdm.IAMDocumentRepository>(sectionTraced.SectionHost), objectTracer, false))
                {
                    BCComRef wrappedRef = repository.GetWrapper<BCComRef>(comRefTraced);
                    // Wrapped by the temporary repository so that OnRegisterExtension reaches that
                    // repository and its environment through extensionRef.Repository.
                    OnRegisterExtension(wrappedRef);
                }
            }
        }

        /// <summary>
        /// Gets a traced COM instance of the target object, unless it already is a transparent proxy.
        /// </summary>
        /// <param name="targetObject">Target object to trace.</param>
        /// <param name="targetType">Explicit underlying target object COM type.</param>
        internal static object getTracedComInstance(object targetObject, Type targetType, IComTracer objectTracer, bool trace)
        {
            // An argument that is already a transparent proxy is returned untouched, so objects
            // that are already wrapped are not wrapped a second time. Anything else goes to
            // ComInterceptor.GetWrapper with the given type, tracer and trace flag.
            object proxy = targetObject;
            if (!RemotingServices.IsTransparentProxy(proxy))
            {
                proxy = ComInterceptor.GetWrapper(targetObject, targetType, objectTracer, trace);
            }
            return proxy;
        }

        /// <summary>
        /// Computes capability flags from the extension's lists. For example, two commands and zero
        /// pages give COMREF_NOPAGES only. The flags are OR-ed into the existing value, so flags
        /// already set on the reference are never cleared here. The display name is overwritten
        /// with the extension's. Then OnExtensionRegister runs.
        /// </summary>
        protected void OnRegisterExtension(BCComRef extensionRef)
        {
            if (extensionRef == null)
                throw new ArgumentNullException("extensionRef");
            
            // Determine if the extension class has any members in commands and pages collections.
            // If not, set the no-commands or no-pages flag, respectively.
            ComRefFlags extFlags = ComRefFlags.COMREF_NONE;
            // A null list and an empty list are treated the same, and both set the no-commands
            // flag.
            IList<IBCCommand> extCmds = Extension.Commands;
            if (extCmds == null || extCmds.Count == 0)
                extFlags |= ComRefFlags.COMREF_NOCOMMANDS;
            IList<IBCPage> extPages = Extension.Pages;
            if (extPages == null || extPages.Count == 0)
                extFlags |= ComRefFlags.COMREF_NOPAGES;

            // Store registration information.
            extensionRef.Flags |= extFlags;
            extensionRef.DisplayName = Extension.DisplayName;

            // Raise registration event so we can add client commands and pages.
            Extension.OnExtensionRegister(extensionRef.Repository.Environment, extensionRef);
        }

        #region IAMInitUIExtension Members
        
        /// <summary>
        /// Creates the host from the COM host object and the optional service provider, then lets
        /// the extension initialize against it. If this method is called with a null host, any
        /// previously created _extensionHost is left in place; only ReleaseData or a failed
        /// initialization clears it.
        /// </summary>
        void FenveTor.IxvoRa.Meridian.Interop._IAMInitUIExtension.InitWithData(object host, object services)
        {
            if (host == null)
                return; // Do not do anything if we are being asked to release.

            try
            {
                // The field is assigned only after CreateInstance returns. If creation throws, the
                // field keeps its old value. services may be null, and then no service provider is
                // passed.
                _extensionHost = BCExtensionHost.CreateInstance(
                    Utils.QueryInterface<AMOmlUI.IAMExtensionHost>(host),
                    services != null ? Utils.QueryInterface<AMUI.DAMServiceProvider>(services, false) : null);
                // By this point the field is set, so the ExtensionHost getter passes its check.
                Extension.OnDataInitialize(ExtensionHost);
            }
            catch (Exception)
            {
                // If the host was never created, the raw host and services are handed to
                // DisposeOrRelease directly. If creation succeeded but OnDataInitialize threw,
                // release() disposes of the created host instead. The bare throw rethrows the
                // original exception to the COM caller with its stack intact.
                if (_extensionHost == null) // This means we failed at some point before initialization was complete.
                {
                    Utils.DisposeOrRelease(null, host);
                    Utils.DisposeOrRelease(null, services);
                }
                release();
                throw;
            }
        }
        
        /// <summary>
        /// The finally ensures the host is released and the field cleared even if OnDataRelease
        /// throws. After this call, ExtensionHost throws again until the next InitWithData.
        /// </summary>
        void FenveTor.IxvoRa.Meridian.Interop._IAMInitUIExtension.ReleaseData()
        {
            try
            {
                Extension.OnDataRelease();
            }
            finally
            {
                // Clean up resources.
                release();
            }
        }

        /// <summary>
        /// Can be called repeatedly: the null test makes second and later calls do nothing.
        /// Clearing the field after Release is what returns the sink to the uninitialized state.
        /// </summary>
        private void release()
        {
            if (_extensionHost != null)
            {
                _extensionHost.Release();
                _extensionHost = null;
            }
        }
        #endregion IAMInitUIExtension Members

        #region IAMInterfaceExtension Members

        /// <summary>
        /// Flattens the extension's command tree into one level. Top-level commands map to an empty
        /// parent caption, and members of a group map to the group's caption. A sink is then
        /// created for every entry that is not a group. If the extension has no commands, the
        /// result is null.
        /// </summary>
        object FenveTor.IxvoRa.Meridian.Interop._IAMInterfaceExtension.Commands
        {
            get 
            { 
                throwIfNotInitialized();

                AMUI.AMClientCollection commands = null;
                IList<IBCCommand> extCmds = Extension.Commands;
                if (extCmds != null && extCmds.Count > 0)
                {
                    commands = new AMUI.AMClientCollectionClass();
                    // Create an optional context assist GUID prefix for each command ref.
                    string commandGuid = String.Format("{0}.{1}", GetType().Name, GetType().GUID);

                    // Convert the list of commands from a tree to a flat list.
                    Dictionary<IBCCommand, string> flatCommands = new Dictionary<IBCCommand, string>();
                    foreach (IBCCommand cmd in extCmds)
                    {
                        // Using the command as the dictionary key means a command listed both at
                        // the top level and inside a group gets one entry. It keeps whichever
                        // caption was assigned last.
                        flatCommands[cmd] = "";
                        IBCCommandGroup group = cmd as IBCCommandGroup;
                        // For command groups, mark all elements to point back to the caption of the command group.
                        if (group != null && group.Commands != null)
                            foreach (IBCCommand groupCommand in group.Commands)
                                flatCommands[groupCommand] = cmd.Caption;
                    }

                    // Counts only sinks that are actually created. For [A, G{B, C}, D], the
                    // entries are A, G, B, C and D. In that enumeration order, A, B, C and D
                    // receive Command1 to Command4, and group G consumes no number.
                    int count = 1;
                    foreach (IBCCommand cmd in flatCommands.Keys)
                    {
                        string parentCaption = flatCommands[cmd];

                        // Only add sinks for user commands, not command groups.
                        if (!(cmd is IBCCommandGroup))
                        {
                            string ctxAssistGuid = string.Format("{0}.Command{1}", commandGuid, count++);
                            // Each sink carries the extension, the command, its context id and its
                            // group caption. The caption is an empty string for commands outside
                            // any group.
                            object commandSink = new BCCommandSink(Extension, cmd, ctxAssistGuid, parentCaption);

                            // NOTE: We have to convert this to a runtime-annotated Missing.Value object here,
                            // since passing in C# null fails at runtime.
                            object clsID = null;
                            object helpContext = null;
                            object caption = null;
                            commands.Add(ref commandSink, ref clsID, ref helpContext, ref caption);
                        }

                        // Set up pairing between command and environment.
                        if (ExtensionHost != null)
                            cmd.OnLoad(ExtensionHost);
                    }
                }
                return commands;
            }
        }
        
        /// <summary>
        /// Same construction as the wizard page list, but it reads Extension.Pages and requires
        /// initialization first. A null or empty list again yields null.
        /// </summary>
        object FenveTor.IxvoRa.Meridian.Interop._IAMInterfaceExtension.Pages
        {
            get 
            { 
                throwIfNotInitialized();

                AMUI.AMClientCollection pages = null;
                IList<IBCPage> extPages = Extension.Pages;
                if (extPages != null && extPages.Count > 0)
                {
                    pages = new AMUI.AMClientCollectionClass();
                    foreach (IBCPage page in extPages)
                    {
                        object pageSink = new BCPageSink(Extension, page);

                        // NOTE: We have to convert this to a runtime-annotated Missing.Value object here,
                        // since passing in C# null fails at runtime.
                        object clsID = null;
                        object helpContext = null;
                        object caption = null;
                        pages.Add(ref pageSink, ref clsID, ref helpContext, ref caption);
                    }
                }

                return pages;
            }
        }

        #endregion IAMInterfaceExtension Members

        #endregion IAMRegisterExtension

        #region IAMVersionableExtension

        /// <summary>
        /// Working-copy callbacks require CurrentObject to be a BCDocument; any other type raises
        /// InvalidCastException from the cast.
        /// </summary>
        void FenveTor.IxvoRa.Meridian.Interop._IAMVersionableExtension.BeforeCreateWorkingCopy(ref bool abort)
        {
            abort = !Extension.OnVersionWorkingCopyCreating((BCDocument)ExtensionHost.CurrentObject);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMVersionableExtension.AfterCreateWorkingCopy()
        {
            Extension.OnVersionWorkingCopyCreated((BCDocument)ExtensionHost.CurrentObject);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMVersionableExtension.BeforeSubmitWorkingCopy(ref bool reAssign, ref bool abort)
        {
            // reAssign is passed by ref, so the extension can change it before the host continues,
            // in addition to cancelling through the return value.
            abort = !Extension.OnVersionWorkingCopySubmitting((BCDocument)ExtensionHost.CurrentObject, ref reAssign);
        }
		
        void FenveTor.IxvoRa.Meridian.Interop._IAMVersionableExtension.AfterSubmitWorkingCopy(bool reAssign)
        {
            Extension.OnVersionWorkingCopySubmitted((BCDocument)ExtensionHost.CurrentObject, reAssign);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMVersionableExtension.BeforeRevokeWorkingCopy(ref bool reAssign, ref bool abort)
        {
            abort = !Extension.OnVersionWorkingCopyRevoking((BCDocument)ExtensionHost.CurrentObject, ref reAssign);
        }
		
        void FenveTor.IxvoRa.Meridian.Interop._IAMVersionableExtension.AfterRevokeWorkingCopy(bool reAssign)
        {
            Extension.OnVersionWorkingCopyRevoked((BCDocument)ExtensionHost.CurrentObject, reAssign);
        }

        /// <summary>
        /// The version arrives as a plain object and is wrapped as a BCDocument before the
        /// extension sees it next to the current document.
        /// </summary>
        void FenveTor.IxvoRa.Meridian.Interop._IAMVersionableExtension.BeforeRestoreVersion(object version, ref bool abort)
        {
            BCDocument versionW = null;
            try
            {
                versionW = ExtensionHost.Repository.GetWrapper<BCDocument>(version);
                abort = !Extension.OnVersionRestoring((BCDocument)ExtensionHost.CurrentObject, versionW);
            }
            finally
            {
                Utils.DisposeOrRelease(versionW, version);
            }
        }
		
        void FenveTor.IxvoRa.Meridian.Interop._IAMVersionableExtension.AfterRestoreVersion(object version)
        {
            BCDocument versionW = null;
            try
            {
                versionW = ExtensionHost.Repository.GetWrapper<BCDocument>(version);
                Extension.OnVersionRestored((BCDocument)ExtensionHost.CurrentObject, versionW);
            }
            finally
            {
                Utils.DisposeOrRelease(versionW, version);
            }
        }

        /// <summary>
        /// Here the document is the current object and the work package is the argument.
        /// _IAMWPTemplateExtension below has these roles swapped. Both paths call the same
        /// OnWorkAreaAssigning with the package first and the document second.
        /// </summary>
        void FenveTor.IxvoRa.Meridian.Interop._IAMVersionableExtension.BeforeAssignToWP(object workPackage, ref bool abort)
        {
            BCWorkPackage workPackageW = null;
            try
            {
                workPackageW = ExtensionHost.Repository.GetWrapper<BCWorkPackage>(workPackage);
                abort = !Extension.OnWorkAreaAssigning(workPackageW, (BCDocument)ExtensionHost.CurrentObject);
            }
            finally
            {
                Utils.DisposeOrRelease(workPackageW, workPackage);
            }
        }
		
        void FenveTor.IxvoRa.Meridian.Interop._IAMVersionableExtension.AfterAssignToWP(object workPackage)
        {
            BCWorkPackage workPackageW = null;
            try
            {
                workPackageW = ExtensionHost.Repository.GetWrapper<BCWorkPackage>(workPackage);
                Extension.OnWorkAreaAssigned(workPackageW, (BCDocument)ExtensionHost.CurrentObject);
            }
            finally
            {
                Utils.DisposeOrRelease(workPackageW, workPackage);
            }
        }

        /// <summary>
        /// Maps to OnWorkAreaReleasing, and reAssign passes through by ref as in the submit and
        /// revoke callbacks.
        /// </summary>
        void FenveTor.IxvoRa.Meridian.Interop._IAMVersionableExtension.BeforeRelease(object workPackage, ref bool reAssign, ref bool abort)
        {
            BCWorkPackage workPackageW = null;
            try
            {
                workPackageW = ExtensionHost.Repository.GetWrapper<BCWorkPackage>(workPackage);
                abort = !Extension.OnWorkAreaReleasing(workPackageW, (BCDocument)ExtensionHost.CurrentObject, ref reAssign);
            }
            finally
            {
                Utils.DisposeOrRelease(workPackageW, workPackage);
            }
        }
		
        void FenveTor.IxvoRa.Meridian.Interop._IAMVersionableExtension.AfterRelease(object workPackage, bool reAssign)
        {
            BCWorkPackage workPackageW = null;
            try
            {
                workPackageW = ExtensionHost.Repository.GetWrapper<BCWorkPackage>(workPackage);
                Extension.OnWorkAreaReleased(workPackageW, (BCDocument)ExtensionHost.CurrentObject, reAssign);
            }
            finally
            {
                Utils.DisposeOrRelease(workPackageW, workPackage);
            }
        }

        /// <summary>
        /// Discard maps to OnWorkAreaDiscarding, the same method that the template interface's
        /// cancel-document callback uses.
        /// </summary>
        void FenveTor.IxvoRa.Meridian.Interop._IAMVersionableExtension.BeforeDiscard(object workPackage, ref bool reAssign, ref bool abort)
        {
            BCWorkPackage workPackageW = null;
            try
            {
                workPackageW = ExtensionHost.Repository.GetWrapper<BCWorkPackage>(workPackage);
                abort = !Extension.OnWorkAreaDiscarding(workPackageW, (BCDocument)ExtensionHost.CurrentObject, ref reAssign);
            }
            finally
            {
                Utils.DisposeOrRelease(workPackageW, workPackage);
            }
        }
		
        void FenveTor.IxvoRa.Meridian.Interop._IAMVersionableExtension.AfterDiscard(object workPackage, bool reAssign)
        {
            BCWorkPackage workPackageW = null;
            try
            {
                workPackageW = ExtensionHost.Repository.GetWrapper<BCWorkPackage>(workPackage);
                Extension.OnWorkAreaDiscarded(workPackageW, (BCDocument)ExtensionHost.CurrentObject, reAssign);
            }
            finally
            {
                Utils.DisposeOrRelease(workPackageW, workPackage);
            }
        }

        #endregion IAMVersionableExtension

        #region IAMWPTemplateExtension

        /// <summary>
        /// In this interface the current object is the work package, cast to BCWorkPackage, and the
        /// document is the wrapped argument.
        /// </summary>
        void FenveTor.IxvoRa.Meridian.Interop._IAMWPTemplateExtension.BeforeAssignToWP(object document, ref bool abort)
        {
            BCDocument documentW = null;
            try
            {
                documentW = ExtensionHost.Repository.GetWrapper<BCDocument>(document);
                abort = !Extension.OnWorkAreaAssigning((BCWorkPackage)ExtensionHost.CurrentObject, documentW);
            }
            finally
            {
                Utils.DisposeOrRelease(documentW, document);
            }
        }
		
        void FenveTor.IxvoRa.Meridian.Interop._IAMWPTemplateExtension.AfterAssignToWP(object document)
        {
            BCDocument documentW = null;
            try
            {
                documentW = ExtensionHost.Repository.GetWrapper<BCDocument>(document);
                Extension.OnWorkAreaAssigned((BCWorkPackage)ExtensionHost.CurrentObject, documentW);
            }
            finally
            {
                Utils.DisposeOrRelease(documentW, document);
            }
        }

        /// <summary>
        /// The transition argument is wrapped as BCWorkPackageTransition, so the extension can see
        /// the state change before approving it.
        /// </summary>
        void FenveTor.IxvoRa.Meridian.Interop._IAMWPTemplateExtension.BeforeChangeState(object wpTransition, ref bool abort)
        {
            BCWorkPackageTransition wpTransitionW = null;
            try
            {
                wpTransitionW = ExtensionHost.Repository.GetWrapper<BCWorkPackageTransition>(wpTransition);
                abort = !Extension.OnWorkAreaStateChanging((BCWorkPackage)ExtensionHost.CurrentObject, wpTransitionW);
            }
            finally
            {
                Utils.DisposeOrRelease(wpTransitionW, wpTransition);
            }
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMWPTemplateExtension.AfterChangeState(object wpTransition)
        {
            BCWorkPackageTransition wpTransitionW = null;
            try
            {
                wpTransitionW = ExtensionHost.Repository.GetWrapper<BCWorkPackageTransition>(wpTransition);
                Extension.OnWorkAreaStateChanged((BCWorkPackage)ExtensionHost.CurrentObject, wpTransitionW);
            }
            finally
            {
                Utils.DisposeOrRelease(wpTransitionW, wpTransition);
            }
        }

        /// <summary>
        /// The host's release-document callback is reported to the extension as
        /// OnWorkAreaReleasing, with reassign passed by ref.
        /// </summary>
        void FenveTor.IxvoRa.Meridian.Interop._IAMWPTemplateExtension.BeforeReleaseDocument(object document, ref bool reassign, ref bool abort)
        {
            BCDocument documentW = null;
            try
            {
                documentW = ExtensionHost.Repository.GetWrapper<BCDocument>(document);
                abort = !Extension.OnWorkAreaReleasing((BCWorkPackage)ExtensionHost.CurrentObject, documentW, ref reassign);
            }
            finally
            {
                Utils.DisposeOrRelease(documentW, document);
            }
        }
		
        void FenveTor.IxvoRa.Meridian.Interop._IAMWPTemplateExtension.AfterReleaseDocument(object document, bool reassign)
        {
            BCDocument documentW = null;
            try
            {
                documentW = ExtensionHost.Repository.GetWrapper<BCDocument>(document);
                Extension.OnWorkAreaReleased((BCWorkPackage)ExtensionHost.CurrentObject, documentW, reassign);
            }
            finally
            {
                Utils.DisposeOrRelease(documentW, document);
            }
        }

        /// <summary>
        /// The host's cancel-document callback becomes OnWorkAreaDiscarding; cancel and discard are
        /// treated as the same event.
        /// </summary>
        void FenveTor.IxvoRa.Meridian.Interop._IAMWPTemplateExtension.BeforeCancelDocument(object document, ref bool reassign, ref bool abort)
        {
            BCDocument documentW = null;
            try
            {
                documentW = ExtensionHost.Repository.GetWrapper<BCDocument>(document);
                abort = !Extension.OnWorkAreaDiscarding((BCWorkPackage)ExtensionHost.CurrentObject, documentW, ref reassign);
            }
            finally
            {
                Utils.DisposeOrRelease(documentW, document);
            }
        }
		
        void FenveTor.IxvoRa.Meridian.Interop._IAMWPTemplateExtension.AfterCancelDocument(object document, bool reassign)
        {
            BCDocument documentW = null;
            try
            {
                documentW = ExtensionHost.Repository.GetWrapper<BCDocument>(document);
                Extension.OnWorkAreaDiscarded((BCWorkPackage)ExtensionHost.CurrentObject, documentW, reassign);
            }
            finally
            {
                Utils.DisposeOrRelease(documentW, document);
            }
        }

        #endregion IAMWPTemplateExtension

        #region IAMSDWFExtension

        /// <summary>
        /// The source and target states are cast numerically from DWF_STATES to
        /// DocumentWorkflowFlags. The host passes comment before person, but the extension receives
        /// person before comment. Both are passed by ref, so edits reach the host either way.
        /// </summary>
        void FenveTor.IxvoRa.Meridian.Interop._IAMSDWFExtension.BeforeChangeWFState(
			FenveTor.IxvoRa.Interop.AMEdm.DWF_STATES source,
            FenveTor.IxvoRa.Interop.AMEdm.DWF_STATES target,
			ref string comment,
			ref string person,
			ref bool abort)
        {
            abort = !Extension.OnWorkflowStateChanging((BCDocument)ExtensionHost.CurrentObject, (FenveTor.IxvoRa.Meridian.Server.DocumentWorkflowFlags)source, (FenveTor.IxvoRa.Meridian.Server.DocumentWorkflowFlags)target, ref person, ref comment);
        }
		
        void FenveTor.IxvoRa.Meridian.Interop._IAMSDWFExtension.AfterChangeWFState(
			FenveTor.IxvoRa.Interop.AMEdm.DWF_STATES source,
            FenveTor.IxvoRa.Interop.AMEdm.DWF_STATES target,
			string person)
        {
            Extension.OnWorkflowStateChanged((BCDocument)ExtensionHost.CurrentObject, (FenveTor.IxvoRa.Meridian.Server.DocumentWorkflowFlags)source, (FenveTor.IxvoRa.Meridian.Server.DocumentWorkflowFlags)target, person);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMSDWFExtension.BeforeChangeWFPerson(ref string person, ref string comment, ref bool abort)
        {
            abort = !Extension.OnWorkflowToDoPersonChanging((BCDocument)ExtensionHost.CurrentObject, ref person, ref comment);
        }
		
        void FenveTor.IxvoRa.Meridian.Interop._IAMSDWFExtension.AfterChangeWFPerson(string person)
        {
            Extension.OnWorkflowToDoPersonChanged((BCDocument)ExtensionHost.CurrentObject, person);
        }

        /// <summary>
        /// The host supplies no comment for a manager change. A local empty string fills the
        /// extension's comment parameter, and any value the extension writes to it is discarded
        /// when the method returns.
        /// </summary>
        void FenveTor.IxvoRa.Meridian.Interop._IAMSDWFExtension.BeforeChangeWFManager(ref string person, ref bool abort)
        {
            string comment = String.Empty;
            abort = !Extension.OnWorkflowManagerChanging((BCDocument)ExtensionHost.CurrentObject, ref person, ref comment);
        }
		
        void FenveTor.IxvoRa.Meridian.Interop._IAMSDWFExtension.AfterChangeWFManager(string person)
        {
            Extension.OnWorkflowManagerChanged((BCDocument)ExtensionHost.CurrentObject, person);
        }
		
        void FenveTor.IxvoRa.Meridian.Interop._IAMSDWFExtension.BeforeRevokeWFDocument(ref bool abort)
        {
            abort = !Extension.OnWorkflowRevoking((BCDocument)ExtensionHost.CurrentObject);
        }
		
        void FenveTor.IxvoRa.Meridian.Interop._IAMSDWFExtension.AfterRevokeWFDocument()
        {
            Extension.OnWorkflowRevoked((BCDocument)ExtensionHost.CurrentObject);
        }

        #endregion IAMSDWFExtension

        #region IAMCWFExtension2

        /// <summary>
        /// Asks the extension for pages specific to this transition and wraps each page in a new
        /// BCPageSink. Null is returned when the extension offers none. The transition wrapper is
        /// released in the finally, after the collection is built.
        /// </summary>
        object FenveTor.IxvoRa.Meridian.Interop._IAMCWFExtension2.GetTransitionPages(AMEdm.AMWorkflowTransition wft)
        {
            AMUI.AMClientCollection pages = null;
            BCWorkflowTransition wftW = null;
            try
            {
                wftW = ExtensionHost.Repository.GetWrapper<BCWorkflowTransition>(wft);
                IList<IBCPage> extPages = Extension.OnWorkflowGetTransitionPages(wftW);
                if (extPages != null && extPages.Count > 0)
                {
                    pages = new AMUI.AMClientCollectionClass();
                    foreach (IBCPage page in extPages)
                    {
                        object pageSink = new BCPageSink(Extension, page);

                        // NOTE: We have to convert this to a runtime-annotated Missing.Value object here,
                        // since passing in C# null fails at runtime.
                        object clsID = null;
                        object helpContext = null;
                        object caption = null;

                        pages.Add(ref pageSink, ref clsID, ref helpContext, ref caption);
                    }
                }
            }
            finally
            {
                Utils.DisposeOrRelease(wftW, wft);
            }

            return pages;
        }
        
        void FenveTor.IxvoRa.Meridian.Interop._IAMCWFExtension2.InitializeWizard(AMEdm.AMWorkflowTransition wft, ref bool abort)
        {
            BCWorkflowTransition wftW = null;
            try
            {
                wftW = ExtensionHost.Repository.GetWrapper<BCWorkflowTransition>(wft);
                abort = !Extension.OnWorkflowWizardLoad((BCDocument)ExtensionHost.CurrentObject, wftW);
            }
            finally
            {
                Utils.DisposeOrRelease(wftW, wft);
            }
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMCWFExtension2.TerminateWizard(AMEdm.AMWorkflowTransition wft)
        {
            BCWorkflowTransition wftW = null;
            try
            {
                wftW = ExtensionHost.Repository.GetWrapper<BCWorkflowTransition>(wft);
                Extension.OnWorkflowWizardClose((BCDocument)ExtensionHost.CurrentObject, wftW);
            }
            finally
            {
                Utils.DisposeOrRelease(wftW, wft);
            }
        }
        /// <summary>
        /// persons and managers are converted into editable lists, and a null or Missing.Value
        /// comment becomes a null string. Changes are copied back selectively. For example, if
        /// persons holds two names and the extension empties the list, the count is zero, so the
        /// host's original two names remain. A null commentString likewise leaves comment
        /// untouched.
        /// </summary>
        void FenveTor.IxvoRa.Meridian.Interop._IAMCWFExtension2.BeforeExecuteTransition(AMEdm.AMWorkflowTransition wft, ref object persons, ref object managers, ref object comment, ref bool abort)
        {
            List<string> personList = new List<string>(Utils.ConvertObjectStringsToArray(persons));
            List<string> managerList = new List<string>(Utils.ConvertObjectStringsToArray(managers));
            string commentString = null;
            
            if (comment != null && comment != Missing.Value)
            {
                commentString = comment.ToString();
            }

            BCWorkflowTransition wftW = null;
            try
            {
                wftW = ExtensionHost.Repository.GetWrapper<BCWorkflowTransition>(wft);
                // abort is set before the write-backs below. The extension's edits to the lists
                // and comment are returned to the host even when it cancels the transition.
                abort = !Extension.OnWorkflowTransitionExecuting((BCDocument)ExtensionHost.CurrentObject, wftW, personList, managerList, ref commentString);

                //If and only if the list is not empty, assign a new array to process transition 
                //from input parameters.
                if (personList.Count != 0)
                {
                    // The extension's edits go back as a fresh string array rather than the
                    // caller's original object.
                    persons = personList.ToArray();
                }

                //If and only if the list is not empty, assign a new array to process transition 
                //from input parameters.
                if (managerList.Count != 0)
                {
                    managers = managerList.ToArray();
                }

                //If and only if the string is not null, assign to new string to process transition 
                //from input parameters.
                if (commentString != null)
                {
                    comment = commentString;
                }
            }
            finally
            {
                Utils.DisposeOrRelease(wftW, wft);
            }
        }
        
        /// <summary>
        /// persons, managers and comment are ref only to match the interface. They are read and
        /// converted but never written back here.
        /// </summary>
        void FenveTor.IxvoRa.Meridian.Interop._IAMCWFExtension2.AfterExecuteTransition(AMEdm.AMWorkflowTransition wft, ref object persons, ref object managers, ref object comment)
        {
            BCWorkflowTransition wftW = null;
            try
            {
                string commentString = null;
                if (comment != null && comment != Missing.Value)
                {
                    commentString = comment.ToString();
                }
                wftW = ExtensionHost.Repository.GetWrapper<BCWorkflowTransition>(wft);
                Extension.OnWorkflowTransitionExecuted((BCDocument)ExtensionHost.CurrentObject, wftW, Utils.ConvertObjectStringsToArray(persons), Utils.ConvertObjectStringsToArray(managers), commentString);
            }
            finally
            {
                Utils.DisposeOrRelease(wftW, wft);
            }
        }

        /// <summary>
        /// The target state is wrapped with no finally block, so nothing is handed to
        /// DisposeOrRelease here. The extension may replace the state wrapper by ref. A non-null
        /// result is unwrapped through its ComInterceptor to the raw COM object, and null clears
        /// the host's target.
        /// </summary>
        void FenveTor.IxvoRa.Meridian.Interop._IAMCWFExtension2.BeforeReroute(ref object targetWFState, ref object persons, ref object comment, ref bool abort)
        {
            List<string> personList = new List<string>(Utils.ConvertObjectStringsToArray(persons));
            string commentString = null;
            
            if (comment != null && comment != Missing.Value)
            {
                commentString = comment.ToString();
            }
            
            BCWorkflowState targetWFStateW = ExtensionHost.Repository.GetWrapper<BCWorkflowState>(targetWFState);
            abort = !Extension.OnWorkflowRerouting((BCDocument)ExtensionHost.CurrentObject, ref targetWFStateW, personList, ref commentString);

            //If and only if the list is not empty, assign a new array to process transition 
            //from input parameters.
            if (personList.Count != 0)
            {
                persons = personList.ToArray();
            }

            //If and only if the string is not null, assign to new string to process transition 
            //from input parameters.
            if (commentString != null)
            {
                comment = commentString;
            }

            //If and only if the target state was set to non-null, 
            //pass its raw COM object back; otherwise, clear the target state.
            if (targetWFStateW != null)
            {
                // The same unwrapping as in beforeCopyWithReferences: the real proxy behind
                // UnderlyingObject must be a ComInterceptor, or the cast throws.
                ComInterceptor targetWFState2Intercept = (ComInterceptor)RemotingServices.GetRealProxy(targetWFStateW.UnderlyingObject);
                targetWFState = targetWFState2Intercept.TargetObject;
            }
            else
                targetWFState = null;
        }
        
        /// <summary>
        /// Read-only notification: the state, persons and comment are converted for the extension,
        /// and no ref argument is assigned.
        /// </summary>
        void FenveTor.IxvoRa.Meridian.Interop._IAMCWFExtension2.AfterReroute(ref object targetWFState, ref object persons, ref object comment)
        {
            BCWorkflowState targetWFStateW = ExtensionHost.Repository.GetWrapper<BCWorkflowState>(targetWFState);
            
            string commentString = null;
            if (comment != null && comment != Missing.Value)
            {
                commentString = comment.ToString();
            }
            Extension.OnWorkflowRerouted((BCDocument)ExtensionHost.CurrentObject, targetWFStateW, Utils.ConvertObjectStringsToArray(persons), commentString);
        }
        
        /// <summary>
        /// The transition may be null, in which case the extension gets a null wrapper. A non-null
        /// comment string from the extension replaces the host's comment, and null leaves it alone.
        /// </summary>
        void FenveTor.IxvoRa.Meridian.Interop._IAMCWFExtension2.BeforeNewRevision(AMEdm.AMWorkflowTransition wft, ref object comment, ref bool abort)
        {
            string commentString = null;
            
            if (comment != null && comment != Missing.Value)
            {
                commentString = comment.ToString();
            }
            
            BCWorkflowTransition wftW = null;
            try
            {
                wftW = wft != null ? ExtensionHost.Repository.GetWrapper<BCWorkflowTransition>(wft) : null;
                abort = !Extension.OnWorkflowRevisionCreating((BCDocument)ExtensionHost.CurrentObject, wftW, ref commentString);
                
                //If and only if commentString is non-null assign to new comment parameter 
                //from input comment parameters.
                if (commentString != null)
                {
                    comment = commentString;
                }
            }
            finally
            {
                Utils.DisposeOrRelease(wftW, wft);
            }
        }
        
        void FenveTor.IxvoRa.Meridian.Interop._IAMCWFExtension2.AfterNewRevision(AMEdm.AMWorkflowTransition wft, ref object comment)
        {
            BCWorkflowTransition wftW = null;
            try
            {
                string commentString = null;
                
                if (comment != null && comment != Missing.Value)
                {
                    commentString = comment.ToString();
                }
                wftW = wft != null ? ExtensionHost.Repository.GetWrapper<BCWorkflowTransition>(wft) : null;
                Extension.OnWorkflowRevisionCreated((BCDocument)ExtensionHost.CurrentObject, wftW, commentString);
            }
            finally
            {
                Utils.DisposeOrRelease(wftW, wft);
            }
        }
        
        /// <summary>
        /// Same write-back rule as transition execution. The persons array is replaced only if the
        /// extension leaves at least one entry, and the comment only if its string is non-null.
        /// </summary>
        void FenveTor.IxvoRa.Meridian.Interop._IAMCWFExtension2.BeforeAssignToDoPersons(ref object persons, ref object comment, ref bool abort)
        {
            List<string> personList = new List<string>(Utils.ConvertObjectStringsToArray(persons));
            string commentString = null;
            
            if (comment != null && comment != Missing.Value)
            {
                commentString = comment.ToString();
            }
            
            abort = !Extension.OnWorkflowToDoPersonsAssigning((BCDocument)ExtensionHost.CurrentObject, personList, ref commentString);
            
            //If and only if personList count is non-zero(a new persons array existing),
            //assign to new persons array from input persons parameter.
            if (personList.Count != 0)
            {
                persons = personList.ToArray();
            }

            //If and only if commentString is non-null assign to new comment parameter 
            //(a new comment parameter exists) from input comment parameter.
            if(commentString != null)
            {
                comment = commentString;
            }
        }
        
        void FenveTor.IxvoRa.Meridian.Interop._IAMCWFExtension2.AfterAssignToDoPersons(ref object persons, ref object comment)
        {
            string commentString = null;
            
            if (comment != null && comment != Missing.Value)
            {
                commentString = comment.ToString();
            }
            Extension.OnWorkflowToDoPersonsAssigned((BCDocument)ExtensionHost.CurrentObject, Utils.ConvertObjectStringsToArray(persons), commentString);
        }
        
        /// <summary>
        /// Applies the rule used for to-do persons to the managers list: an emptied list leaves the
        /// host's managers unchanged.
        /// </summary>
        void FenveTor.IxvoRa.Meridian.Interop._IAMCWFExtension2.BeforeAssignManagers(ref object managers, ref object comment, ref bool abort)
        {
            List<string> managerList = new List<string>(Utils.ConvertObjectStringsToArray(managers));
            string commentString = null;
            
            if (comment != null && comment != Missing.Value)
            {
                commentString = comment.ToString();
            }
            
            abort = !Extension.OnWorkflowManagersAssigning((BCDocument)ExtensionHost.CurrentObject, managerList, ref commentString);
            
            //If and only if managerList count is non-zero(a new manager list exists),
            //assign to new managers array from input parameters.
            if (managerList.Count != 0)
            {
                managers = managerList.ToArray();
            }
            
            //If commentString is non-null(a new comment parameter exists)
            //then assign to new comment parameter.
            if (commentString != null)
            {
                comment = commentString;
            }
        }
        
        /// <summary>
        /// Notification only; the converted managers and comment are passed on, and nothing is
        /// assigned back.
        /// </summary>
        void FenveTor.IxvoRa.Meridian.Interop._IAMCWFExtension2.AfterAssignManagers(ref object managers, ref object comment)
        {
            string commentString = null;
            if (comment != null && comment != Missing.Value)
            {
                commentString = comment.ToString();
            }
            
            Extension.OnWorkflowManagersAssigned((BCDocument)ExtensionHost.CurrentObject, Utils.ConvertObjectStringsToArray(managers), commentString);
        }

        #region IAMCWFExtension Members

        object FenveTor.IxvoRa.Meridian.Interop._IAMCWFExtension.GetTransitionPages(AMEdm.AMWorkflowTransition wft)
        {
            // The older interface casts this object to _IAMCWFExtension2, so both interfaces share
            // one implementation of the page list.
            return ((FenveTor.IxvoRa.Meridian.Interop._IAMCWFExtension2)this).GetTransitionPages(wft);
        }

        #endregion

        #region IICPrjWFExtension Members

        /// <summary>
        /// Project workflow transitions use OnProjectWorkflowGetTransitionPages but otherwise
        /// build, return and release exactly as the document workflow version does.
        /// </summary>
        object FenveTor.IxvoRa.Meridian.Interop._IICPrjWFExtension.GetTransitionPages(AMEdm.ICProjectWorkflowTransition pwft)
        {
            AMUI.AMClientCollection pages = null;
            BCProjectWorkflowTransition pwftW = null;
            try
            {
				pwftW = ExtensionHost.Repository.GetWrapper<BCProjectWorkflowTransition>(pwft);
                IList<IBCPage> extPages = Extension.OnProjectWorkflowGetTransitionPages(pwftW);
                if (extPages != null && extPages.Count > 0)
                {
                    pages = new AMUI.AMClientCollectionClass();
                    foreach (IBCPage page in extPages)
                    {
                        object pageSink = new BCPageSink(Extension, page);

                        // NOTE: We have to convert this to a runtime-annotated Missing.Value object here,
                        // since passing in C# null fails at runtime.
                        object clsID = null;
                        object helpContext = null;
                        object caption = null;

                        pages.Add(ref pageSink, ref clsID, ref helpContext, ref caption);
                    }
                }
            }
            finally
            {
                Utils.DisposeOrRelease(pwftW, pwft);
            }

            return pages;
        }

        #endregion IICPrjWFExtension Members

        #endregion IAMCWFExtension2

        #region IAMSecurityExtension

        /// <summary>
        /// The security callbacks pass CurrentObject without a cast, so they work for any object
        /// type. Only the role is wrapped, as BCUserRole.
        /// </summary>
        void FenveTor.IxvoRa.Meridian.Interop._IAMSecurityExtension.BeforeAddUserRole(string userOrUsergroup, AMOm.AMUserRole userRole, ref bool abort)
        {
            BCUserRole userRoleW = null;
            try
            {
                userRoleW = ExtensionHost.Repository.GetWrapper<BCUserRole>(userRole);
                abort = !Extension.OnSecurityUserRoleAdding(ExtensionHost.CurrentObject, userOrUsergroup, userRoleW);
            }
            finally
            {
                Utils.DisposeOrRelease(userRoleW, userRole);
            }
        }
		
        void FenveTor.IxvoRa.Meridian.Interop._IAMSecurityExtension.AfterAddUserRole(string userOrUsergroup, AMOm.AMUserRole userRole)
        {
            BCUserRole userRoleW = null;
            try
            {
                userRoleW = ExtensionHost.Repository.GetWrapper<BCUserRole>(userRole);
                Extension.OnSecurityUserRoleAdded(ExtensionHost.CurrentObject, userOrUsergroup, userRoleW);
            }
            finally
            {
                Utils.DisposeOrRelease(userRoleW, userRole);
            }
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMSecurityExtension.BeforeRemoveUserRole(string userOrUsergroup, AMOm.AMUserRole userRole, ref bool abort)
        {
            BCUserRole userRoleW = null;
            try
            {
                userRoleW = ExtensionHost.Repository.GetWrapper<BCUserRole>(userRole);
                abort = !Extension.OnSecurityUserRoleRemoving(ExtensionHost.CurrentObject, userOrUsergroup, userRoleW);
            }
            finally
            {
                Utils.DisposeOrRelease(userRoleW, userRole);
            }
        }
		
        void FenveTor.IxvoRa.Meridian.Interop._IAMSecurityExtension.AfterRemoveUserRole(string userOrUsergroup, AMOm.AMUserRole userRole)
        {
            BCUserRole userRoleW = null;
            try
            {
                userRoleW = ExtensionHost.Repository.GetWrapper<BCUserRole>(userRole);
                Extension.OnSecurityUserRoleRemoved(ExtensionHost.CurrentObject, userOrUsergroup, userRoleW);
            }
            finally
            {
                Utils.DisposeOrRelease(userRoleW, userRole);
            }
        }

        /// <summary>
        /// The inheritance flag passes through unchanged, and the extension's answer is negated
        /// into abort.
        /// </summary>
        void FenveTor.IxvoRa.Meridian.Interop._IAMSecurityExtension.BeforeSetInheritFromParent(bool inheritFromParent, ref bool abort)
        {
            abort = !Extension.OnSecurityInheritFromParentChanging(ExtensionHost.CurrentObject, inheritFromParent);
        }
		
        void FenveTor.IxvoRa.Meridian.Interop._IAMSecurityExtension.AfterSetInheritFromParent(bool inheritFromParent)
        {
            Extension.OnSecurityInheritFromParentChanged(ExtensionHost.CurrentObject, inheritFromParent);
        }

        void FenveTor.IxvoRa.Meridian.Interop._IAMSecurityExtension.OpenAssignRoles(ref bool abort)
        {
            abort = !Extension.OnSecurityAssignRolesLoad(ExtensionHost.CurrentObject);
        }
		
        void FenveTor.IxvoRa.Meridian.Interop._IAMSecurityExtension.CloseAssignRoles(bool canceled, ref bool abort)
        {
            // The host reports canceled, but the extension is told whether the dialog was
            // accepted. canceled = false arrives as true. Even closing can be refused through
            // abort.
            abort = !Extension.OnSecurityAssignRolesClose(ExtensionHost.CurrentObject, !canceled);
        }

        #endregion IAMSecurityExtension

        #region IICBriefcaseExtension

        /// <summary>
        /// Briefcase arguments are wrapped through ExtensionHost.ScriptObjects instead of the
        /// repository used by the other callbacks, so the extension receives BCSBriefcase script
        /// wrappers.
        /// </summary>
        void FenveTor.IxvoRa.Meridian.Interop._IICBriefcaseExtension.BeforeCreateBrc(object briefcase, ref bool abort)
        {
            BCSBriefcase briefcaseW = null;
            try
            {
                briefcaseW = ExtensionHost.ScriptObjects.GetWrapper<BCSBriefcase>(briefcase);
                abort = !Extension.OnBriefcaseCreating(ExtensionHost.CurrentObject, briefcaseW);
            }
            finally
            {
                Utils.DisposeOrRelease(briefcaseW, briefcase);
            }
        }

        void FenveTor.IxvoRa.Meridian.Interop._IICBriefcaseExtension.BeforeOpenBrc(object briefcase, ref bool abort)
        {
            BCSBriefcase briefcaseW = null;
            try
            {
                briefcaseW = ExtensionHost.ScriptObjects.GetWrapper<BCSBriefcase>(briefcase);
                abort = !Extension.OnBriefcaseOpening(ExtensionHost.CurrentObject, briefcaseW);
            }
            finally
            {
                Utils.DisposeOrRelease(briefcaseW, briefcase);
            }
        }

        void FenveTor.IxvoRa.Meridian.Interop._IICBriefcaseExtension.AfterOpenBrc(object briefcase)
        {
            BCSBriefcase briefcaseW = null;
            try
            {
                briefcaseW = ExtensionHost.ScriptObjects.GetWrapper<BCSBriefcase>(briefcase);
                Extension.OnBriefcaseOpened(ExtensionHost.CurrentObject, briefcaseW);
            }
            finally
            {
                Utils.DisposeOrRelease(briefcaseW, briefcase);
            }
        }

        /// <summary>
        /// checkOut is passed by ref, so the extension can change whether the item is checked out
        /// as it is added.
        /// </summary>
        void FenveTor.IxvoRa.Meridian.Interop._IICBriefcaseExtension.BeforeInclude(object briefcase, ref bool checkOut, ref bool abort)
        {
            BCSBriefcase briefcaseW = null;
            try
            {
                briefcaseW = ExtensionHost.ScriptObjects.GetWrapper<BCSBriefcase>(briefcase);
                abort = !Extension.OnBriefcaseAddingTo(ExtensionHost.CurrentObject, briefcaseW, ref checkOut);
            }
            finally
            {
                Utils.DisposeOrRelease(briefcaseW, briefcase);
            }
        }
		
        /// <summary>
        /// value is passed by ref, so the extension can replace the property value before it is
        /// written, or cancel the write.
        /// </summary>
        void FenveTor.IxvoRa.Meridian.Interop._IICBriefcaseExtension.BeforeWriteProperty(object briefcase, string propertyName, ref object value, ref bool abort)
        {
            BCSBriefcase briefcaseW = null;
            try
            {
                briefcaseW = ExtensionHost.ScriptObjects.GetWrapper<BCSBriefcase>(briefcase);
                abort = !Extension.OnBriefcasePropertyWriting(ExtensionHost.CurrentObject, briefcaseW, propertyName, ref value);
            }
            finally
            {
                Utils.DisposeOrRelease(briefcaseW, briefcase);
            }
        }

        void FenveTor.IxvoRa.Meridian.Interop._IICBriefcaseExtension.AfterInclude(object briefcase, bool checkOut)
        {
            BCSBriefcase briefcaseW = null;
            try
            {
                briefcaseW = ExtensionHost.ScriptObjects.GetWrapper<BCSBriefcase>(briefcase);
                Extension.OnBriefcaseAddedTo(ExtensionHost.CurrentObject, briefcaseW, checkOut);
            }
            finally
            {
                Utils.DisposeOrRelease(briefcaseW, briefcase);
            }
        }

        /// <summary>
        /// The int action is converted to SBriefcaseImportMode for the extension and converted back
        /// afterwards. For example, if 1 comes in and the extension picks a different mode, that
        /// mode's integer value is returned. The write-back happens even when abort is set.
        /// </summary>
        void FenveTor.IxvoRa.Meridian.Interop._IICBriefcaseExtension.BeforeImport(object briefcase, ref int action, ref bool abort)
        {
            BCSBriefcase briefcaseW = null;
            try
            {
                briefcaseW = ExtensionHost.ScriptObjects.GetWrapper<BCSBriefcase>(briefcase);
                // The cast from int is not range-checked, so any integer the host sends is passed
                // to the extension as an SBriefcaseImportMode value.
                SBriefcaseImportMode actionM = (SBriefcaseImportMode)action;
                abort = !Extension.OnBriefcaseImportingFrom(ExtensionHost.CurrentObject, briefcaseW, ref actionM);
                action = (int)actionM;
            }
            finally
            {
                Utils.DisposeOrRelease(briefcaseW, briefcase);
            }
        }

        /// <summary>
        /// value is passed by ref, so the extension can transform a value that has just been read.
        /// This after-callback also accepts abort.
        /// </summary>
        void FenveTor.IxvoRa.Meridian.Interop._IICBriefcaseExtension.AfterReadProperty(object briefcase, string propertyName, ref object value, ref bool abort)
        {
            BCSBriefcase briefcaseW = null;
            try
            {
                briefcaseW = ExtensionHost.ScriptObjects.GetWrapper<BCSBriefcase>(briefcase);
                abort = !Extension.OnBriefcasePropertyRead(ExtensionHost.CurrentObject, briefcaseW, propertyName, ref value);
            }
            finally
            {
                Utils.DisposeOrRelease(briefcaseW, briefcase);
            }
        }
		
        void FenveTor.IxvoRa.Meridian.Interop._IICBriefcaseExtension.AfterImport(object briefcase, int action)
        {
            BCSBriefcase briefcaseW = null;
            try
            {
                briefcaseW = ExtensionHost.ScriptObjects.GetWrapper<BCSBriefcase>(briefcase);
                Extension.OnBriefcaseImportedFrom(ExtensionHost.CurrentObject, briefcaseW, (SBriefcaseImportMode)action);
            }
            finally
            {
                Utils.DisposeOrRelease(briefcaseW, briefcase);
            }
        }
	
        void FenveTor.IxvoRa.Meridian.Interop._IICBriefcaseExtension.AfterCreateTransmittalSheet(object briefcase)
        {
            BCSBriefcase briefcaseW = null;
            try
            {
                briefcaseW = ExtensionHost.ScriptObjects.GetWrapper<BCSBriefcase>(briefcase);
                Extension.OnBriefcaseTransmittalSheetCreated(ExtensionHost.CurrentObject, briefcaseW);
            }
            finally
            {
                Utils.DisposeOrRelease(briefcaseW, briefcase);
            }
        }

		void FenveTor.IxvoRa.Meridian.Interop._IICBriefcaseExtension.AfterUnlocked(object briefcase)
		{
			BCSBriefcase briefcaseW = null;
			try
			{
				// The only briefcase callback that passes false as a second argument to
				// GetWrapper; the rest use the one-argument overload.
				briefcaseW = ExtensionHost.ScriptObjects.GetWrapper<BCSBriefcase>(briefcase, false);
				Extension.OnBriefcaseUnlocked(ExtensionHost.CurrentObject, briefcaseW);
			}
			finally
			{
				Utils.DisposeOrRelease(briefcaseW, briefcase);
			}
		}

        void FenveTor.IxvoRa.Meridian.Interop._IICBriefcaseExtension.BeforeSend(object briefcase, ref bool abort)
        {
            BCSBriefcase briefcaseW = null;
            try
            {
                briefcaseW = ExtensionHost.ScriptObjects.GetWrapper<BCSBriefcase>(briefcase);
                abort = !Extension.OnBriefcaseSending(ExtensionHost.CurrentObject, briefcaseW);
            }
            finally
            {
                Utils.DisposeOrRelease(briefcaseW, briefcase);
            }
        }
		
        void FenveTor.IxvoRa.Meridian.Interop._IICBriefcaseExtension.AfterSend(object briefcase)
        {
            BCSBriefcase briefcaseW = null;
            try
            {
                briefcaseW = ExtensionHost.ScriptObjects.GetWrapper<BCSBriefcase>(briefcase);
                Extension.OnBriefcaseSent(ExtensionHost.CurrentObject, briefcaseW);
            }
            finally
            {
                Utils.DisposeOrRelease(briefcaseW, briefcase);
            }
        }
		
        /// <summary>
        /// The interface provides no abort parameter here, so the extension is notified of the
        /// closing briefcase but cannot stop it.
        /// </summary>
        void FenveTor.IxvoRa.Meridian.Interop._IICBriefcaseExtension.BeforeCloseBrc(object briefcase)
        {
            BCSBriefcase briefcaseW = null;
            try
            {
                briefcaseW = ExtensionHost.ScriptObjects.GetWrapper<BCSBriefcase>(briefcase);
                Extension.OnBriefcaseClosing(ExtensionHost.CurrentObject, briefcaseW);
            }
            finally
            {
                Utils.DisposeOrRelease(briefcaseW, briefcase);
            }
        }

        #endregion IICBriefcaseExtension

        /// <summary>
        /// Created once per AppDomain when the type is initialized, by BCTraceSwitchFactory with
        /// BCExtensionSink as its type argument.
        /// </summary>
        private static readonly System.Diagnostics.BooleanSwitch TraceSwitch = BCTraceSwitchFactory.CreateInstance<BCExtensionSink>();
    }
}
