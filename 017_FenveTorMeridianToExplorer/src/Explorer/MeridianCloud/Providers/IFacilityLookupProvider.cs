/*
 * Looks up codes for regions and plants from a region label.
 */
namespace FenveTor.MeridianToExplorer.Explorer.MeridianCloud.Providers
{
    public interface IFacilityLookupProvider
    {
        string GetCodeForRegion(string regionLabel);

        string GetCodeForPlant(string regionLabel);
    }
}
