/*
 * Serves the explorer feedback page by running document-bound scripts and by reading or writing
 * document properties, redlines and XOD streams. Every public method opens its own transaction
 * from the client context with Utils.CreateMeridianTransaction, then fetches the object by ID and
 * works on it; several methods wrap that work in StaMethod.StaInvoke. Script events are evaluated
 * through BCSMetadata. The attach events return an object array whose first item is a success flag
 * and whose second item is a message or payload. AttachDocument chains three such events around a
 * file upload. GetFeedbackPageData and UpdateChangeManagementRemarks share the
 * Custom.ChangeManagement properties, and the three XOD methods share one rule for picking the
 * stream name.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Collections;
using System.Text;
using System.IO;
using System.Security.Principal;
using FenveTor.Explorer.Common.Meridian;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.MeridianSettings;
using FenveTor.Explorer;
using FenveTor.IxvoRa.Meridian;
using FenveTor.IxvoRa.Meridian.Client;
using FenveTor.IxvoRa.Meridian.Server;
using FenveTor.MeridianProxy.Supports.AML;
using FenveTor.MeridianProxy.Supports;
using Utils = FenveTor.MeridianProxy.Supports.Utils;
using FenveTor.Explorer.Common.BusinessObjects.Callbacks;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Afx.Extensions;
using System.IO.Compression;


namespace FenveTor.MeridianProxy.Explorer
{
/// <summary>
/// Class for explorer feedback page
/// </summary>
public partial class ExplorerFeedback : IExplorerFeedback
{
/// <summary>
/// Uploads the file at filePath as a new document in three script stages. AIMS_Attach_Intialize
/// picks the folder and document type, AIMS_Attach_Before fills properties once the display name is
/// set, and AIMS_Attach_After may supply the text this method returns. If any stage returns [false,
/// message], the upload stops and that message is thrown; Commit is reached only after all three
/// stages succeed.
/// </summary>
public string AttachDocument(MeridianClientContext clientContext, NameValueCollection queryStrings, string filePath, string sourceFileName)
{
    string returnResult = string.Empty;

    if (!File.Exists(filePath))
    {
        throw new MeridianProxyException("Document not found");
    }

    using (var repository = Utils.CreateMeridianTransaction(clientContext))
    {
        // With this set, an exception thrown before the Commit at the end of this block leaves the
        // using block without keeping the new document.
        repository.RollbackOnDispose = true;

        using (var provider = new BCServiceProvider(repository))
        {
            string folderID = string.Empty;
            string docType = string.Empty;
            string exMsg = string.Empty;

            // evalurate AIMS_Attach_Initialize.
            using (var rootFolder = repository.Root)
            using (var metadata = new FenveTor.IxvoRa.Meridian.Scripting.BCSMetadata(provider, rootFolder))
            {
                try
                {
                    // The expected result is [true, folder path, document type name] or [false,
                    // message]. A result that is not an array of at least two items leaves
                    // folderID, docType and exMsg empty, and the method goes on to the lookup
                    // below with those empty values.
                    object[] evalResults = metadata.EvaluateScriptExpression("AIMS_Attach_Intialize", AttachCreateArguments(sourceFileName, queryStrings)) as object[];
                    if (evalResults != null && evalResults.Length > 1)
                    {
                        if (Convert.ToBoolean(evalResults[0]))
                        {
                            folderID = evalResults[1].ToString();
                            docType = evalResults[2].ToString();
                        }
                        else
                        {
                            exMsg = evalResults[1] as string;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Every exception type from the initialize script is wrapped here with the
                    // "Upload aborted." prefix, not only MeridianException.
                    throw new MeridianProxyException(string.Format("Upload aborted. {0}", ex.Message), ex);
                }
            }

            // The script's failure message is thrown only after the root folder and the metadata
            // object have been disposed.
            if (!string.IsNullOrEmpty(exMsg))
            {
                throw new MeridianProxyException(exMsg);
            }

            BCFolder folder = null;
            BCDocumentType docTypeObj = null;

            try
            {
                // folderID holds a path, so it is turned into an ID first. The as cast gives null
                // when that path names something other than a folder. A MeridianException from
                // either lookup is treated like a missing folder or type and ends in the generic
                // error below.
                folder = repository.GetFSObject(repository.PathToID(folderID)) as BCFolder;

                // doctype
                docTypeObj = repository.Environment.DocumentTypes[docType];
            }
            catch (MeridianException)
            {
                folder = null;
                docTypeObj = null;
            }

            if (folder == null || docTypeObj == null)
            {
                throw new MeridianProxyException("Cannot upload document.");
            }

            using (var newDocument = repository.NewDocument(folder, docTypeObj))
            using (var metadata = new FenveTor.IxvoRa.Meridian.Scripting.BCSMetadata(provider, newDocument))
            {
                try
                {
                    string displayName = Path.GetFileName(sourceFileName);

                    int dupe = 1;
                    // The loop appends a counter until the name is free in the target folder. For
                    // example, if report.pdf and report (1).pdf already exist, it tries report
                    // (1).pdf and then report (2).pdf, and keeps the second. The counter only
                    // grows, so each pass tests a new name.
                    while (newDocument.ParentFolder.HasChildWithDisplayName(displayName))
                    {
                        displayName = string.Format("{0} ({1}){2}", Path.GetFileNameWithoutExtension(sourceFileName), dupe++, Path.GetExtension(sourceFileName));
                        displayName = Path.ChangeExtension(displayName, Path.GetExtension(sourceFileName));
                    }

                    newDocument.DisplayName = displayName;

                    // This runs after DisplayName is set, so the script can read the final name;
                    // SaveAutoProperties then stores what the script filled in. Only a [false,
                    // message] result matters here, and a true result is ignored.
                    object evalResult = metadata.EvaluateScriptExpression("AIMS_Attach_Before", AttachCreateArguments(sourceFileName, queryStrings));
                    metadata.SaveAutoProperties();

                    object[] evalResults = evalResult as object[];
                    if (evalResults != null && evalResults.Length > 1 && !Convert.ToBoolean(evalResults[0]))
                    {
                        exMsg = evalResults[1] as string;
                    }
                }
                catch (MeridianException ex)
                {
                    // From this stage on only MeridianException is wrapped; other exception types
                    // pass up unchanged.
                    throw new MeridianProxyException(string.Format("Upload aborted. {0}", ex.Message), ex);
                }

                if (!string.IsNullOrEmpty(exMsg))
                {
                    throw new MeridianProxyException(exMsg);
                }

                try
                {
                    // The file content is loaded only after AIMS_Attach_Before has accepted the
                    // document, so a rejected upload never reads the file.
                    using (var docUI = new BCDocumentUI(newDocument, provider))
                    {
                        docUI.LoadFromFile(filePath);
                    }
                }
                catch (MeridianException fileloadEx)
                {
                    throw new MeridianProxyException(string.Format("Upload aborted. {0}", fileloadEx.Message), fileloadEx);
                }

                try
                {
                    object evalResult = metadata.EvaluateScriptExpression("AIMS_Attach_After", AttachCreateArguments(sourceFileName, queryStrings));
                    metadata.SaveAutoProperties();

                    object[] evalResults = evalResult as object[];
                    if (evalResults != null && evalResults.Length > 1)
                    {
                        if (Convert.ToBoolean(evalResults[0]))
                        {
                            // On success, the second item becomes the method's return text. A null
                            // or empty value falls back to "Upload succeeded" at the end.
                            returnResult = evalResults[1] as string;
                        }
                        else
                        {
                            exMsg = evalResults[1] as string;
                        }
                    }
                }
                catch (MeridianException ex)
                {
                    throw new MeridianProxyException(string.Format("Upload aborted. {0}", ex.Message), ex);
                }

                if (!string.IsNullOrEmpty(exMsg))
                {
                    throw new MeridianProxyException(exMsg);
                }
            }

            // This is reached only when no stage threw, and it is the single point where the new
            // document and its properties are kept.
            repository.Commit();
        }
    }

    if (!string.IsNullOrEmpty(returnResult))
    {
        return returnResult;
    }

    return "Upload succeeded";
}

/// <summary>
/// Evaluates the named script expression on the object with no arguments. It calls
/// InvokeScriptExpression in write mode, so property changes made by the script are applied and
/// committed.
/// </summary>
public void ButtonPressed(MeridianClientContext clientContext, string amobjectID, string buttonEventName)
{
    if (WindowsIdentity.GetCurrent() == null)
    {
        throw new MeridianProxyException("Authentication error");
    }

    StaMethod.StaInvoke(() =>
    {
        this.InvokeScriptExpression(clientContext, amobjectID, buttonEventName, null, false);
    });
}

/// <summary>
/// Writes the remarks and request type to the object and stamps the entry time and user. It then
/// lets the AIMS_UpdateChangeManagement script run before the property values are applied and the
/// transaction is committed.
/// </summary>
public void UpdateChangeManagementRemarks(MeridianClientContext clientContext, string amObjectID, string remarks, string requestType)
{
    object[] args = new object[2];
    // The script receives the remarks as UTF-16 bytes plus the request type. GetFeedbackPageData
    // decodes a byte[] value with the same encoding. A null remarks makes GetBytes throw
    // ArgumentNullException before any repository work starts.
    args[0] = Encoding.Unicode.GetBytes(remarks);
    args[1] = requestType;

    if (WindowsIdentity.GetCurrent() == null)
    {
        throw new MeridianProxyException("Authentication error");
    }

    StaMethod.StaInvoke(() =>
    {
        using (var repository = Utils.CreateMeridianTransaction(clientContext))
        {
            using (var provider = repository.CreateServiceProvider(0))
            {
                BCFSObject fsObj = repository.GetFSObject(amObjectID);
                using (var metadata = new FenveTor.IxvoRa.Meridian.Scripting.BCSMetadata(provider, fsObj))
                {
                    var docScriptObj = metadata.Document;

                    try
                    {
                        docScriptObj.Properties["Custom.ChangeManagementRemarks"] = remarks;
                        docScriptObj.Properties["Custom.ChangeManagementRequestType"] = requestType;
                    }
                    catch (Exception ex)
                    {
                        throw new MeridianProxyException("Failed to set change management remarks", ex);
                    }

                    try
                    {
                        // The date and user stamps are best effort: a failure to set either one is
                        // ignored, and the update continues.
                        docScriptObj.Properties["Custom.ChangeManagementDateEntered"] = repository.ServerTime;
                        docScriptObj.Properties["Custom.ChangeManagementEnteredBy"] = repository.User;
                    }
                    catch
                    {
                    }

                    try
                    {
                        metadata.EvaluateScriptExpression("AIMS_UpdateChangeManagement", args);
                    }
                    catch (Exception ex)
                    {
                        throw new MeridianProxyException("Error in AIMS_UpdateChangeManagement event. " + ex.Message, ex);
                    }

                    // This runs after the script, so values set by this method and any set by the
                    // script are saved together before the commit below.
                    docScriptObj.ApplyPropertyValues();
                }
            }

            repository.Commit();
        }
    });
}

/// <summary>
/// Gathers the remarks, request type, script-supplied properties, command buttons and request type
/// choices, inside a transaction that ends with Rollback because nothing is written. If the object
/// cannot be fetched or its remarks cannot be read, data is returned with FeedbackInfoAvailable
/// false and whatever was filled up to that point.
/// </summary>
public FeedbackPageData GetFeedbackPageData(MeridianClientContext clientContext, string amObjectID)
{
    if (clientContext == null)
    {
        throw new ArgumentNullException("clientContext");
    }

    FeedbackPageData data = new FeedbackPageData();

    StaMethod.StaInvoke(() =>
    {
        data.UserHasLicense = true;
        data.FeedbackInfoAvailable = false;

        using (var repository = Utils.CreateMeridianTransaction(clientContext))
        using (var provider = repository.CreateServiceProvider(0))
        {
            BCFSObject fsObj = null;
            try
            {
                fsObj = repository.GetFSObject(amObjectID);
            }
            catch (MeridianException)
            {
                data.FeedbackInfoAvailable = false;
                // This return leaves only the lambda; the caller still receives data, with
                // FeedbackInfoAvailable false.
                return;
            }
            using (var metadata = new FenveTor.IxvoRa.Meridian.Scripting.BCSMetadata(provider, fsObj))
            {
                var docScriptObj = metadata.Document;

                try
                {
                    object val = docScriptObj.Properties["Custom.ChangeManagementRemarks"];
                    // Remarks may be stored as UTF-16 bytes or as a string. Any other type leaves
                    // RemarksText unset but still marks the info as available.
                    if (val is byte[])
                    {
                        data.RemarksText = Encoding.Unicode.GetString((byte[])val);
                    }
                    if (val is string)
                    {
                        data.RemarksText = (string)val;
                    }

                    val = docScriptObj.Properties["Custom.ChangeManagementRequestType"];
                    if (val is string)
                    {
                        data.RequestType = (string)val;
                    }

                    data.FeedbackInfoAvailable = true;
                }
                catch (Exception)
                {
                    data.FeedbackInfoAvailable = false;
                    return;
                }

                try
                {
                    // AIMS_Properties is expected to yield [name, value] pairs, which are added to
                    // Properties. Items that are not object arrays are skipped.
                    object list = metadata.EvaluateScriptExpression("AIMS_Properties");
                    if (list is IEnumerable)
                    {
                        foreach (object pairobj in (IEnumerable)list)
                        {
                            object[] pair = pairobj as object[];
                            if (pair != null)
                            {
                                data.Properties.Add(pair[0].ToString(), pair[1].ToString());
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new MeridianProxyException("Error in AIMS_Properties. " + ex.Message, ex);
                }

                try
                {
                    object list = metadata.EvaluateScriptExpression("AIMS_Commands");
                    if (list is IEnumerable)
                    {
                        foreach (object pairobj in (IEnumerable)list)
                        {
                            object[] pair = pairobj as object[];
                            if (pair != null)
                            {
                                // Command pairs are stored reversed, so a pair ["A", "B"] becomes
                                // Buttons.Add("B", "A").
                                data.Buttons.Add(pair[1].ToString(), pair[0].ToString());
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new MeridianProxyException("Error in AIMS_Commands. " + ex.Message, ex);
                }
                try
                {
                    // Any error while reading the RequestType lookup list is ignored. A missing or
                    // empty list leads to the fixed choices below.
                    var lookUpList = repository.Environment.LookupLists["RequestType"];
                    if (lookUpList != null)
                    {
                        foreach (string item in lookUpList.Values)
                        {
                            data.RequestTypes.Add(item);
                        }
                    }
                }
                catch (Exception)
                {
                    // Do nothing
                }
                //Hard Code
                if (data.RequestTypes.Count == 0)
                {
                    // These fallback choices are added only when the lookup list supplied none.
                    data.RequestTypes.Add("Damage");
                    data.RequestTypes.Add("Damage");
                    data.RequestTypes.Add("Hazard");
                    data.RequestTypes.Add("Incidental Problem");
                    data.RequestTypes.Add("Information");
                    data.RequestTypes.Add("Operating Difficulty");
                    data.RequestTypes.Add("Recurring Problem");
                    data.RequestTypes.Add("Remark");
                    data.RequestTypes.Add("Unclarity");
                    data.RequestTypes.Add("Waste of Resources");
                }
                metadata.ClearContext();
            }

            // The transaction is rolled back because this method only reads.
            repository.Rollback();
        }
    });

    return data;
}

/// <summary>
/// Passes the document's redlines to callbackStream through DocumentContent.ReadRedline, together
/// with the rendition flag. The transaction is committed even though this method writes nothing.
/// </summary>
public void GetRedlineStream(MeridianClientContext clientContext, string amObjectID, bool enableRedlineOnRendition, IContentStreamCallback callbackStream)
{
    using (var repository = Utils.CreateMeridianTransaction(clientContext))
    {
        repository.RollbackOnDispose = false;
        var doc = (BCDocument)repository.GetFSObject(amObjectID);

        DocumentContent.ReadRedline(doc, callbackStream, enableRedlineOnRendition);

        repository.Commit();
    }
}

/// <summary>
/// Stores redlinestream as the document's redlines, then records whether any redlines exist, so a
/// zero-length array marks the document as having none.
/// </summary>
public void UpdateRedlineStream(MeridianClientContext clientContext, string amObjectID, bool enableRedlineOnRendition, byte[] redlinestream) 

{

    StaMethod.StaInvoke(() =>
    {
        using (var repository = Utils.CreateMeridianTransaction(clientContext))
        {
            repository.RollbackOnDispose = false;
            var doc = (BCDocument)repository.GetFSObject(amObjectID);

            var docui = new BCDocumentUI(doc);

            DocumentContent.WriteRedline(doc, redlinestream, enableRedlineOnRendition);
            bool fHasRedline = redlinestream.GetLength(0) != 0;

            // For rendition redlines, the flag and an update time are saved in one call. The time
            // is the server time in UTC when redlines exist, and the OLE Automation zero date when
            // they are cleared.
            if (enableRedlineOnRendition)
            {
                var lastUpdated = DateTime.FromOADate(0);
                var attrs = new List<string>{"AMDocumentPropertySet._HAS_RENDITION_REDLINES",
                                            "AMDocumentPropertySet._RENDITIONREDLINES_UPDATED"};
                if (fHasRedline)
                {
                    lastUpdated = repository.ServerTime.ToUniversalTime();
                }

                var vals = new List<object> { fHasRedline, lastUpdated };

                repository.SavePropertyValues(doc, attrs, vals);
            }
            else
            {
                // For document redlines, only the flag is saved; no timestamp is kept.
                repository.SavePropertyValue(doc, "AMDocumentPropertySet._HAS_REDLINES", fHasRedline);
            }

            repository.Commit();
        }
    });
}

/// <summary>
/// Reports whether the current user may edit redlines on the document, or on its rendition when
/// fRendition is true. The rendition answer comes from the underlying IAMDocument12 object.
/// </summary>
public bool CanEditRedlines(MeridianClientContext clientContext, string amObjectID, bool fRendition)
{
    bool canEditRedlines = false;
    using (var repository = Utils.CreateMeridianTransaction(clientContext))
    {
        if (repository != null)
        {
            var doc = (BCDocument)repository.GetFSObject(amObjectID);

            if (doc != null)
            {
                if (!fRendition)
                {
                    canEditRedlines = doc.CanEditRedlines;
                }
                else
                {
                    // This direct cast throws InvalidCastException if the underlying object lacks
                    // the interface; the null check after it only covers a null object.
                    var ui = (FenveTor.IxvoRa.Interop.AMEdm.IAMDocument12)doc.UnderlyingObject;
                    if (ui != null)
                    {
                        canEditRedlines = ui.CanEditRenditionRedlines;
                    }
                }
            }
        }
    }
    return canEditRedlines;
}

/// <summary>
/// Checks view rights on the document, or the _DOCUMENT_VIEWRENDITION privilege of the current user
/// when fRendition is true.
/// </summary>
public bool CanViewContent(MeridianClientContext clientContext, string amObjectID, bool fRendition)
{
    bool bCanView = false;

    using (var repository = Utils.CreateMeridianTransaction(clientContext))
    {
        if (repository != null)
        {
            var doc = (BCDocument)repository.GetFSObject(amObjectID);

            if (doc != null)
            {
                if (!fRendition)
                {
                    bCanView = doc.CanViewContent;
                }
                else
                {
                    // The privilege counts whether it is assigned directly, inherited, or granted
                    // through a group.
                    PrivilegeInfoFlags infoFlags = PrivilegeInfoFlags.Inherited
                                                  | PrivilegeInfoFlags.Assigned
                                                  | PrivilegeInfoFlags.ViaGroup;

                    bCanView = doc.Repository.HasPrivilege(doc.Repository.User, doc.ID, "_DOCUMENT_VIEWRENDITION", infoFlags);
                }
            }
        }
    }

    return bCanView;
}

/// <summary>
/// Resolves the revision ID to its document and then to that revision, and returns the size of its
/// XOD stream. It returns 0 when no object matches the revision.
/// </summary>
public int GetMeridianXODStreamSize(MeridianClientContext clientContext, string strAMRevisionID, bool fForRendition)
{
    int result = 0;
    BCDocument clickedVersion = null;

    using (var repository = Utils.CreateMeridianTransaction(clientContext))
    {
        repository.RollbackOnDispose = false;

        string fsObjID = repository.GetFSObjectIDWithVersionID(strAMRevisionID);
        if (repository.FSObjectExists(fsObjID))
        {
            var document = (BCDocument)repository.GetFSObject(fsObjID);
            clickedVersion = Utils.GetDocumentVersion(document, strAMRevisionID);

            // A true fForRendition selects the PDFTRONXOD stream and false selects PDFTRONXODSRC.
            // GetXODStream and UpdateXODStream make the same choice, so the size matches the
            // stream that is read or written.
            result = DocumentContent.GetStreamSize(clickedVersion, fForRendition ? "PDFTRONXOD" : "PDFTRONXODSRC");
        }

        repository.Commit();
    }

    return result;
}

/// <summary>
/// Passes nStart and nCount, with the chosen XOD stream of the revision, to DoReadStreamContent,
/// which feeds callbackStream. It returns false when no object matches the revision, and otherwise
/// returns what that call reports.
/// </summary>
public bool GetXODStream(MeridianClientContext clientContext, string strAMRevisionID, FenveTor.Explorer.Common.BusinessObjects.Callbacks.IContentStreamCallback callbackStream, int nStart, int nCount, bool fForRendition)
{
    bool fResult = false;

    using (var repository = Utils.CreateMeridianTransaction(clientContext))
    {
        repository.RollbackOnDispose = false;

        string fsObjID = repository.GetFSObjectIDWithVersionID(strAMRevisionID);
        if (repository.FSObjectExists(fsObjID))
        {
            var document = (BCDocument)repository.GetFSObject(fsObjID);
            var clickedVersion = Utils.GetDocumentVersion(document, strAMRevisionID);

            fResult = DocumentContent.DoReadStreamContent(clickedVersion, fForRendition ? "PDFTRONXOD" : "PDFTRONXODSRC", callbackStream, nStart, nCount);
        }

        repository.Commit();
    }

    return fResult;
}


/// <summary>
/// Replaces the chosen XOD stream of the revision with XODstream. When no object matches the
/// revision, nothing is written, but the transaction is still committed.
/// </summary>
public void UpdateXODStream(MeridianClientContext clientContext, string strAMRevisionID, byte[] XODstream, bool fForRendition)
{
    StaMethod.StaInvoke(() =>
    {
        using (var repository = Utils.CreateMeridianTransaction(clientContext))
        {
            repository.RollbackOnDispose = false;

            string fsObjID = repository.GetFSObjectIDWithVersionID(strAMRevisionID);
            if (repository.FSObjectExists(fsObjID))
            {
                var document = (BCDocument)repository.GetFSObject(fsObjID);
                var clickedVersion = Utils.GetDocumentVersion(document, strAMRevisionID);

                DocumentContent.DoWriteStreamContent(clickedVersion, fForRendition ? "PDFTRONXOD" : "PDFTRONXODSRC", XODstream);
            }

            repository.Commit();
        }

        return;
    });
}

/// <summary>
/// Builds the script arguments as [sourcePath, pairs], with one [key, value] pair per query key.
/// For example, t.pdf with a=1&amp;b=2&amp;b=3 gives ["t.pdf", [["a","1"], ["b","2,3"]]], because
/// the NameValueCollection indexer joins repeated values with commas.
/// </summary>
static object AttachCreateArguments(string sourcePath, NameValueCollection queryStrings)
{
    object[] arguments = new object[2];
    arguments[0] = sourcePath;

    object[] qsArray = new object[queryStrings.AllKeys.Length];
    for (int qsIndex = 0; qsIndex < queryStrings.AllKeys.Length; qsIndex++)
    {
        qsArray[qsIndex] = new object[] { queryStrings.Keys[qsIndex], queryStrings[qsIndex] };
    }
    arguments[1] = qsArray;

    return arguments;
}

/// <summary>
/// Evaluates the expression on the object's script metadata and returns the result. readOnly
/// chooses between two paths: true rolls back on dispose, skips ApplyPropertyValues and ends with
/// Rollback, while false applies the property changes and commits.
/// </summary>
private object InvokeScriptExpression(MeridianClientContext clientContext, string amobjectID, string expression, object[] arguments, bool readOnly)
{
    object result = string.Empty;

    using (var repository = Utils.CreateMeridianTransaction(clientContext))
    {
        repository.RollbackOnDispose = readOnly;

        using (var provider = repository.CreateServiceProvider(0))
        {
            var fsObj = repository.GetFSObject(amobjectID);

            using (var metadata = new IxvoRa.Meridian.Scripting.BCSMetadata(provider, fsObj))
            {
                var docScriptObj = metadata.Document;

                if (arguments != null)
                {
                    // A null arguments array uses the overload without arguments, which is the
                    // path ButtonPressed takes.
                    result = metadata.EvaluateScriptExpression(expression, arguments);
                }
                else
                {
                    result = metadata.EvaluateScriptExpression(expression);
                }

                if (!readOnly)
                {
                    docScriptObj.ApplyPropertyValues();
                }

                metadata.ClearContext();
            }
        }

        if (readOnly)
        {
            repository.Rollback();
        }
        else
        {
            repository.Commit();
        }
    }

    return result;
}
}
}
