using System;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings.Export
{
    /// <summary>
    /// Describes the scope when exporting results - used by client only as a way to  
    /// associate exported arguments to the search criteria or selection
    /// </summary>
    [Serializable]
    public enum ExportScope
    {
        /// <summary>
        /// Selection is 0, the value an unset scope holds.
        /// </summary>
        Selection,
        FullDataSet,
        SelectedObjects = Selection
    }
}
