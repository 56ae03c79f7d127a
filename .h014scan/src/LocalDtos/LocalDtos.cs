using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;
using FenveTor.Explorer.Common.BusinessObjects.Items;
using FenveTor.Explorer.Common.BusinessObjects.Layouts;
using FenveTor.Explorer.Common.BusinessObjects.Layouts.Navigations;
using FenveTor.Explorer.Common.BusinessObjects.Layouts.Results;
using FenveTor.Hyperion.Business;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace FenveTor.Hyperion.LocalDtos
{
    [Serializable]
    public class AdminQueryDefinition
    {
        public AdminQueryDefinition()
        {
            // These start as empty lists so a fresh or deserialized instance never exposes null
            // collections. ConvertToClient can still overwrite them with null.
            RAW_ROWS = new List<PLEASE_DONT_USE_THIS_EXCEPT_CONFIG_WEBCLIENT_PROPERTY>();
            RAW_GROUPS = new List<PLEASE_DONT_USE_THIS_EXCEPT_CONFIG_WEBCLIENT_GROUP>();
        }

        public string Name { get; set; }

        public string DisplayName { get; set; }

        public bool IsSystemDefinedQuery { get; set; }

        public bool IsTemplateQuery { get; set; }

        public bool IsReferenced { get; set; }

        public string RAW_EXPRESSION_USED_BY_CLIENT_ONLY_2012 { get; set; }

        public List<PLEASE_DONT_USE_THIS_EXCEPT_CONFIG_WEBCLIENT_PROPERTY> RAW_ROWS { get; set; }

        public List<PLEASE_DONT_USE_THIS_EXCEPT_CONFIG_WEBCLIENT_GROUP> RAW_GROUPS { get; set; }

        /// <summary>
        /// Sets every field except IsReferenced, which stays false on each result. The object
        /// initializer runs after the constructor, so a null RAW_GROUPS or RAW_ROWS on the query
        /// replaces the constructor's empty lists with null. The parsed Expression is not carried
        /// over, and the client receives only the raw string.
        /// </summary>
        public static AdminQueryDefinition ConvertToClient(QueryDefinition query)
        {
            return new AdminQueryDefinition()
            {
                Name = query.Name,
                DisplayName = query.DisplayName,
                IsSystemDefinedQuery = query.IsSystemDefinedQuery,
                IsTemplateQuery = query.IsTemplateQuery,
                RAW_EXPRESSION_USED_BY_CLIENT_ONLY_2012 = query.RAW_EXPRESSION_USED_BY_CLIENT_ONLY_2012,
                RAW_GROUPS = query.RAW_GROUPS,
                RAW_ROWS = query.RAW_ROWS,
            };
        }

        /// <summary>
        /// The new() constraint lets the caller pick the concrete QueryDefinition subtype to build.
        /// This method creates that instance and fills it from the client DTO.
        /// </summary>
        public static TQueryDefinition ConvertToServer<TQueryDefinition>(AdminQueryDefinition aq) where TQueryDefinition : QueryDefinition, new()
        {
            TQueryDefinition query = new TQueryDefinition();
            Expression expr = null;
            // The parsed Expression is the only value derived here. Everything else is copied
            // field by field from the DTO. The raw string is also kept on the query, so the text
            // and the parsed form arrive on the server together.
            Expression.TryParse(aq.RAW_EXPRESSION_USED_BY_CLIENT_ONLY_2012, out expr);

            query.Name = aq.Name;
            query.DisplayName =  aq.DisplayName;
            query.IsSystemDefinedQuery = aq.IsSystemDefinedQuery;
            query.IsTemplateQuery = aq.IsTemplateQuery;
            query.RAW_EXPRESSION_USED_BY_CLIENT_ONLY_2012 = aq.RAW_EXPRESSION_USED_BY_CLIENT_ONLY_2012;
            // Both lists are assigned by reference, so the returned query and the client DTO share
            // the same list instances. Adding or removing rows through either object changes both.
            query.RAW_GROUPS = aq.RAW_GROUPS;
            query.RAW_ROWS = aq.RAW_ROWS;
            query.Expression = expr;

            return query;
        }
    }

    [Serializable]
    public class AdminSchemaDetailsDTO
    {
        /// <summary>
        /// Only the two page lists are pre-created. GridSchema, AdvancedSearchSchema,
        /// PropertyBasedNavigationSchema and PropertyBrowsingSchemas stay null until they are
        /// assigned, whatever their Enable flag says.
        /// </summary>
        public AdminSchemaDetailsDTO()
        {
            PageSchemas = new List<AdminPageSchemaWrapper>();
            AllTypesPageMap = new List<AdminPageTypeMapBinding>();
        }

        public GridViewSchema GridSchema { get; set; }

        public bool EnablePathBasedNavigation { get; set; }

        public bool EnableWaterfallSearch { get; set; }

        public bool EnableFullTextSearch { get; set; }

        public bool EnableAdvancedSearchSchema { get; set; }

        public AdvancedSearchSchema AdvancedSearchSchema { get; set; }
        
        public bool EnablePropertyNavigation { get; set; }

        public PropertyBasedNavigationSchema PropertyBasedNavigationSchema { get; set; }

        public bool EnablePropertyBrowsing { get; set; }

        public List<AdminPropertyBrowserSchema> PropertyBrowsingSchemas { get; set; }

        public bool EnableDownloadCommand { get; set; }

        public bool EnableDownloadRenditionWithRedlines { get; set; }

        public string DownloadCommandCaption { get; set; }

        public bool EnableWebAccessDownload { get; set; }

        public string WebAccessDownloadCaption { get; set; }

        public bool EnableExcelExportCommand { get; set; }

        public string ExcelExportCommandCaption { get; set; } 

        public bool EnableHyperlinkCommand { get; set; }

        public string HyperlinkCommandCaption { get; set; }

        public string HyperlinkCommandUrl { get; set; }

        public List<AdminPageSchemaWrapper> PageSchemas { get; set; }

        public List<AdminPageTypeMapBinding> AllTypesPageMap { get; set; }

        public string DefaultNavigationOption { get; set; }
    }

    [Serializable]
    public class BrowseTabConfig
    {
        /// <summary>
        /// Each of the three views gets its own CommonViewSettings instance, so changing one view's
        /// columns does not affect the others. Packages default to on and both area-view options to
        /// off. Features and Repository stay null until they are set.
        /// </summary>
        public BrowseTabConfig()
        {
            DocView = new CommonViewSettings();
            TagView = new CommonViewSettings();
            AreaView = new CommonViewSettings(); 
            EnablePackages = true;
            ShowDocumentsInAreaView = false;
            ShowObjectTagsInAreaView = false;
        }

        public CommonViewSettings DocView { get; set; }
        
        public CommonViewSettings TagView { get; set; }
        
        public CommonViewSettings AreaView { get; set; }
        
        public string Repository { get; set; }
        
        public bool EnablePackages { get; set; }

        public ClientFeatures Features { get; set; }

        public bool ShowDocumentsInAreaView { get; set; }

        public bool ShowObjectTagsInAreaView { get; set; }
    }

    [Serializable]
    public class ClientPageDefinition
    {
        /// <summary>
        /// Default Constructor. Sets collections to an empty list.
        /// </summary>
        public ClientPageDefinition()
        {
            Columns = new List<ColumnSchema>();
            Commands = new List<CommandDefinition>();
            HiddenDocRefTypeNames = new List<string>();
            HiddenForViews = new List<string>();
        }

        /// <summary>
        /// Copy Constructor. Copies all scalar properties as is and the items of the collections into new lists.
        /// </summary>
        public ClientPageDefinition(ClientPageDefinition data) : this()
        {
            // The lists are new, but the ColumnSchema and CommandDefinition objects in them are
            // the same instances as in the source. Editing a column on the copy also edits it on
            // the original unless it is replaced by ColumnSchema.Clone(). AddRange throws if a
            // source list is null.
            Columns.AddRange(data.Columns);
            Commands.AddRange(data.Commands);
            PageHeader = data.PageHeader;
            PageID = data.PageID;
            PageName = data.PageName;
            ShowGrid = data.ShowGrid;
            ShowRenditionOnly = data.ShowRenditionOnly;
            ShowThumbnailContent = data.ShowThumbnailContent;
            ShowViewer = data.ShowViewer;
            ShowWAContent = data.ShowWAContent;
            ShowFeedbackInformation = data.ShowFeedbackInformation;
            UseMeridianRedlines = data.UseMeridianRedlines;
            URL = data.URL;
            HiddenDocRefTypeNames.AddRange(data.HiddenDocRefTypeNames);
            HiddenForViews.AddRange(data.HiddenForViews);
        }

        public string PageName { get; set; }

        public string PageHeader { get; set; }

        public string PageID { get; set; }

        public bool ShowGrid { get; set; }

        public bool ShowViewer { get; set; }

        public bool ShowThumbnailContent { get; set; }

        public bool ShowWAContent { get; set; }

        public bool UseMeridianRedlines { get; set; }

        public bool ShowFeedbackInformation { get; set; }

        public bool ShowRenditionOnly { get; set; }

        public string URL { get; set; }

        public List<ColumnSchema> Columns { get; set; }

        public List<CommandDefinition> Commands { get; set; }

        public List<string> HiddenDocRefTypeNames { get; set; }

        public List<string> HiddenForViews { get; set; }
    }

    [Serializable]
    public class ClientSideQueryDefinition
    {
        public ClientSideQueryDefinition()
        {
        }

        public string DisplayName { get; set; }

        public string Name { get; set; }

        public string Preview { get; set; }
    }

    [Serializable]
    public class ClientViewSchema
    {
        /// <summary>
        /// UserGroupNames starts empty rather than null, so callers can add group names without a
        /// null check.
        /// </summary>
        public ClientViewSchema()
        {
            UserGroupNames = new List<string>();
        }

        public bool Enabled { get; set; }

        public bool EnableMobileAccess { get; set; }

        public bool HideFromHomePage { get; set; }

        public bool DefaultView { get; set; }

        public BusinessObjectCategory Category { get; set; }

        public string ViewName { get; set; }

        public string UniqueID { get; set; }

        public string ScopeID { get; set; }

        public string Description { get; set; }

        public string RepositoryName { get; set; }

        public List<string> UserGroupNames { get; set; }

        public string GroupName { get; set; }

        public int __GroupIndex { get; set; }

        public int __ViewIndex { get; set; }

        public bool OpenDocumentView { get; set; }

        public bool OpenObjectTagView { get; set; }

        public bool OpenAreaView { get; set; }
    }

    [Serializable]
    public class ColumnSchema
    {
        public ColumnSchema()
        {
        }

        public bool IsHiddenColumn { get; set; }

        public string PropertyName { get; set; }

        public string Caption { get; set; }
        
        public string GroupName { get; set; }

        public string DataType { get; set; }

        public bool IsHotProperty { get; set; }

        public bool AllowSorting { get; set; }

        public bool IsGroup { get; set; }

        public bool IsImageColumn { get; set; }

        public bool HasFilter { get; set; }

        public bool DisplayInToolTip { get; set; }

        public int ThumbnailWidth { get; set; }

        public int ThumbnailHeight { get; set; }

        /// <summary>
        /// Every property is a value type or an immutable string, so this member-wise copy is fully
        /// independent of the source. A new reference-typed property would need its own copy here
        /// to keep that true.
        /// </summary>
        public ColumnSchema Clone()
        {
            return new ColumnSchema()
            {
                AllowSorting = AllowSorting,
                Caption = Caption,
                GroupName = GroupName,
                DataType = DataType,
                DisplayInToolTip = DisplayInToolTip,
                HasFilter = HasFilter,
                IsGroup = IsGroup,
                IsHiddenColumn = IsHiddenColumn,
                IsHotProperty = IsHotProperty,
                IsImageColumn = IsImageColumn,
                PropertyName = PropertyName,
                ThumbnailHeight = ThumbnailHeight,
                ThumbnailWidth = ThumbnailWidth,
            };
        }
    }

    [Serializable]
    public class CommandDefinition
    {
        public string CommandName { get; set; }

        public string DisplayName { get; set; }

        public string CommandType { get; set; }

        public bool AllowRegularDownload { get; set; }

        public bool AllowDownloadRenditionWithRedlines { get; set; }

        public bool AllowWebAccessDownload { get; set; }

        public string WebAccessDownloadCaption { get; set; }

        public bool SupportsMultiSelect { get; set; }

        public CommandDefinition()
        {
        }
    }

    [Serializable]
    public class CommonViewSettings
    {
        /// <summary>
        /// Comments default to enabled while the license flag defaults to false. Code reading these
        /// must check both, because the defaults alone do not grant comments.
        /// </summary>
        public CommonViewSettings()
        {
            Columns = new List<ColumnSchema>();
            Commands = new List<CommandDefinition>();
            EnableComments = true;
            HasCommentsLicense = false;
        }

        public string Caption { get; set; }

        public bool WaterfallSearchEnabled { get; set; }

        public bool IsDraftPrintEnabled { get; set; }

        public bool IsAuditViewEnabled { get; set; }

        public bool IsEnabled { get; set; }

        public bool AllowPreview { get; set; }

        public List<ColumnSchema> Columns { get; set; }

        public List<CommandDefinition> Commands { get; set; }

        public int ThumbnailWidth { get; set; }

        public int ThumbnailHeight { get; set; }

        public int MediumThumbnailWidth { get; set; }

        public int MediumThumbnailHeight { get; set; }

        public int LargeThumbnailWidth { get; set; }

        public int LargeThumbnailHeight { get; set; }

        public bool EnableComments { get; set; }

        public bool HasCommentsLicense { get; set; }
    }

    [Serializable]
    [XmlInclude(typeof(FavoriteItemDto))]
    public class FavoriteCollectionDto
    {
        public FavoriteCollectionDto()
        {
            DocumentIDCollection = new List<FavoriteItemDto>();
            ObjectTagIDCollection = new List<FavoriteItemDto>();
            AreaIDCollection = new List<FavoriteItemDto>();
        }

        public List<FavoriteItemDto> DocumentIDCollection { get; set; }

        public List<FavoriteItemDto> ObjectTagIDCollection { get; set; }
        
        public List<FavoriteItemDto> AreaIDCollection { get; set; }
    }

    [Serializable]
    public class FavoriteItemDto
    {
        public FavoriteItemDto()
        {
        }

        public string ViewID { get; set; }

        public string ID { get; set; }

        public string Caption { get; set; }

        public string IconCls { get; set; }
    }

    [Serializable]
    public class Hyperlinks
    {
        /// <summary>
        /// Links is not initialized and remains null until it is assigned.
        /// </summary>
        public Hyperlinks()
        {

        }

        public List<LinkDto> Links { get; set; }
    }

    [Serializable]
    public class LinkDto
    {
        public LinkDto()
        {
        }

        public string Url { get; set; }

        public string Caption { get; set; }

        public string ImagePath { get; set; }

        public bool ConfigPage { get; set; }

        public bool ExplorerPage { get; set; }
    }

    public class FullTextSearchSchema : NavigationSchemaBase
    {
        public FullTextSearchSchema()
        {
        }

    }

    [Serializable]
    public class HomePageData
    {
        /// <summary>
        /// Favorites and Links are not created here and remain null unless they are assigned. The
        /// other collections always start empty.
        /// </summary>
        public HomePageData()
        {
            RecentIcons = new List<HyperionIcon>();
            ViewIcons = new List<HyperionIcon>();
            SavedSearchIcons = new List<HyperionSavedSearchIcon>();
            Starred = new List<FavoriteItemDto>();
            AllRepositories = new List<string>();
        }

        public bool ConfigAccessGranted { get; set; }

        public bool ManageImportPackagesGranted { get; set; }

        public List<HyperionIcon> ViewIcons { get; set; }

        public List<HyperionIcon> RecentIcons { get; set; }

        public List<HyperionSavedSearchIcon> SavedSearchIcons { get; set; }

        public FavoriteCollectionDto Favorites { get; set; }

        public List<FavoriteItemDto> Starred { get; set; }

        public List<LinkDto> Links { get; set; }

        public bool DashboardEnabled { get; set; }

        public object ExternalBoards { get; set; }

        public List<string> AllRepositories { get; set; }

        public bool HomePageLargeViewIcons { get; set; }
    }

    [Serializable]
    public class HyperionIcon
    {
        public bool IsFavorite { get; set; }
        public string ImagePath { get; set; }
        public bool IsViewSchema { get; set; }
        public bool HideFromHomePage { get; set; }
        public string UniqueID { get; set; }
        public string ViewName { get; set; }
        public BusinessObjectCategory Category { get; set; }
        public string Description { get; set; }
        public string Repository { get; set; }
        public string GroupName { get; set; }

        public bool OpenDocumentView { get; set; }

        public bool OpenObjectTagView { get; set; }

        public bool OpenAreaView { get; set; }
    }

    [Serializable]
    public class HyperionSavedSearchIcon : HyperionIcon
    {
        public FilterState SavedIcon { get; set; }
    }

    [Serializable]
    public class ImportedLayoutCollection
    {
        /// <summary>
        /// The import result lists are not initialized, so they are null unless the import fills
        /// them.
        /// </summary>
        public List<string> Repositories { get; set; }

        public string ImportErrorMsg { get; set; }

        public bool SuccessFullImportFlag { get; set; }
    }

    [Serializable]
    public class _ImportJobNameAndDisplayName
    {
        public string JobName { get; set; }
        public string DisplayName { get; set; }
    }

    [Serializable]
    public class ImportedJobCollection
    {
        public List<_ImportJobNameAndDisplayName> Jobs { get; set; }

        public string ImportErrorMsg { get; set; }

        public bool SuccessFullImportFlag { get; set; }
    }

    [Serializable]
    public class _ImportProfileNameAndDescription
    {
        public string ProfileName { get; set; }
        public string Description { get; set; }
    }

    [Serializable]
    public class ImportedProfileCollection
    {
        public List<_ImportProfileNameAndDescription> Profiles { get; set; }

        public string ImportErrorMsg { get; set; }

        public bool SuccessFullImportFlag { get; set; }
    }

    [Serializable]
    public class ImportMapping
    {
        public string FromRepositoryName { get; set; }

        public string ToRepositoryName { get; set; }
    }

    [Serializable]
    [XmlInclude(typeof(RepositoryLayoutConfiguration))]
    [XmlInclude(typeof(RepositoryDescriptor))]
    public class LayoutBundle
    {
        public RepositoryDescriptor DbConfig { get; set; }

        public RepositoryLayoutConfiguration Layout { get; set; }
    }

    [Serializable]
    public class NavigationItem
    {
        /// <summary>
        /// The readonly field fixes the list instance for the object's lifetime. The property has
        /// no setter, so callers and deserializers must add to this list rather than replace it.
        /// </summary>
        private readonly List<NavigationViewSchema> _allSchemaNames = new List<NavigationViewSchema>();

        /// <summary>
        /// The area fields start as empty strings, not null, so string operations on them are safe
        /// before any area is set.
        /// </summary>
        public NavigationItem()
        {
            DefaultAreaID = string.Empty;
            DefaultAreaName = string.Empty;
        }

        public NavigationType Type { get; set; }

        public string Caption { get; set; }

        public bool IsDefault { get; set; }

        public List<NavigationViewSchema> AllSchemaNames
        {
            get { return _allSchemaNames; }
        }

        public int AutoCompleteStartsAt { get; set; }

        public bool EnableTagSearch { get; set; }

        public string DefaultAreaID { get; set; }

        public string DefaultAreaName { get; set; }

        public bool NoPreviewInView { get; set; }

        public bool UseSimpleSearch { get; set; }

        public bool CascadeFormSearch { get; set; }
    }

    [Serializable]
    public class NavigationViewSchema
    {
        public NavigationViewSchema()
        {
        }

        public string InternalName { get; set; }

        public string DisplayName { get; set; }
    }

    [Serializable]
    public class PreConditionCollection
    {
        /// <summary>
        /// These lists are created with the object and exposed without setters. They are never
        /// null, and their contents change only through Add and Remove on the returned list.
        /// </summary>
        private List<ClientSideQueryDefinition> _documentQueries = new List<ClientSideQueryDefinition>();
        private List<ClientSideQueryDefinition> _tagQueries = new List<ClientSideQueryDefinition>();
        private List<ClientSideQueryDefinition> _areaQueries = new List<ClientSideQueryDefinition>();

        public PreConditionCollection()
        {
        }

        public string RepositoryName { get; set; }

        public List<ClientSideQueryDefinition> DocumentQueries
        {
            get { return _documentQueries; }
        }

        public List<ClientSideQueryDefinition> ObjectTagQueries
        {
            get { return _tagQueries; }
        }

        public List<ClientSideQueryDefinition> AreaQueries
        {
            get { return _areaQueries; }
        }
    }

    [Serializable]
    public class PropertyValueDto
    {
        public PropertyValueDto()
        {
        }

        public string Name { get; set; }

        // value will always be in string format
        public string Value { get; set; }

        public string Group { get; set; }

        // css for the div that displays the property
        public string Css { get; set; }

        // if there is a glyph symbol to describe the property
        public string Icon { get; set; }

        // if editing of the value is allowed
        public bool AllowEdit { get; set; }
    }

    [Serializable]
    public class FeedbackPageOptionsDto
    {
        /// <summary>
        /// All three lists start empty, so the feedback page can be built without null checks.
        /// MeridianSource stays at its default until it is set.
        /// </summary>
        public FeedbackPageOptionsDto()
        {
            RequestTypes = new List<string>();
            Commands = new List<CommandDefinition>();
            PropertyValues = new List<PropertyValueDto>();
        }

        public List<PropertyValueDto> PropertyValues { get; set; }

        public List<string> RequestTypes { get; set; }

        public string Remark { get; set; }

        public List<CommandDefinition> Commands { get; set; }

        public string ItemGlobalID { get; set; }

        public ImportSource MeridianSource { get; set; }

        public bool UserHasLicense { get; set; }

        public bool FeedbackInfoAvailable { get; set; }
    }

    [Serializable]
    public class PropertyBasedNavigationUnitRows
    {
        public bool Selected { get; set; }
        public object UIDataValue { get; set; }
    }

    [Serializable]
    public class PropertyBasedNavigationUnitState
    {
        /// <summary>
        /// PBNRows starts empty. StoreCount, StoreTotalCount and PanelHeight default to 0 until the
        /// client reports them.
        /// </summary>
        public PropertyBasedNavigationUnitState()
        {
            PBNRows = new List<PropertyBasedNavigationUnitRows>();
        }

        public string PropertyName { get; set; }

        public List<PropertyBasedNavigationUnitRows> PBNRows { get; set; }

        public int StoreCount { get; set; }
        public int StoreTotalCount { get; set; }

        public string SearchText { get; set; }

        public bool ToolbarVisibility { get; set; }

        public int PanelHeight { get; set; }
    }

    #region BCExpClientURLSpec

    [Serializable]
    public class BCExpClientURLSpec
    {
        public string FullURL { get; set; }
        public string QueryString { get; set; }

        //list
        public bool HasListName { get; set; }
        public string DefaultListName { get; set; }
        public bool RestoreRequired { get; set; }
        public string RestoreItemID { get; set; }

        public bool IsolationMode { get; set; }

        //view
        public bool HasViewID { get; set; }
        public List<string> ViewIDColl { get; set; }

        //item
        public bool HasItemID { get; set; }
        public List<string> ItemIDColl { get; set; }

        //other
        public bool ExpressMode { get; set; }
        public bool JumpToFirst { get; set; }
        public bool HideNavigation { get; set; }
        public bool DefaultToThumbnail { get; set; }
        public bool OnlyDocumentContent { get; set; }

        public string FirstViewID { get; set; }

        /// <summary>
        /// All Has... flags default to false, and ViewIDColl and ItemIDColl default to null. Each
        /// collection is only created when it is assigned.
        /// </summary>
        public BCExpClientURLSpec()
        {
        }
    }

    #endregion

    [Serializable]
    public class GridSearchPropertyState
    {
        public GridSearchPropertyState()
        {
        }

        /// <summary>
        /// Under default serializer settings these lower-case names become the field names on the
        /// wire, so renaming any of them changes the shape the client reads and writes.
        /// </summary>
        public FormSearchPropertyState property { get; set; }
        public string propertyName { get; set; }
        public object value { get; set; }
        public string Operator { get; set; }
        public bool isSelected { get; set; }
        public int indentLevel { get; set; }
        public string condOp { get; set; }
    }

    [Serializable]
    public class GridGroup
    {
        public int startRow { get; set; }
        public int endRow { get; set; }

        public GridGroup()
        {
        }
    }

    [Serializable]
    public class FormSearchPropertyState
    {
        public FormSearchPropertyState()
        {
        }

        public bool allowAutoComplete { get; set; }
        public string dataType { get; set; }
        public string defExpression { get; set; }
        public string display { get; set; }
        public bool isDefault { get; set; }
        public string name { get; set; }

        public object UIValue { get; set; }
    }

    [Serializable]
    public class FilterState
    {
        /// <summary>
        /// The four lists start empty. TypeCollection is an array that is not created here, so it
        /// is null until it is set.
        /// </summary>
        public FilterState()
        {
            FormProperties = new List<FormSearchPropertyState>();
            PBNUnits = new List<PropertyBasedNavigationUnitState>();
            Groups = new List<GridGroup>();
            GridProperties = new List<GridSearchPropertyState>();
        }

        public string ViewID { get; set; }
        public string AreaID { get; set; }
        public string UserName { get; set; }
        public string ItemName { get; set; }
        public int Type { get; set; }

        // additional payload
        public string NavViewSchemaName { get; set; }

        public string NavViewTreePath { get; set; }
        public string FolderPath { get; set; }

        public bool SearchInAdvancedGrid { get; set; }

        // form client state
        public List<FormSearchPropertyState> FormProperties { get; set; }

        // group state contains start rows and end rows for all groups on screen
        public List<GridGroup> Groups { get; set; }

        // grid client state
        public List<GridSearchPropertyState> GridProperties { get; set; }

        // folder state
        public List<PropertyBasedNavigationUnitState> PBNUnits { get; set; }

        public string CultureCode { get; set; }

        // client state
        public int[] TypeCollection { get; set; }

        public string ExprNavTree { get; set; }
        public string ExprProperty { get; set; }
        public string ExprAdvanced { get; set; }
        public string ExprFolderPath { get; set; }
        public string FilterRowAdvanced { get; set; }
    }

    [Serializable]
    public class SearchSchema
    {
        public string PropertyName { get; set; }
        public string Caption { get; set; }
        public bool IsDefault { get; set; }
        public bool AllowAutoComplete { get; set; }
        public string DefaultExpression { get; set; }
    }
}
