using System;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Publishing
{
	/// <summary>
	/// Provides metadata for a <see cref="PublishingModule"/> class.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public class PublishingModuleAttribute : Attribute
	{
		/// <summary>
		/// Gets the category of DMS that this module supports.
		/// </summary>
		public DmsCategory Category { get; private set; }

		/// <summary>
		/// Initializes a new instance of the PublishingModuleAttribute class.
		/// </summary>
		/// <param name="category">Specifies the category of DMS that this module supports.</param>
		public PublishingModuleAttribute(DmsCategory category)
		{
			// Read by reflection to pick a publishing module for a DMS category; AllowMultiple is
			// false, so each module class names one category only.
			this.Category = category;
		}
	}
}
