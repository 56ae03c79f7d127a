using System.Collections.Generic;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;

namespace FenveTor.ExplorerServer.Business.IXMEFEN
{
    /// <summary>
    /// Meridian 360 Helper functions
    /// </summary>
    public interface IMeridian360Manager
    {
        /// <summary>
        /// Get the IXMEFEN Tenancy Name from Config
        /// </summary>
        string GetM360TenancyName();

        /// <summary>
        /// Gets all project numbers for IXMEFEN projects.  Make sure to export as a structure
        /// so the numbers appear quote-wrapped in import scripts
        /// </summary>
        /// <param name="projectType">If 0, get EDR and Delivery projects.  If 1, get EDR projects.  If 2, get Delivery Projects</param>
        List<string> GetM360Projects(int projectType = 0);

        /// <summary>
        /// Gets all users for IXMEFEN project.  Make sure to export as a structure
        /// so the numbers appear quote-wrapped in import scripts
        /// </summary>
        List<string> GetM360ProjectUsers(string projectNumber);

        /// <summary>
        /// Gets all site users for IXMEFEN project.  Make sure to export as a structure
        /// so the numbers appear quote-wrapped in import scripts
        /// </summary>
        List<string> GetM360ProjectMembers(string projectNumber);
    }
}
