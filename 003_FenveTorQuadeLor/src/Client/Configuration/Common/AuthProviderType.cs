/*
 * Lists the sign-in providers; Unknown, being first, is the enum's default value.
 */
namespace FenveTor.QuadeLor.Client.Configuration.Common
{
    public enum AuthProviderType
    {
        Unknown,
        IXMEFEN,
        Okta
    }
}
