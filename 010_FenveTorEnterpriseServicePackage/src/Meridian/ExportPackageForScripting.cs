/*
 * Presents a stored package record (a CydetorCollection) to COM scripting clients through
 * IASExportPackage, as a view that can only be read. Property getters pass through fields of the
 * wrapped record. Every setter and every mutating method throws InvalidOperationException. The
 * document queries ask the collections service, fetched from the WCF catalog, on each call, using
 * the repository name and package ID fixed at construction. PackageURL builds a portal link from
 * the configuration service's registered app locations.
 */
#region

using System.Linq;
using FenveTor.EnterpriseService.ServerUtility.WcfServiceCatalog;
using FenveTor.EnterpriseService.Contracts.Dms;
using System.Runtime.InteropServices;
using System;
using System.Collections.Generic;
using FenveTor.EnterpriseService.Contracts.Configurations;
using ConfigurationAppLocation = FenveTor.EnterpriseService.Contracts.DataContracts.Configurations.AppLocation;
using ConfigurationApplicationType = FenveTor.EnterpriseService.Contracts.DataContracts.Configurations.ApplicationType;
using FenveTor.IxvoRa.Interop.AMAutoSO;
#endregion
namespace FenveTor.EnterpriseService.Packages.Meridian
{
    /// <summary>
    /// With ClassInterfaceType.None, COM clients see only the IASExportPackage interface members,
    /// with no automatically generated class interface.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class ExportPackageForScripting : IASExportPackage
    {
        CydetorCollection _ep;
        string _repositoryName;

        /// <summary>
        /// Only code inside this assembly can create instances. Neither argument is checked, so a
        /// null ep fails only when a member is first read.
        /// </summary>
        internal ExportPackageForScripting(CydetorCollection ep, string repositoryName)
        {
            _ep = ep;
            _repositoryName = repositoryName;
        }

        public AS_EXPORTPACKAGE_CONTENTINCLUDED_VALUES ContentIncluded
        {
            // The cast only works if IncludeContent's numeric values match the enum's. It does no
            // range check, so an unmatched value passes through as an undefined enum member.
            get { return (AS_EXPORTPACKAGE_CONTENTINCLUDED_VALUES)_ep.IncludeContent; }
            set { throw new InvalidOperationException(); }
        }

        public string Description
        {
            get { return _ep.Description; }
            set { throw new InvalidOperationException(); }
        }

        public string Destination
        {
            // The package's JobName is reported as its destination.
            get { return _ep.JobName; }
            set { throw new InvalidOperationException(); }
        }

        public int ID { get { return _ep.ID; } }

        public string Name
        {
            get { return _ep.Name; }
            set { throw new InvalidOperationException(); }
        }

        public string PackageURL
        {
            get
            {
                // The first registered location of type ECMEdmUIPortal is used, and the
                // configuration service is asked again on every read.
                var portal = Wcf.Catalog.GetService<IConfigurationService>().GetRegisteredAppLocations().FirstOrDefault(p => p.AppType == ConfigurationApplicationType.ECMEdmUIPortal);

                if (portal != null)
                {
                    // Trimming trailing slashes stops a doubled separator, so a portal URL ending
                    // in "/portal/" yields
                    // ".../portal/home.aspx?RN=<repository>&ViewCat=Package&PackageID=<ID>".
                    var url = portal.URL.TrimEnd('/');
                    var url2 = string.Format("{0}/home.aspx", url);
                    return $"{url2}?RN={_repositoryName}&ViewCat=Package&PackageID={_ep.ID}";
                }
                else return string.Empty;
            }
        }

        public int ProjectID
        {
            get { return _ep.ProjectID; }
        }

        public string ProjectName
        {
            get { return _ep.ProjectName; }
        }

        public string Recipient
        {
            get { return _ep.Recipient; }
            set { throw new InvalidOperationException(); }
        }

        public AS_EXPORTPACKAGE_STATUS_VALUES Status
        {
            get { return (AS_EXPORTPACKAGE_STATUS_VALUES)_ep.Status; }
        }

        public void Abort()
        {
            throw new InvalidOperationException();
        }

        public void AddDocument(string DocGlobalID)
        {
            throw new InvalidOperationException();
        }

        public void Close()
        {
            throw new InvalidOperationException();
        }

        public object GetDocuments()
        {
            var ids = new List<string>();
            // Each GlobalID is boxed to object, so callers get an object[] rather than a string[].
            return Wcf.Catalog.GetService<IBCCollectionsService>().GetCollectionDocuments(_repositoryName, _ep.ID, ids).Select(e => (object)e.GlobalID).ToArray();
        }

        public bool IsDocumentInPackage(string DocGlobalID)
        {
            var ids = new List<string>();
            // The whole document list is fetched and then searched with a comparison that ignores
            // case, so "ABC" matches "abc".
            if (Wcf.Catalog.GetService<IBCCollectionsService>().GetCollectionDocuments(_repositoryName, _ep.ID, ids).FirstOrDefault(c => string.Compare(c.GlobalID, DocGlobalID, true) == 0) != null)
                return true;
            else
                return false;
        }

        public bool IsDocumentOutdatedInPackage(string DocGlobalID)
        {
            var ids = new List<string>();
            var e = Wcf.Catalog.GetService<IBCCollectionsService>().GetCollectionDocuments(_repositoryName, _ep.ID, ids).FirstOrDefault(c => string.Compare(c.GlobalID, DocGlobalID, true) == 0);

            // This returns false when the document is not in the package or has never been
            // exported. It returns true only when its modification date is later than its last
            // export; for example, modified at 10:05 and exported at 10:00 gives true.
            if (e == null) return false;
            if (!e.LastExported.HasValue) return false;
            if (e.ModificationDate <= e.LastExported) return false;
            return true;
        }

        public void RemoveDocument(string DocGlobalID)
        {
            throw new InvalidOperationException();
        }

        public void Reopen()
        {
            throw new InvalidOperationException();
        }

        public void Send()
        {
            throw new InvalidOperationException();
        }

        public void SetProjectID(string ProjID)
        {
            throw new InvalidOperationException();
        }

        public void Update()
        {
            throw new InvalidOperationException();
        }
    }
}
