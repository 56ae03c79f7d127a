using FenveTor.Explorer.Common.BusinessObjects.Layouts.Commands;
using FenveTor.Explorer.Common.BusinessObjects.Layouts.Navigations;
using FenveTor.Explorer.Common.BusinessObjects.Layouts.PropertyPages;
using FenveTor.Explorer.Common.BusinessObjects.Layouts.Results;
using System;
using System.Collections.Generic;

namespace FenveTor.Explorer.Common.BusinessObjects.Layouts
{
    /// <summary>
    /// Root layout object for one repository: the views, the per-kind screen schemas (documents,
    /// object tags and areas), and the type-to-page and type-to-command maps.
    /// </summary>
    [Serializable]
    public partial class RepositoryLayoutConfiguration : BusinessEntity
	{
		/// <summary>
		/// The collections come in document, object-tag and area triples, so a new schema kind
		/// needs a field, constructor initialisation and a get-only property for all three kinds.
		/// </summary>
		private List<GridViewSchema> _documentResultSchemas;
	    private List<GridViewSchema> _objecttagResultSchemas;
	    private List<GridViewSchema> _areaResultSchemas;
	    private List<PropertyBasedNavigationSchema> _documentPropertyNavigationSchemas;
		private List<PropertyBasedNavigationSchema> _objecttagPropertyNavigationSchemas;
		private List<PropertyBasedNavigationSchema> _areaPropertyNavigationSchemas;
	    private List<AdvancedSearchSchema> _documentAdvancedSearchSchemas;
	    private List<AdvancedSearchSchema> _objectTagAdvancedSearchSchemas;
	    private List<AdvancedSearchSchema> _areaAdvancedSearchSchemas;
		private List<PropertyBrowserSchema> _areaPropertyBrowserSchemas;
		private List<PropertyBrowserSchema> _documentPropertyBrowserSchemas;
	    private List<PropertyBrowserSchema> _objectTagPropertyBrowserSchemas;
	    private List<PageSchemaBase> _documentPropertyPageSchemas;
        private List<PageSchemaBase> _objectTagPropertyPageSchemas;
        private List<PageSchemaBase> _areaPageSchemas;
		private List<DocumentTypePropertyPageMap> _documentTypePageMapping;
	    private List<ObjectTagTypePropertyPageMap> _objectTagTypePageMapping;
	    private List<AreaTypePropertyPageMap> _areaTypePageMapping;
        private List<DocumentTypeCommandMap> _documentTypeCommandMapping;
        private List<ObjectTagTypeCommandMap> _objectTagTypeCommandMapping;
        private List<AreaTypeCommandMap> _areaTypeCommandMapping;
        private List<RepositoryView> _repositoryViews;
                
        /// <summary>
        /// Each new configuration gets a fresh identity, so two layouts built separately never
        /// compare as the same version in IsDepricatedVersion.
        /// </summary>
        public RepositoryLayoutConfiguration()
        {
            InternalUniqueID = Guid.NewGuid().ToString();

            // The lists must exist before deserialization, because their properties have no setter
            // and XmlSerializer fills a get-only collection by adding to the instance the getter
            // returns.
            _repositoryViews = new List<RepositoryView>();
            _documentResultSchemas = new List<GridViewSchema>();
            _objecttagResultSchemas = new List<GridViewSchema>();
            _areaResultSchemas = new List<GridViewSchema>();

			_documentPropertyNavigationSchemas = new List<PropertyBasedNavigationSchema>();
			_objecttagPropertyNavigationSchemas = new List<PropertyBasedNavigationSchema>();
		    _areaPropertyNavigationSchemas = new List<PropertyBasedNavigationSchema>();

			_documentAdvancedSearchSchemas = new List<AdvancedSearchSchema>();
			_objectTagAdvancedSearchSchemas = new List<AdvancedSearchSchema>();
			_areaAdvancedSearchSchemas = new List<AdvancedSearchSchema>();

			_documentPropertyBrowserSchemas = new List<PropertyBrowserSchema>();
			_areaPropertyBrowserSchemas = new List<PropertyBrowserSchema>();
			_objectTagPropertyBrowserSchemas = new List<PropertyBrowserSchema>();

            _documentPropertyPageSchemas = new List<PageSchemaBase>();
            _objectTagPropertyPageSchemas = new List<PageSchemaBase>();
            _areaPageSchemas = new List<PageSchemaBase>();

            _documentTypePageMapping = new List<DocumentTypePropertyPageMap>();
            _objectTagTypePageMapping = new List<ObjectTagTypePropertyPageMap>();
            _areaTypePageMapping = new List<AreaTypePropertyPageMap>();

            _areaPageSchemas = new List<PageSchemaBase>();

            _documentTypeCommandMapping = new List<DocumentTypeCommandMap>();
            _objectTagTypeCommandMapping = new List<ObjectTagTypeCommandMap>();
            _areaTypeCommandMapping = new List<AreaTypeCommandMap>();
        }		        

        /// <summary>
        /// Benzersiz GUID
        /// </summary>
        public string InternalUniqueID { get; set; }
        
        /// <summary>
        /// Layout sahibi depo adýnýn saklandýðý nitelik.
        /// </summary>
        public string RepositoryName { get; set; }

        /// <summary>
        /// Layout'a ait olan görünümlerin saklandýðý nitelik.
        /// </summary>
        public List<RepositoryView> RepositoryViews { get { return _repositoryViews; } }

        /// <summary>
        /// Layout'a ait belge içerik ekranlarý ayarlarýný saklayan nitelik.
        /// </summary>
        public List<PageSchemaBase> DocumentPageSchemas { get { return _documentPropertyPageSchemas; } }

        /// <summary>
        /// Layout'a ait nesne etiketi içerik ekranlarý ayarlarýný saklayan nitelik.
        /// </summary>
        public List<PageSchemaBase> ObjectTagPageSchemas { get { return _objectTagPropertyPageSchemas; } }

        /// <summary>
        /// Layout'a ait görüntüleme alaný içerik ekranlarý ayarlarýný saklayan nitelik.
        /// </summary>
        public List<PageSchemaBase> AreaPageSchemas { get { return _areaPageSchemas; } }

        /// <summary>
        /// Layout'a ait belge sekme seçim ekranlarý ayarlarýný saklayan nitelik.
        /// </summary>
        public List<PropertyBrowserSchema> DocumentPropertyBrowseSchemas { get { return _documentPropertyBrowserSchemas; } }

		/// <summary>
		/// Layout'a ait nesne etiketi sekme seçim ekranlarý ayarlarýný saklayan nitelik.
        /// </summary>
		public List<PropertyBrowserSchema> ObjectTagPropertyBrowseSchemas { get { return _objectTagPropertyBrowserSchemas; } }

		/// <summary>
		/// Layout'a ait görüntüleme alaný sekme seçim ekranlarý ayarlarýný saklayan nitelik.
		/// </summary>
		public List<PropertyBrowserSchema> AreaPropertyBrowseSchemas { get { return _areaPropertyBrowserSchemas; } }

        /// <summary>
        /// Layout'a ait belge geliþmiþ arama ekranlarý ayarlarýný saklayan nitelik.
        /// </summary>
        public List<AdvancedSearchSchema> DocumentAdvancedSearchSchemas { get { return _documentAdvancedSearchSchemas; } }

        /// <summary>
        /// Layout'a ait nesne etiketi geliþmiþ arama ekranlarý ayarlarýný saklayan nitelik.
        /// </summary>
        public List<AdvancedSearchSchema> ObjectTagAdvancedSearchSchemas { get { return _objectTagAdvancedSearchSchemas; } }

        /// <summary>
        /// Layout'a ait görüntüleme alaný geliþmiþ arama ekranlarý ayarlarýný saklayan nitelik.
        /// </summary>
        public List<AdvancedSearchSchema> AreaAdvancedSearchSchemas { get { return _areaAdvancedSearchSchemas; } }

        /// <summary>
        /// Layout'a ait nesne etiketi navigasyon ekranlarý ayarlarýný saklayan nitelik.
        /// </summary>
        public List<PropertyBasedNavigationSchema> ObjectTagPropertyNavigationSchemas { get { return _objecttagPropertyNavigationSchemas; } }

        /// <summary>
        /// Layout'a ait belge navigasyon ekranlarý ayarlarýný saklayan nitelik.
        /// </summary>
        public List<PropertyBasedNavigationSchema> DocumentPropertyNavigationSchemas { get { return _documentPropertyNavigationSchemas; } }

        /// <summary>
        /// Layout'a ait görüntüleme alaný navigasyon ekranlarý ayarlarýný saklayan nitelik.
        /// </summary>
        public List<PropertyBasedNavigationSchema> AreaPropertyNavigationSchemas { get { return _areaPropertyNavigationSchemas; } }

        /// <summary>
        /// Layout'a ait belge sonuç ekranlarý ayarlarýný saklayan nitelik.
        /// </summary>
        public List<GridViewSchema> DocumentResultSchemas { get { return _documentResultSchemas; } }

        /// <summary>
        /// Layout'a ait nesne etiketi sonuç ekranlarý ayarlarýný saklayan nitelik.
        /// </summary>
        public List<GridViewSchema> ObjectTagResultSchemas { get { return _objecttagResultSchemas; } }

        /// <summary>
        /// Layout'a ait alan sonuç ekranlarý ayarlarýný saklayan nitelik.
        /// </summary>
        public List<GridViewSchema> AreaResultSchemas { get { return _areaResultSchemas; } }

        /// <summary>
        /// Layout'a ait belge tipine göre sekme tip haritalarý ayarlarýný saklayan nitelik.
        /// </summary>
        public List<DocumentTypePropertyPageMap> DocumentTypePageMapping { get { return _documentTypePageMapping; } }

        /// <summary>
        /// Layout'a ait nesne etiketi tipine göre sekme tip haritalarý ayarlarýný saklayan nitelik.
        /// </summary>
        public List<ObjectTagTypePropertyPageMap> ObjectTagTypePageMapping { get { return _objectTagTypePageMapping; } }

        /// <summary>
        /// Layout'a ait görüntüleme alaný tipine göre sekme tip haritalarý ayarlarýný saklayan nitelik.
        /// </summary>
        public List<AreaTypePropertyPageMap> AreaTypePageMapping { get { return _areaTypePageMapping; } }

        /// <summary>
        /// Layout'a ait belge tipine göre komut haritalarý ayarlarýný saklayan nitelik.
        /// </summary>
        public List<DocumentTypeCommandMap> DocumentTypeCommandMapping { get { return _documentTypeCommandMapping; } }

        /// <summary>
        /// Layout'a ait nesne etiketi tipine göre komut haritalarý ayarlarýný saklayan nitelik.
        /// </summary>
        public List<ObjectTagTypeCommandMap> ObjectTagTypeCommandMapping { get { return _objectTagTypeCommandMapping; } }

        /// <summary>
        /// Layout'a ait görüntüleme alaný tipine göre komut haritalarý ayarlarýný saklayan nitelik.
        /// </summary>
        public List<AreaTypeCommandMap> AreaTypeCommandMapping { get { return _areaTypeCommandMapping; } }

        /// <summary>
        /// Benzersiz GUID deðerini sýfýrlar.
        /// </summary>
        public void RenewUniqueID()
        {
            // Call this after every saved change to the layout, so that copies still holding the
            // old ID report themselves as outdated through IsDepricatedVersion.
            InternalUniqueID = Guid.NewGuid().ToString();

        }

        /// <summary>
        /// Deðiþiklikten dolayý mevcut layout'un eski versiyon olduðunu test eder.
        /// </summary>
        /// <param name="conf">Kontrol edilecek layout.</param>
        /// <returns>Eski versiyon ise true.</returns>
        public bool IsDepricatedVersion(RepositoryLayoutConfiguration conf)
        {
            // A missing layout to compare with is treated as "not outdated", not as an error.
            if (conf == null)
            {
                return false;
            }

            // Only the identity is compared, not the content: two layouts with identical schemas
            // but different IDs still count as different versions. This assumes InternalUniqueID
            // is non-null on this instance, which the constructor and RenewUniqueID guarantee
            // unless it is later set to null.
            return !InternalUniqueID.Equals(conf.InternalUniqueID);
        }
        /// <summary>
        /// Flag kept next to the version ID; nothing in this class reads it.
        /// </summary>
        public bool IsUnderChange { get; set; }
    }          
}
