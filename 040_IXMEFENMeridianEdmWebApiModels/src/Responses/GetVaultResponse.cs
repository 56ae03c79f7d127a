namespace IXMEFEN.MeridianEdm.Web.Api.Models.Responses
{
	/// <summary>
	/// Id and VaultId are distinct: the first identifies a revision, the second the vault itself.
	/// </summary>
	public class GetVaultResponse
	{
		/// <summary>
		/// The revision identifier of the vault
		/// </summary>
        public string Id { get; set; }
		/// <summary>
		/// The guid identifier of the vault
		/// </summary>
		public string VaultId { get; set; }

		public string Name { get; set; }
	}
}
