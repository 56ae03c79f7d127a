// Stand-in for the vault server's COM type library AMEdm (interop assembly FenveTor.IxvoRa.Interop.AMEdm): search.
namespace FenveTor.IxvoRa.Interop.AMEdm
{
    public partial interface IAMDocumentFilter
    {
    }

    public partial interface IAMDocumentFilterEx
    {
    }

    public partial interface IAMGlobalSearchQuery
    {
    }

    public partial interface IAMMultiContextQueryResult
    {
    }

    public partial interface IAMMultiContextQueryResult2 : IAMMultiContextQueryResult
    {
    }

    public partial interface IAMNavigationLevel
    {
    }

    public partial interface IAMNavigationView
    {
    }

    public partial interface IAMNavigationView2 : IAMNavigationView
    {
    }

    public partial interface IAMNavigationView3 : IAMNavigationView2
    {
    }

    public partial interface IAMPropertyFilter
    {
    }

    public partial interface IAMSearchArea
    {
    }

    public partial interface IAMSearchQuery
    {
    }

    public partial interface IAMSelection
    {
    }

    public partial interface IAMStoredSearchQuery
    {
    }

    /// <summary>Coclass interface of AMNavigationViewClass.</summary>
    public partial interface AMNavigationView : IAMNavigationView3
    {
    }

    /// <summary>Coclass interface of AMSelectionClass.</summary>
    public partial interface AMSelection : IAMSelection
    {
    }
}
