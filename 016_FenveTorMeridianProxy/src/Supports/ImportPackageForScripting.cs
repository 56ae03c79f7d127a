/*
 * Exposes an import package to scripting through the COM-visible IASImportPackage interface. The
 * ID, name, description and status read through to the wrapped package. The profile is wrapped
 * once in the constructor, and only when one is given. Document IDs are fetched from the import
 * package service on demand.
 */
using System.Linq;
using System.Runtime.InteropServices;
using FenveTor.EnterpriseService.Contracts;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Packages;
using FenveTor.EnterpriseService.ServerUtility;
using WcfServiceCatalog = FenveTor.EnterpriseService.ServerUtility.WcfServiceCatalog;
using FenveTor.IxvoRa.Interop.AMAutoSO;

namespace FenveTor.MeridianProxy.Supports
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class ImportPackageForScripting : IASImportPackage
    {
        private ImportPackage _ip;
        private IASImportProfile _pro;

        /// <summary>
        /// The vault is used only by the profile wrapper; with no profile, ImportProfile returns
        /// null.
        /// </summary>
        public ImportPackageForScripting(ImportPackage ip, ImportProfile pro = null, MeridianSpecification vault = null)
        {
            _ip = ip;
            _pro = pro == null ? null : new ImportProfileForScripting(pro, vault);
        }
        public int ID { get { return _ip.ID; } }

        public string Name { get { return _ip.Name; } }

        public string Description { get { return _ip.Description; } }

        public IASImportProfile ImportProfile { get { return _pro; } }

        /// <summary>
        /// Converts the package state to the scripting enum by its numeric value.
        /// </summary>
        public AS_IMPORTPACKAGE_STATUS_VALUES Status { get { return (AS_IMPORTPACKAGE_STATUS_VALUES)_ip.Status; } }

        /// <summary>
        /// Returns null unless the package is Completed. Otherwise it asks for every document sheet
        /// row, from index 0 up to int.MaxValue, discards the total count, and returns the matched
        /// document IDs boxed in an object array, skipping rows whose ID is blank.
        /// </summary>
        public object GetDocuments()
        {
            if (_ip.Status != ImportPackageState.Completed)
            {
                return null;
            }

            var matched =
                ((IImportPackageService)WcfServiceCatalog.Wcf.Catalog.GetService<IImportPackageService>())
                .GetImportPackageDocumentSheetRows(_ip.ID, null, null, null, 0, int.MaxValue, out var _)
                    .Where(d => !string.IsNullOrWhiteSpace(d.MatchedDocID))
                    .Select(d => (object)d.MatchedDocID)
                    .ToArray();
            return matched;
        }
    }
}
