// Stand-in for the vault's enterprise-services COM type library BCEnterpriseServicesPS (interop assembly FenveTor.IxvoRa.Interop.BCEnterpriseServicesPS): interfaces.
namespace FenveTor.IxvoRa.Interop.BCEnterpriseServicesPS
{
    public partial interface IBCAnalyticsEvent
    {
    }

    public partial interface IBCAnalyticsService
    {
    }

    public partial interface IBCAuditTrailer
    {
    }

    public partial interface IBCAuditTrailer2 : IBCAuditTrailer
    {
    }

    public partial interface IBCNotificationsManager
    {
    }

    public partial interface IBCNotificationsManager2 : IBCNotificationsManager
    {
    }

    public partial interface IBCPortalExportQueue
    {
    }

    public partial interface IBCPortalExportQueue2 : IBCPortalExportQueue
    {
    }

    public partial interface IBCPortalExportQueue3 : IBCPortalExportQueue2
    {
    }

    public partial interface IBCRenderingConfigurationService
    {
    }

    public partial interface _IBCPortalDocumentService
    {
    }
}
