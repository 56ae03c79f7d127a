namespace IXMEFEN.MeridianEdm.Web.Api.Models.Requests
{
	/// <summary>
	/// Describes the client application and device; every field is free text and optional.
	/// </summary>
	public class PostVersionRequest
	{
		/// <summary>
		/// Gets or sets the version of the application.
		/// </summary>
		public string ApplicationVersion { get; set; }

		/// <summary>
		/// Gets or sets the name of the application.
		/// </summary>
		/// <value>The name of the application.</value>
		public string ApplicationName { get; set; }
		/// <summary>
		/// Gets or sets the device os.
		/// </summary>
		/// <value>The device os.</value>
		public string DeviceOs { get; set; }
		/// <summary>
		/// Gets or sets the device version.
		/// </summary>
		/// <value>The device version.</value>
		public string DeviceVersion { get; set; }

		/// <summary>
		/// Gets or sets the device information.
		/// </summary>
		/// <value>The device information.</value>
		public string DeviceInfo { get; set; }
	}
}
