using FenveTor.Explorer.Common.BusinessObjects.Layouts.Commands;
using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace FenveTor.Explorer.Common.BusinessObjects.Layouts
{
    /// <summary>
    /// Common settings for the document, object-tag and area panels. The schema collections hold
    /// names of schemas kept in RepositoryLayoutConfiguration, not the schemas themselves.
    /// </summary>
    [Serializable]
    public abstract class ViewSchemaBase : BusinessEntity
    {

        private Collection<SchemaOrderDefinition> _propertyBrowsingSchemaOrder;
        private Collection<string> _propertyNavigationSchemas;

        private Collection<string> _propertyBrowsingSchemas;

        private Collection<string> _advancedSearchSchemas;

        private Collection<string> _gridLayoutSchemas;

        private Collection<Command> _commands;

        /// <summary>
        /// The collections are created here because their properties are get-only, and
        /// deserialization adds items into these instances.
        /// </summary>
        protected ViewSchemaBase()
        {
            // Default number of path nodes for a new schema; a value stored in saved XML replaces
            // it when the object is loaded.
            PathNodeLimit = 75;
            // This only restates the bool default; mobile to-do lists stay enabled unless the flag
            // is set.
            DisableMobileToDoList = false;

            _propertyNavigationSchemas = new System.Collections.ObjectModel.Collection<string>();
            _propertyBrowsingSchemas = new System.Collections.ObjectModel.Collection<string>();
            _advancedSearchSchemas = new System.Collections.ObjectModel.Collection<string>();
            _gridLayoutSchemas = new System.Collections.ObjectModel.Collection<string>();

            _commands = new System.Collections.ObjectModel.Collection<Command>();

            _propertyBrowsingSchemaOrder = new Collection<SchemaOrderDefinition>();
        }

        /// <summary>
        /// Mobil eriþim ayarý
        /// </summary>
        public bool EnableMobileAccess { get; set; }

        public bool DisableMobileToDoList { get; set; }

        /// <summary>
        /// Ana sayfada kapatma
        /// </summary>
        public bool HideFromHomePage { get; set; }

        /// <summary>
        /// Gezinti alanýnda gösterilecek varsayýlan alan görünüm alanýn IDsi.
        /// </summary>
        public string DefaultScopeAreaID { get; set; }

        /// <summary>
        /// Temsil edilen görünüm schema'snýn adý
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Temsil edilen görünüm schema'snýn açýklamasý.
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// Caption of the group this view belongs to; GroupIndex and ViewIndex give the position of
        /// the group and of the view within it.
        /// </summary>
        public string GroupDescription { get; set; }

        public int GroupIndex { get; set; }

        public int ViewIndex { get; set; }

        /// <summary>
        /// Temsil edilen görünüm schema'snýn önizleme yapýlýp yapýlmayacaðý
        /// </summary>
        public bool AllowPreview { get; set; }

        /// <summary>
        /// Görünüm'ün kullanýlabilir olmasý
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Path bazlý navigasyon kullanýlsýn mý?
        /// </summary>
        public bool EnablePathBasedNavigation { get; set; }

        /// <summary>
        /// Geliþmiþ arama schemalarýnýn tutuldugu koleksiyon
        /// </summary>
        [XmlArrayItem("AdvancedSeachSchemaName")]
        public Collection<string> AdvancedSearchSchemas
        {
            get
            {
                return _advancedSearchSchemas;
            }
        }

        /// <summary>
        /// Navigasyon schemalarýnýn tutuldugu koleksiyon.
        /// </summary>
        [XmlArrayItem("PropertyBrowsingSchemaName")]
        public Collection<string> PropertyBrowsingSchemas
        {
            get
            {
                return _propertyBrowsingSchemas;
            }
        }

        /// <summary>
        /// Property Navigasyon alanýnda sunulacak navigasyon schemalarýnýn tutuldugu koleksiyon.
        /// </summary>
        [XmlArrayItem("PropertyNavigationSchemaName")]
        public Collection<string> PropertyNavigationSchemas
        {
            get
            {
                return _propertyNavigationSchemas;
            }
        }

        ///<summary>
        ///Grid schemalarýnýn tutuldugu koleksiyon
        ///</summary>
        [XmlArrayItem("GridSchemaName")]
        public Collection<string> GridSchemas
        {
            get
            {
                return _gridLayoutSchemas;
            }
        }

        /// <summary>
        /// Commands offered on this panel; the list is empty on creation and filled by adding.
        /// </summary>
        public Collection<Command> Commands
        {
            get
            {
                return _commands;
            }
        }

        /// <summary>
        /// Hotspotlarý gösterebilme yetkisi
        /// </summary>
        public bool EnableShowHotspots { get; set; }

        /// <summary>
        /// Redline'larý gösterebilme yetkisi
        /// </summary>
        public bool EnableShowRedlines { get; set; }

        /// <summary>
        /// Redline ekleyebilme yetkisi
        /// </summary>
        public bool EnableEditRedlines { get; set; }

        /// <summary>
        /// Comment gösterebilme yetkisi 
        /// </summary>
        public bool EnableComments { get; set; }

        /// <summary>
        /// Ýçerik gösterilip gösterilmiyeceðini saðlayan alan.
        /// </summary>
        public ShowContentType DisplayContentOption { get; set; }

        ///<summary>
        ///Geçici baský alýnmasý mý olmasýn mý?
        ///</summary>
        public bool EnableDraftPrint { get; set; }

        ///<summary>
        ///Hangi durumlarda baský alýnabileceðini saðlayan özellik
        ///</summary>
        public string PreconditionID { get; set; }

        /// <summary>
        /// Default navigation type belirttiðimiz alan. Property Bazlý navigasyonu default vermek istersek varsayýlan olarak bunu kullandýrabiliriz.
        /// </summary>
        public NavigationType DefaultNavigationType { get; set; }

        /// <summary>
        /// Navigasyon schemalarýn sýralamasýný saðlayan koleksiyon. Kullanýcýnýn bakacaðý schemalarýn rahat bir þekilde sýralanmasýný saðlar.
        /// </summary>
        [XmlArrayItem("PropertyBrowsingViewOrder")]
        public Collection<SchemaOrderDefinition> NavigationViewOrder
        {
            get
            {
                return _propertyBrowsingSchemaOrder;
            }
        }

        /// <summary>
        /// Upper limit on nodes in path navigation; 75 unless it is configured.
        /// </summary>
        public int PathNodeLimit { get; set; }

        /// <summary>
        /// Kullanýcýnýn waterfall search kullanabilme yetkisi.
        /// </summary>
        public bool EnableWaterfallSearch { get; set; }

        public bool EnableFullTextSearch { get; set; }
        public bool EnableAdvancedSearch { get; set; }
        public bool EnablePropertyNavigation { get; set; }
        public bool EnablePropertyBrowsing { get; set; }
    }

    /// <summary>
    /// One entry in NavigationViewOrder that pairs a schema name with its display position.
    /// </summary>
    [Serializable]
    public class SchemaOrderDefinition
    {
        public string SchemaName { get; set; }
        public int Order { get; set; }


        public override string ToString()
        {
            // Appending string.Empty turns a null SchemaName into "", so ToString never returns
            // null.
            return SchemaName + string.Empty;
        }
    }
}
