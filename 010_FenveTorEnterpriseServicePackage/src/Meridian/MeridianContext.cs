/*
 * Carries the server, vault and project ID used to open a repository, and prints as Vault@Server.
 */
namespace FenveTor.EnterpriseService.Packages.Meridian
{
	public class MeridianContext
	{
		public string Server { get; set; }

		public string Vault { get; set; }

		public string ProjectID { get; set; }

		public override string ToString()
		{
			return $"{this.Vault}@{this.Server}";
		}
	}
}
