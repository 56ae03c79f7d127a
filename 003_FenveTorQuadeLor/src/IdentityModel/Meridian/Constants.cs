namespace IdentityModel.Meridian.Constants
{
    /// <summary>
    /// Claims that name the signed-in user, in the order they are tried.
    /// </summary>
    public static class UserClaimTypes
    {
        public static readonly string[] DisplayOrder = { "preferred_username", "email", "name", "sub" };
    }

    /// <summary>
    /// Names under the QuadeLor registry key.
    /// </summary>
    public static class QuadeLorRegistry
    {
        public const string KeyPath = @"SOFTWARE\Teldavio\AutoManager Meridian\CurrentVersion\QuadeLor";
        public const string AuthProvider = "AuthProvider";
        public const string TokensSubKey = "Tokens";
    }
}
