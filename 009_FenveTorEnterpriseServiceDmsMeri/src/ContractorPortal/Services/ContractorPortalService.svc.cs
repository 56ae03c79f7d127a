/*
 * Exposes the contractor portal document operations as a WCF service with one instance per
 * session. Every operation takes the same path: open the vault named in the request through
 * BCMeridianDocumentHelper.TryOpenVault, then hand the work to the matching
 * BCMeridianDocumentHelper method, so the vault call always comes first. Any exception has its
 * message passed to WriteError and is then rethrown, so the caller still receives the original
 * failure.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Runtime.Remoting.Messaging;
using System.IO;
using FenveTor.EnterpriseService.Contracts;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.ServerUtility;
using FenveTor.EnterpriseService.Data;
using FenveTor.EnterpriseService.Contracts.DataContracts.ContractorPortal;
using FenveTor.EnterpriseService.Dms.Meridian.Helpers;
using FenveTor.EnterpriseService.Dms.Meridian.ContractorPortal.Helpers;

namespace FenveTor.EnterpriseService.Dms.Meridian.ContractorPortal.Services
{
    /// <summary>
    /// Service related to handling document operations in Meridian Enterprise dms.
    /// Requires installed and licensed MERIDIAN-to-Explorer Connector!
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession)]
    public class ContractorPortalService : EnterpriseServiceBase, IContractorPortalService
    {
        /// <summary>
        /// Returns the requested properties of one document, found by its ID.
        /// </summary>
        public Dictionary<string, object> GetDocument(MeridianVault Vault, string documentID, List<string> returnProps)
        {
            try
            {
                BCMeridianDocumentHelper.TryOpenVault(Vault);
                return BCMeridianDocumentHelper.getDocumentById(documentID, returnProps);
            }
            catch (Exception e)
            {
                // A bare throw keeps the original exception and its stack trace after the message
                // has been logged.
                WriteError(e.Message);
                throw;
            }
        }

        /// <summary>
        /// The listing is scoped by the Collection, ProjectName and ProjectPropDef of the same
        /// Vault object that selects the vault; Limit is passed on unchanged.
        /// </summary>
        public List<Dictionary<string, object>> GetDocuments(MeridianVault Vault, int Limit, List<string> returnProps)
        {
            try
            {
                BCMeridianDocumentHelper.TryOpenVault(Vault);
                return BCMeridianDocumentHelper.getDocuments(Limit, Vault.Collection, Vault.ProjectName, Vault.ProjectPropDef, returnProps);
            }
            catch (Exception e)
            {
                WriteError(e.Message);
                throw;
            }
        }

        /// <summary>
        /// Property names and new values are passed straight to EditDocument.
        /// </summary>
        public void UpdateDocument(MeridianVault Vault, string DocumentID, Dictionary<string, object> PropertyValues)
        {
            try
            {
                BCMeridianDocumentHelper.TryOpenVault(Vault);
                BCMeridianDocumentHelper.EditDocument(DocumentID, PropertyValues);
            }
            catch (Exception e)
            {
                WriteError(e.Message);
                throw;
            }

        }

        /// <summary>
        /// Name, folder path, document type and content all come from the one request, and the
        /// revision ID passed on is always an empty string; the result carries only the new
        /// document ID.
        /// </summary>
        public DocumentIdSpec CreateDocument(DocumentUpdateRequest Document)
        {
            try
            {
                BCMeridianDocumentHelper.TryOpenVault(Document.Vault);
                string revID = string.Empty;
                string docID = BCMeridianDocumentHelper.CreateDocument(Document.DisplayName, Document.FolderPath, Document.DocumentType, revID, Document.FileContent, Document.ContentLength);
                return new DocumentIdSpec() { DocumentID = docID };
            }
            catch (Exception e)
            {
                WriteError(e.Message);
                throw;
            }
        }

        /// <summary>
        /// Replaces the content of the document identified by Document.ID, passing length and
        /// content type along.
        /// </summary>
        public void UpdateDocumentContent(DocumentUpdateRequest Document)
        {
            try
            {
                BCMeridianDocumentHelper.TryOpenVault(Document.Vault);
                BCMeridianDocumentHelper.UpdateDocumentContent(Document.ID.DocumentID, Document.FileContent, Document.ContentLength, Document.ContentType);
            }
            catch (Exception e)
            {
                WriteError(e.Message);
                throw;
            }
        }

        /// <summary>
        /// Deletes the document with the given ID after opening the vault from the request.
        /// </summary>
        public void DeleteDocument(MeridianVault Vault, string DocumentID)
        {
            try
            {
                BCMeridianDocumentHelper.TryOpenVault(Vault);
                BCMeridianDocumentHelper.deleteDocument(DocumentID);
            }
            catch (Exception e)
            {
                WriteError(e.Message);
                throw;
            }
        }

        /// <summary>
        /// Returns the content stream for the storage kind given in ContType, which WCF sends back
        /// as the response.
        /// </summary>
        public Stream GetDocumentContent(MeridianVault Vault, string DocumentID, StorageEnum ContType)
        {
            try
            {
                BCMeridianDocumentHelper.TryOpenVault(Vault);
                return BCMeridianDocumentHelper.getContent(DocumentID, ContType);
            }
            catch (Exception e)
            {
                WriteError(e.Message);
                throw;
            }
        }

        /// <summary>
        /// The expression and its arguments are forwarded for the given document, and the result is
        /// returned as a plain object.
        /// </summary>
        public object EvaluateScriptExpression(MeridianVault Vault, string DocumentID, string expression, object[] args)
        {
            try
            {
                BCMeridianDocumentHelper.TryOpenVault(Vault);
                return BCMeridianDocumentHelper.EvaluateScriptExpression(DocumentID, expression, args);
            }
            catch (Exception e)
            {
                WriteError(e.Message);
                throw;
            }
        }

        /// <summary>
        /// The recursive and incoming flags and the reference type are forwarded unchanged; each
        /// result entry is a string array.
        /// </summary>
        public List<string[]> GetReferences(MeridianVault Vault, string DocPathOrID, string RefType, bool recursive, bool incoming)
        {
            try
            {
                BCMeridianDocumentHelper.TryOpenVault(Vault);
                return BCMeridianDocumentHelper.getReferences(DocPathOrID, RefType, recursive, incoming);
            }
            catch (Exception e)
            {
                WriteError(e.Message);
                throw;
            }
        }

        /// <summary>
        /// Links the source document to the destination given by path or ID with the named
        /// reference type.
        /// </summary>
        public void AddReference(MeridianVault Vault, string SourceDocID, string DestDocPathOrID, string RefType)
        {
            try
            {
                BCMeridianDocumentHelper.TryOpenVault(Vault);
                BCMeridianDocumentHelper.addReference(SourceDocID, DestDocPathOrID, RefType);
            }
            catch (Exception e)
            {
                WriteError(e.Message);
                throw;
            }

        }

        /// <summary>
        /// Returns the string that createReferencedDocument produces for the new referenced
        /// document.
        /// </summary>
        public string CreateReferencedDocument(MeridianVault Vault, string SourceDocID, string RefType)
        {
            try
            {
                BCMeridianDocumentHelper.TryOpenVault(Vault);
                return BCMeridianDocumentHelper.createReferencedDocument(SourceDocID, RefType);
            }
            catch (Exception e)
            {
                WriteError(e.Message);
                throw;
            }
        }
    }
}
