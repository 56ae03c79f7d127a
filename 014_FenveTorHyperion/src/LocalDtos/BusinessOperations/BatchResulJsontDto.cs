/*
 * Summarises a batch operation's output by counting how many of its items succeeded, were skipped
 * or failed.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessTasks;
using System;
using System.Collections.Generic;

namespace FenveTor.Hyperion.LocalDtos.BusinessOperations
{
    [Serializable()]
    public class BatchResulJsontDto
    {
        public BatchResulJsontDto()
        {
            // Because the list starts empty, JsonCollection is not null on a new or wrapped
            // result.
            this.JsonCollection = new List<BatchItemJsonDto>();
        }

        public List<BatchItemJsonDto> JsonCollection { get; set; }
        public int FailedCount { get; set; }
        public int SucceededCount { get; set; }
        public int SkippedCount { get; set; }

        public static BatchResulJsontDto Wrap(BatchOperationTaskOutput output)
        {
            var result = new BatchResulJsontDto();

            foreach (var item in output.Items)
            {
                // Each item raises exactly one counter, chosen by its status. A status other than
                // Success, Skipped or Failed matches no case, so the three totals can add up to
                // less than the item count. Example: Success, Failed, Failed gives succeeded 1,
                // skipped 0, failed 2.
                switch (item.Status)
                {
                    case BatchItemStatus.Success:
                        result.SucceededCount++;
                        break;
                    case BatchItemStatus.Skipped:
                        result.SkippedCount++;
                        break;
                    case BatchItemStatus.Failed:
                        result.FailedCount++;
                        break;
                }
            }

            return result;
        }
    }
}
