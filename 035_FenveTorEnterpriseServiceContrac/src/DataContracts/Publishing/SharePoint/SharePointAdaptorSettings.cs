using System.Runtime.Serialization;
using System.Data.SqlClient;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.Meridian;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.SharePoint
{
	/// <summary>
	/// Both Kind members default to Original in the constructor and before deserializing;
	/// OverrideLibraryTitle and OverrideSubsite default to false.
	/// </summary>
	[DataContract(Namespace = Constants.Namespace)]
	public class SharePointAdaptorSettings
	{
		public SharePointAdaptorSettings()
		{
			this.OnDeserializing();
		}

		#region Properties

		/// <summary>
		/// Determines if the library title scheme will change
		/// </summary>
		/// <value>The library title scheme change.</value>
		[DataMember]
		public bool OverrideLibraryTitle { get; set; }

		[DataMember]
		public bool OverrideSubsite { get; set; }

		/// <summary>
		/// Gets or sets Project Property name that contains the Library Title Scheme.
		/// </summary>
		/// <value>The PropertyName for Library Title Scheme.</value>
		[DataMember]
		public string LibraryTitlePropertyName { get; set; }

		/// <summary>
		/// Gets or sets Project Property name that contains the Subsite URL Scheme.
		/// </summary>
		/// <value>The PropertyName for Subsite URL Scheme.</value>
		[DataMember]
		public string SubsitePathPropertyName { get; set; }

		/// <summary>
		/// Gets or sets a value indicating the Project Library creation behavior.
		/// </summary>
		/// <value>The library behavior.</value>
		[DataMember]
		public DocumentLibraryKind DocumentLibrary { get; set; }

		/// <summary>
		/// Determines the behavior of the subsite creation process.
		/// </summary>
		/// <value>The subsite.</value>
		[DataMember]
		public SubsiteKind Subsite { get; set; }


		#endregion

		#region Private Methods

		[OnDeserializing]
		void OnDeserializing(StreamingContext context)
		{
			this.OnDeserializing();
		}

		/// <summary>
		/// Sets defaults before the members are read, because the serializer skips constructors.
		/// </summary>
		private void OnDeserializing()
		{
			this.DocumentLibrary = DocumentLibraryKind.Original;
			this.Subsite = SubsiteKind.Original;
		}

		#endregion
	}
}
