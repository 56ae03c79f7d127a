/// <summary>
/// Activation data for the drawing library.
/// </summary>
public sealed class ActivationData
{
    /// <summary>
    /// Passed to the library activation call in MySystemServices.
    /// </summary>
    public const string userInfo = "<ODA_USER_INFO>";
    public const string userSignature = "<ODA_USER_SIGNATURE>";
}
