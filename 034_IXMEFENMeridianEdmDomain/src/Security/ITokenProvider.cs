namespace IXMEFEN.MeridianEdm.Domain.Security
{
    /// <summary>
    /// Supplies the bearer token sent with calls to the vault's web services.
    /// </summary>
    public interface ITokenProvider
    {
        string GetToken();
    }
}
