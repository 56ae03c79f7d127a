/*
 * Plain public-field record holding an item's ID, name, option strings and priority.
 */
namespace FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.ItemProvider
{
	public class PublishSourceItemProviderItem
	{
		public string ItemID;

		public string Name;

		public string PublishOptions;

		public string RenderOptions;

		public int Priority;
	}

}
