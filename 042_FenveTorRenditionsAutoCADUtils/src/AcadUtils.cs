/*
 * Answers questions about drawing files through COM automation objects: which files a drawing
 * references, the tab order of a named layout, the DWG format version, and writing properties back
 * through UpdateUtil. The AMLink workspace, one current AMLink document and a property storage
 * object are created lazily on first need: CreateAmLinkDoc calls CreateAmLink and keeps the
 * document cached by path until a different path is requested. GetRefPathList builds a filter of
 * four reference types and hands it to the recursive GetRefsForDoc, which shares the m_VisitedDocs
 * set across the whole walk. COM failures are caught and turned into an empty list, -1 or false,
 * with creation failures written to the optional log set by SetLog. CloseAllComObjects and Dispose
 * release the COM objects, and later calls simply recreate them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.IO;

using FenveTor.IxvoRa.Interop.AMLink;
using FenveTor.IxvoRa.Interop.BCPropStorage;
using FenveTor.UpdateUtl;
using FenveTor.Publisher;

namespace FenveTor.Renditions.AutoCADUtils
{
    /// <summary>
    /// Provides object that makes use of AcadUtils related methods.
    /// </summary>
    public class AcadUtils : IDisposable
    {
        #region Constructors

        /// <summary>
        /// Every field starts null, so construction creates no COM object; each one is made on the
        /// first call that needs it.
        /// </summary>
        public AcadUtils()
        {
            m_AmLinkWS = null;
            m_AmLinkWS13 = null;
            m_PropStorage = null;
            m_CurAmLinkDoc = null;
            m_CurAmLinkDoc9 = null;
            m_PublisherLog = null;

            m_szDocName = null;
            m_szModuleName = null;
            m_UpdateUtil = null;
            m_szModifiedBy = null;
        }
        #endregion

        #region Helper Methods

        #region Public helpers
        /// <summary>
        /// The value is only stored here; it reaches UpdateUtil inside UpdatePropertiesToDoc.
        /// </summary>
        public void SetModifiedBy(string szModifiedBy)
        {
            m_szModifiedBy = szModifiedBy;
        }
        /// <summary>
        /// Wrapping Write in an Action lets ErrorToLog and UpdateUtil share one delegate; passing a
        /// null log turns logging off, and the module name becomes the bracketed prefix of each
        /// failure message.
        /// </summary>
        public void SetLog(string szModuleName, IWorkItemLog MsgLog)
        {
            if (MsgLog != null)
            {
                // Delegate the user provided method to be an Action.
                m_PublisherLog = new Action<string>((string message) => { MsgLog.Write(message); });
            }
            else
            {
                // Set delegate to be null.
                m_PublisherLog = null;
            }

            // Setup the module name.
            m_szModuleName = szModuleName;
        }
        /// <summary>
        /// The document is released before the workspace it was obtained from; all three release
        /// helpers tolerate fields that are already null, so calling this twice does nothing the
        /// second time.
        /// </summary>
        public void CloseAllComObjects()
        {
            ReleasePropStorage();
            ReleaseAmLinkDoc();
            ReleaseAmLink();
        }

        /// <summary>
        /// Returns (file name, lower-cased path) pairs for every document reachable by reference
        /// from szRootDoc, excluding the root itself. A null or empty path, or a document that
        /// cannot be opened, gives an empty list; an exception mid-walk is swallowed and whatever
        /// was gathered so far is returned. The root document stays open as the cached current
        /// document afterwards.
        /// </summary>
        public List<KeyValuePair<string, string>> GetRefPathList(string szRootDoc, bool fPathOnly)
        {
            List<KeyValuePair<string, string>> lstRefPaths = new List<KeyValuePair<string, string>>();
            if (null != szRootDoc && szRootDoc.Length > 0)
            {
                if (CreateAmLinkDoc(szRootDoc) == true)
                {
                    // Handle all exceptions so that we do not dispose the main PC or CADSDK session.
                    try
                    {
                        // Four separate reference-type objects are created, each named and set to
                        // copy-local behaviour, then added to AmRefTypes, which acts as the filter
                        // passed to GetReferencesFromDbase for every document in the walk.
                        AMLinkReferenceType amXrefType = m_AmLinkWS13.CreateAMLinkObject(amlinkObjectType.amlinkObjectTypeReferenceType) as AMLinkReferenceType;
                        AMLinkReferenceType amRasterType = m_AmLinkWS13.CreateAMLinkObject(amlinkObjectType.amlinkObjectTypeReferenceType) as AMLinkReferenceType;
                        AMLinkReferenceType amOverlayType = m_AmLinkWS13.CreateAMLinkObject(amlinkObjectType.amlinkObjectTypeReferenceType) as AMLinkReferenceType;
                        AMLinkReferenceType amUnderlayType = m_AmLinkWS13.CreateAMLinkObject(amlinkObjectType.amlinkObjectTypeReferenceType) as AMLinkReferenceType;
                        AMLinkObjectCollection AmRefTypes = m_AmLinkWS13.CreateAMLinkObject(amlinkObjectType.amlinkObjectTypeCollection) as AMLinkObjectCollection;

                        // Setup xref type.
                        amXrefType.InternalName = m_szXrefName;
                        amXrefType.DisplayName = m_szXrefName;
                        amXrefType.Behavior = amlinkRefTypeBeh.amlinkRefTypeBehCopyLocal;
                        AmRefTypes.Add(amXrefType as AMLinkObject);

                        // Setup image ref type.
                        amRasterType.InternalName = m_szRasterName;
                        amRasterType.DisplayName = m_szRasterName;
                        amRasterType.Behavior = amlinkRefTypeBeh.amlinkRefTypeBehCopyLocal;
                        AmRefTypes.Add(amRasterType as AMLinkObject);

                        // Setup overlay ref type.
                        amOverlayType.InternalName = m_szOverName;
                        amOverlayType.DisplayName = m_szOverName;
                        amOverlayType.Behavior = amlinkRefTypeBeh.amlinkRefTypeBehCopyLocal;
                        AmRefTypes.Add(amOverlayType as AMLinkObject);

                        // Setup underlay ref type.
                        amUnderlayType.InternalName = m_szUnderName;
                        amUnderlayType.DisplayName = m_szUnderName;
                        amUnderlayType.Behavior = amlinkRefTypeBeh.amlinkRefTypeBehCopyLocal;
                        AmRefTypes.Add(amUnderlayType as AMLinkObject);

                        // Clearing here makes each call start fresh; otherwise documents visited
                        // by an earlier call would be skipped and missing from this result.
                        m_VisitedDocs.Clear();
                        // fRoot is true only for this first call, so the root document is walked
                        // but never added to the list.
                        GetRefsForDoc(ref m_CurAmLinkDoc, ref AmRefTypes, ref lstRefPaths, true, fPathOnly);

                        // Release all COM pointers.
                        Marshal.ReleaseComObject(amXrefType);
                        Marshal.ReleaseComObject(amRasterType);
                        Marshal.ReleaseComObject(amOverlayType);
                        Marshal.ReleaseComObject(amUnderlayType);
                        Marshal.ReleaseComObject(AmRefTypes);
                    }
                    catch
                    {
                    }
                }
            }
            return lstRefPaths;
        }
        #endregion

        #region Private helpers
        /// <summary>
        /// Depth-first walk: marks the document visited, lists it unless it is the root, and then,
        /// for .dwg files only, recurses into each reference target. Null arguments make it return
        /// without doing anything.
        /// </summary>
        private void GetRefsForDoc(ref AMLinkDocument curDoc, ref AMLinkObjectCollection AmRefTypes, ref List<KeyValuePair<string, string>> lstPaths, bool fRoot, bool fPathOnly)
        {
            // Get the current file path.
            if (null != curDoc && null != AmRefTypes && null != lstPaths)
            {
                // Get the refs paths from the current doc.
                string szFullPath = curDoc.FileLocation;
                string szDocExt = Path.GetExtension(szFullPath);

                // Each document is walked only once.
                if (!m_VisitedDocs.Add(szFullPath ?? String.Empty))
                {
                    // A document reached a second time, through a shared reference or a cycle,
                    // stops here before being listed or walked again; the set compares full paths
                    // case-insensitively.
                    return;
                }

                // If it is not a root file then:
                // Check to see if it is in the list. Add to the list if it is not.
                if (!fRoot)
                {
                    // Example: "C:\Dwg\Sub\a.dwg" gives key "a.dwg" and, with fPathOnly, value
                    // "c:\dwg\sub\"; without it the value is "c:\dwg\sub\a.dwg". Only the value is
                    // lower-cased; the key keeps its original case.
                    string szPathToAdd = null;
                    string szFileNameToAdd = Path.GetFileName(szFullPath);

                    // Update the path settings.
                    if (fPathOnly)
                    {
                        // Extract the path portion and append \\ to it.
                        szPathToAdd = Path.GetDirectoryName(szFullPath);
                        // Append the string terminator if there is none.
                        if (szPathToAdd[szPathToAdd.Length - 1] != '\\')
                        {
                            // GetDirectoryName of a file directly in a drive root, such as
                            // "C:\a.dwg", already ends in a backslash ("C:\"), so nothing is
                            // appended in that case.
                            szPathToAdd += "\\";
                        }
                    }
                    else
                    {
                        // Path is the same as full path, which include the file name.
                        szPathToAdd = szFullPath;
                    }
                    // Convert the final one into all lower case.
                    szPathToAdd = szPathToAdd.ToLower();

                    // Entries are de-duplicated on the value only, so in path-only mode several
                    // files in one folder produce a single entry, keeping the name of the first
                    // file found there.
                    if (false == CheckNewPath(szPathToAdd, lstPaths))
                    {
                        lstPaths.Add(new KeyValuePair<string, string>(szFileNameToAdd, szPathToAdd));
                    }
                }

                // Only .dwg documents are searched for references; other referenced files such as
                // images or underlays are listed but treated as leaves.
                if (String.Compare(szDocExt, ".dwg", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // Get the referenced objects.
                    AMLinkReferenceCollection curRefColl = curDoc.GetReferencesFromDbase(AmRefTypes, false);
                    if (null != curRefColl)
                    {
                        // Loop through the reference objects.
                        int nCount = curRefColl.Count;
                        // Each reference target is walked before it and its reference are
                        // released, so the nested walk finishes using the target first.
                        for (int i = 0; i < nCount; i++)
                        {
                            // Get the reference and its target.
                            AMLinkReference curRef = curRefColl[i] as AMLinkReference;
                            if (null != curRef)
                            {
                                // Get the reference and its target.
                                AMLinkDocument targetDoc = curRef.Target; ;

                                // Make sure that we have a valid refference.
                                if (null != targetDoc)
                                {
                                    // Recursively obtain all the references.
                                    GetRefsForDoc(ref targetDoc, ref AmRefTypes, ref lstPaths, false, fPathOnly);

                                    // Release the instance.
                                    Marshal.ReleaseComObject(targetDoc);
                                }

                                // Release the instance.
                                Marshal.ReleaseComObject(curRef);
                            }
                        }
                        // Release the instance.
                        Marshal.ReleaseComObject(curRefColl);
                    }
                }
            }
        }
        /// <summary>
        /// Linear, case-insensitive scan of the pair values; keys are not compared. A null list
        /// throws, because Count is read without a check.
        /// </summary>
        public bool CheckNewPath(string szNewPath, List<KeyValuePair<string, string>> lstPaths)
        {
            bool fFound = false;

            int nCount = lstPaths.Count;
            for (int i = 0; i < nCount; i++)
            {
                if (String.Compare(lstPaths[i].Value, szNewPath, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    fFound = true;
                    break;
                }
            }
            return fFound;
        }
        /// <summary>
        /// Opens the document (reusing the cached one for the same path), reads the "MultiTB"
        /// stream, parses it into a table with the property storage object and looks up the
        /// layout's tab order. Returns -1 when the document or storage cannot be created, the
        /// stream or table is absent, or any call throws.
        /// </summary>
        public long GetTabOrderByName(string szDocPath, string szLayoutName)
        {
            long nTabOrder = -1;
            if( (CreateAmLinkDoc(szDocPath) == true)
                && (CreatePropStorObject() == true))
            {
                try
                {
                    object ObjStreamName = m_CurAmLinkDoc9.GetStreamByName(m_szStreamName, false, true);// Readonly and not localrevision
                    if(null != ObjStreamName)
                    {
                        FenveTor.IxvoRa.Interop.BCPropStorage.CBCPSTable CurMTable = null;
                        CurMTable = m_PropStorage.ReadProperties(ObjStreamName);
                        if (null != CurMTable)
                        {
                            nTabOrder = CurMTable.get_TabOrderByLayoutName(szLayoutName);
                            Marshal.ReleaseComObject(CurMTable);
                            CurMTable = null;
                        }
                        Marshal.ReleaseComObject(ObjStreamName);
                        ObjStreamName = null;
                    }
                }
                catch
                {
                }
            }
            return nTabOrder;
        }
        /// <summary>
        /// An existing instance is reused; only a failed creation writes to the log.
        /// </summary>
        private bool CreatePropStorObject()
        {
            if (null != m_PropStorage)
            {
                return true;
            }

            try
            {
                m_PropStorage = new CBCPropStorage();
                if(null != m_PropStorage)
                {
                    return true;
                }
            }
            catch
            {
            }

            ErrorToLog("Cannot create CBCPropStorage object.");
            return false;
        }
        /// <summary>
        /// Readiness is judged by the version 13 interface, not the raw workspace, so a workspace
        /// that was created but did not expose it stays in m_AmLinkWS and is cast again on the next
        /// attempt instead of being rebuilt.
        /// </summary>
        private bool CreateAmLink()
        {
            // Check to see if we have utilize COM object.
            if (null != m_AmLinkWS13)
            {
                return true;
            }

            try
            {
                if (null == m_AmLinkWS)
                {
                    m_AmLinkWS = new AMLinkWorkSpace();
                }

                if (null != m_AmLinkWS)
                {
                    // Get the version 13 interface object.
                    m_AmLinkWS13 = m_AmLinkWS as IAMLinkWorkSpace13;
                    if(null != m_AmLinkWS13)
                    {
                        // Initialize the object.
                        m_AmLinkWS13.InitialiseEx(amlinkAccessMode.amlinkAccessReadOnly);
                        // Set to get all the parent links.
                        m_AmLinkWS13.set_FeatureValue(amlinkFeature.amlinkFeatureParentMatchLevel, (int)amlinkLinkMatchLevel.amlinkLinkMatchExtended);
                        return true;
                    }
                }
            }
            catch
            {
            }
            ErrorToLog("Cannot create AmLink object.");
            return false;
        }
        /// <summary>
        /// The cached document is keyed by path, compared case-insensitively. Example: after
        /// "C:\A.dwg" is open, "c:\a.dwg" reuses it, while "C:\B.dwg" releases A and opens B.
        /// Document open failures are not logged here; only workspace creation failures are.
        /// </summary>
        private bool CreateAmLinkDoc(string szPath)
        {
            // Release the old one if it is in place.
            if (!String.IsNullOrEmpty(m_szDocName) && (String.Compare(m_szDocName, szPath, StringComparison.OrdinalIgnoreCase) != 0))
            {
                ReleaseAmLinkDoc();
            }

            // Check to see if we have utilize COM object.
            if (null != m_CurAmLinkDoc9)
            {
                return true;
            }

            if(CreateAmLink()==true)
            {
                try
                {
                    m_CurAmLinkDoc = m_AmLinkWS13.GetAMLinkDocFromPath(szPath);
                    if (null != m_CurAmLinkDoc)
                    {
                        m_szDocName = szPath;

                        m_CurAmLinkDoc9 = m_CurAmLinkDoc as IAMLinkDocument9;
                        if (null != m_CurAmLinkDoc9)
                        {
                            return true;
                        }
                    }
                }
                catch
                {
                }

                // We failed here so release this one.
                ReleaseAmLinkDoc();
            }
            return false;
        }
        private void ReleasePropStorage()
        {
            if (null != m_PropStorage)
            {
                Marshal.ReleaseComObject(m_PropStorage);
                m_PropStorage = null;
            }
        }
        /// <summary>
        /// m_AmLinkWS13 is the same object seen through another interface, so it is only nulled,
        /// never released separately.
        /// </summary>
        private void ReleaseAmLink()
        {
            if (null != m_AmLinkWS)
            {
                Marshal.ReleaseComObject(m_AmLinkWS);
                m_AmLinkWS = null;
                m_AmLinkWS13 = null;
            }
        }
        /// <summary>
        /// The document is closed through ApplayChangesToDbase before its pointer is released; the
        /// cached name is cleared even when no document is held.
        /// </summary>
        private void ReleaseAmLinkDoc()
        {
            if (null != m_CurAmLinkDoc)
            {
                // Close the document.
                m_CurAmLinkDoc.ApplayChangesToDbase(false);

                // Release the COM pointer.
                Marshal.ReleaseComObject(m_CurAmLinkDoc);
                m_CurAmLinkDoc = null;
                m_CurAmLinkDoc9 = null;
            }
            m_szDocName = null;
        }

        /// <summary>
        /// Nothing is written when there is no log or the message is empty. Example: module "Dwg"
        /// and message "X" produce "{FAIL}[Dwg]: X{FAIL}".
        /// </summary>
        private void ErrorToLog(string szMsg)
        {
            if ((null != m_PublisherLog)
                && (null != szMsg) && (szMsg.Length > 0))
            {
                string szMessageStr = null;
                if ((null != m_szModuleName) && (m_szModuleName.Length > 0))
                {
                    szMessageStr = "[" + m_szModuleName + "]: " + szMsg;
                }
                else
                {
                    szMessageStr = szMsg;
                }

                m_PublisherLog("{FAIL}" + szMessageStr + "{FAIL}");
            }
        }
        #endregion
        #endregion
        #region Public Property storage methods
        /// <summary>
        /// UpdateUtil is created once and reused; it receives the current log and modified-by value
        /// just for this call, and the log is detached again afterwards so UpdateUtil keeps no
        /// reference to it between calls.
        /// </summary>
        public bool UpdatePropertiesToDoc(string szFullPath)
        {
            if (null == m_UpdateUtil)
            {
                m_UpdateUtil = new FenveTor.UpdateUtl.UpdateUtil();
            }
            m_UpdateUtil.SetLog(m_szModuleName, m_PublisherLog, false);
            m_UpdateUtil.SetModifiedBy(m_szModifiedBy);
            bool fResult = m_UpdateUtil.UpdatePropertiesToDocumentByPath(szFullPath, true);
            m_UpdateUtil.SetLog(null, null, false);
            return fResult;
        }
        #endregion
        #region Public Other Util methods
        /// <summary>
        /// Classifies a DWG by its first six bytes. I/O errors from opening or reading the file are
        /// not caught here, unlike the COM-based methods. A missing file, fewer than six bytes, a
        /// prefix other than "AC" or non-numeric digits all give AcadDrawingUnknown.
        /// </summary>
        public AcadDrawingVersion GetDrawingVersion(string szDwgPath)
        {
            AcadDrawingVersion nVersion = AcadDrawingVersion.AcadDrawingUnknown;

            if (File.Exists(szDwgPath))
            {
                FileStream fSrc = File.OpenRead(szDwgPath);

                byte[] byteHeader = new byte[6];

                int nRead = fSrc.Read(byteHeader, 0, 6);

                fSrc.Close();
                fSrc.Dispose();

                if (6 == nRead)
                {
                    // Bytes 0-1 become the two-character prefix and bytes 2-5 the four version
                    // digits; both decodes share one decoder.
                    char[] charACHeader = new char[2];
                    char[] charVersionHeader = new char[4];

                    Decoder dUTF8Decoder = Encoding.UTF8.GetDecoder();
                    dUTF8Decoder.GetChars(byteHeader, 0, 2, charACHeader, 0);
                    dUTF8Decoder.GetChars(byteHeader, 2, 4, charVersionHeader, 0);

                    string szACHeader = new string(charACHeader);
                    string szVersionHeader = new string(charVersionHeader);

                    if (!String.IsNullOrEmpty(szACHeader) && String.Compare(szACHeader, "AC", StringComparison.Ordinal) == 0)
                    {
                        int nVersionCheck = 0;
                        // Example: header "AC1032" gives prefix "AC" and 1032, which maps to
                        // AcadDrawing2018; "AC1027" gives AcadDrawing2013; "AC1021" or any other
                        // number falls to the default branch and gives AcadDrawingOld.
                        if (int.TryParse(szVersionHeader, out nVersionCheck))
                        {
                            // These are the known versions.
                            switch (nVersionCheck)
                            {
                                case 1027:
                                    nVersion = AcadDrawingVersion.AcadDrawing2013;
                                    break;
                                case 1032:
                                    nVersion = AcadDrawingVersion.AcadDrawing2018;
                                    break;
                                default:
                                    // We assume R2010 (1024) or earlier will fall into the old category.
                                    nVersion = AcadDrawingVersion.AcadDrawingOld;
                                    break;
                            }
                        }
                    }
                }
            }
            return nVersion;
        }
        #endregion
        #region IDisposable
        /// <summary>
        /// Clears the log delegate so the instance no longer holds the caller's log, then releases
        /// every COM object and disposes UpdateUtil; later calls would recreate them lazily.
        /// </summary>
        public void Dispose()
        {
            m_PublisherLog = null;

            ReleaseAmLinkDoc();
            ReleaseAmLink();
            ReleasePropStorage();

            if (null != m_UpdateUtil)
            {
                m_UpdateUtil.Dispose();
                m_UpdateUtil = null;
            }
        }
        #endregion

        #region Member variables
        /// <summary>
        /// Holds the COM reference that ReleaseAmLink releases; m_AmLinkWS13 below is the same
        /// object cast to its version 13 interface.
        /// </summary>
        private FenveTor.IxvoRa.Interop.AMLink.AMLinkWorkSpace m_AmLinkWS;
        private FenveTor.IxvoRa.Interop.AMLink.IAMLinkWorkSpace13 m_AmLinkWS13;
        private FenveTor.IxvoRa.Interop.BCPropStorage.CBCPropStorage m_PropStorage;
        /// <summary>
        /// m_CurAmLinkDoc owns the document's COM reference; m_CurAmLinkDoc9 is the same object
        /// cast, and the two are set and cleared together.
        /// </summary>
        private FenveTor.IxvoRa.Interop.AMLink.AMLinkDocument m_CurAmLinkDoc;
        private FenveTor.IxvoRa.Interop.AMLink.IAMLinkDocument9 m_CurAmLinkDoc9;
        private Action<string> m_PublisherLog;
        /// <summary>
        /// Shared by every level of the recursive walk, compared case-insensitively, and reset at
        /// the start of each GetRefPathList call.
        /// </summary>
        private HashSet<string> m_VisitedDocs = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        private UpdateUtil m_UpdateUtil;

        /// <summary>
        /// Path of the cached document, used by CreateAmLinkDoc to decide whether it can be reused.
        /// </summary>
        private string m_szDocName;
        private string m_szModuleName;
        private string m_szModifiedBy;

        // This one points to our Sheet Tab order storage.
        private const string m_szStreamName = "MultiTB";

        // This must be in the unicode format.
        private const string m_szXrefName = "AutoCAD External Reference";
        /// <summary>
        /// These four names fill both InternalName and DisplayName of the reference-type filter
        /// built in GetRefPathList.
        /// </summary>
        private const string m_szOverName = "AutoCAD Overlaid Reference";
        private const string m_szRasterName = "AutoCAD Raster Image Reference";
        private const string m_szUnderName = "AutoCAD Underlay Reference";
        #endregion
    }
}
