using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessTasks;
using System;

namespace FenveTor.Hyperion.LocalDtos.BusinessOperations
{
    [Serializable()]
    public class BatchItemJsonDto
    {
        public String ItemID { get; set; }
        public String Message { get; set; }
        public BatchItemStatus Status { get; set; }
        public String DisplayName { get; set; }
        public String StatusString { get; set; }
        public String Icon { get; set; }

        /// <summary>
        /// StatusString holds the enum name of Status, for example "Failed", so the client can show
        /// it without knowing the enum. item must not be null.
        /// </summary>
        internal static BatchItemJsonDto Wrap(EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessTasks.BatchOperationOutputItem item, 
            String displayName, String icon)
        {
            return new BatchItemJsonDto()
            {
                ItemID = item.ID,
                Message = item.Message,
                Status = item.Status,
                StatusString = item.Status.ToString(),
                DisplayName = displayName,
                Icon = icon
            };
        }
    }
}
