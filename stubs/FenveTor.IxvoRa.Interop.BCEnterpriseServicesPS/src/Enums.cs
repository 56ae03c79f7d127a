// Stand-in for the vault's enterprise-services COM type library BCEnterpriseServicesPS (interop assembly FenveTor.IxvoRa.Interop.BCEnterpriseServicesPS): enums.
// Only the members that the program's code uses; the type library's GUIDs and DispIds are not known
// here, so none are given.
namespace FenveTor.IxvoRa.Interop.BCEnterpriseServicesPS
{
    public enum BCAS_APP_TYPE
    {
    }
}
