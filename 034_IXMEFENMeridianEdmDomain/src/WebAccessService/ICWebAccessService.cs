#pragma warning disable 1591

namespace IXMEFEN.MeridianEdm.Domain.WebAccessService {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ICWebAccessServiceSoap", Namespace="urn:ICWebAccessService")]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(SiteCacheServer))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(Collection))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(DocumentTemplate))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(DocType))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(Command))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(WorkflowState))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(Document))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(FSObject))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(SearchParam))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(PublishedLocation))]
    public class ICWebAccessService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback PublishedLocationsOperationCompleted;
        
        private System.Threading.SendOrPostCallback LocationInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback RedlineLayerDefinitionsURLOperationCompleted;
        
        private System.Threading.SendOrPostCallback SearchOperationCompleted;
        
        private System.Threading.SendOrPostCallback QuickSearchOperationCompleted;
        
        private System.Threading.SendOrPostCallback YourWorklistOperationCompleted;
        
        private System.Threading.SendOrPostCallback FolderContentsOperationCompleted;
        
        private System.Threading.SendOrPostCallback BrowseFolderContentsOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateFSObjectBrowseInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback HybridPartsOperationCompleted;
        
        private System.Threading.SendOrPostCallback IncomingDocumentsOperationCompleted;
        
        private System.Threading.SendOrPostCallback OutgoingDocumentsOperationCompleted;
        
        private System.Threading.SendOrPostCallback PropertiesURLOperationCompleted;
        
        private System.Threading.SendOrPostCallback ThumbnailURLOperationCompleted;
        
        private System.Threading.SendOrPostCallback RedlinesURLOperationCompleted;
        
        private System.Threading.SendOrPostCallback AMViewXURLOperationCompleted;
        
        private System.Threading.SendOrPostCallback AMViewXDocumentInfoURLOperationCompleted;
        
        private System.Threading.SendOrPostCallback DocumentPropertiesOperationCompleted;
        
        private System.Threading.SendOrPostCallback DocumentPropertiesByPropertySetOperationCompleted;
        
        private System.Threading.SendOrPostCallback SaveDocumentPropertiesOperationCompleted;
        
        private System.Threading.SendOrPostCallback PropertySetInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback PropertiesInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback DocumentPrivilegesOperationCompleted;
        
        private System.Threading.SendOrPostCallback DocumentPrivilegesForUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback ObjectPropertiesByPropertySetOperationCompleted;
        
        private System.Threading.SendOrPostCallback ObjectRoutedPropertyOperationCompleted;
        
        private System.Threading.SendOrPostCallback SaveObjectPropertiesOperationCompleted;
        
        private System.Threading.SendOrPostCallback AllUsersOperationCompleted;
        
        private System.Threading.SendOrPostCallback CurrentUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFStateTodoPersonsOperationCompleted;
        
        private System.Threading.SendOrPostCallback AvailableWFStatesOperationCompleted;
        
        private System.Threading.SendOrPostCallback ChangeWFStateOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetWFTodoPersonOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetWorkflowTodoPersonsOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetWorkflowTodoPersonsForStateOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetWFManagerOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetWorkflowManagersOperationCompleted;
        
        private System.Threading.SendOrPostCallback WorkflowManagersOperationCompleted;
        
        private System.Threading.SendOrPostCallback WorkflowTodoPersonsOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFStateInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback DocumentWorkflowStateInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback DocumentWorkflowTransitionInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback ExecuteWorkflowTransitionOperationCompleted;
        
        private System.Threading.SendOrPostCallback AvailableWorkflowStatesOperationCompleted;
        
        private System.Threading.SendOrPostCallback RerouteOperationCompleted;
        
        private System.Threading.SendOrPostCallback DocumentWorkflowDefinitionsOperationCompleted;
        
        private System.Threading.SendOrPostCallback DocumentWorkflowStatesOperationCompleted;
        
        private System.Threading.SendOrPostCallback WorkflowOfDocumentOperationCompleted;
        
        private System.Threading.SendOrPostCallback DocumentWorkflowPathInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback AvailableDocumentWorkflowTransitionsOperationCompleted;
        
        private System.Threading.SendOrPostCallback AttachHybridPartOperationCompleted;
        
        private System.Threading.SendOrPostCallback DocumentCommandsOperationCompleted;
        
        private System.Threading.SendOrPostCallback DocTypesOperationCompleted;
        
        private System.Threading.SendOrPostCallback AllDocTypesOperationCompleted;
        
        private System.Threading.SendOrPostCallback DocumentTemplatesOperationCompleted;
        
        private System.Threading.SendOrPostCallback CollectionsOperationCompleted;
        
        private System.Threading.SendOrPostCallback CollectionDocumentsOperationCompleted;
        
        private System.Threading.SendOrPostCallback RegisteredSiteCacheServersOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetStoredPropDefCollectionOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public ICWebAccessService() {
            this.Url = "http://localhost:80/Meridian/WebLink3.dll?Handler=Default";
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public event PublishedLocationsCompletedEventHandler PublishedLocationsCompleted;
        
        public event LocationInfoCompletedEventHandler LocationInfoCompleted;
        
        public event RedlineLayerDefinitionsURLCompletedEventHandler RedlineLayerDefinitionsURLCompleted;
        
        public event SearchCompletedEventHandler SearchCompleted;
        
        public event QuickSearchCompletedEventHandler QuickSearchCompleted;
        
        public event YourWorklistCompletedEventHandler YourWorklistCompleted;
        
        public event FolderContentsCompletedEventHandler FolderContentsCompleted;
        
        public event BrowseFolderContentsCompletedEventHandler BrowseFolderContentsCompleted;
        
        public event UpdateFSObjectBrowseInfoCompletedEventHandler UpdateFSObjectBrowseInfoCompleted;
        
        public event HybridPartsCompletedEventHandler HybridPartsCompleted;
        
        public event IncomingDocumentsCompletedEventHandler IncomingDocumentsCompleted;
        
        public event OutgoingDocumentsCompletedEventHandler OutgoingDocumentsCompleted;
        
        public event PropertiesURLCompletedEventHandler PropertiesURLCompleted;
        
        public event ThumbnailURLCompletedEventHandler ThumbnailURLCompleted;
        
        public event RedlinesURLCompletedEventHandler RedlinesURLCompleted;
        
        public event AMViewXURLCompletedEventHandler AMViewXURLCompleted;
        
        public event AMViewXDocumentInfoURLCompletedEventHandler AMViewXDocumentInfoURLCompleted;
        
        public event DocumentPropertiesCompletedEventHandler DocumentPropertiesCompleted;
        
        public event DocumentPropertiesByPropertySetCompletedEventHandler DocumentPropertiesByPropertySetCompleted;
        
        public event SaveDocumentPropertiesCompletedEventHandler SaveDocumentPropertiesCompleted;
        
        public event PropertySetInfoCompletedEventHandler PropertySetInfoCompleted;
        
        public event PropertiesInfoCompletedEventHandler PropertiesInfoCompleted;
        
        public event DocumentPrivilegesCompletedEventHandler DocumentPrivilegesCompleted;
        
        public event DocumentPrivilegesForUserCompletedEventHandler DocumentPrivilegesForUserCompleted;
        
        public event ObjectPropertiesByPropertySetCompletedEventHandler ObjectPropertiesByPropertySetCompleted;
        
        public event ObjectRoutedPropertyCompletedEventHandler ObjectRoutedPropertyCompleted;
        
        public event SaveObjectPropertiesCompletedEventHandler SaveObjectPropertiesCompleted;
        
        public event AllUsersCompletedEventHandler AllUsersCompleted;
        
        public event CurrentUserCompletedEventHandler CurrentUserCompleted;
        
        public event WFStateTodoPersonsCompletedEventHandler WFStateTodoPersonsCompleted;
        
        public event AvailableWFStatesCompletedEventHandler AvailableWFStatesCompleted;
        
        public event ChangeWFStateCompletedEventHandler ChangeWFStateCompleted;
        
        public event SetWFTodoPersonCompletedEventHandler SetWFTodoPersonCompleted;
        
        public event SetWorkflowTodoPersonsCompletedEventHandler SetWorkflowTodoPersonsCompleted;
        
        public event SetWorkflowTodoPersonsForStateCompletedEventHandler SetWorkflowTodoPersonsForStateCompleted;
        
        public event SetWFManagerCompletedEventHandler SetWFManagerCompleted;
        
        public event SetWorkflowManagersCompletedEventHandler SetWorkflowManagersCompleted;
        
        public event WorkflowManagersCompletedEventHandler WorkflowManagersCompleted;
        
        public event WorkflowTodoPersonsCompletedEventHandler WorkflowTodoPersonsCompleted;
        
        public event WFStateInfoCompletedEventHandler WFStateInfoCompleted;
        
        public event DocumentWorkflowStateInfoCompletedEventHandler DocumentWorkflowStateInfoCompleted;
        
        public event DocumentWorkflowTransitionInfoCompletedEventHandler DocumentWorkflowTransitionInfoCompleted;
        
        public event ExecuteWorkflowTransitionCompletedEventHandler ExecuteWorkflowTransitionCompleted;
        
        public event AvailableWorkflowStatesCompletedEventHandler AvailableWorkflowStatesCompleted;
        
        public event RerouteCompletedEventHandler RerouteCompleted;
        
        public event DocumentWorkflowDefinitionsCompletedEventHandler DocumentWorkflowDefinitionsCompleted;
        
        public event DocumentWorkflowStatesCompletedEventHandler DocumentWorkflowStatesCompleted;
        
        public event WorkflowOfDocumentCompletedEventHandler WorkflowOfDocumentCompleted;
        
        public event DocumentWorkflowPathInfoCompletedEventHandler DocumentWorkflowPathInfoCompleted;
        
        public event AvailableDocumentWorkflowTransitionsCompletedEventHandler AvailableDocumentWorkflowTransitionsCompleted;
        
        public event AttachHybridPartCompletedEventHandler AttachHybridPartCompleted;
        
        public event DocumentCommandsCompletedEventHandler DocumentCommandsCompleted;
        
        public event DocTypesCompletedEventHandler DocTypesCompleted;
        
        public event AllDocTypesCompletedEventHandler AllDocTypesCompleted;
        
        public event DocumentTemplatesCompletedEventHandler DocumentTemplatesCompleted;
        
        public event CollectionsCompletedEventHandler CollectionsCompleted;
        
        public event CollectionDocumentsCompletedEventHandler CollectionDocumentsCompleted;
        
        public event RegisteredSiteCacheServersCompletedEventHandler RegisteredSiteCacheServersCompleted;
        
        public event GetStoredPropDefCollectionCompletedEventHandler GetStoredPropDefCollectionCompleted;
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#PublishedLocations", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public PublishedLocation[] PublishedLocations() {
            object[] results = this.Invoke("PublishedLocations", new object[0]);
            return ((PublishedLocation[])(results[0]));
        }
        
        public void PublishedLocationsAsync() {
            this.PublishedLocationsAsync(null);
        }
        
        public void PublishedLocationsAsync(object userState) {
            if ((this.PublishedLocationsOperationCompleted == null)) {
                this.PublishedLocationsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnPublishedLocationsOperationCompleted);
            }
            this.InvokeAsync("PublishedLocations", new object[0], this.PublishedLocationsOperationCompleted, userState);
        }
        
        private void OnPublishedLocationsOperationCompleted(object arg) {
            if ((this.PublishedLocationsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.PublishedLocationsCompleted(this, new PublishedLocationsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#LocationInfo", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public PublishedLocationInfo LocationInfo(string LocationID) {
            object[] results = this.Invoke("LocationInfo", new object[] {
                        LocationID});
            return ((PublishedLocationInfo)(results[0]));
        }
        
        public void LocationInfoAsync(string LocationID) {
            this.LocationInfoAsync(LocationID, null);
        }
        
        public void LocationInfoAsync(string LocationID, object userState) {
            if ((this.LocationInfoOperationCompleted == null)) {
                this.LocationInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnLocationInfoOperationCompleted);
            }
            this.InvokeAsync("LocationInfo", new object[] {
                        LocationID}, this.LocationInfoOperationCompleted, userState);
        }
        
        private void OnLocationInfoOperationCompleted(object arg) {
            if ((this.LocationInfoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.LocationInfoCompleted(this, new LocationInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#RedlineLayerDefinitionsURL", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string RedlineLayerDefinitionsURL(string LocationID) {
            object[] results = this.Invoke("RedlineLayerDefinitionsURL", new object[] {
                        LocationID});
            return ((string)(results[0]));
        }
        
        public void RedlineLayerDefinitionsURLAsync(string LocationID) {
            this.RedlineLayerDefinitionsURLAsync(LocationID, null);
        }
        
        public void RedlineLayerDefinitionsURLAsync(string LocationID, object userState) {
            if ((this.RedlineLayerDefinitionsURLOperationCompleted == null)) {
                this.RedlineLayerDefinitionsURLOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRedlineLayerDefinitionsURLOperationCompleted);
            }
            this.InvokeAsync("RedlineLayerDefinitionsURL", new object[] {
                        LocationID}, this.RedlineLayerDefinitionsURLOperationCompleted, userState);
        }
        
        private void OnRedlineLayerDefinitionsURLOperationCompleted(object arg) {
            if ((this.RedlineLayerDefinitionsURLCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RedlineLayerDefinitionsURLCompleted(this, new RedlineLayerDefinitionsURLCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#Search", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public FSObjectBrowseInfo[] Search(string LocationID, string SearchContext, SearchParam[] SearchParams, bool AllCriteriaMustBeMet, uint StartFrom, ref string SessionID, out uint TotalCount, out PropertyDef[] pPropertyDefs) {
            object[] results = this.Invoke("Search", new object[] {
                        LocationID,
                        SearchContext,
                        SearchParams,
                        AllCriteriaMustBeMet,
                        StartFrom,
                        SessionID});
            SessionID = ((string)(results[1]));
            TotalCount = ((uint)(results[2]));
            pPropertyDefs = ((PropertyDef[])(results[3]));
            return ((FSObjectBrowseInfo[])(results[0]));
        }
        
        public void SearchAsync(string LocationID, string SearchContext, SearchParam[] SearchParams, bool AllCriteriaMustBeMet, uint StartFrom, string SessionID) {
            this.SearchAsync(LocationID, SearchContext, SearchParams, AllCriteriaMustBeMet, StartFrom, SessionID, null);
        }
        
        public void SearchAsync(string LocationID, string SearchContext, SearchParam[] SearchParams, bool AllCriteriaMustBeMet, uint StartFrom, string SessionID, object userState) {
            if ((this.SearchOperationCompleted == null)) {
                this.SearchOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSearchOperationCompleted);
            }
            this.InvokeAsync("Search", new object[] {
                        LocationID,
                        SearchContext,
                        SearchParams,
                        AllCriteriaMustBeMet,
                        StartFrom,
                        SessionID}, this.SearchOperationCompleted, userState);
        }
        
        private void OnSearchOperationCompleted(object arg) {
            if ((this.SearchCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SearchCompleted(this, new SearchCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#QuickSearch", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public FSObjectBrowseInfo[] QuickSearch(string LocationID, string SearchText, uint StartFrom, ref string SessionID, out uint TotalCount, out PropertyDef[] pPropertyDefs) {
            object[] results = this.Invoke("QuickSearch", new object[] {
                        LocationID,
                        SearchText,
                        StartFrom,
                        SessionID});
            SessionID = ((string)(results[1]));
            TotalCount = ((uint)(results[2]));
            pPropertyDefs = ((PropertyDef[])(results[3]));
            return ((FSObjectBrowseInfo[])(results[0]));
        }
        
        public void QuickSearchAsync(string LocationID, string SearchText, uint StartFrom, string SessionID) {
            this.QuickSearchAsync(LocationID, SearchText, StartFrom, SessionID, null);
        }
        
        public void QuickSearchAsync(string LocationID, string SearchText, uint StartFrom, string SessionID, object userState) {
            if ((this.QuickSearchOperationCompleted == null)) {
                this.QuickSearchOperationCompleted = new System.Threading.SendOrPostCallback(this.OnQuickSearchOperationCompleted);
            }
            this.InvokeAsync("QuickSearch", new object[] {
                        LocationID,
                        SearchText,
                        StartFrom,
                        SessionID}, this.QuickSearchOperationCompleted, userState);
        }
        
        private void OnQuickSearchOperationCompleted(object arg) {
            if ((this.QuickSearchCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.QuickSearchCompleted(this, new QuickSearchCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#YourWorklist", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public FSObjectBrowseInfo[] YourWorklist(string LocationID, uint StartFrom, ref string SessionID, out uint TotalCount, out PropertyDef[] pPropertyDefs) {
            object[] results = this.Invoke("YourWorklist", new object[] {
                        LocationID,
                        StartFrom,
                        SessionID});
            SessionID = ((string)(results[1]));
            TotalCount = ((uint)(results[2]));
            pPropertyDefs = ((PropertyDef[])(results[3]));
            return ((FSObjectBrowseInfo[])(results[0]));
        }
        
        public void YourWorklistAsync(string LocationID, uint StartFrom, string SessionID) {
            this.YourWorklistAsync(LocationID, StartFrom, SessionID, null);
        }
        
        public void YourWorklistAsync(string LocationID, uint StartFrom, string SessionID, object userState) {
            if ((this.YourWorklistOperationCompleted == null)) {
                this.YourWorklistOperationCompleted = new System.Threading.SendOrPostCallback(this.OnYourWorklistOperationCompleted);
            }
            this.InvokeAsync("YourWorklist", new object[] {
                        LocationID,
                        StartFrom,
                        SessionID}, this.YourWorklistOperationCompleted, userState);
        }
        
        private void OnYourWorklistOperationCompleted(object arg) {
            if ((this.YourWorklistCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.YourWorklistCompleted(this, new YourWorklistCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#FolderContents", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public FSObject[] FolderContents(string LocationID, string FolderID, uint StartFrom, ref string SessionID, out uint TotalCount, out PropertyDef[] pPropertyDefs) {
            object[] results = this.Invoke("FolderContents", new object[] {
                        LocationID,
                        FolderID,
                        StartFrom,
                        SessionID});
            SessionID = ((string)(results[1]));
            TotalCount = ((uint)(results[2]));
            pPropertyDefs = ((PropertyDef[])(results[3]));
            return ((FSObject[])(results[0]));
        }
        
        public void FolderContentsAsync(string LocationID, string FolderID, uint StartFrom, string SessionID) {
            this.FolderContentsAsync(LocationID, FolderID, StartFrom, SessionID, null);
        }
        
        public void FolderContentsAsync(string LocationID, string FolderID, uint StartFrom, string SessionID, object userState) {
            if ((this.FolderContentsOperationCompleted == null)) {
                this.FolderContentsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnFolderContentsOperationCompleted);
            }
            this.InvokeAsync("FolderContents", new object[] {
                        LocationID,
                        FolderID,
                        StartFrom,
                        SessionID}, this.FolderContentsOperationCompleted, userState);
        }
        
        private void OnFolderContentsOperationCompleted(object arg) {
            if ((this.FolderContentsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.FolderContentsCompleted(this, new FolderContentsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#BrowseFolderContents", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public FSObjectBrowseInfo[] BrowseFolderContents(string LocationID, string FolderID, uint StartFrom, ref string SessionID, out uint TotalCount, out PropertyDef[] pPropertyDefs) {
            object[] results = this.Invoke("BrowseFolderContents", new object[] {
                        LocationID,
                        FolderID,
                        StartFrom,
                        SessionID});
            SessionID = ((string)(results[1]));
            TotalCount = ((uint)(results[2]));
            pPropertyDefs = ((PropertyDef[])(results[3]));
            return ((FSObjectBrowseInfo[])(results[0]));
        }
        
        public void BrowseFolderContentsAsync(string LocationID, string FolderID, uint StartFrom, string SessionID) {
            this.BrowseFolderContentsAsync(LocationID, FolderID, StartFrom, SessionID, null);
        }
        
        public void BrowseFolderContentsAsync(string LocationID, string FolderID, uint StartFrom, string SessionID, object userState) {
            if ((this.BrowseFolderContentsOperationCompleted == null)) {
                this.BrowseFolderContentsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnBrowseFolderContentsOperationCompleted);
            }
            this.InvokeAsync("BrowseFolderContents", new object[] {
                        LocationID,
                        FolderID,
                        StartFrom,
                        SessionID}, this.BrowseFolderContentsOperationCompleted, userState);
        }
        
        private void OnBrowseFolderContentsOperationCompleted(object arg) {
            if ((this.BrowseFolderContentsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.BrowseFolderContentsCompleted(this, new BrowseFolderContentsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#UpdateFSObjectBrowseInfo", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public FSObjectBrowseInfo UpdateFSObjectBrowseInfo(string LocationID, string FSObjectID) {
            object[] results = this.Invoke("UpdateFSObjectBrowseInfo", new object[] {
                        LocationID,
                        FSObjectID});
            return ((FSObjectBrowseInfo)(results[0]));
        }
        
        public void UpdateFSObjectBrowseInfoAsync(string LocationID, string FSObjectID) {
            this.UpdateFSObjectBrowseInfoAsync(LocationID, FSObjectID, null);
        }
        
        public void UpdateFSObjectBrowseInfoAsync(string LocationID, string FSObjectID, object userState) {
            if ((this.UpdateFSObjectBrowseInfoOperationCompleted == null)) {
                this.UpdateFSObjectBrowseInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateFSObjectBrowseInfoOperationCompleted);
            }
            this.InvokeAsync("UpdateFSObjectBrowseInfo", new object[] {
                        LocationID,
                        FSObjectID}, this.UpdateFSObjectBrowseInfoOperationCompleted, userState);
        }
        
        private void OnUpdateFSObjectBrowseInfoOperationCompleted(object arg) {
            if ((this.UpdateFSObjectBrowseInfoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateFSObjectBrowseInfoCompleted(this, new UpdateFSObjectBrowseInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#HybridParts", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public FSObjectBrowseInfo[] HybridParts(string LocationID, string MainDocumentID, out PropertyDef[] pPropertyDefs) {
            object[] results = this.Invoke("HybridParts", new object[] {
                        LocationID,
                        MainDocumentID});
            pPropertyDefs = ((PropertyDef[])(results[1]));
            return ((FSObjectBrowseInfo[])(results[0]));
        }
        
        public void HybridPartsAsync(string LocationID, string MainDocumentID) {
            this.HybridPartsAsync(LocationID, MainDocumentID, null);
        }
        
        public void HybridPartsAsync(string LocationID, string MainDocumentID, object userState) {
            if ((this.HybridPartsOperationCompleted == null)) {
                this.HybridPartsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnHybridPartsOperationCompleted);
            }
            this.InvokeAsync("HybridParts", new object[] {
                        LocationID,
                        MainDocumentID}, this.HybridPartsOperationCompleted, userState);
        }
        
        private void OnHybridPartsOperationCompleted(object arg) {
            if ((this.HybridPartsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.HybridPartsCompleted(this, new HybridPartsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#IncomingDocuments", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public Document[] IncomingDocuments(string LocationID, string DocumentID, string DocumentReferenceTypeID, uint StartFrom, ref string SessionID, out DocumentInfo DocumentInformation, out uint TotalCount) {
            object[] results = this.Invoke("IncomingDocuments", new object[] {
                        LocationID,
                        DocumentID,
                        DocumentReferenceTypeID,
                        StartFrom,
                        SessionID});
            SessionID = ((string)(results[1]));
            DocumentInformation = ((DocumentInfo)(results[2]));
            TotalCount = ((uint)(results[3]));
            return ((Document[])(results[0]));
        }
        
        public void IncomingDocumentsAsync(string LocationID, string DocumentID, string DocumentReferenceTypeID, uint StartFrom, string SessionID) {
            this.IncomingDocumentsAsync(LocationID, DocumentID, DocumentReferenceTypeID, StartFrom, SessionID, null);
        }
        
        public void IncomingDocumentsAsync(string LocationID, string DocumentID, string DocumentReferenceTypeID, uint StartFrom, string SessionID, object userState) {
            if ((this.IncomingDocumentsOperationCompleted == null)) {
                this.IncomingDocumentsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnIncomingDocumentsOperationCompleted);
            }
            this.InvokeAsync("IncomingDocuments", new object[] {
                        LocationID,
                        DocumentID,
                        DocumentReferenceTypeID,
                        StartFrom,
                        SessionID}, this.IncomingDocumentsOperationCompleted, userState);
        }
        
        private void OnIncomingDocumentsOperationCompleted(object arg) {
            if ((this.IncomingDocumentsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.IncomingDocumentsCompleted(this, new IncomingDocumentsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#OutgoingDocuments", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public Document[] OutgoingDocuments(string LocationID, string DocumentID, string DocumentReferenceTypeID, uint StartFrom, ref string SessionID, out DocumentInfo DocumentInformation, out uint TotalCount) {
            object[] results = this.Invoke("OutgoingDocuments", new object[] {
                        LocationID,
                        DocumentID,
                        DocumentReferenceTypeID,
                        StartFrom,
                        SessionID});
            SessionID = ((string)(results[1]));
            DocumentInformation = ((DocumentInfo)(results[2]));
            TotalCount = ((uint)(results[3]));
            return ((Document[])(results[0]));
        }
        
        public void OutgoingDocumentsAsync(string LocationID, string DocumentID, string DocumentReferenceTypeID, uint StartFrom, string SessionID) {
            this.OutgoingDocumentsAsync(LocationID, DocumentID, DocumentReferenceTypeID, StartFrom, SessionID, null);
        }
        
        public void OutgoingDocumentsAsync(string LocationID, string DocumentID, string DocumentReferenceTypeID, uint StartFrom, string SessionID, object userState) {
            if ((this.OutgoingDocumentsOperationCompleted == null)) {
                this.OutgoingDocumentsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnOutgoingDocumentsOperationCompleted);
            }
            this.InvokeAsync("OutgoingDocuments", new object[] {
                        LocationID,
                        DocumentID,
                        DocumentReferenceTypeID,
                        StartFrom,
                        SessionID}, this.OutgoingDocumentsOperationCompleted, userState);
        }
        
        private void OnOutgoingDocumentsOperationCompleted(object arg) {
            if ((this.OutgoingDocumentsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.OutgoingDocumentsCompleted(this, new OutgoingDocumentsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#PropertiesURL", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string PropertiesURL(string LocationID, string FSObjectID) {
            object[] results = this.Invoke("PropertiesURL", new object[] {
                        LocationID,
                        FSObjectID});
            return ((string)(results[0]));
        }
        
        public void PropertiesURLAsync(string LocationID, string FSObjectID) {
            this.PropertiesURLAsync(LocationID, FSObjectID, null);
        }
        
        public void PropertiesURLAsync(string LocationID, string FSObjectID, object userState) {
            if ((this.PropertiesURLOperationCompleted == null)) {
                this.PropertiesURLOperationCompleted = new System.Threading.SendOrPostCallback(this.OnPropertiesURLOperationCompleted);
            }
            this.InvokeAsync("PropertiesURL", new object[] {
                        LocationID,
                        FSObjectID}, this.PropertiesURLOperationCompleted, userState);
        }
        
        private void OnPropertiesURLOperationCompleted(object arg) {
            if ((this.PropertiesURLCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.PropertiesURLCompleted(this, new PropertiesURLCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#ThumbnailURL", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string ThumbnailURL(string LocationID, string DocumentID) {
            object[] results = this.Invoke("ThumbnailURL", new object[] {
                        LocationID,
                        DocumentID});
            return ((string)(results[0]));
        }
        
        public void ThumbnailURLAsync(string LocationID, string DocumentID) {
            this.ThumbnailURLAsync(LocationID, DocumentID, null);
        }
        
        public void ThumbnailURLAsync(string LocationID, string DocumentID, object userState) {
            if ((this.ThumbnailURLOperationCompleted == null)) {
                this.ThumbnailURLOperationCompleted = new System.Threading.SendOrPostCallback(this.OnThumbnailURLOperationCompleted);
            }
            this.InvokeAsync("ThumbnailURL", new object[] {
                        LocationID,
                        DocumentID}, this.ThumbnailURLOperationCompleted, userState);
        }
        
        private void OnThumbnailURLOperationCompleted(object arg) {
            if ((this.ThumbnailURLCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ThumbnailURLCompleted(this, new ThumbnailURLCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#RedlinesURL", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string RedlinesURL(string LocationID, string DocumentID) {
            object[] results = this.Invoke("RedlinesURL", new object[] {
                        LocationID,
                        DocumentID});
            return ((string)(results[0]));
        }
        
        public void RedlinesURLAsync(string LocationID, string DocumentID) {
            this.RedlinesURLAsync(LocationID, DocumentID, null);
        }
        
        public void RedlinesURLAsync(string LocationID, string DocumentID, object userState) {
            if ((this.RedlinesURLOperationCompleted == null)) {
                this.RedlinesURLOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRedlinesURLOperationCompleted);
            }
            this.InvokeAsync("RedlinesURL", new object[] {
                        LocationID,
                        DocumentID}, this.RedlinesURLOperationCompleted, userState);
        }
        
        private void OnRedlinesURLOperationCompleted(object arg) {
            if ((this.RedlinesURLCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RedlinesURLCompleted(this, new RedlinesURLCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#AMViewXURL", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string AMViewXURL(string LocationID, string DocumentID) {
            object[] results = this.Invoke("AMViewXURL", new object[] {
                        LocationID,
                        DocumentID});
            return ((string)(results[0]));
        }
        
        public void AMViewXURLAsync(string LocationID, string DocumentID) {
            this.AMViewXURLAsync(LocationID, DocumentID, null);
        }
        
        public void AMViewXURLAsync(string LocationID, string DocumentID, object userState) {
            if ((this.AMViewXURLOperationCompleted == null)) {
                this.AMViewXURLOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAMViewXURLOperationCompleted);
            }
            this.InvokeAsync("AMViewXURL", new object[] {
                        LocationID,
                        DocumentID}, this.AMViewXURLOperationCompleted, userState);
        }
        
        private void OnAMViewXURLOperationCompleted(object arg) {
            if ((this.AMViewXURLCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AMViewXURLCompleted(this, new AMViewXURLCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#AMViewXDocumentInfoURL", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string AMViewXDocumentInfoURL(string LocationID, string DocumentID) {
            object[] results = this.Invoke("AMViewXDocumentInfoURL", new object[] {
                        LocationID,
                        DocumentID});
            return ((string)(results[0]));
        }
        
        public void AMViewXDocumentInfoURLAsync(string LocationID, string DocumentID) {
            this.AMViewXDocumentInfoURLAsync(LocationID, DocumentID, null);
        }
        
        public void AMViewXDocumentInfoURLAsync(string LocationID, string DocumentID, object userState) {
            if ((this.AMViewXDocumentInfoURLOperationCompleted == null)) {
                this.AMViewXDocumentInfoURLOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAMViewXDocumentInfoURLOperationCompleted);
            }
            this.InvokeAsync("AMViewXDocumentInfoURL", new object[] {
                        LocationID,
                        DocumentID}, this.AMViewXDocumentInfoURLOperationCompleted, userState);
        }
        
        private void OnAMViewXDocumentInfoURLOperationCompleted(object arg) {
            if ((this.AMViewXDocumentInfoURLCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AMViewXDocumentInfoURLCompleted(this, new AMViewXDocumentInfoURLCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#DocumentProperties", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string[] DocumentProperties(string LocationID, string DocumentID, PropertyDef[] pPropertyDefs, out DocumentInfo DocumentInformation) {
            object[] results = this.Invoke("DocumentProperties", new object[] {
                        LocationID,
                        DocumentID,
                        pPropertyDefs});
            DocumentInformation = ((DocumentInfo)(results[1]));
            return ((string[])(results[0]));
        }
        
        public void DocumentPropertiesAsync(string LocationID, string DocumentID, PropertyDef[] pPropertyDefs) {
            this.DocumentPropertiesAsync(LocationID, DocumentID, pPropertyDefs, null);
        }
        
        public void DocumentPropertiesAsync(string LocationID, string DocumentID, PropertyDef[] pPropertyDefs, object userState) {
            if ((this.DocumentPropertiesOperationCompleted == null)) {
                this.DocumentPropertiesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDocumentPropertiesOperationCompleted);
            }
            this.InvokeAsync("DocumentProperties", new object[] {
                        LocationID,
                        DocumentID,
                        pPropertyDefs}, this.DocumentPropertiesOperationCompleted, userState);
        }
        
        private void OnDocumentPropertiesOperationCompleted(object arg) {
            if ((this.DocumentPropertiesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DocumentPropertiesCompleted(this, new DocumentPropertiesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#DocumentPropertiesByPropertySet", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string[] DocumentPropertiesByPropertySet(string LocationID, string DocumentID, string PropertySetID, out DocumentInfo DocumentInformation) {
            object[] results = this.Invoke("DocumentPropertiesByPropertySet", new object[] {
                        LocationID,
                        DocumentID,
                        PropertySetID});
            DocumentInformation = ((DocumentInfo)(results[1]));
            return ((string[])(results[0]));
        }
        
        public void DocumentPropertiesByPropertySetAsync(string LocationID, string DocumentID, string PropertySetID) {
            this.DocumentPropertiesByPropertySetAsync(LocationID, DocumentID, PropertySetID, null);
        }
        
        public void DocumentPropertiesByPropertySetAsync(string LocationID, string DocumentID, string PropertySetID, object userState) {
            if ((this.DocumentPropertiesByPropertySetOperationCompleted == null)) {
                this.DocumentPropertiesByPropertySetOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDocumentPropertiesByPropertySetOperationCompleted);
            }
            this.InvokeAsync("DocumentPropertiesByPropertySet", new object[] {
                        LocationID,
                        DocumentID,
                        PropertySetID}, this.DocumentPropertiesByPropertySetOperationCompleted, userState);
        }
        
        private void OnDocumentPropertiesByPropertySetOperationCompleted(object arg) {
            if ((this.DocumentPropertiesByPropertySetCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DocumentPropertiesByPropertySetCompleted(this, new DocumentPropertiesByPropertySetCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#SaveDocumentProperties", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public DocumentInfo SaveDocumentProperties(string LocationID, string DocumentID, PropertyDef[] PropertyDefs, string[] PropertyValues) {
            object[] results = this.Invoke("SaveDocumentProperties", new object[] {
                        LocationID,
                        DocumentID,
                        PropertyDefs,
                        PropertyValues});
            return ((DocumentInfo)(results[0]));
        }
        
        public void SaveDocumentPropertiesAsync(string LocationID, string DocumentID, PropertyDef[] PropertyDefs, string[] PropertyValues) {
            this.SaveDocumentPropertiesAsync(LocationID, DocumentID, PropertyDefs, PropertyValues, null);
        }
        
        public void SaveDocumentPropertiesAsync(string LocationID, string DocumentID, PropertyDef[] PropertyDefs, string[] PropertyValues, object userState) {
            if ((this.SaveDocumentPropertiesOperationCompleted == null)) {
                this.SaveDocumentPropertiesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSaveDocumentPropertiesOperationCompleted);
            }
            this.InvokeAsync("SaveDocumentProperties", new object[] {
                        LocationID,
                        DocumentID,
                        PropertyDefs,
                        PropertyValues}, this.SaveDocumentPropertiesOperationCompleted, userState);
        }
        
        private void OnSaveDocumentPropertiesOperationCompleted(object arg) {
            if ((this.SaveDocumentPropertiesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SaveDocumentPropertiesCompleted(this, new SaveDocumentPropertiesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#PropertySetInfo", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        [return: System.Xml.Serialization.SoapElementAttribute("PropertySetID")]
        public string PropertySetInfo(string LocationID, string PropertySetName, out PropertyDef[] pPropertyDefs) {
            object[] results = this.Invoke("PropertySetInfo", new object[] {
                        LocationID,
                        PropertySetName});
            pPropertyDefs = ((PropertyDef[])(results[1]));
            return ((string)(results[0]));
        }
        
        public void PropertySetInfoAsync(string LocationID, string PropertySetName) {
            this.PropertySetInfoAsync(LocationID, PropertySetName, null);
        }
        
        public void PropertySetInfoAsync(string LocationID, string PropertySetName, object userState) {
            if ((this.PropertySetInfoOperationCompleted == null)) {
                this.PropertySetInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnPropertySetInfoOperationCompleted);
            }
            this.InvokeAsync("PropertySetInfo", new object[] {
                        LocationID,
                        PropertySetName}, this.PropertySetInfoOperationCompleted, userState);
        }
        
        private void OnPropertySetInfoOperationCompleted(object arg) {
            if ((this.PropertySetInfoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.PropertySetInfoCompleted(this, new PropertySetInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#PropertiesInfo", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        [return: System.Xml.Serialization.SoapElementAttribute("pPropertyDefs")]
        public PropertyDef[] PropertiesInfo(string LocationID, string[] PropertyNamesOrIDs) {
            object[] results = this.Invoke("PropertiesInfo", new object[] {
                        LocationID,
                        PropertyNamesOrIDs});
            return ((PropertyDef[])(results[0]));
        }
        
        public void PropertiesInfoAsync(string LocationID, string[] PropertyNamesOrIDs) {
            this.PropertiesInfoAsync(LocationID, PropertyNamesOrIDs, null);
        }
        
        public void PropertiesInfoAsync(string LocationID, string[] PropertyNamesOrIDs, object userState) {
            if ((this.PropertiesInfoOperationCompleted == null)) {
                this.PropertiesInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnPropertiesInfoOperationCompleted);
            }
            this.InvokeAsync("PropertiesInfo", new object[] {
                        LocationID,
                        PropertyNamesOrIDs}, this.PropertiesInfoOperationCompleted, userState);
        }
        
        private void OnPropertiesInfoOperationCompleted(object arg) {
            if ((this.PropertiesInfoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.PropertiesInfoCompleted(this, new PropertiesInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#DocumentPrivileges", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        [return: System.Xml.Serialization.SoapElementAttribute("pIsGranted")]
        public bool[] DocumentPrivileges(string LocationID, string DocumentID, uint[] Privilege) {
            object[] results = this.Invoke("DocumentPrivileges", new object[] {
                        LocationID,
                        DocumentID,
                        Privilege});
            return ((bool[])(results[0]));
        }
        
        public void DocumentPrivilegesAsync(string LocationID, string DocumentID, uint[] Privilege) {
            this.DocumentPrivilegesAsync(LocationID, DocumentID, Privilege, null);
        }
        
        public void DocumentPrivilegesAsync(string LocationID, string DocumentID, uint[] Privilege, object userState) {
            if ((this.DocumentPrivilegesOperationCompleted == null)) {
                this.DocumentPrivilegesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDocumentPrivilegesOperationCompleted);
            }
            this.InvokeAsync("DocumentPrivileges", new object[] {
                        LocationID,
                        DocumentID,
                        Privilege}, this.DocumentPrivilegesOperationCompleted, userState);
        }
        
        private void OnDocumentPrivilegesOperationCompleted(object arg) {
            if ((this.DocumentPrivilegesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DocumentPrivilegesCompleted(this, new DocumentPrivilegesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#DocumentPrivilegesForUser", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        [return: System.Xml.Serialization.SoapElementAttribute("pIsGranted")]
        public bool[] DocumentPrivilegesForUser(string LocationID, string DocumentID, string User, uint[] Privilege) {
            object[] results = this.Invoke("DocumentPrivilegesForUser", new object[] {
                        LocationID,
                        DocumentID,
                        User,
                        Privilege});
            return ((bool[])(results[0]));
        }
        
        public void DocumentPrivilegesForUserAsync(string LocationID, string DocumentID, string User, uint[] Privilege) {
            this.DocumentPrivilegesForUserAsync(LocationID, DocumentID, User, Privilege, null);
        }
        
        public void DocumentPrivilegesForUserAsync(string LocationID, string DocumentID, string User, uint[] Privilege, object userState) {
            if ((this.DocumentPrivilegesForUserOperationCompleted == null)) {
                this.DocumentPrivilegesForUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDocumentPrivilegesForUserOperationCompleted);
            }
            this.InvokeAsync("DocumentPrivilegesForUser", new object[] {
                        LocationID,
                        DocumentID,
                        User,
                        Privilege}, this.DocumentPrivilegesForUserOperationCompleted, userState);
        }
        
        private void OnDocumentPrivilegesForUserOperationCompleted(object arg) {
            if ((this.DocumentPrivilegesForUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DocumentPrivilegesForUserCompleted(this, new DocumentPrivilegesForUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#ObjectPropertiesByPropertySet", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string[] ObjectPropertiesByPropertySet(string LocationID, string ObjectID, string PropertySetID) {
            object[] results = this.Invoke("ObjectPropertiesByPropertySet", new object[] {
                        LocationID,
                        ObjectID,
                        PropertySetID});
            return ((string[])(results[0]));
        }
        
        public void ObjectPropertiesByPropertySetAsync(string LocationID, string ObjectID, string PropertySetID) {
            this.ObjectPropertiesByPropertySetAsync(LocationID, ObjectID, PropertySetID, null);
        }
        
        public void ObjectPropertiesByPropertySetAsync(string LocationID, string ObjectID, string PropertySetID, object userState) {
            if ((this.ObjectPropertiesByPropertySetOperationCompleted == null)) {
                this.ObjectPropertiesByPropertySetOperationCompleted = new System.Threading.SendOrPostCallback(this.OnObjectPropertiesByPropertySetOperationCompleted);
            }
            this.InvokeAsync("ObjectPropertiesByPropertySet", new object[] {
                        LocationID,
                        ObjectID,
                        PropertySetID}, this.ObjectPropertiesByPropertySetOperationCompleted, userState);
        }
        
        private void OnObjectPropertiesByPropertySetOperationCompleted(object arg) {
            if ((this.ObjectPropertiesByPropertySetCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ObjectPropertiesByPropertySetCompleted(this, new ObjectPropertiesByPropertySetCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#ObjectRoutedProperty", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        [return: System.Xml.Serialization.SoapElementAttribute("pProperty")]
        public string ObjectRoutedProperty(string LocationID, string ObjectID, string RoutedPropertyName, out PropertyDef pPropertyDef) {
            object[] results = this.Invoke("ObjectRoutedProperty", new object[] {
                        LocationID,
                        ObjectID,
                        RoutedPropertyName});
            pPropertyDef = ((PropertyDef)(results[1]));
            return ((string)(results[0]));
        }
        
        public void ObjectRoutedPropertyAsync(string LocationID, string ObjectID, string RoutedPropertyName) {
            this.ObjectRoutedPropertyAsync(LocationID, ObjectID, RoutedPropertyName, null);
        }
        
        public void ObjectRoutedPropertyAsync(string LocationID, string ObjectID, string RoutedPropertyName, object userState) {
            if ((this.ObjectRoutedPropertyOperationCompleted == null)) {
                this.ObjectRoutedPropertyOperationCompleted = new System.Threading.SendOrPostCallback(this.OnObjectRoutedPropertyOperationCompleted);
            }
            this.InvokeAsync("ObjectRoutedProperty", new object[] {
                        LocationID,
                        ObjectID,
                        RoutedPropertyName}, this.ObjectRoutedPropertyOperationCompleted, userState);
        }
        
        private void OnObjectRoutedPropertyOperationCompleted(object arg) {
            if ((this.ObjectRoutedPropertyCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ObjectRoutedPropertyCompleted(this, new ObjectRoutedPropertyCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#SaveObjectProperties", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        public void SaveObjectProperties(string LocationID, string ObjectID, PropertyDef[] PropertyDefs, string[] PropertyValues) {
            this.Invoke("SaveObjectProperties", new object[] {
                        LocationID,
                        ObjectID,
                        PropertyDefs,
                        PropertyValues});
        }
        
        public void SaveObjectPropertiesAsync(string LocationID, string ObjectID, PropertyDef[] PropertyDefs, string[] PropertyValues) {
            this.SaveObjectPropertiesAsync(LocationID, ObjectID, PropertyDefs, PropertyValues, null);
        }
        
        public void SaveObjectPropertiesAsync(string LocationID, string ObjectID, PropertyDef[] PropertyDefs, string[] PropertyValues, object userState) {
            if ((this.SaveObjectPropertiesOperationCompleted == null)) {
                this.SaveObjectPropertiesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSaveObjectPropertiesOperationCompleted);
            }
            this.InvokeAsync("SaveObjectProperties", new object[] {
                        LocationID,
                        ObjectID,
                        PropertyDefs,
                        PropertyValues}, this.SaveObjectPropertiesOperationCompleted, userState);
        }
        
        private void OnSaveObjectPropertiesOperationCompleted(object arg) {
            if ((this.SaveObjectPropertiesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SaveObjectPropertiesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#AllUsers", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public UserInfo[] AllUsers(string LocationID, out int nIndexOfYou) {
            object[] results = this.Invoke("AllUsers", new object[] {
                        LocationID});
            nIndexOfYou = ((int)(results[1]));
            return ((UserInfo[])(results[0]));
        }
        
        public void AllUsersAsync(string LocationID) {
            this.AllUsersAsync(LocationID, null);
        }
        
        public void AllUsersAsync(string LocationID, object userState) {
            if ((this.AllUsersOperationCompleted == null)) {
                this.AllUsersOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAllUsersOperationCompleted);
            }
            this.InvokeAsync("AllUsers", new object[] {
                        LocationID}, this.AllUsersOperationCompleted, userState);
        }
        
        private void OnAllUsersOperationCompleted(object arg) {
            if ((this.AllUsersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AllUsersCompleted(this, new AllUsersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#CurrentUser", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public UserInfo CurrentUser(string LocationID) {
            object[] results = this.Invoke("CurrentUser", new object[] {
                        LocationID});
            return ((UserInfo)(results[0]));
        }
        
        public void CurrentUserAsync(string LocationID) {
            this.CurrentUserAsync(LocationID, null);
        }
        
        public void CurrentUserAsync(string LocationID, object userState) {
            if ((this.CurrentUserOperationCompleted == null)) {
                this.CurrentUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCurrentUserOperationCompleted);
            }
            this.InvokeAsync("CurrentUser", new object[] {
                        LocationID}, this.CurrentUserOperationCompleted, userState);
        }
        
        private void OnCurrentUserOperationCompleted(object arg) {
            if ((this.CurrentUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CurrentUserCompleted(this, new CurrentUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#WFStateTodoPersons", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public UserInfo[] WFStateTodoPersons(string LocationID, string DocumentID, uint State, out int nIndexOfYou) {
            object[] results = this.Invoke("WFStateTodoPersons", new object[] {
                        LocationID,
                        DocumentID,
                        State});
            nIndexOfYou = ((int)(results[1]));
            return ((UserInfo[])(results[0]));
        }
        
        public void WFStateTodoPersonsAsync(string LocationID, string DocumentID, uint State) {
            this.WFStateTodoPersonsAsync(LocationID, DocumentID, State, null);
        }
        
        public void WFStateTodoPersonsAsync(string LocationID, string DocumentID, uint State, object userState) {
            if ((this.WFStateTodoPersonsOperationCompleted == null)) {
                this.WFStateTodoPersonsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWFStateTodoPersonsOperationCompleted);
            }
            this.InvokeAsync("WFStateTodoPersons", new object[] {
                        LocationID,
                        DocumentID,
                        State}, this.WFStateTodoPersonsOperationCompleted, userState);
        }
        
        private void OnWFStateTodoPersonsOperationCompleted(object arg) {
            if ((this.WFStateTodoPersonsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.WFStateTodoPersonsCompleted(this, new WFStateTodoPersonsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#AvailableWFStates", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public int AvailableWFStates(string LocationID, string DocumentID) {
            object[] results = this.Invoke("AvailableWFStates", new object[] {
                        LocationID,
                        DocumentID});
            return ((int)(results[0]));
        }
        
        public void AvailableWFStatesAsync(string LocationID, string DocumentID) {
            this.AvailableWFStatesAsync(LocationID, DocumentID, null);
        }
        
        public void AvailableWFStatesAsync(string LocationID, string DocumentID, object userState) {
            if ((this.AvailableWFStatesOperationCompleted == null)) {
                this.AvailableWFStatesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAvailableWFStatesOperationCompleted);
            }
            this.InvokeAsync("AvailableWFStates", new object[] {
                        LocationID,
                        DocumentID}, this.AvailableWFStatesOperationCompleted, userState);
        }
        
        private void OnAvailableWFStatesOperationCompleted(object arg) {
            if ((this.AvailableWFStatesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AvailableWFStatesCompleted(this, new AvailableWFStatesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#ChangeWFState", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        [return: System.Xml.Serialization.SoapElementAttribute("WizardURL")]
        public string ChangeWFState(string LocationID, string DocumentID, uint State, string TodoPerson, string Comment, string Reason) {
            object[] results = this.Invoke("ChangeWFState", new object[] {
                        LocationID,
                        DocumentID,
                        State,
                        TodoPerson,
                        Comment,
                        Reason});
            return ((string)(results[0]));
        }
        
        public void ChangeWFStateAsync(string LocationID, string DocumentID, uint State, string TodoPerson, string Comment, string Reason) {
            this.ChangeWFStateAsync(LocationID, DocumentID, State, TodoPerson, Comment, Reason, null);
        }
        
        public void ChangeWFStateAsync(string LocationID, string DocumentID, uint State, string TodoPerson, string Comment, string Reason, object userState) {
            if ((this.ChangeWFStateOperationCompleted == null)) {
                this.ChangeWFStateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnChangeWFStateOperationCompleted);
            }
            this.InvokeAsync("ChangeWFState", new object[] {
                        LocationID,
                        DocumentID,
                        State,
                        TodoPerson,
                        Comment,
                        Reason}, this.ChangeWFStateOperationCompleted, userState);
        }
        
        private void OnChangeWFStateOperationCompleted(object arg) {
            if ((this.ChangeWFStateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ChangeWFStateCompleted(this, new ChangeWFStateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#SetWFTodoPerson", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        public void SetWFTodoPerson(string LocationID, string DocumentID, string TodoPerson, string Comment) {
            this.Invoke("SetWFTodoPerson", new object[] {
                        LocationID,
                        DocumentID,
                        TodoPerson,
                        Comment});
        }
        
        public void SetWFTodoPersonAsync(string LocationID, string DocumentID, string TodoPerson, string Comment) {
            this.SetWFTodoPersonAsync(LocationID, DocumentID, TodoPerson, Comment, null);
        }
        
        public void SetWFTodoPersonAsync(string LocationID, string DocumentID, string TodoPerson, string Comment, object userState) {
            if ((this.SetWFTodoPersonOperationCompleted == null)) {
                this.SetWFTodoPersonOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetWFTodoPersonOperationCompleted);
            }
            this.InvokeAsync("SetWFTodoPerson", new object[] {
                        LocationID,
                        DocumentID,
                        TodoPerson,
                        Comment}, this.SetWFTodoPersonOperationCompleted, userState);
        }
        
        private void OnSetWFTodoPersonOperationCompleted(object arg) {
            if ((this.SetWFTodoPersonCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetWFTodoPersonCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#SetWorkflowTodoPersons", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        public void SetWorkflowTodoPersons(string LocationID, string DocumentID, string[] TodoPersons, string Comment) {
            this.Invoke("SetWorkflowTodoPersons", new object[] {
                        LocationID,
                        DocumentID,
                        TodoPersons,
                        Comment});
        }
        
        public void SetWorkflowTodoPersonsAsync(string LocationID, string DocumentID, string[] TodoPersons, string Comment) {
            this.SetWorkflowTodoPersonsAsync(LocationID, DocumentID, TodoPersons, Comment, null);
        }
        
        public void SetWorkflowTodoPersonsAsync(string LocationID, string DocumentID, string[] TodoPersons, string Comment, object userState) {
            if ((this.SetWorkflowTodoPersonsOperationCompleted == null)) {
                this.SetWorkflowTodoPersonsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetWorkflowTodoPersonsOperationCompleted);
            }
            this.InvokeAsync("SetWorkflowTodoPersons", new object[] {
                        LocationID,
                        DocumentID,
                        TodoPersons,
                        Comment}, this.SetWorkflowTodoPersonsOperationCompleted, userState);
        }
        
        private void OnSetWorkflowTodoPersonsOperationCompleted(object arg) {
            if ((this.SetWorkflowTodoPersonsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetWorkflowTodoPersonsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#SetWorkflowTodoPersonsForState", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        public void SetWorkflowTodoPersonsForState(string LocationID, string DocumentID, string StateID, string[] TodoPersons, string Comment) {
            this.Invoke("SetWorkflowTodoPersonsForState", new object[] {
                        LocationID,
                        DocumentID,
                        StateID,
                        TodoPersons,
                        Comment});
        }
        
        public void SetWorkflowTodoPersonsForStateAsync(string LocationID, string DocumentID, string StateID, string[] TodoPersons, string Comment) {
            this.SetWorkflowTodoPersonsForStateAsync(LocationID, DocumentID, StateID, TodoPersons, Comment, null);
        }
        
        public void SetWorkflowTodoPersonsForStateAsync(string LocationID, string DocumentID, string StateID, string[] TodoPersons, string Comment, object userState) {
            if ((this.SetWorkflowTodoPersonsForStateOperationCompleted == null)) {
                this.SetWorkflowTodoPersonsForStateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetWorkflowTodoPersonsForStateOperationCompleted);
            }
            this.InvokeAsync("SetWorkflowTodoPersonsForState", new object[] {
                        LocationID,
                        DocumentID,
                        StateID,
                        TodoPersons,
                        Comment}, this.SetWorkflowTodoPersonsForStateOperationCompleted, userState);
        }
        
        private void OnSetWorkflowTodoPersonsForStateOperationCompleted(object arg) {
            if ((this.SetWorkflowTodoPersonsForStateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetWorkflowTodoPersonsForStateCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#SetWFManager", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        public void SetWFManager(string LocationID, string DocumentID, string Manager) {
            this.Invoke("SetWFManager", new object[] {
                        LocationID,
                        DocumentID,
                        Manager});
        }
        
        public void SetWFManagerAsync(string LocationID, string DocumentID, string Manager) {
            this.SetWFManagerAsync(LocationID, DocumentID, Manager, null);
        }
        
        public void SetWFManagerAsync(string LocationID, string DocumentID, string Manager, object userState) {
            if ((this.SetWFManagerOperationCompleted == null)) {
                this.SetWFManagerOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetWFManagerOperationCompleted);
            }
            this.InvokeAsync("SetWFManager", new object[] {
                        LocationID,
                        DocumentID,
                        Manager}, this.SetWFManagerOperationCompleted, userState);
        }
        
        private void OnSetWFManagerOperationCompleted(object arg) {
            if ((this.SetWFManagerCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetWFManagerCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#SetWorkflowManagers", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        public void SetWorkflowManagers(string LocationID, string DocumentID, string[] Managers, string Comment) {
            this.Invoke("SetWorkflowManagers", new object[] {
                        LocationID,
                        DocumentID,
                        Managers,
                        Comment});
        }
        
        public void SetWorkflowManagersAsync(string LocationID, string DocumentID, string[] Managers, string Comment) {
            this.SetWorkflowManagersAsync(LocationID, DocumentID, Managers, Comment, null);
        }
        
        public void SetWorkflowManagersAsync(string LocationID, string DocumentID, string[] Managers, string Comment, object userState) {
            if ((this.SetWorkflowManagersOperationCompleted == null)) {
                this.SetWorkflowManagersOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetWorkflowManagersOperationCompleted);
            }
            this.InvokeAsync("SetWorkflowManagers", new object[] {
                        LocationID,
                        DocumentID,
                        Managers,
                        Comment}, this.SetWorkflowManagersOperationCompleted, userState);
        }
        
        private void OnSetWorkflowManagersOperationCompleted(object arg) {
            if ((this.SetWorkflowManagersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetWorkflowManagersCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#WorkflowManagers", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public DocWFStateInfo WorkflowManagers(string LocationID, string DocumentID) {
            object[] results = this.Invoke("WorkflowManagers", new object[] {
                        LocationID,
                        DocumentID});
            return ((DocWFStateInfo)(results[0]));
        }
        
        public void WorkflowManagersAsync(string LocationID, string DocumentID) {
            this.WorkflowManagersAsync(LocationID, DocumentID, null);
        }
        
        public void WorkflowManagersAsync(string LocationID, string DocumentID, object userState) {
            if ((this.WorkflowManagersOperationCompleted == null)) {
                this.WorkflowManagersOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWorkflowManagersOperationCompleted);
            }
            this.InvokeAsync("WorkflowManagers", new object[] {
                        LocationID,
                        DocumentID}, this.WorkflowManagersOperationCompleted, userState);
        }
        
        private void OnWorkflowManagersOperationCompleted(object arg) {
            if ((this.WorkflowManagersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.WorkflowManagersCompleted(this, new WorkflowManagersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#WorkflowTodoPersons", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public DocWFStateInfo WorkflowTodoPersons(string LocationID, string DocumentID) {
            object[] results = this.Invoke("WorkflowTodoPersons", new object[] {
                        LocationID,
                        DocumentID});
            return ((DocWFStateInfo)(results[0]));
        }
        
        public void WorkflowTodoPersonsAsync(string LocationID, string DocumentID) {
            this.WorkflowTodoPersonsAsync(LocationID, DocumentID, null);
        }
        
        public void WorkflowTodoPersonsAsync(string LocationID, string DocumentID, object userState) {
            if ((this.WorkflowTodoPersonsOperationCompleted == null)) {
                this.WorkflowTodoPersonsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWorkflowTodoPersonsOperationCompleted);
            }
            this.InvokeAsync("WorkflowTodoPersons", new object[] {
                        LocationID,
                        DocumentID}, this.WorkflowTodoPersonsOperationCompleted, userState);
        }
        
        private void OnWorkflowTodoPersonsOperationCompleted(object arg) {
            if ((this.WorkflowTodoPersonsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.WorkflowTodoPersonsCompleted(this, new WorkflowTodoPersonsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#WFStateInfo", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public UserInfo[] WFStateInfo(string LocationID, string DocumentID, uint State, out int nIndexOfCurrentToDoPerson) {
            object[] results = this.Invoke("WFStateInfo", new object[] {
                        LocationID,
                        DocumentID,
                        State});
            nIndexOfCurrentToDoPerson = ((int)(results[1]));
            return ((UserInfo[])(results[0]));
        }
        
        public void WFStateInfoAsync(string LocationID, string DocumentID, uint State) {
            this.WFStateInfoAsync(LocationID, DocumentID, State, null);
        }
        
        public void WFStateInfoAsync(string LocationID, string DocumentID, uint State, object userState) {
            if ((this.WFStateInfoOperationCompleted == null)) {
                this.WFStateInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWFStateInfoOperationCompleted);
            }
            this.InvokeAsync("WFStateInfo", new object[] {
                        LocationID,
                        DocumentID,
                        State}, this.WFStateInfoOperationCompleted, userState);
        }
        
        private void OnWFStateInfoOperationCompleted(object arg) {
            if ((this.WFStateInfoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.WFStateInfoCompleted(this, new WFStateInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#DocumentWorkflowStateInfo", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public DocWFStateInfo DocumentWorkflowStateInfo(string LocationID, string DocumentID, string StateID) {
            object[] results = this.Invoke("DocumentWorkflowStateInfo", new object[] {
                        LocationID,
                        DocumentID,
                        StateID});
            return ((DocWFStateInfo)(results[0]));
        }
        
        public void DocumentWorkflowStateInfoAsync(string LocationID, string DocumentID, string StateID) {
            this.DocumentWorkflowStateInfoAsync(LocationID, DocumentID, StateID, null);
        }
        
        public void DocumentWorkflowStateInfoAsync(string LocationID, string DocumentID, string StateID, object userState) {
            if ((this.DocumentWorkflowStateInfoOperationCompleted == null)) {
                this.DocumentWorkflowStateInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDocumentWorkflowStateInfoOperationCompleted);
            }
            this.InvokeAsync("DocumentWorkflowStateInfo", new object[] {
                        LocationID,
                        DocumentID,
                        StateID}, this.DocumentWorkflowStateInfoOperationCompleted, userState);
        }
        
        private void OnDocumentWorkflowStateInfoOperationCompleted(object arg) {
            if ((this.DocumentWorkflowStateInfoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DocumentWorkflowStateInfoCompleted(this, new DocumentWorkflowStateInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#DocumentWorkflowTransitionInfo", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public DocWFTransitionInfo DocumentWorkflowTransitionInfo(string LocationID, string DocumentID, string TransitionID) {
            object[] results = this.Invoke("DocumentWorkflowTransitionInfo", new object[] {
                        LocationID,
                        DocumentID,
                        TransitionID});
            return ((DocWFTransitionInfo)(results[0]));
        }
        
        public void DocumentWorkflowTransitionInfoAsync(string LocationID, string DocumentID, string TransitionID) {
            this.DocumentWorkflowTransitionInfoAsync(LocationID, DocumentID, TransitionID, null);
        }
        
        public void DocumentWorkflowTransitionInfoAsync(string LocationID, string DocumentID, string TransitionID, object userState) {
            if ((this.DocumentWorkflowTransitionInfoOperationCompleted == null)) {
                this.DocumentWorkflowTransitionInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDocumentWorkflowTransitionInfoOperationCompleted);
            }
            this.InvokeAsync("DocumentWorkflowTransitionInfo", new object[] {
                        LocationID,
                        DocumentID,
                        TransitionID}, this.DocumentWorkflowTransitionInfoOperationCompleted, userState);
        }
        
        private void OnDocumentWorkflowTransitionInfoOperationCompleted(object arg) {
            if ((this.DocumentWorkflowTransitionInfoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DocumentWorkflowTransitionInfoCompleted(this, new DocumentWorkflowTransitionInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#ExecuteWorkflowTransition", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        [return: System.Xml.Serialization.SoapElementAttribute("WizardURL")]
        public string ExecuteWorkflowTransition(string LocationID, string DocumentID, string TransitionID, string[] TodoPersons, string Comment, string Reason) {
            object[] results = this.Invoke("ExecuteWorkflowTransition", new object[] {
                        LocationID,
                        DocumentID,
                        TransitionID,
                        TodoPersons,
                        Comment,
                        Reason});
            return ((string)(results[0]));
        }
        
        public void ExecuteWorkflowTransitionAsync(string LocationID, string DocumentID, string TransitionID, string[] TodoPersons, string Comment, string Reason) {
            this.ExecuteWorkflowTransitionAsync(LocationID, DocumentID, TransitionID, TodoPersons, Comment, Reason, null);
        }
        
        public void ExecuteWorkflowTransitionAsync(string LocationID, string DocumentID, string TransitionID, string[] TodoPersons, string Comment, string Reason, object userState) {
            if ((this.ExecuteWorkflowTransitionOperationCompleted == null)) {
                this.ExecuteWorkflowTransitionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnExecuteWorkflowTransitionOperationCompleted);
            }
            this.InvokeAsync("ExecuteWorkflowTransition", new object[] {
                        LocationID,
                        DocumentID,
                        TransitionID,
                        TodoPersons,
                        Comment,
                        Reason}, this.ExecuteWorkflowTransitionOperationCompleted, userState);
        }
        
        private void OnExecuteWorkflowTransitionOperationCompleted(object arg) {
            if ((this.ExecuteWorkflowTransitionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ExecuteWorkflowTransitionCompleted(this, new ExecuteWorkflowTransitionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#AvailableWorkflowStates", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public WorkflowState[] AvailableWorkflowStates(string LocationID, string DocumentID) {
            object[] results = this.Invoke("AvailableWorkflowStates", new object[] {
                        LocationID,
                        DocumentID});
            return ((WorkflowState[])(results[0]));
        }
        
        public void AvailableWorkflowStatesAsync(string LocationID, string DocumentID) {
            this.AvailableWorkflowStatesAsync(LocationID, DocumentID, null);
        }
        
        public void AvailableWorkflowStatesAsync(string LocationID, string DocumentID, object userState) {
            if ((this.AvailableWorkflowStatesOperationCompleted == null)) {
                this.AvailableWorkflowStatesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAvailableWorkflowStatesOperationCompleted);
            }
            this.InvokeAsync("AvailableWorkflowStates", new object[] {
                        LocationID,
                        DocumentID}, this.AvailableWorkflowStatesOperationCompleted, userState);
        }
        
        private void OnAvailableWorkflowStatesOperationCompleted(object arg) {
            if ((this.AvailableWorkflowStatesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AvailableWorkflowStatesCompleted(this, new AvailableWorkflowStatesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#Reroute", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        public void Reroute(string LocationID, string DocumentID, string StateID, string[] TodoPersons, string Comment) {
            this.Invoke("Reroute", new object[] {
                        LocationID,
                        DocumentID,
                        StateID,
                        TodoPersons,
                        Comment});
        }
        
        public void RerouteAsync(string LocationID, string DocumentID, string StateID, string[] TodoPersons, string Comment) {
            this.RerouteAsync(LocationID, DocumentID, StateID, TodoPersons, Comment, null);
        }
        
        public void RerouteAsync(string LocationID, string DocumentID, string StateID, string[] TodoPersons, string Comment, object userState) {
            if ((this.RerouteOperationCompleted == null)) {
                this.RerouteOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRerouteOperationCompleted);
            }
            this.InvokeAsync("Reroute", new object[] {
                        LocationID,
                        DocumentID,
                        StateID,
                        TodoPersons,
                        Comment}, this.RerouteOperationCompleted, userState);
        }
        
        private void OnRerouteOperationCompleted(object arg) {
            if ((this.RerouteCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RerouteCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#DocumentWorkflowDefinitions", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public DocWorkflowDefinition[] DocumentWorkflowDefinitions(string LocationID, string DocumentID) {
            object[] results = this.Invoke("DocumentWorkflowDefinitions", new object[] {
                        LocationID,
                        DocumentID});
            return ((DocWorkflowDefinition[])(results[0]));
        }
        
        public void DocumentWorkflowDefinitionsAsync(string LocationID, string DocumentID) {
            this.DocumentWorkflowDefinitionsAsync(LocationID, DocumentID, null);
        }
        
        public void DocumentWorkflowDefinitionsAsync(string LocationID, string DocumentID, object userState) {
            if ((this.DocumentWorkflowDefinitionsOperationCompleted == null)) {
                this.DocumentWorkflowDefinitionsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDocumentWorkflowDefinitionsOperationCompleted);
            }
            this.InvokeAsync("DocumentWorkflowDefinitions", new object[] {
                        LocationID,
                        DocumentID}, this.DocumentWorkflowDefinitionsOperationCompleted, userState);
        }
        
        private void OnDocumentWorkflowDefinitionsOperationCompleted(object arg) {
            if ((this.DocumentWorkflowDefinitionsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DocumentWorkflowDefinitionsCompleted(this, new DocumentWorkflowDefinitionsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#DocumentWorkflowStates", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public DocWorkflowState[] DocumentWorkflowStates(string LocationID, string WorkflowDefID) {
            object[] results = this.Invoke("DocumentWorkflowStates", new object[] {
                        LocationID,
                        WorkflowDefID});
            return ((DocWorkflowState[])(results[0]));
        }
        
        public void DocumentWorkflowStatesAsync(string LocationID, string WorkflowDefID) {
            this.DocumentWorkflowStatesAsync(LocationID, WorkflowDefID, null);
        }
        
        public void DocumentWorkflowStatesAsync(string LocationID, string WorkflowDefID, object userState) {
            if ((this.DocumentWorkflowStatesOperationCompleted == null)) {
                this.DocumentWorkflowStatesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDocumentWorkflowStatesOperationCompleted);
            }
            this.InvokeAsync("DocumentWorkflowStates", new object[] {
                        LocationID,
                        WorkflowDefID}, this.DocumentWorkflowStatesOperationCompleted, userState);
        }
        
        private void OnDocumentWorkflowStatesOperationCompleted(object arg) {
            if ((this.DocumentWorkflowStatesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DocumentWorkflowStatesCompleted(this, new DocumentWorkflowStatesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#WorkflowOfDocument", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        [return: System.Xml.Serialization.SoapElementAttribute("WorkflowDefinition")]
        public DocWorkflowDefinition WorkflowOfDocument(string LocationID, string DocumentID, out DocWorkflowState WorkflowState) {
            object[] results = this.Invoke("WorkflowOfDocument", new object[] {
                        LocationID,
                        DocumentID});
            WorkflowState = ((DocWorkflowState)(results[1]));
            return ((DocWorkflowDefinition)(results[0]));
        }
        
        public void WorkflowOfDocumentAsync(string LocationID, string DocumentID) {
            this.WorkflowOfDocumentAsync(LocationID, DocumentID, null);
        }
        
        public void WorkflowOfDocumentAsync(string LocationID, string DocumentID, object userState) {
            if ((this.WorkflowOfDocumentOperationCompleted == null)) {
                this.WorkflowOfDocumentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWorkflowOfDocumentOperationCompleted);
            }
            this.InvokeAsync("WorkflowOfDocument", new object[] {
                        LocationID,
                        DocumentID}, this.WorkflowOfDocumentOperationCompleted, userState);
        }
        
        private void OnWorkflowOfDocumentOperationCompleted(object arg) {
            if ((this.WorkflowOfDocumentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.WorkflowOfDocumentCompleted(this, new WorkflowOfDocumentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#DocumentWorkflowPathInfo", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        [return: System.Xml.Serialization.SoapElementAttribute("TargetStateInfo")]
        public DocWorkflowState DocumentWorkflowPathInfo(string LocationID, string WorkflowName, string StateName, string TransitionName, out DocWorkflowTransition TransitionInfo) {
            object[] results = this.Invoke("DocumentWorkflowPathInfo", new object[] {
                        LocationID,
                        WorkflowName,
                        StateName,
                        TransitionName});
            TransitionInfo = ((DocWorkflowTransition)(results[1]));
            return ((DocWorkflowState)(results[0]));
        }
        
        public void DocumentWorkflowPathInfoAsync(string LocationID, string WorkflowName, string StateName, string TransitionName) {
            this.DocumentWorkflowPathInfoAsync(LocationID, WorkflowName, StateName, TransitionName, null);
        }
        
        public void DocumentWorkflowPathInfoAsync(string LocationID, string WorkflowName, string StateName, string TransitionName, object userState) {
            if ((this.DocumentWorkflowPathInfoOperationCompleted == null)) {
                this.DocumentWorkflowPathInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDocumentWorkflowPathInfoOperationCompleted);
            }
            this.InvokeAsync("DocumentWorkflowPathInfo", new object[] {
                        LocationID,
                        WorkflowName,
                        StateName,
                        TransitionName}, this.DocumentWorkflowPathInfoOperationCompleted, userState);
        }
        
        private void OnDocumentWorkflowPathInfoOperationCompleted(object arg) {
            if ((this.DocumentWorkflowPathInfoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DocumentWorkflowPathInfoCompleted(this, new DocumentWorkflowPathInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#AvailableDocumentWorkflowTransitions", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public DocWorkflowTransition[] AvailableDocumentWorkflowTransitions(string LocationID, string DocumentID) {
            object[] results = this.Invoke("AvailableDocumentWorkflowTransitions", new object[] {
                        LocationID,
                        DocumentID});
            return ((DocWorkflowTransition[])(results[0]));
        }
        
        public void AvailableDocumentWorkflowTransitionsAsync(string LocationID, string DocumentID) {
            this.AvailableDocumentWorkflowTransitionsAsync(LocationID, DocumentID, null);
        }
        
        public void AvailableDocumentWorkflowTransitionsAsync(string LocationID, string DocumentID, object userState) {
            if ((this.AvailableDocumentWorkflowTransitionsOperationCompleted == null)) {
                this.AvailableDocumentWorkflowTransitionsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAvailableDocumentWorkflowTransitionsOperationCompleted);
            }
            this.InvokeAsync("AvailableDocumentWorkflowTransitions", new object[] {
                        LocationID,
                        DocumentID}, this.AvailableDocumentWorkflowTransitionsOperationCompleted, userState);
        }
        
        private void OnAvailableDocumentWorkflowTransitionsOperationCompleted(object arg) {
            if ((this.AvailableDocumentWorkflowTransitionsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AvailableDocumentWorkflowTransitionsCompleted(this, new AvailableDocumentWorkflowTransitionsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#AttachHybridPart", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string AttachHybridPart(string LocationID, string MainDocumentID, string DocumentToBecomePartID) {
            object[] results = this.Invoke("AttachHybridPart", new object[] {
                        LocationID,
                        MainDocumentID,
                        DocumentToBecomePartID});
            return ((string)(results[0]));
        }
        
        public void AttachHybridPartAsync(string LocationID, string MainDocumentID, string DocumentToBecomePartID) {
            this.AttachHybridPartAsync(LocationID, MainDocumentID, DocumentToBecomePartID, null);
        }
        
        public void AttachHybridPartAsync(string LocationID, string MainDocumentID, string DocumentToBecomePartID, object userState) {
            if ((this.AttachHybridPartOperationCompleted == null)) {
                this.AttachHybridPartOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAttachHybridPartOperationCompleted);
            }
            this.InvokeAsync("AttachHybridPart", new object[] {
                        LocationID,
                        MainDocumentID,
                        DocumentToBecomePartID}, this.AttachHybridPartOperationCompleted, userState);
        }
        
        private void OnAttachHybridPartOperationCompleted(object arg) {
            if ((this.AttachHybridPartCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AttachHybridPartCompleted(this, new AttachHybridPartCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#DocumentCommands", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public Command[] DocumentCommands(string LocationID, string DocumentID, int CommandGroup, int CommandFlags) {
            object[] results = this.Invoke("DocumentCommands", new object[] {
                        LocationID,
                        DocumentID,
                        CommandGroup,
                        CommandFlags});
            return ((Command[])(results[0]));
        }
        
        public void DocumentCommandsAsync(string LocationID, string DocumentID, int CommandGroup, int CommandFlags) {
            this.DocumentCommandsAsync(LocationID, DocumentID, CommandGroup, CommandFlags, null);
        }
        
        public void DocumentCommandsAsync(string LocationID, string DocumentID, int CommandGroup, int CommandFlags, object userState) {
            if ((this.DocumentCommandsOperationCompleted == null)) {
                this.DocumentCommandsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDocumentCommandsOperationCompleted);
            }
            this.InvokeAsync("DocumentCommands", new object[] {
                        LocationID,
                        DocumentID,
                        CommandGroup,
                        CommandFlags}, this.DocumentCommandsOperationCompleted, userState);
        }
        
        private void OnDocumentCommandsOperationCompleted(object arg) {
            if ((this.DocumentCommandsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DocumentCommandsCompleted(this, new DocumentCommandsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#DocTypes", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public DocType[] DocTypes(string LocationID, string ParentID, string DocumentNameOrExtension) {
            object[] results = this.Invoke("DocTypes", new object[] {
                        LocationID,
                        ParentID,
                        DocumentNameOrExtension});
            return ((DocType[])(results[0]));
        }
        
        public void DocTypesAsync(string LocationID, string ParentID, string DocumentNameOrExtension) {
            this.DocTypesAsync(LocationID, ParentID, DocumentNameOrExtension, null);
        }
        
        public void DocTypesAsync(string LocationID, string ParentID, string DocumentNameOrExtension, object userState) {
            if ((this.DocTypesOperationCompleted == null)) {
                this.DocTypesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDocTypesOperationCompleted);
            }
            this.InvokeAsync("DocTypes", new object[] {
                        LocationID,
                        ParentID,
                        DocumentNameOrExtension}, this.DocTypesOperationCompleted, userState);
        }
        
        private void OnDocTypesOperationCompleted(object arg) {
            if ((this.DocTypesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DocTypesCompleted(this, new DocTypesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#AllDocTypes", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public DocType[] AllDocTypes(string LocationID, string DocumentNameOrExtension) {
            object[] results = this.Invoke("AllDocTypes", new object[] {
                        LocationID,
                        DocumentNameOrExtension});
            return ((DocType[])(results[0]));
        }
        
        public void AllDocTypesAsync(string LocationID, string DocumentNameOrExtension) {
            this.AllDocTypesAsync(LocationID, DocumentNameOrExtension, null);
        }
        
        public void AllDocTypesAsync(string LocationID, string DocumentNameOrExtension, object userState) {
            if ((this.AllDocTypesOperationCompleted == null)) {
                this.AllDocTypesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAllDocTypesOperationCompleted);
            }
            this.InvokeAsync("AllDocTypes", new object[] {
                        LocationID,
                        DocumentNameOrExtension}, this.AllDocTypesOperationCompleted, userState);
        }
        
        private void OnAllDocTypesOperationCompleted(object arg) {
            if ((this.AllDocTypesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AllDocTypesCompleted(this, new AllDocTypesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#DocumentTemplates", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public DocumentTemplate[] DocumentTemplates(string LocationID, string DocumentType) {
            object[] results = this.Invoke("DocumentTemplates", new object[] {
                        LocationID,
                        DocumentType});
            return ((DocumentTemplate[])(results[0]));
        }
        
        public void DocumentTemplatesAsync(string LocationID, string DocumentType) {
            this.DocumentTemplatesAsync(LocationID, DocumentType, null);
        }
        
        public void DocumentTemplatesAsync(string LocationID, string DocumentType, object userState) {
            if ((this.DocumentTemplatesOperationCompleted == null)) {
                this.DocumentTemplatesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDocumentTemplatesOperationCompleted);
            }
            this.InvokeAsync("DocumentTemplates", new object[] {
                        LocationID,
                        DocumentType}, this.DocumentTemplatesOperationCompleted, userState);
        }
        
        private void OnDocumentTemplatesOperationCompleted(object arg) {
            if ((this.DocumentTemplatesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DocumentTemplatesCompleted(this, new DocumentTemplatesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#Collections", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public Collection[] Collections(string LocationID) {
            object[] results = this.Invoke("Collections", new object[] {
                        LocationID});
            return ((Collection[])(results[0]));
        }
        
        public void CollectionsAsync(string LocationID) {
            this.CollectionsAsync(LocationID, null);
        }
        
        public void CollectionsAsync(string LocationID, object userState) {
            if ((this.CollectionsOperationCompleted == null)) {
                this.CollectionsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCollectionsOperationCompleted);
            }
            this.InvokeAsync("Collections", new object[] {
                        LocationID}, this.CollectionsOperationCompleted, userState);
        }
        
        private void OnCollectionsOperationCompleted(object arg) {
            if ((this.CollectionsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CollectionsCompleted(this, new CollectionsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#CollectionDocuments", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public FSObjectBrowseInfo[] CollectionDocuments(string LocationID, string CollectionID, uint StartFrom, ref string SessionID, out uint TotalCount, out PropertyDef[] pPropertyDefs) {
            object[] results = this.Invoke("CollectionDocuments", new object[] {
                        LocationID,
                        CollectionID,
                        StartFrom,
                        SessionID});
            SessionID = ((string)(results[1]));
            TotalCount = ((uint)(results[2]));
            pPropertyDefs = ((PropertyDef[])(results[3]));
            return ((FSObjectBrowseInfo[])(results[0]));
        }
        
        public void CollectionDocumentsAsync(string LocationID, string CollectionID, uint StartFrom, string SessionID) {
            this.CollectionDocumentsAsync(LocationID, CollectionID, StartFrom, SessionID, null);
        }
        
        public void CollectionDocumentsAsync(string LocationID, string CollectionID, uint StartFrom, string SessionID, object userState) {
            if ((this.CollectionDocumentsOperationCompleted == null)) {
                this.CollectionDocumentsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCollectionDocumentsOperationCompleted);
            }
            this.InvokeAsync("CollectionDocuments", new object[] {
                        LocationID,
                        CollectionID,
                        StartFrom,
                        SessionID}, this.CollectionDocumentsOperationCompleted, userState);
        }
        
        private void OnCollectionDocumentsOperationCompleted(object arg) {
            if ((this.CollectionDocumentsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CollectionDocumentsCompleted(this, new CollectionDocumentsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#RegisteredSiteCacheServers", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public SiteCacheServer[] RegisteredSiteCacheServers() {
            object[] results = this.Invoke("RegisteredSiteCacheServers", new object[0]);
            return ((SiteCacheServer[])(results[0]));
        }
        
        public void RegisteredSiteCacheServersAsync() {
            this.RegisteredSiteCacheServersAsync(null);
        }
        
        public void RegisteredSiteCacheServersAsync(object userState) {
            if ((this.RegisteredSiteCacheServersOperationCompleted == null)) {
                this.RegisteredSiteCacheServersOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRegisteredSiteCacheServersOperationCompleted);
            }
            this.InvokeAsync("RegisteredSiteCacheServers", new object[0], this.RegisteredSiteCacheServersOperationCompleted, userState);
        }
        
        private void OnRegisteredSiteCacheServersOperationCompleted(object arg) {
            if ((this.RegisteredSiteCacheServersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RegisteredSiteCacheServersCompleted(this, new RegisteredSiteCacheServersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("#GetStoredPropDefCollection", RequestNamespace="urn:ICWebAccessService", ResponseNamespace="urn:ICWebAccessService")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public PropertyDef[] GetStoredPropDefCollection(string LocationID, PROPDEF_COLLECTION_TYPE CollectionType) {
            object[] results = this.Invoke("GetStoredPropDefCollection", new object[] {
                        LocationID,
                        CollectionType});
            return ((PropertyDef[])(results[0]));
        }
        
        public void GetStoredPropDefCollectionAsync(string LocationID, PROPDEF_COLLECTION_TYPE CollectionType) {
            this.GetStoredPropDefCollectionAsync(LocationID, CollectionType, null);
        }
        
        public void GetStoredPropDefCollectionAsync(string LocationID, PROPDEF_COLLECTION_TYPE CollectionType, object userState) {
            if ((this.GetStoredPropDefCollectionOperationCompleted == null)) {
                this.GetStoredPropDefCollectionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetStoredPropDefCollectionOperationCompleted);
            }
            this.InvokeAsync("GetStoredPropDefCollection", new object[] {
                        LocationID,
                        CollectionType}, this.GetStoredPropDefCollectionOperationCompleted, userState);
        }
        
        private void OnGetStoredPropDefCollectionOperationCompleted(object arg) {
            if ((this.GetStoredPropDefCollectionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetStoredPropDefCollectionCompleted(this, new GetStoredPropDefCollectionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
}
#pragma warning restore 1591
