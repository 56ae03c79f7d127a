using System.Collections.Generic;
using FenveTor.Explorer.Common.BusinessObjects.Dashboard;

namespace FenveTor.ExplorerServer.Data.Statistics
{
    /// <summary>
    /// Gives the dashboard access to statistics. The widgets returned by GetDashboardWidgets
    /// reflect whatever was collected when TriggerStatisticsCollection last ran.
    /// </summary>
    public interface IStatisticsDao
    {
        /// <summary>Gets the dashboard widgets.</summary>
        /// <returns>The list of widgets.</returns>
        List<Widget> GetDashboardWidgets();

        /// <summary>Trigger the Statistics collection.</summary>
        void TriggerStatisticsCollection();
    }
}
