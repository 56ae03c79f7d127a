using System;
using System.Web;
using System.Collections.Generic;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.Owin.Security.OpenIdConnect;
using Microsoft.Owin.Security.Cookies;
using FenveTor.EnterpriseService.Contracts;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.AuditTrail;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;
using FenveTor.Hyperion.Business.WebApi;
using FenveTor.Hyperion.Supports;
using FenveTor.Explorer.Common.BusinessObjects.Layouts.Navigations;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Layouts;
using FenveTor.Supports;
using FenveTor.SiteCache.Api.Client;
using ExcelDataReader;
using System.Security.Claims;
using FenveTor.EnterpriseService.TaskManagement.TaskModels;
using static System.String;

namespace FenveTor.Hyperion.LocalDtos
{
    #region AdministrationPropertyDefinition class

    /// <summary>
    /// This class encapsulates the property definition displayed in the Metadata Report.
    /// </summary>
    [Serializable]
    public class AdministrationPropertyDefinition
    {
        #region Public

        #region PropertyDescription

        /// <summary>
        /// Gets or sets the name of the property.
        /// </summary>
        public string Name { get; set; }


        /// <summary>
        /// Gets or sets the localized name of the property.
        /// </summary>
        public string DisplayName { get; set; }


        /// <summary>
        /// Gets or sets the data type of the property.
        /// </summary>
        public DataType DataType { get; set; }


        /// <summary>
        /// Gets or sets the property set where the property should be visualized
        /// </summary>
        public PropertySet PropertySet { get; set; }
        /// <summary>
        /// Both set values fall back to an empty string when no property set is assigned, so the
        /// client never gets null.
        /// </summary>
        public string PropertySetDisplayName =>
        PropertySet != null ? PropertySet.DisplayName : string.Empty;
        public string PropertySetName =>
            PropertySet != null ? PropertySet.Name : string.Empty;


        /// <summary>
        /// Gets or sets if the property is Indexed or not.
        /// </summary>
        public bool IsIndexed { get; set; }


        /// <summary>
        /// Gets or sets if the property is included in Full Text or not.
        /// </summary>
        public bool IncludeInFullTextIndex { get; set; }


        /// <summary>
        /// Gets or sets the type of the property.
        /// </summary>
        public PropertyType PropertyType { get; set; }

        #endregion

        #endregion
    }

    #endregion

    #region AdministrationViewSchema class

    [Serializable]
    public class AdministrationViewSchema : ClientViewSchema
    {
        public string ImageName { get; set; }
        public bool IsDocumentView { get; set; }
        public bool IsAreaView { get; set; }
    }

    #endregion

    #region AdminLayoutInfo & AdminLayoutMetadata

    /// <summary>
    /// Describes one layout copy. TimeStamp, TimeTick and the Dt* and Days to Secs parts are set
    /// independently, and nothing here keeps them consistent. All numbers start at zero.
    /// </summary>
    [Serializable]
    public class AdminLayoutMetadata
    {
        public AdminLayoutMetadata()
        {
        }

        public string UserName { get; set; }
        public string TimeStamp { get; set; }
        public long TimeTick { get; set; }
        public string MachineName { get; set; }
        public bool HasRecord { get; set; }
        public bool LayoutIsDirty { get; set; }
        public int DtYears { get; set; }
        public int DtMonths { get; set; }
        public int DtDays { get; set; }
        public int DtHours { get; set; }
        public int DtMins { get; set; }
        public int DtSecs { get; set; }
        public int DtMilSecs { get; set; }

        public int Days { get; set; }
        public int Hours { get; set; }
        public int Mins { get; set; }
        public int Secs { get; set; }
    }
    /// <summary>
    /// None of these members are initialized, so each is null until a caller assigns it.
    /// </summary>
    [Serializable]
    public class AdminLayoutInfo
    {
        public AdminLayoutInfo() { }


        public List<AdministrationViewSchema> Views { get; set; }
        public AdminLayoutMetadataDTO Status { get; set; }
        public List<RepositoryDescriptor> Repositories { get; set; }
        public LayoutModificationTrackDto LockInfo { get; set; }
    }
    /// <summary>
    /// Holds two layout copies, the one being edited and the one in production. Either may be null
    /// when it was not filled.
    /// </summary>
    [Serializable]
    public class AdminLayoutMetadataDTO
    {
        public AdminLayoutMetadataDTO() { }

        public AdminLayoutMetadata UnderChange { get; set; }
        public AdminLayoutMetadata Production { get; set; }
    }

    #endregion

    #region Admin_Type_Page (AdminPageSchemaWrapper & AdminPageTypeMapBinding)

    /// <summary>
    /// The lists here are not created by default and stay null until set.
    /// </summary>
    [Serializable]
    public class AdminPageSchemaWrapper
    {
        public string PageCaption { get; set; }
        public string PageType { get; set; }

        public List<string> PropertyNames { get; set; }
        public string URL { get; set; }
        public bool ShowViewer { get; set; }
        public bool ShowGrid { get; set; }
        public bool ShowThumbnailOnly { get; set; }
        public bool ShowWAContent { get; set; }
        public bool ShowFeedbackInformation { get; set; }
        public List<string> HiddenDocRefTypeNames { get; set; }
        public List<string> HiddenForViews { get; set; }
    }
    [Serializable]
    public class AdminPageTypeMapBinding
    {
        /// <summary>
        /// PageNames starts empty, so names can be added without a null check.
        /// </summary>
        public AdminPageTypeMapBinding()
        {
            PageNames = new List<string>();
        }

        public string TypeName { get; set; }
        public string DisplayName { get; set; }
        public List<string> PageNames { get; set; }

    }

    #endregion

    #region AdminPropertyBrowserSchema

    [Serializable]
    public class AdminPropertyBrowserSchema : PropertyBrowserSchema
    {
        /// <summary>
        /// A new schema always starts unselected. NameBeforeEditingAtClient stays null until
        /// assigned.
        /// </summary>
        public AdminPropertyBrowserSchema() : base()
        {
            IsSelected = false;
        }

        public string NameBeforeEditingAtClient { get; set; }
        public bool IsSelected { get; set; }
    }

    #endregion

    #region AdminQueryAggregation

    [Serializable]
    public class AdminQueryAggregation
    {
        /// <summary>
        /// All three query lists start empty, so a repository with no queries still serializes as
        /// lists. RepositoryName stays null until set.
        /// </summary>
        public AdminQueryAggregation()
        {
            DocumentQueries = new List<AdminQueryDefinition>();
            ObjectTagQueries = new List<AdminQueryDefinition>();
            AreaQueries = new List<AdminQueryDefinition>();
        }

        public string RepositoryName { get; set; }
        public List<AdminQueryDefinition> DocumentQueries { get; set; }
        public List<AdminQueryDefinition> ObjectTagQueries { get; set; }
        public List<AdminQueryDefinition> AreaQueries { get; set; }
    }

    #endregion
}
