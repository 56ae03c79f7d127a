/*
 * Holds the claim type string that carries a user's domain name.
 */
namespace IXMEFEN.MeridianEdm.Web.Api.Security
{
	public static class EdmClaimTypes
	{
		public const string UserDomainName = "domain_name";
	}
}
