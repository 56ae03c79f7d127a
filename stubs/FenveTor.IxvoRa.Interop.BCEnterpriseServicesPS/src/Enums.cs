// Stand-in for the vault's enterprise-services COM type library BCEnterpriseServicesPS (interop assembly FenveTor.IxvoRa.Interop.BCEnterpriseServicesPS): enums.
namespace FenveTor.IxvoRa.Interop.BCEnterpriseServicesPS
{
    public enum BCAS_APP_TYPE
    {
    }
}
