// Stand-in for the vault server's COM type library AMEdm (interop assembly FenveTor.IxvoRa.Interop.AMEdm): search.
// Only the members that the program's code uses; the type library's GUIDs and DispIds are not known
// here, so none are given.
namespace FenveTor.IxvoRa.Interop.AMEdm
{
    /// <summary>Coclass interface of AMGlobalSearchQueryClass.</summary>
    public partial interface AMGlobalSearchQuery : IAMGlobalSearchQuery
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

    public partial interface IAMDocumentFilter
    {
    }

    public partial interface IAMDocumentFilterEx
    {
        bool LogicalOR { get; set; }
    }

    public partial interface IAMGlobalSearchQuery : IAMStoredSearchQuery
    {
        bool CanEditPropertyFilters { get; set; }
        string CaptionString { get; set; }
        string ChangeName { get; set; }
        object ColumnPropertyDefCollection { get; }
        bool ContextGlobal { get; set; }
        int DefaultQuickSearchOp { get; set; }
        bool EnableQuickSearch { get; set; }
        string Name { get; }
        bool Published { get; set; }
        bool ShowPropertyFilters { get; set; }
        int SortOn { get; set; }
    }

    public partial interface IAMMultiContextQueryResult
    {
    }

    public partial interface IAMMultiContextQueryResult2 : IAMMultiContextQueryResult
    {
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection GetAllWorkAreas();
        FenveTor.IxvoRa.Interop.AMOm.AMTableViewROCollection GetDocuments(string contextID);
        FenveTor.IxvoRa.Interop.AMOm.AMTableViewROCollection GetDocuments2(string contextID);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection GetRestrictedWorkAreas();
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection GetWorkAreas(string parentContextID);
    }

    public partial interface IAMNavigationLevel
    {
        string DisplayName { get; set; }
        string ID { get; }
        int IconIndex { get; set; }
        bool IncludeNotCategorised { get; set; }
        bool IsLastLevel { get; }
        string Name { get; }
        IAMNavigationLevel NextLevel { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection Properties { get; }
    }

    public partial interface IAMNavigationView
    {
    }

    public partial interface IAMNavigationView2 : IAMNavigationView
    {
        object GetLevel(string objectID);
        object GetPropertyFilter(string objectID);
        object NewLevel(string name);
        object NewPropertyFilter(string name);
        bool AllowHistoryMode { get; set; }
        string ChangeName { get; set; }
        object ColumnPropertyDefCollection { get; }
        string DisplayName { get; set; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection DocumentTypeFilters { get; }
        object FirstLevel { get; }
        string ID { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection Levels { get; }
        string Name { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection PropertyFilters { get; }
        bool ShowOutOfScopeDocs { get; set; }
    }

    public partial interface IAMNavigationView3 : IAMNavigationView2
    {
        bool FlexibleDepth { get; }
    }

    public partial interface IAMPropertyFilter
    {
        string DisplayName { get; set; }
        string ID { get; }
        string Name { get; }
        int Operator { get; set; }
        FenveTor.IxvoRa.Interop.AMOm.DAMPropertyDef2 Property { get; set; }
        object Value { get; set; }
    }

    public partial interface IAMReport
    {
        int CalculatedColumns { get; set; }
        string ChangeName { get; set; }
        object ColumnPropertyDefCollection { get; }
        AMGlobalSearchQuery DefaultSearchQuery { get; set; }
        string DisplayName { get; set; }
        string FooterExpression { get; set; }
        string HeaderExpression { get; set; }
        string ID { get; }
        string NameExpression { get; set; }
        string Name { get; }
        string QuoteChar { get; set; }
        string RowExpression { get; set; }
        string SeparatorChar { get; set; }
        int SortOn { get; set; }
    }

    public partial interface IAMSearchArea
    {
        void LimitSearchArea(int p1, string folderPath);
        int SearchAreaLimit { get; }
        string SearchFolderPath { get; }
    }

    public partial interface IAMSearchQuery
    {
        object GetPropertyFilter(string objectID);
        object NewPropertyFilter(string name);
        string DisplayNameWildCard { get; set; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection DocumentTypeFilters { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection PropertyFilters { get; }
        bool ShowOutOfScopeDocs { get; set; }
    }

    public partial interface IAMSelection
    {
        void CrossSection(AMSelection p1);
        void Merge(AMSelection p1);
        void Subtract(AMSelection p1);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection get_Documents(object p1, int p2);
        string DisplayName { get; set; }
        string ID { get; }
        string Name { get; }
    }

    public partial interface IAMStoredSearchQuery : IAMSearchQuery
    {
        string DisplayName { get; set; }
        string ID { get; }
        string Name { get; }
    }

    public partial interface IAMFilterChangedDocuments
    {
        System.DateTime OnlyIncludeDocumentsChangedSince { get; set; }
    }
}
