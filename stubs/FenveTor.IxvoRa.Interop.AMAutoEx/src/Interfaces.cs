// Stand-in for the vault's COM type library AMAutoEx (interop assembly FenveTor.IxvoRa.Interop.AMAutoEx): interfaces.
namespace FenveTor.IxvoRa.Interop.AMAutoEx
{
    public partial interface IAEDbPool
    {
    }

    /// <summary>Coclass interface of AEDbPoolClass.</summary>
    public partial interface AEDbPool : IAEDbPool
    {
    }

    public partial interface IAELookupListDesigner
    {
    }

    public partial interface IAEMetaData2
    {
    }

    public partial interface IAEMetaData5 : IAEMetaData2
    {
    }

    public partial interface IAEMetaData6 : IAEMetaData5
    {
    }

    public partial interface IAEMetaData8 : IAEMetaData6
    {
    }

    public partial interface IAEMetaData9 : IAEMetaData8
    {
    }

    public partial interface IAENotification
    {
    }

    public partial interface IAENotificationProfile
    {
    }

    public partial interface IAENotificationProfile2 : IAENotificationProfile
    {
    }

    public partial interface IAEProperty
    {
    }

    public partial interface IAEWFDefDesigner
    {
    }

    public partial interface IAEWFDefDesigner2 : IAEWFDefDesigner
    {
    }

    public partial interface IAEWFTransition4
    {
    }

    public partial interface IAEWFTransitionDesigner7
    {
    }

    /// <summary>Coclass interface of IAExtensionDesigner6Class.</summary>
    public partial interface IAExtensionDesigner6
    {
    }
}
