/*
 * Runs the shared sequence for package import tasks. ExecuteCore reads the payload, loads the
 * package, its profile and its property mapping, resolves the target Meridian vault and the
 * content location, then calls the subclass hooks BeforeExecute, Execute and AfterExecute in that
 * order. The loaded values are kept in protected properties that the later helpers read, so those
 * helpers depend on ExecuteCore having set them first. The helpers check type names, mapped
 * properties and folders against the vault through a PackageImporter, test for content, clean
 * strings, and record state changes in the database, the client channel and the vault.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FenveTor.EnterpriseService.Common.Supports;
using FenveTor.EnterpriseService.Contracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.MeridianSettings;
using FenveTor.EnterpriseService.Contracts.DataContracts.Notifications;
using FenveTor.EnterpriseService.Contracts.DataContracts.Packages;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;
using FenveTor.EnterpriseService.Data.Packages;
using FenveTor.EnterpriseService.Data.Security;
using FenveTor.EnterpriseService.Data.Settings;
using FenveTor.EnterpriseService.Dms.Meridian;
using FenveTor.EnterpriseService.Packages.Meridian;
using FenveTor.EnterpriseService.Packages.Properties;
using FenveTor.EnterpriseService.Packages.Support;
using FenveTor.EnterpriseService.ServerUtility;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using FenveTor.EnterpriseService.ServerUtility.SignalR;
using FenveTor.EnterpriseService.ServerUtility.Supports;
using FenveTor.EnterpriseService.TaskManagement.Tasks;
using Microsoft.Win32;
using System.IO;
using FenveTor.IxvoRa.Meridian;
using FenveTor.IxvoRa.Meridian.Server;
using FenveTor.MeridianProxy.Supports;

namespace FenveTor.EnterpriseService.Packages.Tasks
{
    /// <summary>
    /// Package Import Task
    /// </summary>
    public abstract class PackageTask : TaskBase
    {
        /// <summary>
        /// Holds the user who requested the import. GetRequestedByUser fills it on first use and
        /// reuses it afterwards.
        /// </summary>
        private EnterpriseUser _requestedByUser;

        /// <summary>
        /// Protected counter of failed items, for subclasses to maintain.
        /// </summary>
        protected int FailedItems;

        /// <summary>
        /// Gets the execution context.
        /// </summary>
        /// <value>The context.</value>
        protected ExecutionContext Context { get; private set; }

        /// <summary>
        /// Gets or sets the package identifier.
        /// </summary>
        /// <value>
        /// The package identifier.
        /// </value>
        protected int PackageID { get; private set; }

        /// <summary>
        /// Gets or sets the import package.
        /// </summary>
        /// <value>
        /// The import package.
        /// </value>
        protected ImportPackage Package { get; private set; }

        /// <summary>
        /// Gets or sets the import profile.
        /// </summary>
        /// <value>
        /// The import profile.
        /// </value>
        protected ImportProfile Profile { get; private set; }

        /// <summary>
        /// Gets or sets the property mapping.
        /// </summary>
        /// <value>
        /// The property mapping.
        /// </value>
        protected List<ImportProfileMapping> PropertyMapping { get; private set; }

        /// <summary>
        /// Gets or sets the target vault.
        /// </summary>
        /// <value>
        /// The target vault.
        /// </value>
        protected MeridianSpecification TargetVault { get; private set; }

        /// <summary>
        /// Gets or sets the vault settings.
        /// </summary>
        protected VaultRegSettingsData VaultSettings { get; private set; }

        /// <summary>
        /// Gets or sets the content folder.
        /// </summary>
        /// <value>
        /// The content folder.
        /// </value>
        protected PackageContent ContentFolder { get; private set; }

        /// <summary>
        /// Gets or sets the package items.
        /// </summary>
        /// <value>
        /// The package items.
        /// </value>
        protected ImportPackageTaskCollection PackageItems { get; set; }

        /// <summary>
        /// Sets the state of the package.
        /// </summary>
        /// <param name="fromState">From state.</param>
        /// <param name="toState">To state.</param>
        /// <param name="statusMessage">The message.</param>
        /// <param name="ignoreException">if set to <c>true</c> [ignore exception].</param>
        /// <exception cref="System.Exception">The package isn't in the expected state</exception>
        protected void SetPackageState(ImportPackageState? fromState, ImportPackageState toState, string statusMessage, bool ignoreException = false)
        {
            // The database update runs first and receives fromState and the execution ID. If it
            // throws, neither the client nor the vault is notified.
            try
            {
                //update in database
                var requestedByUser = GetRequestedByUser();
                // The package is then reloaded from the database, so the vault call and the log
                // line see the stored values, including Status.
                PersistanceHelper.GetDao<DbImportPackageDao>()
                    .UpdateImportPackageState(PackageID, fromState, toState, statusMessage, Context.ExecState.ExecutionID);
                //send state to hyperionclient
                HyperionChannel.Connector.SendImportPackageState(PackageID, toState);

                // update in PS
                var package = PersistanceHelper.GetDao<DbImportPackageDao>()
                    .GetImportPackage(PackageID, -1, null);
                var importProfile = PersistanceHelper.GetDao<DbImportProfileDao>()
                    .GetImportProfile(package.ProfileID);
                // The vault gets both states and the requesting user. That user was fetched before
                // the database update, so a lookup failure stops the whole state change.
                MeridianProxy.Supports.Utils.Invoke_ImportPackageChangeState(TargetVault, package, importProfile, fromState, requestedByUser);

                // The registry flag is read on every call, so extended logging can be switched on
                // or off while tasks are running.
                if(IsExtendedLogging())
                    WriteLog(GetTime() + @"SetPackageState Name " + package.Name + " From:" + fromState + " -> To:" + toState + " Status:" + package.Status);
            }
            catch (Exception ex)
            {
                // When ignoreException is false, the original exception is rethrown unchanged.
                // When it is true, the exception is only logged, and the change may be partly
                // applied, for example stored in the database but never sent to the vault.
                if (ignoreException == false) throw;
                LogFacade.WriteInformation(ex);//swallow
            }
        }

        /// <summary>
        /// Reports the message.
        /// </summary>
        /// <param name="message">The message.</param>
        protected void ReportMessage(string message)
        {
            // A failure in the progress channel is logged and swallowed, so it cannot abort the
            // import.
            try
            {
                Context.Progress.ReportMessage(message);
            }
            catch (Exception ex)
            {
                LogFacade.WriteInformation(ex);// swallow
            }
        }

        /// <summary>
        /// Passes the three counts straight to the progress reporter with a null fourth argument.
        /// Failures are swallowed in the same way as in ReportMessage.
        /// </summary>
        protected void ReportProgress(int tc, int pc, int fc)
        {
            try
            {
                Context.Progress.ReportProgress(tc, pc, fc, null);
            }
            catch (Exception ex)
            {
                LogFacade.WriteInformation(ex);  // swallow
            }

        }

        /// <summary>
        /// Used for backwards compatibility
        /// </summary>
        /// <param name="fullName"></param>
        /// <returns></returns>
        internal static string s_fnGetInternalName(string fullName)
        {
            // Null or empty input is returned unchanged. So is text with no '(' after its first
            // character, or with no ')' after that '('.
            string name = fullName;
            if (!string.IsNullOrEmpty(fullName))
            {
                int nPos1 = fullName.IndexOf('(');
                if (nPos1 > 0)
                {
                    int nPos2 = fullName.IndexOf(')');
                    if (nPos2 > nPos1)
                    {
                        // Takes the text strictly between the first '(' and the first ')', so "Due
                        // (Docs.DueDate)" gives "Docs.DueDate".
                        name = fullName.Substring(nPos1 + 1, nPos2 - nPos1 - 1);
                        // Values with this prefix are returned whole, dots included, and are not
                        // split.
                        if (name.StartsWith("MeridianPortal."))
                        {
                            return name;// Multilingual Lookupvalue
                        }

                        // Only the second dot-separated segment is kept, so "Docs.DueDate" becomes
                        // "DueDate" and "A.B.C" becomes "B". Text inside the brackets with no dot
                        // is returned as it is.
                        string[] arr = name.Split('.');
                        if (arr.Length > 1)
                            name = arr[1];// Table (Field)
                    }
                }
            }
            return name;
        }

        /// <summary>
        /// Gets the import package Dao.
        /// </summary>
        /// <value>
        /// The import package Dao.
        /// </value>
        protected DbImportPackageDao ImportPackageDao
        {
            // Each access fetches the DAO from PersistanceHelper again. The other DAO properties
            // below follow the same pattern, and none of them caches an instance in this class.
            get { return PersistanceHelper.GetDao<DbImportPackageDao>(); }
        }

        /// <summary>
        /// Gets the import profile Dao.
        /// </summary>
        /// <value>
        /// The import profile Dao.
        /// </value>
        protected DbImportProfileDao ImportProfileDao
        {
            get { return PersistanceHelper.GetDao<DbImportProfileDao>(); }
        }

        protected DbPackageDocumentRowDao PackageDocumentRowDao
        {
            get { return PersistanceHelper.GetDao<DbPackageDocumentRowDao>(); }
        }

        protected DbPackageReferenceRowDao PackageReferenceRowDao
        {
            get { return PersistanceHelper.GetDao<DbPackageReferenceRowDao>(); }
        }

        /// <summary>
        /// Gets or sets the task input.
        /// </summary>
        protected ImportPackageTaskInput PayLoad { get; set; }

        /// <summary>
        /// Executes the core.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <exception cref="System.Exception">Package not found</exception>
        protected override void ExecuteCore(ExecutionContext context)
        {
            // The cast throws if the input payload is of another type. That happens before Context
            // or PackageID are set, and outside the try block, so AfterExecute is not called.
            PayLoad = (ImportPackageTaskInput) context.InputPayload;
            context.OutputPayload = new ImportPackageTaskInput();
            // Context and PackageID are set before the try block because ReportMessage,
            // SetPackageState and GetRequestedByUser all read them.
            Context = context;
            PackageID = PayLoad.PackageID;

            try
            {
                ReportMessage(ImportPackageResources.PROGRESS_Initializing);
                Package = ImportPackageDao.GetImportPackage(PackageID, -1, null);
                // A missing package, profile or mapping raises a plain exception. It then goes
                // through AfterExecute(ex) like any other failure.
                if (Package == null) throw new Exception("Package not found");
                Profile = ImportProfileDao.GetImportProfile(Package.ProfileID);
                PropertyMapping = ImportProfileDao.GetImportProfileMapping(Package.ProfileID);
                if (Profile == null || PropertyMapping == null) throw new Exception("Package profile not found");

                //Try to convert internal names to the friendlier format of 20.1
                foreach (var item in PropertyMapping)
                {
                    // Only mappings sourced from a lookup table are rewritten, so "Status
                    // (Docs.Status)" becomes "Status". The items are changed inside
                    // PropertyMapping itself, so subclasses see the converted sources.
                    if (item.SourceType == ImportMappingType.LookupTable)
                    {
                        item.Source = s_fnGetInternalName(item.Source);
                    }
                }

                // GetTargetVault reads Profile and sets VaultSettings, so it has to follow the
                // profile load. ContentFolder also needs Profile.
                TargetVault = GetTargetVault();
                ContentFolder = PackageContent.GetInstance(PackageID, Profile);

                // When BeforeExecute returns false, Execute and AfterExecute are skipped, no final
                // progress is reported, and the task ends without an error.
                if (BeforeExecute())
                {
                    Execute();
                    Context.Progress.ReportProgress(100, null);
                    // The success path passes null, so the hook can tell it apart from a failure.
                    AfterExecute(null);
                }
            }
            catch (Exception ex)
            {
                // AfterExecute(ex) decides whether the error is handled. If it returns true, the
                // exception stops here. If it returns false or throws itself, its own error is
                // logged and the original exception is rethrown. An exception thrown by
                // AfterExecute(null) also lands here, so the hook can run twice in one execution.
                var handled = false;
                try { handled = AfterExecute(ex); }
                catch (Exception e) { LogFacade.WriteError(e); }
                if (!handled) throw;
            }
        }
        /// <summary>
        /// Befores the execute.
        /// </summary>
        /// <returns></returns>
        protected abstract bool BeforeExecute();

        /// <summary>
        /// Executes this instance.
        /// </summary>
        protected abstract void Execute();

        /// <summary>
        /// Afters the specified ex.
        /// </summary>
        /// <param name="ex">The ex.</param>
        /// <returns>Return true to "handle" exceptions</returns>
        protected abstract bool AfterExecute(Exception ex);

        /// <summary>
        /// Gets the target vault.
        /// </summary>
        /// <returns></returns>
        /// <exception cref="PackageImporterException">No document number property found in vault settings.</exception>
        private MeridianSpecification GetTargetVault()
        {
            var dao = PersistanceHelper.GetDao<DbSettingsDao>();
            // The vault is looked up by the profile's repository ID. An unknown ID and a system
            // that is not a Meridian vault each raise a different exception.
            var vault = dao.GetRegisteredSystemByID(Profile.RepositoryID);
            if (vault == null) throw new Exception("Invalid repository ID. " + Profile.RepositoryID);
            if (vault.Category != DmsCategory.MeridianEnterprise)
                throw new NotSupportedException(vault.Name + " is not a Meridian vault");

            // Settings are loaded by vault name and category. The vault must define a document
            // number property, or a PackageImporterException with ImportSkipped.Error is thrown.
            VaultSettings = dao.LoadDmsConfigurationData<VaultRegSettingsData>(vault.Name, vault.Category);
            if (VaultSettings == null || string.IsNullOrWhiteSpace(VaultSettings.DocumentNumberProperty))
                throw new PackageImporterException(ImportSkipped.Error, string.Format(ImportPackageResources.ERR_NoDocumentNumberForVault, vault.Name));
            
            // The 'as' cast yields null, not an exception, when the registered system is not a
            // MeridianSpecification.
            return vault as MeridianSpecification;
        }

        protected bool CompareRelativePaths(string path1, string path2)
        {
            // Blank paths become empty and split into zero segments, so two blank paths count as
            // equal. Spaces, tabs and dots are trimmed only at the two ends, so "..\A" matches
            // "A".
            char[] trimChars = new char[] { ' ', '\t', '.' };
            path1 = string.IsNullOrWhiteSpace(path1) ? string.Empty : path1.Trim(trimChars);
            path2 = string.IsNullOrWhiteSpace(path2) ? string.Empty : path2.Trim(trimChars);

            char[] separator = new char[] { '\\', '/' };
            // Both slash kinds split segments, and empty segments are dropped. For example,
            // ".\Docs\\Plans\" and "docs/plans" both give two segments and compare equal, ignoring
            // case.
            string[] segments1 = path1.Split(separator, StringSplitOptions.RemoveEmptyEntries);
            string[] segments2 = path2.Split(separator, StringSplitOptions.RemoveEmptyEntries);

            if (segments1.Length != segments2.Length) return false;

            for (int i = 0; i < segments1.Length; i++)
            {
                if (!string.Equals(segments1[i].Trim(), segments2[i].Trim(), StringComparison.OrdinalIgnoreCase))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Verifies the name of the document type.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="action">The Import action.</param>
        /// <param name="meridian">The meridian (optional).</param>
        /// <returns></returns>
        /// <exception cref="System.Exception">No document type specified, and there is no default value in the package profile.</exception>
        protected string VerifyDocumentTypeName(string name, PackageImporter meridian, DocumentImportAction action)
        {
            // For UpdateOnlyOne, a blank name is returned as it is, with no default and no vault
            // lookup. Every other action falls back to the profile's default document type and
            // throws if the name is still blank.
            if (action == DocumentImportAction.UpdateOnlyOne)
            {
                if (string.IsNullOrWhiteSpace(name)) return name;
            }
            else
            {
                if (string.IsNullOrWhiteSpace(name))
                {
                    name = Profile.DefaultDocumentType;
                }
                if (string.IsNullOrWhiteSpace(name))
                {
                    throw new Exception(ImportPackageResources.ERR_NoDocumentType);
                }
            }

            // we go a level deeper and get the actual doc-type from metadata cache instead of from the server
            var docTypes = meridian.GetAllDocumentTypes();
            // The name may match either the internal name (Item1) or the display name (Item2),
            // ignoring case. The internal name is always returned, so "Drawing" given as a display
            // name comes back as its internal name.
            var docType = docTypes.FirstOrDefault(p => p.Item1.Equals(name, StringComparison.OrdinalIgnoreCase) ||
                                                       p.Item2.Equals(name, StringComparison.OrdinalIgnoreCase));
            // An unmatched name is not an error here. The importer's default document type
            // replaces it, unlike VerifyReferenceTypeName, which throws.
            if (docType == null)
            {
                var docType2 = meridian.GetDefaultDocumentType();
                docType = new Tuple<string, string, BCDocumentType>(docType2.Name, docType2.DisplayName, docType2);
            }
            return docType.Item1;
        }

        /// <summary>
        /// Verifies the name of the reference type.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="meridian"></param>
        /// <returns></returns>
        /// <exception cref="PackageImporterException"></exception>
        protected string VerifyReferenceTypeName(string name, PackageImporter meridian)
        {
            // Falls back to the profile's default reference type. A name that is still blank, or
            // that matches no reference type by internal or display name, throws a
            // PackageImporterException with ImportSkipped.Error.
            if (string.IsNullOrWhiteSpace(name))
            {
                name = Profile.DefaultReferenceType;
            }
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new PackageImporterException(ImportSkipped.Error, ImportPackageResources.ERR_NoReferenceType);
            }
            
            var refTypes = meridian.GetAllDocRefTypes();
            var docRefType =
                refTypes.FirstOrDefault(p => p.Item1.Equals(name, StringComparison.OrdinalIgnoreCase) ||
                                             p.Item2.Equals(name, StringComparison.OrdinalIgnoreCase));
            if (docRefType == null)
            {
                throw new PackageImporterException(ImportSkipped.Error, string.Format(ImportPackageResources.ERR_ReferenceTypeDoesNotExist, name, TargetVault.Name));
            }
            // Returns the internal name even when the caller passed the display name.
            return docRefType.Item1;
        }

        /// <summary>
        /// Verifies the property names and folders.
        /// </summary>
        /// <exception cref="PackageImporterException">Folder {0} does not exist in the target vault</exception>
        protected void VerifyPropertyNamesAndFolders(PackageImporter meridian)
        {
            try
            {
                // Only mappings with a non-blank target field are checked. VerifyPropertyNames
                // reports any names it rejects, and that exception passes through to the caller.
                var properties =
                    PropertyMapping.Where(p => !string.IsNullOrWhiteSpace(p.TargetField)).Select(p => p.TargetField)
                        .ToList();
                meridian.VerifyPropertyNames(properties);
            }
            catch (Exception)
            {
                throw;
            }

            // A folder is checked only when it is set. The root folder is checked before the
            // alternative folder, and the first one that is missing throws.
            if (!string.IsNullOrWhiteSpace(Profile.TargetRootFolder) &&
                !meridian.FolderExists(Profile.TargetRootFolder))
            {
                throw new PackageImporterException(ImportSkipped.Error,
                    string.Format(ImportPackageResources.ERR_MeridianFolderDoesNotExist, Profile.TargetRootFolder));
            }

            if (!string.IsNullOrWhiteSpace(Profile.AlternativeFolder) &&
                !meridian.FolderExists(Profile.AlternativeFolder))
            {
                throw new PackageImporterException(ImportSkipped.Error,
                    string.Format(ImportPackageResources.ERR_MeridianFolderDoesNotExist, Profile.AlternativeFolder));
            }
        }

        /// <summary>
        /// Determines whether [has content files].
        /// </summary>
        /// <returns></returns>
        /// <exception cref="PackageImporterException"></exception>
        protected bool HasContentFiles()
        {
            // Returns true only when a content path is set and exists. A set path that is missing
            // always throws ContentMissing, with the archive message when it ends in ".zip" in any
            // case, so a missing "batch.ZIP" reports a missing archive.
            if (!string.IsNullOrEmpty(Package.ContentFolderOrFile))
            {
                if (ContentFolder.FolderOrArchiveExists(Package.ContentFolderOrFile))
                    return true;

                throw new PackageImporterException(ImportSkipped.ContentMissing,
                    string.Format(
                        Package.ContentFolderOrFile.EndsWith(".zip", StringComparison.OrdinalIgnoreCase)
                            ? ImportPackageResources.ERR_ContentArchiveNotFound
                            : ImportPackageResources.ERR_ContentFolderNotFound, Package.ContentFolderOrFile));
            }

            // Content is Required when there is no folder to retrieve it from. 
            if (Profile.NoContentOption == NoContentOption.Required)
                throw new PackageImporterException(ImportSkipped.ContentMissing,
                    ImportPackageResources.ERR_ImportRequiresContent);

            return false;
        }

        /// <summary>
        /// Gets the requested by user.
        /// </summary>
        /// <returns></returns>
        protected EnterpriseUser GetRequestedByUser()
        {
            // The user is loaded by PayLoad.RequestedByUserID, which ExecuteCore set. If the
            // lookup returns null, it is tried again on the next call.
            if (_requestedByUser == null && Context.InputPayload != null)
            {
                var dao = PersistanceHelper.GetDao<DbSecurityDao>();
                _requestedByUser = dao.GetUserByID(PayLoad.RequestedByUserID);
            }
            return _requestedByUser;
        }

        protected string ReplaceInvalidFPRChars(string value)
        {
            // Each of these nine characters is replaced with '-', so "A/B:C?" becomes "A-B-C-".
            // Null input is returned as null.
            string sinvalidChars = @"/\:*?""<>|";
            // In this verbatim pattern, "\\" is an escaped backslash for the regex and the doubled
            // quote is a single quote character inside the class.
            string sinvalid = @"[/\\:*?""<>|]";
            // Meridian does not accept the following characters: / \ : * ? " < > |

            char[] invalidChars = sinvalidChars.ToCharArray();
            string invalid = sinvalid;
            string updatedValue = value;

            // The IndexOfAny check skips the regex when no invalid character is present. The '?.'
            // and '?? -1' keep null input from reaching it.
            int nIndex = value?.IndexOfAny(invalidChars) ?? -1;
            if (nIndex >= 0)
            {
                updatedValue = System.Text.RegularExpressions.Regex.Replace(value, invalid, "-");
            }
            return updatedValue;
        }

        protected void NotyfyOnFail(string subject, StringBuilder notification)
        {
            // A mail is sent only when the notification text is not empty, the profile asks for
            // failure notices, and a notification group is named.
            if (notification.Length > 0 && Profile.NotifyImportFailed && !string.IsNullOrEmpty(Profile.NotificationGroup))
            {
                string sTo = "";
                var userService = ServerUtility.WcfServiceCatalog.Wcf.Catalog.GetService<IUserManagementService>();
                var group = userService.GetGroupByName(Profile.NotificationGroup);
                if (group != null)
                {
                    // The whole group is fetched in one call, from index 0 up to int.MaxValue.
                    EnterpriseUserCollection users = userService.GetUsersFromGroup(group.BCID, 0, int.MaxValue);
                    if (users != null)
                    {
                        foreach (EnterpriseUser user in users.Items)
                        {
                            // Only the first address of each member is used. Members without an
                            // address are skipped, and the addresses are joined with ", ".
                            var mails = user.MailAdressen;
                            if (mails != null && mails.Count > 0)
                            {
                                var email = mails[0];
                                if (!string.IsNullOrEmpty(email))
                                {
                                    if (!string.IsNullOrEmpty(sTo))
                                        sTo += ", ";
                                    sTo += email;
                                }
                            }
                        }
                    }
                }

                // If the group is missing or no member has an address, nothing is sent and no
                // error is raised.
                if (!string.IsNullOrEmpty(sTo))
                {
                    MailHelper.SendMail(new NotificationSettings { To = sTo }, subject, notification.ToString());
                }
            }
        }

        #region Debug

        public static string GetTime()
        {
            // Returns the local time with a trailing space, used as a prefix for log lines.
            return DateTime.Now.ToString("HH:mm:ss ");
        }

        public static bool IsExtendedLogging()
        {
            // Extended logging is on only when this machine key exists and its ExtendedLogging
            // value is exactly "1". A missing key or value means off.
            using (RegistryKey rsRegKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Teldavio\\AutoManager Meridian\\CurrentVersion\\Server"))
            {
                if (rsRegKey != null)
                {
                    string sKeyVal = (string) rsRegKey.GetValue("ExtendedLogging");
                    if (!string.IsNullOrEmpty(sKeyVal) && sKeyVal.Equals("1"))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Appends one line to a text file in a fixed temp folder. The file name includes today's
        /// date, so each day starts a new file, and the file is opened and closed on every call.
        /// </summary>
        public static void WriteLog(string strLog)
        {
            FileStream objFilestream = null;
            DirectoryInfo oFolder = null;
            FileInfo oFile;
            string strLogFilePath = @"C:\Temp\";
            strLogFilePath = strLogFilePath + "ImportLog-" + System.DateTime.Today.ToString("MM-dd-yyyy") + "." + "txt";
            oFile = new FileInfo(strLogFilePath);
            oFolder = new DirectoryInfo(oFile.DirectoryName);

            // Creates the folder and the file on first use. An existing file is opened in Append
            // mode, so earlier lines are kept.
            if (!oFolder.Exists)
            {
                oFolder.Create();
            }

            if (!oFile.Exists)
            {
                objFilestream = oFile.Create();
            }
            else
            {
                objFilestream = new FileStream(strLogFilePath, FileMode.Append);
            }

            // Closing the writer flushes the line and also closes the underlying file stream.
            StreamWriter objStreamWriter = new StreamWriter((Stream)objFilestream);
            objStreamWriter.WriteLine(strLog);
            objStreamWriter.Close();
        }

        #endregion

    }
}
