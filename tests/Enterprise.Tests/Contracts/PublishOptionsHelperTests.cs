/*
 * Checks that AddPublishOption, given an options string already holding the layout filename format
 * switch in lower case, sets the new value for that switch.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using Xunit;

namespace Enterprise.Tests.Contracts
{
    public class PublishOptionsHelperTests
    {
        [Fact]
        public void AddedValueReplacesTheSwitchWrittenInOtherCase()
        {
            string options = PublishOptionsHelper.AddPublishOption("_layoutfilenameformat_", PublishOption.LayoutFilenameFormat, "Number-Sheet");

            // A read back of the switch must give exactly the added value.
            Assert.Equal("Number-Sheet", PublishOptionsHelper.GetPublishOptionString(options, PublishOption.LayoutFilenameFormat));
        }
    }
}
