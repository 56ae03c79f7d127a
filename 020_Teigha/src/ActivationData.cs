/// <summary>
/// Holds the user info and signature strings that Services passes to Globals.odActivate.
/// </summary>
public sealed class ActivationData
{
    public const string userInfo = "YOUR_ACTIVATION_USER_INFO";
    public const string userSignature = "YOUR_ACTIVATION_USER_SIGNATURE";
}
