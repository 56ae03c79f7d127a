namespace IXMEFEN.MeridianEdm.Web.Api.Models.Responses
{
	/// <summary>
	/// Returns the issuer and tenant values a client needs before signing in.
	/// </summary>
	public class GetConfigurationResponse
	{
		/// <summary>
		/// Gets or sets the issuer URI.
		/// </summary>
		/// <value>The issuer URI.</value>
		public string IssuerUri { get; set; }
		/// <summary>
		/// Gets or sets the tenant identifier.
		/// </summary>
		/// <value>The tenant identifier.</value>
		public string TenantId { get; set; }
	}
}
