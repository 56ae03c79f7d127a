namespace ArtifactClient {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.41214.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="artifact.wsclient.vuelink.cimmetry.com")]
    public partial class attribute : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string nameField;
        
        private string valueField;
        
        private Artifact typeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
                this.RaisePropertyChanged("name");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
                this.RaisePropertyChanged("value");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Artifact type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
                this.RaisePropertyChanged("type");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getSearchCriteriaResponse", WrapperNamespace="artifact.wsclient.vuelink.cimmetry.com", IsWrapped=true)]
    public class getSearchCriteriaResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="artifact.wsclient.vuelink.cimmetry.com", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public ArtifactClient.attribute[] @return;
        
        public getSearchCriteriaResponse() {
        }
        
        public getSearchCriteriaResponse(ArtifactClient.attribute[] @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="dmsSearch", WrapperNamespace="artifact.wsclient.vuelink.cimmetry.com", IsWrapped=true)]
    public class dmsSearchRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="artifact.wsclient.vuelink.cimmetry.com", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ArtifactClient.wsDocID arg0;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="artifact.wsclient.vuelink.cimmetry.com", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute("arg1", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public ArtifactClient.field[] arg1;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="artifact.wsclient.vuelink.cimmetry.com", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("arg2", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public ArtifactClient.attribute[] arg2;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="artifact.wsclient.vuelink.cimmetry.com", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ArtifactClient.sessionData arg3;
        
        public dmsSearchRequest() {
        }
        
        public dmsSearchRequest(ArtifactClient.wsDocID arg0, ArtifactClient.field[] arg1, ArtifactClient.attribute[] arg2, ArtifactClient.sessionData arg3) {
            this.arg0 = arg0;
            this.arg1 = arg1;
            this.arg2 = arg2;
            this.arg3 = arg3;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="dmsSearchResponse", WrapperNamespace="artifact.wsclient.vuelink.cimmetry.com", IsWrapped=true)]
    public class dmsSearchResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="artifact.wsclient.vuelink.cimmetry.com", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public ArtifactClient.docList[] @return;
        
        public dmsSearchResponse() {
        }
        
        public dmsSearchResponse(ArtifactClient.docList[] @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getSearchGuiResponse", WrapperNamespace="artifact.wsclient.vuelink.cimmetry.com", IsWrapped=true)]
    public class getSearchGuiResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="artifact.wsclient.vuelink.cimmetry.com", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public ArtifactClient.field[] @return;
        
        public getSearchGuiResponse() {
        }
        
        public getSearchGuiResponse(ArtifactClient.field[] @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getBrowseGuiResponse", WrapperNamespace="artifact.wsclient.vuelink.cimmetry.com", IsWrapped=true)]
    public class getBrowseGuiResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="artifact.wsclient.vuelink.cimmetry.com", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public ArtifactClient.field[] @return;
        
        public getBrowseGuiResponse() {
        }
        
        public getBrowseGuiResponse(ArtifactClient.field[] @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.6.1056.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ArtifactClient.BluePrint")]
    public interface BluePrint {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://artifact.wsclient.vuelink.cimmetry.com/delete", ReplyAction="*")]
        deleteResponse delete(deleteRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://artifact.wsclient.vuelink.cimmetry.com/download", ReplyAction="*")]
        downloadResponse download(downloadRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://artifact.wsclient.vuelink.cimmetry.com/downloadChunk", ReplyAction="*")]
        downloadChunkResponse downloadChunk(downloadChunkRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://artifact.wsclient.vuelink.cimmetry.com/openFile", ReplyAction="*")]
        openFileResponse openFile(openFileRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://artifact.wsclient.vuelink.cimmetry.com/setAttributes", ReplyAction="*")]
        setAttributesResponse setAttributes(setAttributesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://artifact.wsclient.vuelink.cimmetry.com/getUserName", ReplyAction="*")]
        getUserNameResponse getUserName(getUserNameRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://artifact.wsclient.vuelink.cimmetry.com/getAllAttributes", ReplyAction="*")]
        getAllAttributesResponse getAllAttributes(getAllAttributesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://artifact.wsclient.vuelink.cimmetry.com/getPrivileges", ReplyAction="*")]
        getPrivilegesResponse getPrivileges(getPrivilegesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://artifact.wsclient.vuelink.cimmetry.com/ping", ReplyAction="*")]
        pingResponse ping(pingRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://artifact.wsclient.vuelink.cimmetry.com/getDmsConfig", ReplyAction="*")]
        getDmsConfigResponse getDmsConfig(getDmsConfigRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://artifact.wsclient.vuelink.cimmetry.com/getBasicAttributes", ReplyAction="*")]
        getBasicAttributesResponse getBasicAttributes(getBasicAttributesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://artifact.wsclient.vuelink.cimmetry.com/getRevisions", ReplyAction="*")]
        getRevisionsResponse getRevisions(getRevisionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://artifact.wsclient.vuelink.cimmetry.com/getXrefs", ReplyAction="*")]
        getXrefsResponse getXrefs(getXrefsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://artifact.wsclient.vuelink.cimmetry.com/getRendition", ReplyAction="*")]
        getRenditionResponse getRendition(getRenditionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://artifact.wsclient.vuelink.cimmetry.com/isBrowseEnabled", ReplyAction="*")]
        isBrowseEnabledResponse isBrowseEnabled(isBrowseEnabledRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://artifact.wsclient.vuelink.cimmetry.com/isSearchEnabled", ReplyAction="*")]
        isSearchEnabledResponse isSearchEnabled(isSearchEnabledRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://artifact.wsclient.vuelink.cimmetry.com/isRedirect", ReplyAction="*")]
        isRedirectResponse isRedirect(isRedirectRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://artifact.wsclient.vuelink.cimmetry.com/listMarkup", ReplyAction="*")]
        listMarkupResponse listMarkup(listMarkupRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://artifact.wsclient.vuelink.cimmetry.com/saveMarkup", ReplyAction="*")]
        saveMarkupResponse saveMarkup(saveMarkupRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://artifact.wsclient.vuelink.cimmetry.com/saveRendition", ReplyAction="*")]
        saveRenditionResponse saveRendition(saveRenditionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://artifact.wsclient.vuelink.cimmetry.com/saveChat", ReplyAction="*")]
        saveChatResponse saveChat(saveChatRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://artifact.wsclient.vuelink.cimmetry.com/getIntellistamp", ReplyAction="*")]
        getIntellistampResponse getIntellistamp(getIntellistampRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://artifact.wsclient.vuelink.cimmetry.com/getMarkupPolicy", ReplyAction="*")]
        getMarkupPolicyResponse getMarkupPolicy(getMarkupPolicyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://artifact.wsclient.vuelink.cimmetry.com/getClbSessionID", ReplyAction="*")]
        getClbSessionIDResponse getClbSessionID(getClbSessionIDRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://artifact.wsclient.vuelink.cimmetry.com/clbCloseMeeting", ReplyAction="*")]
        clbCloseMeetingResponse clbCloseMeeting(clbCloseMeetingRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://artifact.wsclient.vuelink.cimmetry.com/clbDocumentSet", ReplyAction="*")]
        clbDocumentSetResponse clbDocumentSet(clbDocumentSetRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://artifact.wsclient.vuelink.cimmetry.com/clbInitSession", ReplyAction="*")]
        clbInitSessionResponse clbInitSession(clbInitSessionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://artifact.wsclient.vuelink.cimmetry.com/clbGui", ReplyAction="*")]
        clbGuiResponse clbGui(clbGuiRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://artifact.wsclient.vuelink.cimmetry.com/getRtcCollaboration", ReplyAction="*")]
        getRtcCollaborationResponse getRtcCollaboration(getRtcCollaborationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://artifact.wsclient.vuelink.cimmetry.com/clbUserJoined", ReplyAction="*")]
        clbUserJoinedResponse clbUserJoined(clbUserJoinedRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://artifact.wsclient.vuelink.cimmetry.com/clbUserLeft", ReplyAction="*")]
        clbUserLeftResponse clbUserLeft(clbUserLeftRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://artifact.wsclient.vuelink.cimmetry.com/clbMarkupSaved", ReplyAction="*")]
        clbMarkupSavedResponse clbMarkupSaved(clbMarkupSavedRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://artifact.wsclient.vuelink.cimmetry.com/getGUIDMS", ReplyAction="*")]
        getGUIDMSResponse getGUIDMS(getGUIDMSRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://artifact.wsclient.vuelink.cimmetry.com/dmsBrowse", ReplyAction="*")]
        dmsBrowseResponse dmsBrowse(dmsBrowseRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://artifact.wsclient.vuelink.cimmetry.com/getSearchCriteria", ReplyAction="*")]
        getSearchCriteriaResponse getSearchCriteria(getSearchCriteriaRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://artifact.wsclient.vuelink.cimmetry.com/dmsSearch", ReplyAction="*")]
        dmsSearchResponse dmsSearch(dmsSearchRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://artifact.wsclient.vuelink.cimmetry.com/getSearchGui", ReplyAction="*")]
        getSearchGuiResponse getSearchGui(getSearchGuiRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://artifact.wsclient.vuelink.cimmetry.com/getBrowseGui", ReplyAction="*")]
        getBrowseGuiResponse getBrowseGui(getBrowseGuiRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://artifact.wsclient.vuelink.cimmetry.com/getMarkupGui", ReplyAction="*")]
        getMarkupGuiResponse getMarkupGui(getMarkupGuiRequest request);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.6.1056.0")]
    public interface BluePrintChannel : ArtifactClient.BluePrint, System.ServiceModel.IClientChannel {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class BluePrintClient : System.ServiceModel.ClientBase<ArtifactClient.BluePrint>, ArtifactClient.BluePrint {
        
        public BluePrintClient() {
        }
        
        public BluePrintClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public BluePrintClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public BluePrintClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public BluePrintClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        deleteResponse ArtifactClient.BluePrint.delete(deleteRequest request) {
            return base.Channel.delete(request);
        }
        
        public bool delete(ArtifactClient.wsDocID arg0, ArtifactClient.sessionData arg1) {
            deleteRequest inValue = new deleteRequest();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            deleteResponse retVal = ((ArtifactClient.BluePrint)(this)).delete(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        downloadResponse ArtifactClient.BluePrint.download(downloadRequest request) {
            return base.Channel.download(request);
        }
        
        public byte[] download(ArtifactClient.wsDocID arg0, ArtifactClient.sessionData arg1) {
            downloadRequest inValue = new downloadRequest();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            downloadResponse retVal = ((ArtifactClient.BluePrint)(this)).download(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        downloadChunkResponse ArtifactClient.BluePrint.downloadChunk(downloadChunkRequest request) {
            return base.Channel.downloadChunk(request);
        }
        
        public byte[] downloadChunk(ArtifactClient.wsDocID arg0, ArtifactClient.sessionData arg1, string arg2, string arg3) {
            downloadChunkRequest inValue = new downloadChunkRequest();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            inValue.arg3 = arg3;
            downloadChunkResponse retVal = ((ArtifactClient.BluePrint)(this)).downloadChunk(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        openFileResponse ArtifactClient.BluePrint.openFile(openFileRequest request) {
            return base.Channel.openFile(request);
        }
        
        public ArtifactClient.wsDocID openFile(string arg0, ArtifactClient.sessionData arg1) {
            openFileRequest inValue = new openFileRequest();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            openFileResponse retVal = ((ArtifactClient.BluePrint)(this)).openFile(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        setAttributesResponse ArtifactClient.BluePrint.setAttributes(setAttributesRequest request) {
            return base.Channel.setAttributes(request);
        }
        
        public bool setAttributes(ArtifactClient.wsDocID arg0, ArtifactClient.attribute[] arg1, ArtifactClient.sessionData arg2) {
            setAttributesRequest inValue = new setAttributesRequest();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            setAttributesResponse retVal = ((ArtifactClient.BluePrint)(this)).setAttributes(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getUserNameResponse ArtifactClient.BluePrint.getUserName(getUserNameRequest request) {
            return base.Channel.getUserName(request);
        }
        
        public string getUserName(ArtifactClient.sessionData arg0) {
            getUserNameRequest inValue = new getUserNameRequest();
            inValue.arg0 = arg0;
            getUserNameResponse retVal = ((ArtifactClient.BluePrint)(this)).getUserName(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getAllAttributesResponse ArtifactClient.BluePrint.getAllAttributes(getAllAttributesRequest request) {
            return base.Channel.getAllAttributes(request);
        }
        
        public ArtifactClient.docAttribute getAllAttributes(ArtifactClient.wsDocID arg0, ArtifactClient.sessionData arg1) {
            getAllAttributesRequest inValue = new getAllAttributesRequest();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            getAllAttributesResponse retVal = ((ArtifactClient.BluePrint)(this)).getAllAttributes(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getPrivilegesResponse ArtifactClient.BluePrint.getPrivileges(getPrivilegesRequest request) {
            return base.Channel.getPrivileges(request);
        }
        
        public bool[] getPrivileges(ArtifactClient.wsDocID arg0, int[] arg1, ArtifactClient.sessionData arg2) {
            getPrivilegesRequest inValue = new getPrivilegesRequest();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            getPrivilegesResponse retVal = ((ArtifactClient.BluePrint)(this)).getPrivileges(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        pingResponse ArtifactClient.BluePrint.ping(pingRequest request) {
            return base.Channel.ping(request);
        }
        
        public string ping(string arg0) {
            pingRequest inValue = new pingRequest();
            inValue.arg0 = arg0;
            pingResponse retVal = ((ArtifactClient.BluePrint)(this)).ping(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getDmsConfigResponse ArtifactClient.BluePrint.getDmsConfig(getDmsConfigRequest request) {
            return base.Channel.getDmsConfig(request);
        }
        
        public ArtifactClient.dmsConfig getDmsConfig() {
            getDmsConfigRequest inValue = new getDmsConfigRequest();
            getDmsConfigResponse retVal = ((ArtifactClient.BluePrint)(this)).getDmsConfig(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getBasicAttributesResponse ArtifactClient.BluePrint.getBasicAttributes(getBasicAttributesRequest request) {
            return base.Channel.getBasicAttributes(request);
        }
        
        public ArtifactClient.basicAttribute getBasicAttributes(ArtifactClient.wsDocID arg0, ArtifactClient.sessionData arg1) {
            getBasicAttributesRequest inValue = new getBasicAttributesRequest();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            getBasicAttributesResponse retVal = ((ArtifactClient.BluePrint)(this)).getBasicAttributes(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getRevisionsResponse ArtifactClient.BluePrint.getRevisions(getRevisionsRequest request) {
            return base.Channel.getRevisions(request);
        }
        
        public ArtifactClient.relatedDocument[] getRevisions(ArtifactClient.wsDocID arg0, ArtifactClient.sessionData arg1) {
            getRevisionsRequest inValue = new getRevisionsRequest();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            getRevisionsResponse retVal = ((ArtifactClient.BluePrint)(this)).getRevisions(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getXrefsResponse ArtifactClient.BluePrint.getXrefs(getXrefsRequest request) {
            return base.Channel.getXrefs(request);
        }
        
        public ArtifactClient.relatedDocument[] getXrefs(ArtifactClient.wsDocID arg0, ArtifactClient.sessionData arg1) {
            getXrefsRequest inValue = new getXrefsRequest();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            getXrefsResponse retVal = ((ArtifactClient.BluePrint)(this)).getXrefs(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getRenditionResponse ArtifactClient.BluePrint.getRendition(getRenditionRequest request) {
            return base.Channel.getRendition(request);
        }
        
        public ArtifactClient.rendition getRendition(ArtifactClient.wsDocID arg0, ArtifactClient.sessionData arg1) {
            getRenditionRequest inValue = new getRenditionRequest();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            getRenditionResponse retVal = ((ArtifactClient.BluePrint)(this)).getRendition(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        isBrowseEnabledResponse ArtifactClient.BluePrint.isBrowseEnabled(isBrowseEnabledRequest request) {
            return base.Channel.isBrowseEnabled(request);
        }
        
        public bool isBrowseEnabled() {
            isBrowseEnabledRequest inValue = new isBrowseEnabledRequest();
            isBrowseEnabledResponse retVal = ((ArtifactClient.BluePrint)(this)).isBrowseEnabled(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        isSearchEnabledResponse ArtifactClient.BluePrint.isSearchEnabled(isSearchEnabledRequest request) {
            return base.Channel.isSearchEnabled(request);
        }
        
        public bool isSearchEnabled() {
            isSearchEnabledRequest inValue = new isSearchEnabledRequest();
            isSearchEnabledResponse retVal = ((ArtifactClient.BluePrint)(this)).isSearchEnabled(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        isRedirectResponse ArtifactClient.BluePrint.isRedirect(isRedirectRequest request) {
            return base.Channel.isRedirect(request);
        }
        
        public bool isRedirect() {
            isRedirectRequest inValue = new isRedirectRequest();
            isRedirectResponse retVal = ((ArtifactClient.BluePrint)(this)).isRedirect(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        listMarkupResponse ArtifactClient.BluePrint.listMarkup(listMarkupRequest request) {
            return base.Channel.listMarkup(request);
        }
        
        public System.Collections.Generic.List<ArtifactClient.markupList> listMarkup(ArtifactClient.wsDocID arg0, ArtifactClient.field[] arg1, ArtifactClient.sessionData arg2) {
            listMarkupRequest inValue = new listMarkupRequest();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            listMarkupResponse retVal = ((ArtifactClient.BluePrint)(this)).listMarkup(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        saveMarkupResponse ArtifactClient.BluePrint.saveMarkup(saveMarkupRequest request) {
            return base.Channel.saveMarkup(request);
        }
        
        public ArtifactClient.wsDocID saveMarkup(byte[] arg0, ArtifactClient.wsDocID arg1, System.Collections.Generic.List<ArtifactClient.markupList> arg2, string arg3, string arg4, ArtifactClient.field[] arg5, ArtifactClient.sessionData arg6) {
            saveMarkupRequest inValue = new saveMarkupRequest();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            inValue.arg3 = arg3;
            inValue.arg4 = arg4;
            inValue.arg5 = arg5;
            inValue.arg6 = arg6;
            saveMarkupResponse retVal = ((ArtifactClient.BluePrint)(this)).saveMarkup(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        saveRenditionResponse ArtifactClient.BluePrint.saveRendition(saveRenditionRequest request) {
            return base.Channel.saveRendition(request);
        }
        
        public ArtifactClient.wsDocID saveRendition(byte[] arg0, ArtifactClient.wsDocID arg1, string arg2, ArtifactClient.sessionData arg3) {
            saveRenditionRequest inValue = new saveRenditionRequest();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            inValue.arg3 = arg3;
            saveRenditionResponse retVal = ((ArtifactClient.BluePrint)(this)).saveRendition(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        saveChatResponse ArtifactClient.BluePrint.saveChat(saveChatRequest request) {
            return base.Channel.saveChat(request);
        }
        
        public ArtifactClient.wsDocID saveChat(byte[] arg0, string arg1, ArtifactClient.sessionData arg2) {
            saveChatRequest inValue = new saveChatRequest();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            saveChatResponse retVal = ((ArtifactClient.BluePrint)(this)).saveChat(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getIntellistampResponse ArtifactClient.BluePrint.getIntellistamp(getIntellistampRequest request) {
            return base.Channel.getIntellistamp(request);
        }
        
        public ArtifactClient.intellistamp getIntellistamp(ArtifactClient.sessionData arg0) {
            getIntellistampRequest inValue = new getIntellistampRequest();
            inValue.arg0 = arg0;
            getIntellistampResponse retVal = ((ArtifactClient.BluePrint)(this)).getIntellistamp(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getMarkupPolicyResponse ArtifactClient.BluePrint.getMarkupPolicy(getMarkupPolicyRequest request) {
            return base.Channel.getMarkupPolicy(request);
        }
        
        public string getMarkupPolicy(ArtifactClient.sessionData arg0) {
            getMarkupPolicyRequest inValue = new getMarkupPolicyRequest();
            inValue.arg0 = arg0;
            getMarkupPolicyResponse retVal = ((ArtifactClient.BluePrint)(this)).getMarkupPolicy(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getClbSessionIDResponse ArtifactClient.BluePrint.getClbSessionID(getClbSessionIDRequest request) {
            return base.Channel.getClbSessionID(request);
        }
        
        public string getClbSessionID(string arg0, ArtifactClient.sessionData arg1) {
            getClbSessionIDRequest inValue = new getClbSessionIDRequest();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            getClbSessionIDResponse retVal = ((ArtifactClient.BluePrint)(this)).getClbSessionID(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        clbCloseMeetingResponse ArtifactClient.BluePrint.clbCloseMeeting(clbCloseMeetingRequest request) {
            return base.Channel.clbCloseMeeting(request);
        }
        
        public bool clbCloseMeeting(string arg0, string arg1, ArtifactClient.sessionData arg2) {
            clbCloseMeetingRequest inValue = new clbCloseMeetingRequest();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            clbCloseMeetingResponse retVal = ((ArtifactClient.BluePrint)(this)).clbCloseMeeting(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        clbDocumentSetResponse ArtifactClient.BluePrint.clbDocumentSet(clbDocumentSetRequest request) {
            return base.Channel.clbDocumentSet(request);
        }
        
        public bool clbDocumentSet(string arg0, string arg1, ArtifactClient.sessionData arg2) {
            clbDocumentSetRequest inValue = new clbDocumentSetRequest();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            clbDocumentSetResponse retVal = ((ArtifactClient.BluePrint)(this)).clbDocumentSet(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        clbInitSessionResponse ArtifactClient.BluePrint.clbInitSession(clbInitSessionRequest request) {
            return base.Channel.clbInitSession(request);
        }
        
        public bool clbInitSession(string arg0, string arg1, ArtifactClient.sessionData arg2) {
            clbInitSessionRequest inValue = new clbInitSessionRequest();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            clbInitSessionResponse retVal = ((ArtifactClient.BluePrint)(this)).clbInitSession(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        clbGuiResponse ArtifactClient.BluePrint.clbGui(clbGuiRequest request) {
            return base.Channel.clbGui(request);
        }
        
        public ArtifactClient.rtcGui clbGui(string arg0, ArtifactClient.sessionData arg1) {
            clbGuiRequest inValue = new clbGuiRequest();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            clbGuiResponse retVal = ((ArtifactClient.BluePrint)(this)).clbGui(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getRtcCollaborationResponse ArtifactClient.BluePrint.getRtcCollaboration(getRtcCollaborationRequest request) {
            return base.Channel.getRtcCollaboration(request);
        }
        
        public ArtifactClient.rtcCollaboration getRtcCollaboration(string arg0, ArtifactClient.field[] arg1, ArtifactClient.sessionData arg2) {
            getRtcCollaborationRequest inValue = new getRtcCollaborationRequest();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            getRtcCollaborationResponse retVal = ((ArtifactClient.BluePrint)(this)).getRtcCollaboration(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        clbUserJoinedResponse ArtifactClient.BluePrint.clbUserJoined(clbUserJoinedRequest request) {
            return base.Channel.clbUserJoined(request);
        }
        
        public bool clbUserJoined(string arg0, string arg1, ArtifactClient.sessionData arg2) {
            clbUserJoinedRequest inValue = new clbUserJoinedRequest();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            clbUserJoinedResponse retVal = ((ArtifactClient.BluePrint)(this)).clbUserJoined(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        clbUserLeftResponse ArtifactClient.BluePrint.clbUserLeft(clbUserLeftRequest request) {
            return base.Channel.clbUserLeft(request);
        }
        
        public bool clbUserLeft(string arg0, string arg1, ArtifactClient.sessionData arg2) {
            clbUserLeftRequest inValue = new clbUserLeftRequest();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            clbUserLeftResponse retVal = ((ArtifactClient.BluePrint)(this)).clbUserLeft(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        clbMarkupSavedResponse ArtifactClient.BluePrint.clbMarkupSaved(clbMarkupSavedRequest request) {
            return base.Channel.clbMarkupSaved(request);
        }
        
        public bool clbMarkupSaved(string arg0, string arg1, ArtifactClient.sessionData arg2) {
            clbMarkupSavedRequest inValue = new clbMarkupSavedRequest();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            clbMarkupSavedResponse retVal = ((ArtifactClient.BluePrint)(this)).clbMarkupSaved(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getGUIDMSResponse ArtifactClient.BluePrint.getGUIDMS(getGUIDMSRequest request) {
            return base.Channel.getGUIDMS(request);
        }
        
        public string getGUIDMS() {
            getGUIDMSRequest inValue = new getGUIDMSRequest();
            getGUIDMSResponse retVal = ((ArtifactClient.BluePrint)(this)).getGUIDMS(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        dmsBrowseResponse ArtifactClient.BluePrint.dmsBrowse(dmsBrowseRequest request) {
            return base.Channel.dmsBrowse(request);
        }
        
        public ArtifactClient.docList[] dmsBrowse(ArtifactClient.wsDocID arg0, ArtifactClient.field[] arg1, ArtifactClient.sessionData arg2) {
            dmsBrowseRequest inValue = new dmsBrowseRequest();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            dmsBrowseResponse retVal = ((ArtifactClient.BluePrint)(this)).dmsBrowse(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getSearchCriteriaResponse ArtifactClient.BluePrint.getSearchCriteria(getSearchCriteriaRequest request) {
            return base.Channel.getSearchCriteria(request);
        }
        
        public ArtifactClient.attribute[] getSearchCriteria(ArtifactClient.sessionData arg0) {
            getSearchCriteriaRequest inValue = new getSearchCriteriaRequest();
            inValue.arg0 = arg0;
            getSearchCriteriaResponse retVal = ((ArtifactClient.BluePrint)(this)).getSearchCriteria(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        dmsSearchResponse ArtifactClient.BluePrint.dmsSearch(dmsSearchRequest request) {
            return base.Channel.dmsSearch(request);
        }
        
        public ArtifactClient.docList[] dmsSearch(ArtifactClient.wsDocID arg0, ArtifactClient.field[] arg1, ArtifactClient.attribute[] arg2, ArtifactClient.sessionData arg3) {
            dmsSearchRequest inValue = new dmsSearchRequest();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            inValue.arg3 = arg3;
            dmsSearchResponse retVal = ((ArtifactClient.BluePrint)(this)).dmsSearch(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getSearchGuiResponse ArtifactClient.BluePrint.getSearchGui(getSearchGuiRequest request) {
            return base.Channel.getSearchGui(request);
        }
        
        public ArtifactClient.field[] getSearchGui(ArtifactClient.sessionData arg0) {
            getSearchGuiRequest inValue = new getSearchGuiRequest();
            inValue.arg0 = arg0;
            getSearchGuiResponse retVal = ((ArtifactClient.BluePrint)(this)).getSearchGui(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getBrowseGuiResponse ArtifactClient.BluePrint.getBrowseGui(getBrowseGuiRequest request) {
            return base.Channel.getBrowseGui(request);
        }
        
        public ArtifactClient.field[] getBrowseGui(ArtifactClient.sessionData arg0) {
            getBrowseGuiRequest inValue = new getBrowseGuiRequest();
            inValue.arg0 = arg0;
            getBrowseGuiResponse retVal = ((ArtifactClient.BluePrint)(this)).getBrowseGui(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getMarkupGuiResponse ArtifactClient.BluePrint.getMarkupGui(getMarkupGuiRequest request) {
            return base.Channel.getMarkupGui(request);
        }
        
        public ArtifactClient.markupGui getMarkupGui(ArtifactClient.sessionData arg0) {
            getMarkupGuiRequest inValue = new getMarkupGuiRequest();
            inValue.arg0 = arg0;
            getMarkupGuiResponse retVal = ((ArtifactClient.BluePrint)(this)).getMarkupGui(inValue);
            return retVal.@return;
        }
    }
}
