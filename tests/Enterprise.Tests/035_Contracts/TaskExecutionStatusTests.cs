using FenveTor.EnterpriseService.Contracts.DataContracts.Notifications;
using Xunit;

namespace Enterprise.Tests.Contracts
{
    public class TaskExecutionStatusTests
    {
        [Theory]
        [InlineData(TaskExecutionStatus.Finished, true)]
        [InlineData(TaskExecutionStatus.Aborted, true)]
        [InlineData(TaskExecutionStatus.PartiallyFailed, false)]
        public void OnlyFinishedAbortedAndFailedAreCompleted(TaskExecutionStatus status, bool completed)
        {
            Assert.Equal(completed, status.IsCompleted());
        }
    }
}
