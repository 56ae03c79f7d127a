/*
 * Runs document updates through a COM document-management layer: it turns a file path into a
 * document object, binds a reusable document UI object to it, and then writes title block fields
 * into the document, reads them from it, or refreshes its references. Each public path method
 * resolves the document with GetAmDocFromPath, passes it to UpdateByAmDoc to bind, run and unbind,
 * and then releases it. The UI and namespace COM objects are created lazily, kept in fields across
 * calls, and released only when creating one fails or on Dispose. All messages go to an optional
 * log delegate set through SetLog. A second group of methods starts a helper executable next to
 * this assembly for property or hotspot updates and waits for its exit code with a timeout.
 */
using System;
using System.Reflection;
using System.IO;
using System.Diagnostics;
using System.Runtime.InteropServices;
using FenveTor.IxvoRa.Interop.AMEdmUI;
using FenveTor.IxvoRa.Interop.AMEdm;

namespace FenveTor.UpdateUtl
{
    /// <summary>
    /// Dispose releases the COM objects held in fields, so one instance can serve many documents
    /// before it is disposed.
    /// </summary>
    public class UpdateUtil : IDisposable
    {
        /// <summary>
        /// When true, each non-empty path is logged before the document lookup.
        /// </summary>
        private bool m_LogDocName;
        /// <summary>
        /// A null delegate turns off all logging, both messages and errors.
        /// </summary>
        private Action<string> m_PublisherLog;
        private string m_szModuleName;

        /// <summary>
        /// Stamped into the document's ModifiedBy only after a successful PropToDoc write, and only
        /// when non-null.
        /// </summary>
        private string m_szModifiedBy;
        /// <summary>
        /// Created on first use by CreateEdmUIObjects and then rebound to each document in turn
        /// through Init.
        /// </summary>
        private AMDocumentUI m_objDocUI;
        private FenveTor.IxvoRa.Interop.AMEdmUI.AMNameSpace m_objNameSpace;

        private enum UpdateType
        {
            PropFromDoc = 1,
            PropToDoc,
            RefFromDoc,
        }
        /// <summary>
        /// Nothing is created here, so construction does not touch COM; the objects come into being
        /// on the first update call.
        /// </summary>
        public UpdateUtil()
        {
            // Инициализация членов объекта
            m_PublisherLog = null;
            m_szModuleName = null;
            m_objDocUI = null;
            m_objNameSpace = null;
            m_LogDocName = false;
            m_szModifiedBy = null;
        }

        //-------------------------------------------------------------------
        //    Методы настройки журналирования
        //-------------------------------------------------------------------
        public void SetLog(string szModuleName, Action<string> Log, bool LogDocName)
        {
            m_szModuleName = szModuleName;
            m_PublisherLog = Log;

            m_LogDocName = LogDocName;
        }

        /// <summary>
        /// Passing null stops the ModifiedBy stamp on later property writes.
        /// </summary>
        public void SetModifiedBy (string szModifiedBy)
        {
            m_szModifiedBy = szModifiedBy;
        }

        //---------------------------------------------------------
        //   Интерфейсные функции для обновления
        //---------------------------------------------------------
        // Обновить ссылки для документа
        public bool UpdateReferencesByPath(string szFullPath)
        {
            bool fResult = false;

            var objCurrentAmDoc = GetAmDocFromPath(szFullPath);
            if (objCurrentAmDoc != null)
            {
                fResult = UpdateByAmDoc(objCurrentAmDoc, UpdateType.RefFromDoc, false);

                // This method owns the document wrapper it obtained, so it releases it after
                // UpdateByAmDoc has already unbound the UI object from it.
                Marshal.ReleaseComObject(objCurrentAmDoc);
                objCurrentAmDoc = null;
            }

            return fResult;
        }
        //---------------------------------------------------------
        // Обновить свойства из документа
        public bool UpdatePropertiesFromDocumentByPath (string szFullPath)
        {
            bool fResult = false;

            var objCurrentAmDoc = GetAmDocFromPath(szFullPath);
            if (objCurrentAmDoc != null)
            {
                fResult = UpdateByAmDoc(objCurrentAmDoc, UpdateType.PropFromDoc, false);

                Marshal.ReleaseComObject(objCurrentAmDoc);
                objCurrentAmDoc = null;
            }
            
            return fResult;
        }

        // Обновить свойства в документ
        public bool UpdatePropertiesToDocumentByPath (string szFullPath, bool fSyncCache)
        {
            bool fResult = false;

            var objCurrentAmDoc = GetAmDocFromPath(szFullPath);
            if (objCurrentAmDoc != null)
            {
                // Only this operation passes the caller's cache-sync flag; the other two always
                // pass false.
                fResult = UpdateByAmDoc(objCurrentAmDoc, UpdateType.PropToDoc, fSyncCache);

                Marshal.ReleaseComObject(objCurrentAmDoc);
                objCurrentAmDoc = null;
            }

            return fResult;
        }


        private AMDocument GetAmDocFromPath(string szFullPath)
        {
            // An empty path returns before any COM object is created and before anything is
            // logged.
            if (string.IsNullOrEmpty(szFullPath))
                return null;

            if (m_LogDocName)
                MessageToLog(string.Format(Properties.Resources.msgDocName, szFullPath));

            if (!CreateEdmUIObjects())
                return null;

            AMDocument objAMDoc = null;
            try
            {
                // The "as" cast yields null when the result is of another type, and the caller
                // then returns false without any error being logged.
                objAMDoc = ((IAMNameSpace4)m_objNameSpace).DocumentFromPath(szFullPath) as AMDocument;
            }
            catch (Exception Ex)
            {
                ErrorToLog(Ex.Message);
                return null;
            }

            return objAMDoc;
        }
        
        private bool UpdateByAmDoc(AMDocument AmCurrentDoc, UpdateType eType, bool fSyncCache)
        {
            if (AmCurrentDoc == null)
                return false;

            if (!CreateEdmUIObjects())
                return false;

            ((IAMEdmUIPersist)m_objDocUI).Init(AmCurrentDoc, null);

            IAMDocumentUISync2 objDocUISync = m_objDocUI as IAMDocumentUISync2;
            bool fDone = true;
            // If the UI object lacks the sync interface, no operation runs and the method still
            // returns true.
            if (objDocUISync != null)
            {
                try
                {
                    string szSuccessMsg = null;
                    switch (eType)
                    {
                        case UpdateType.PropToDoc:
                            objDocUISync.WriteTitleBlockFields(AM_TITLE_BLOCK_UPDATE_FLAGS.AM_TITLE_BOCK_UPDATE_FLAG_ALL);
                            if (m_szModifiedBy != null)
                                ((IAMDocument)AmCurrentDoc).ModifiedBy = m_szModifiedBy;

                            szSuccessMsg = Properties.Resources.msgDoneTB;
                            break;
                        case UpdateType.PropFromDoc:
                            objDocUISync.ReadTitleBlockFields();

                            szSuccessMsg = Properties.Resources.msgDoneTB;
                            break;
                        case UpdateType.RefFromDoc:
                            objDocUISync.UpdateReferences();

                            szSuccessMsg = Properties.Resources.msgDoneRef;
                            break;
                    }

                    // Reached only when the chosen call did not throw, so the success text is
                    // logged only after real completion.
                    MessageToLog(szSuccessMsg);
                }
                catch (Exception Ex)
                {
                    fDone = false;
                    ErrorToLog(Ex.Message);
                }

                objDocUISync = null;

                // The cache sync runs only after a successful operation and only when the caller
                // asked for it; its exceptions are swallowed and do not change the result.
                if (fDone && fSyncCache)
                {
                    // пробуем сохранить в кэш сразу, если не получится - ну и ладно
                    IAMEdmUICache objDocUICache = m_objDocUI as IAMEdmUICache;
                    if (objDocUICache != null)
                    {
                        try
                        {
                            objDocUICache.Sync(2);
                        }
                        catch
                        { }

                        objDocUICache = null;
                    }
                }


                ((IAMEdmUIPersist)m_objDocUI).Init(null, null);
            }

            return fDone;
        }
        /// <summary>
        /// Can be called again safely: existing objects are kept. If creating either object fails,
        /// both are released, so the next call starts from scratch.
        /// </summary>
        private bool CreateEdmUIObjects()
        {
            if (m_objDocUI == null)
            {
                try
                {
                    m_objDocUI = new AMDocumentUI();
                }
                catch (Exception Ex)
                {
                    ReleaseComObjects();
                    ErrorToLog(Ex.Message);
                    return false;
                }
            }

            if (m_objNameSpace == null)
            {
                try
                {
                    m_objNameSpace = new FenveTor.IxvoRa.Interop.AMEdmUI.AMNameSpace();
                }
                catch (Exception Ex)
                {
                    ReleaseComObjects();
                    ErrorToLog(Ex.Message);
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// The UI object is unbound before it is released, and both fields are set to null so that
        /// CreateEdmUIObjects recreates them later.
        /// </summary>
        private void ReleaseComObjects()
        {
            if (m_objDocUI != null)
            {
                ((IAMEdmUIPersist)m_objDocUI).Init(null, null);

                Marshal.ReleaseComObject(m_objDocUI);
                m_objDocUI = null;
            }
            if (m_objNameSpace != null)
            {
                Marshal.ReleaseComObject(m_objNameSpace);
                m_objNameSpace = null;
            }
        }
        /// <summary>
        /// Prefixes the module name or the resource default, so module "Sync" and message "Done"
        /// give "[Sync]: Done"; null or empty messages are dropped.
        /// </summary>
        private void MessageToLog(string szMessage)
        {
            if (m_PublisherLog != null && !string.IsNullOrEmpty(szMessage))
            {
                string szFullMessage = null;

                if (!string.IsNullOrEmpty(m_szModuleName))
                    szFullMessage = string.Format("[{0}]: {1}", m_szModuleName, szMessage);
                else
                    szFullMessage = string.Format("[{0}]: {1}", Properties.Resources.msgModuleName, szMessage);

                m_PublisherLog(szFullMessage);
            }
        }
        /// <summary>
        /// The text is wrapped in {FAIL} markers, giving "{FAIL}[name]: text{FAIL}", which lets a
        /// log reader tell errors from normal messages.
        /// </summary>
        private void ErrorToLog(string szMsg)
        {
            if (m_PublisherLog != null && !string.IsNullOrEmpty(szMsg))
            {
                string szFullMessage = string.Format("[{0}]: {1}", Properties.Resources.msgModuleName, szMsg);
                m_PublisherLog("{FAIL}" + szFullMessage + "{FAIL}");
            }
        }


        //---------------------------------------------------------
        //   Функции для запуска работы в процессе на 64-битном
        //---------------------------------------------------------
        int ExtProcImpl(string szOper, string szPath, int iSecTimeOut)
        {
            int iResult = 0;
            Process TargetProcess = null;
            ProcessStartInfo StartupInfo = new ProcessStartInfo();
            string szModulePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            if (iSecTimeOut < 30)
                iSecTimeOut = 30;

            StartupInfo.UseShellExecute = false;
            // The helper is looked up in the directory of the executing assembly; any failure to
            // start it propagates as an exception.
            StartupInfo.FileName = szModulePath + "\\ExtProcUpdater64.exe";
            // The path is wrapped in quotes so that a path with spaces reaches the helper as one
            // argument.
            StartupInfo.Arguments = szOper + " \"" + szPath + "\"";
            TargetProcess = Process.Start(StartupInfo);

            if (!TargetProcess.WaitForExit(iSecTimeOut * 1000))
            {
                try
                {
                    TargetProcess.Kill();
                }
                catch { }

                throw new InvalidOperationException(string.Format(Properties.Resources.errTimeOut, iSecTimeOut));
            }

            iResult = TargetProcess.ExitCode;
            // Exit codes -4 through -1 and 1001 are treated as known results and are not logged as
            // fatal; 0 is not logged as fatal for a property update, which the wrapper treats as success.
            if ((iResult < -4 || iResult > -1) && iResult != 1001 && !(iResult == 0 && szOper == "Prop"))
                ErrorToLog(Properties.Resources.errFatal);

            return iResult;
        }

        /// <summary>
        /// Beyond the fatal check in ExtProcImpl, every code other than 0 and 1001 also logs
        /// errFailed with the code; for example, -2 logs only errFailed, while 5 logs both errFatal
        /// and errFailed.
        /// </summary>
        public int UpdatePropInExtProcess(string szPath, int iSecTimeOut)
        {
            MessageToLog(string.Format(Properties.Resources.log_StartExt, Properties.Resources.msgUpdate));
            
            int iExitCode = ExtProcImpl("Prop", szPath, iSecTimeOut);
            if (iExitCode != 1001 && iExitCode != 0)
                ErrorToLog(string.Format(Properties.Resources.errFailed, iExitCode));

            return iExitCode;
        }
        
        /// <summary>
        /// Returns the raw exit code with no errFailed logging. Because the exemption for 0 applies
        /// only to "Prop", an exit code of 0 here logs errFatal in ExtProcImpl.
        /// </summary>
        public int UpdateHotspotsInExtProcess(string szPath, int iSecTimeOut)
        {
            MessageToLog(string.Format(Properties.Resources.log_StartExt, Properties.Resources.msgHotspot));

            return ExtProcImpl("Tags", szPath, iSecTimeOut);
        }

        /// <summary>
        /// The delegate is cleared first, so no messages appear afterwards. A later update call
        /// would recreate the COM objects, and logging stays off until SetLog is called again.
        /// </summary>
        public void Dispose()
        {
            m_PublisherLog = null;
            m_szModuleName = null;

            ReleaseComObjects();
        }
    }
}
