namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Common
{
    /// <summary>
    /// XML namespace of the rendition data contracts.
    /// </summary>
    public static class Namespace
    {
        public const string Name = Constants.Namespace;
    }
}
