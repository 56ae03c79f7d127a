/*
 * Bundles Alert items with an ActualCount that is set independently of Items; the constructor
 * starts Items as an empty list.
 */
using System;
using System.Collections.Generic;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Alerts
{
    [Serializable]
    public class AlertCollection
    {
        public AlertCollection()
        {
            Items = new List<Alert>();
        }

        public List<Alert> Items { get; set; }
        public int ActualCount { get; set; }
    }
}
