using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace FenveTor.Explorer.Common.BusinessObjects.Layouts
{
    /// <summary>
    /// Repository görünümlerini tanýmlayan sýnýf
    /// </summary>
    [Serializable]
    public class RepositoryView : RepositoryViewBase
    {
        /// <summary>
        /// A new view starts with all three panel schemas present, an empty group list and packages
        /// enabled, so callers can configure it without null checks.
        /// </summary>
        public RepositoryView()
        {
            // The panel schemas keep ViewSchemaBase defaults, so Enabled is false and Description
            // stays empty until set.
            DocumentViewSchema = new DocumentViewSchema();
            ObjectTagViewSchema = new ObjectTagViewSchema();
            AreaViewSchema = new AreaViewSchema();
            Groups = new List<EnterpriseUserGroup>();
            PackagesEnabled = true;
        }

        /// <summary>
        ///Görünümün pasif olup olmadýðýný ifade eder 
        /// </summary>
        public bool IsDisabled { get; set; }

        /// <summary>
        /// Görünüme ait açýklama bilgilerini içerir.
        /// </summary>
        public string Description
        {
            // The description is rebuilt on every read from the enabled panel schemas, in the
            // order document, object tag, area, joined with "-". For example, document "Docs" and
            // area "Plants" with object tags disabled give "Docs-Plants".
            get
            {

                // The result is an empty string when no panel schema is enabled.
                StringBuilder sb = new StringBuilder();

                if (DocumentViewSchema != null && DocumentViewSchema.Enabled)
                {
                    sb.Append(DocumentViewSchema.Description);
                }

                if (ObjectTagViewSchema != null && ObjectTagViewSchema.Enabled)
                {
                    // The separator goes in only when something was already appended, so no
                    // leading "-" appears when the first schemas are disabled. A non-null but
                    // empty earlier description leaves sb empty, so no separator is added before
                    // the next one.
                    if (sb.Length > 0)
                        sb.AppendFormat("-");
                    sb.Append(ObjectTagViewSchema.Description);
                }

                if (AreaViewSchema != null && AreaViewSchema.Enabled)
                {
                    if (sb.Length > 0)
                        sb.AppendFormat("-");
                    sb.Append(AreaViewSchema.Description);
                }

                return sb.ToString();
            }
        }

        /// <summary>
        /// Dokuman nesne tipi panelleri için ayarlarý içerir.
        /// </summary>
        public DocumentViewSchema DocumentViewSchema { get; set; }

        /// <summary>
        /// Nesne etiket tipi panelleri için ayarlarý içerir.
        /// </summary>
        public ObjectTagViewSchema ObjectTagViewSchema { get; set; }

        /// <summary>
        /// Area nesne tipi panelleri için ayarlarý içerir
        /// </summary>
        public AreaViewSchema AreaViewSchema { get; set; }

        /// <summary>
        /// Görünüme iliþkilendirlmiþ kullanýcý gruplarýný temsil eder
        /// </summary>
        public List<EnterpriseUserGroup> Groups { get; set; }

        /// <summary>
        /// Paket kullanimi için flag
        /// </summary>
        public bool PackagesEnabled { get; set; }

        /// <summary>
        /// Marks this view as the default one; this class does not stop several views from being
        /// marked at once.
        /// </summary>
        public bool DefaultView
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Holds the identity shared by all views: the internal ID and the owning repository name.
    /// </summary>
    [Serializable]
    public class RepositoryViewBase : BusinessEntity
    {
        /// <summary>
        /// Ýç tanýmlayýcý Id bilgisi.
        /// </summary>
        public string InternalID { get; set; }

        /// <summary>
        /// Görünümün hangi Repository'ye ait olduðu.
        /// </summary>
        public string RepositoryName { get; set; }

        public RepositoryViewBase()
            : base()
        {
        }
    }

    /// <summary>
    /// Görünüm gruplarýný temsil eder
    /// </summary>
    [Serializable]
    public class RepositoryViewGroup : BusinessEntity
    {

        /// <summary>
        /// Gruba ait ad bilgisi.
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Grup ile ilgili açýklama bilgileri.
        /// </summary>
        public string Description
        {
            get;
            set;
        }

        public RepositoryViewGroup()
            : base()
        {
        }
    }

    /// <summary>
    /// Links a view name to role names. Roles has no setter and starts empty, so callers add to it
    /// instead of replacing it.
    /// </summary>
    [Serializable]
    public class ViewAccessPrivilege : BusinessEntity
    {
        public string ViewName
        {
            get;
            set;
        }

        public System.Collections.ObjectModel.Collection<string> Roles
        {
            get
            {
                return _roles;
            }
        }
        private System.Collections.ObjectModel.Collection<string> _roles
            = new System.Collections.ObjectModel.Collection<string>();

    }
}
