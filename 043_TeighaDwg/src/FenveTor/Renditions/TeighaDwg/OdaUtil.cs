/*
 * Lets the drawing library locate the files that a drawing depends on. MySystemServices activates
 * the library with the ActivationData constants whenever it is constructed. MyHostServices
 * overrides findFile: it first asks the base implementation. Only when that finds nothing does it
 * add a default font extension. It then resolves external-reference drawings and embedded images
 * through a reference list, and looks up other files in m_TeighaPath. The reference list is built
 * once per root document from m_AcadUtils and cached in m_lstReferences, so m_szRootDoc and m_Log
 * should be set before lookups and cleared with ClearDocInfo between documents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Collections.ObjectModel;

namespace FenveTor.Renditions.TeighaDwg
{
    internal class MySystemServices : Teigha.Core.RxSystemServicesImpl
    {
        #region Constructor

        public MySystemServices()
        {
            // Activation runs on every construction of this services object, using the two
            // ActivationData constants as they stand.
            Teigha.Core.Globals.odActivate(ActivationData.userInfo, ActivationData.userSignature);
        }

        #endregion
    }

    internal class MyHostServices : Teigha.TD.ExHostAppServices
    {
        #region Memnbers

        /// <summary>
        /// Pairs of file name and resolved path for the current root document. Null means the list
        /// has not been built yet, and GetRefList builds it on first use.
        /// </summary>
        internal List<KeyValuePair<string, string>> m_lstReferences;
        internal FenveTor.Renditions.AutoCADUtils.AcadUtils m_AcadUtils;
        internal string m_szRootDoc;
        internal Collection<string> m_cSearchPaths;
        internal string m_TeighaPath;
        internal FenveTor.Publisher.IWorkItemLog m_Log;
        internal bool m_fUsePlotStyle = false;
        /// <summary>
        /// This flag only decides whether exceptions caught in findFile are written to m_Log.
        /// </summary>
        internal bool m_fExtendedLog = false;

        #endregion

        #region Constructor

        public MyHostServices()
        {
            m_lstReferences = null;
            m_AcadUtils = null;
            m_szRootDoc = null;
            m_Log = null;
            m_cSearchPaths = null;
            m_TeighaPath = null;
        }

        #endregion

        #region ExHostAppServices implementation

        // override is optional
        public override string findFile(string filename, Teigha.Core.OdRxObject pDb, Teigha.Core.OdDbBaseHostAppServices.FindFileHint hint)
        {
            string szFile = base.findFile(filename, pDb, hint);
            // The fallback runs only when the base lookup returned null or empty and a file name
            // was actually requested. Otherwise the base result is returned unchanged.
            if (String.IsNullOrEmpty(szFile) && !String.IsNullOrEmpty(filename))
            {
                try
                {
                    // An extension is added only when the name has none, and only for font and
                    // shape hints. For example, "romans" with kFontFile becomes "romans.shx".
                    // Names with other hints stay as given.
                    if (String.IsNullOrEmpty(Path.GetExtension(filename)))
                    {
                        if (hint == Teigha.Core.OdDbBaseHostAppServices.FindFileHint.kFontFile ||
                            hint == Teigha.Core.OdDbBaseHostAppServices.FindFileHint.kCompiledShapeFile)
                        {
                            filename += ".shx";
                        }
                        else if (hint == Teigha.Core.OdDbBaseHostAppServices.FindFileHint.kTrueTypeFontFile)
                        {
                            filename += ".ttf";
                        }
                    }
                    // Xrefs and embedded images never fall back to m_TeighaPath. A miss is logged
                    // with the requested name in upper case.
                    if (Teigha.Core.OdDbBaseHostAppServices.FindFileHint.kXRefDrawing == hint ||
                        Teigha.Core.OdDbBaseHostAppServices.FindFileHint.kEmbeddedImageFile == hint)
                    {
                        szFile = GetRefDoc(filename);
                        if (String.IsNullOrEmpty(szFile) && null != m_Log)
                        {
                            m_Log.Write(String.Format(Properties.Resources.RefNotFound, filename.ToUpper()));
                        }
                    }
                    else if (!String.IsNullOrEmpty(m_TeighaPath))
                    {
                        // Only the file-name part of the request is kept, so "C:\a\simplex.shx"
                        // with m_TeighaPath "D:\t" is looked up as "D:\t\simplex.shx".
                        String fileName = System.IO.Path.Combine(m_TeighaPath, System.IO.Path.GetFileName(filename));
                        if (File.Exists(fileName))
                        {
                            szFile = fileName;
                        }
                    }
                }
                catch (Exception e)
                {
                    // The exception is swallowed. szFile keeps the empty base result, so the
                    // caller sees the file as not found.
                    if (m_fExtendedLog &&
                        null != m_Log)
                    {
                        m_Log.Write(String.Format(Properties.Resources.Log_FindFile, e.Message, "{FAIL}" + filename + "{FAIL}"));
                    }
                }
            }
            return szFile;
        }

        #endregion

        #region Instance methods

        /// <summary>
        /// Resets only per-document state. m_AcadUtils, the search paths and m_TeighaPath survive,
        /// and nulling the list makes the next lookup rebuild it for a new root document.
        /// </summary>
        internal void ClearDocInfo()
        {
            if (null != m_lstReferences)
            {
                m_lstReferences.Clear();
                m_lstReferences = null;
            }
            m_Log = null;
            m_szRootDoc = null;
        }

        internal void ClearAll()
        {
            ClearDocInfo();
            if (null != m_AcadUtils)
            {
                m_AcadUtils.Dispose();
                m_AcadUtils = null;
            }
        }

        #endregion

        #region Private Methods.

        /// <summary>
        /// Matching ignores folders and case: the first list entry with the same file name wins,
        /// then the search paths are tried in order. An empty string, not null, means nothing was
        /// found.
        /// </summary>
        private string GetRefDoc(string szDocName)
        {
            if (!String.IsNullOrEmpty(szDocName))
            {
                GetRefList();
                string szFileDWG = Path.GetFileName(szDocName);
                for (int n = m_lstReferences.Count, i = 0; i < n; i++)
                {
                    if (String.Compare(szFileDWG, m_lstReferences[i].Key, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        return m_lstReferences[i].Value;
                    }
                }
                if (m_cSearchPaths != null)
                {
                    foreach (String path in m_cSearchPaths)
                    {
                        String fileName = System.IO.Path.Combine(path, szFileDWG);
                        if (File.Exists(fileName))
                        {
                            return fileName;
                        }
                    }
                }
            }
            return "";
        }

        private void GetRefList()
        {
            if (m_lstReferences != null)
            {
                return;
            }
            if (CreateAcadUtil())
            {
                m_lstReferences = m_AcadUtils.GetRefPathList(m_szRootDoc, false);
            }
            else
            {
                m_lstReferences = new List<KeyValuePair<String, String>>();
            }
        }

        internal bool CreateAcadUtil()
        {
            if (m_AcadUtils == null)
            {
                m_AcadUtils = new FenveTor.Renditions.AutoCADUtils.AcadUtils();
            }
            // The log is attached again on every call, so the helper always writes to the current
            // m_Log even when it was reused from an earlier document.
            m_AcadUtils.SetLog(FenveTor.Renditions.TeighaDwg.Properties.Resources.Module_DisplayName, m_Log);
            return true;
        }

        #endregion
    }
}
