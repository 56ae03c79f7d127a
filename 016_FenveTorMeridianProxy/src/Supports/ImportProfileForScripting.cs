/*
 * Presents an import profile to scripting through IASImportProfile. The ID and name read through
 * to the profile, and the destination comes from the vault specification.
 */
using System.Runtime.InteropServices;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Packages;
using FenveTor.IxvoRa.Interop.AMAutoSO;

namespace FenveTor.MeridianProxy.Supports
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class ImportProfileForScripting : IASImportProfile
    {
        private ImportProfile _pro;
        private MeridianSpecification _vault;
        internal ImportProfileForScripting(ImportProfile pro, MeridianSpecification vault)
        {
            _pro = pro;
            _vault = vault;
        }
        public int ID { get { return _pro.ID; } }
        public string Name { get { return _pro.Name; } }

        /// <summary>
        /// Needs a non-null vault. ImportPackageForScripting passes along its optional vault
        /// argument, which defaults to null.
        /// </summary>
        public string Destination { get { return _vault.DataStore; } }
    }
}
