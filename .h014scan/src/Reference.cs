using System;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="artifact.wsclient.vuelink.cimmetry.com")]
public enum rendType {
    CSI_META = 0,
    
    PCRS_TIF = 1,
    
    PCRS_GP4 = 2,
    
    PCRS_EPS = 3,
    
    PCRS_PCL = 4,
    
    PCRS_PCX = 5,
    
    PCVC_PDF = 6,
    
    PCRS_RLC = 7,
    
    PCRS_BMP = 8,
}


[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[System.ServiceModel.ServiceContractAttribute(Namespace="artifact.wsclient.vuelink.cimmetry.com", ConfigurationName="BluePrint")]
public interface BluePrint
{
    [System.ServiceModel.OperationContractAttribute(Action="artifact.wsclient.vuelink.cimmetry.com/BluePrint/deleteRequest", ReplyAction="artifact.wsclient.vuelink.cimmetry.com/BluePrint/deleteResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
    deleteResponse delete(deleteRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="artifact.wsclient.vuelink.cimmetry.com/BluePrint/downloadRequest", ReplyAction="artifact.wsclient.vuelink.cimmetry.com/BluePrint/downloadResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
    downloadResponse download(downloadRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="artifact.wsclient.vuelink.cimmetry.com/BluePrint/downloadChunkRequest", ReplyAction="artifact.wsclient.vuelink.cimmetry.com/BluePrint/downloadChunkResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
    downloadChunkResponse downloadChunk(downloadChunkRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="artifact.wsclient.vuelink.cimmetry.com/BluePrint/openFileRequest", ReplyAction="artifact.wsclient.vuelink.cimmetry.com/BluePrint/openFileResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
    openFileResponse openFile(openFileRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="artifact.wsclient.vuelink.cimmetry.com/BluePrint/setAttributesRequest", ReplyAction="artifact.wsclient.vuelink.cimmetry.com/BluePrint/setAttributesResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
    setAttributesResponse setAttributes(setAttributesRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="artifact.wsclient.vuelink.cimmetry.com/BluePrint/getUserNameRequest", ReplyAction="artifact.wsclient.vuelink.cimmetry.com/BluePrint/getUserNameResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
    getUserNameResponse getUserName(getUserNameRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="artifact.wsclient.vuelink.cimmetry.com/BluePrint/getAllAttributesRequest", ReplyAction="artifact.wsclient.vuelink.cimmetry.com/BluePrint/getAllAttributesResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
    getAllAttributesResponse getAllAttributes(getAllAttributesRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="artifact.wsclient.vuelink.cimmetry.com/BluePrint/getPrivileges", ReplyAction="artifact.wsclient.vuelink.cimmetry.com/BluePrint/getPrivilegesResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
    getPrivilegesResponse getPrivileges(getPrivilegesRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="artifact.wsclient.vuelink.cimmetry.com/BluePrint/pingRequest", ReplyAction="artifact.wsclient.vuelink.cimmetry.com/BluePrint/pingResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
    pingResponse ping(pingRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="artifact.wsclient.vuelink.cimmetry.com/BluePrint/getDmsConfigRequest", ReplyAction="artifact.wsclient.vuelink.cimmetry.com/BluePrint/getDmsConfigResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
    getDmsConfigResponse getDmsConfig(getDmsConfigRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="artifact.wsclient.vuelink.cimmetry.com/BluePrint/getBasicAttributesRequest", ReplyAction="artifact.wsclient.vuelink.cimmetry.com/BluePrint/getBasicAttributesResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
    getBasicAttributesResponse getBasicAttributes(getBasicAttributesRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="artifact.wsclient.vuelink.cimmetry.com/BluePrint/getRevisionsRequest", ReplyAction="artifact.wsclient.vuelink.cimmetry.com/BluePrint/getRevisionsResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
    getRevisionsResponse getRevisions(getRevisionsRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="artifact.wsclient.vuelink.cimmetry.com/BluePrint/getXrefsRequest", ReplyAction="artifact.wsclient.vuelink.cimmetry.com/BluePrint/getXrefsResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
    getXrefsResponse getXrefs(getXrefsRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="artifact.wsclient.vuelink.cimmetry.com/BluePrint/getRenditionRequest", ReplyAction="artifact.wsclient.vuelink.cimmetry.com/BluePrint/getRenditionResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
    getRenditionResponse getRendition(getRenditionRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="artifact.wsclient.vuelink.cimmetry.com/BluePrint/isBrowseEnabledRequest", ReplyAction="artifact.wsclient.vuelink.cimmetry.com/BluePrint/isBrowseEnabledResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
    isBrowseEnabledResponse isBrowseEnabled(isBrowseEnabledRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="artifact.wsclient.vuelink.cimmetry.com/BluePrint/isSearchEnabledRequest", ReplyAction="artifact.wsclient.vuelink.cimmetry.com/BluePrint/isSearchEnabledResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
    isSearchEnabledResponse isSearchEnabled(isSearchEnabledRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="artifact.wsclient.vuelink.cimmetry.com/BluePrint/isRedirectRequest", ReplyAction="artifact.wsclient.vuelink.cimmetry.com/BluePrint/isRedirectResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
    isRedirectResponse isRedirect(isRedirectRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="artifact.wsclient.vuelink.cimmetry.com/BluePrint/listMarkupRequest", ReplyAction="artifact.wsclient.vuelink.cimmetry.com/BluePrint/listMarkupResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
    listMarkupResponse listMarkup(listMarkupRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="artifact.wsclient.vuelink.cimmetry.com/BluePrint/saveMarkupRequest", ReplyAction="artifact.wsclient.vuelink.cimmetry.com/BluePrint/saveMarkupResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
    saveMarkupResponse saveMarkup(saveMarkupRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="artifact.wsclient.vuelink.cimmetry.com/BluePrint/saveRenditionRequest", ReplyAction="artifact.wsclient.vuelink.cimmetry.com/BluePrint/saveRenditionResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
    saveRenditionResponse saveRendition(saveRenditionRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="artifact.wsclient.vuelink.cimmetry.com/BluePrint/saveChatRequest", ReplyAction="artifact.wsclient.vuelink.cimmetry.com/BluePrint/saveChatResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
    saveChatResponse saveChat(saveChatRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="artifact.wsclient.vuelink.cimmetry.com/BluePrint/getIntellistampRequest", ReplyAction="artifact.wsclient.vuelink.cimmetry.com/BluePrint/getIntellistampResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
    getIntellistampResponse getIntellistamp(getIntellistampRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="artifact.wsclient.vuelink.cimmetry.com/BluePrint/getMarkupPolicyRequest", ReplyAction="artifact.wsclient.vuelink.cimmetry.com/BluePrint/getMarkupPolicyResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
    getMarkupPolicyResponse getMarkupPolicy(getMarkupPolicyRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="artifact.wsclient.vuelink.cimmetry.com/BluePrint/getClbSessionIDRequest", ReplyAction="artifact.wsclient.vuelink.cimmetry.com/BluePrint/getClbSessionIDResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
    getClbSessionIDResponse getClbSessionID(getClbSessionIDRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="artifact.wsclient.vuelink.cimmetry.com/BluePrint/clbCloseMeetingRequest", ReplyAction="artifact.wsclient.vuelink.cimmetry.com/BluePrint/clbCloseMeetingResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
    clbCloseMeetingResponse clbCloseMeeting(clbCloseMeetingRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="artifact.wsclient.vuelink.cimmetry.com/BluePrint/clbDocumentSetRequest", ReplyAction="artifact.wsclient.vuelink.cimmetry.com/BluePrint/clbDocumentSetResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
    clbDocumentSetResponse clbDocumentSet(clbDocumentSetRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="artifact.wsclient.vuelink.cimmetry.com/BluePrint/clbInitSessionRequest", ReplyAction="artifact.wsclient.vuelink.cimmetry.com/BluePrint/clbInitSessionResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
    clbInitSessionResponse clbInitSession(clbInitSessionRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="artifact.wsclient.vuelink.cimmetry.com/BluePrint/clbGuiRequest", ReplyAction="artifact.wsclient.vuelink.cimmetry.com/BluePrint/clbGuiResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
    clbGuiResponse clbGui(clbGuiRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="artifact.wsclient.vuelink.cimmetry.com/BluePrint/getRtcCollaborationRequest", ReplyAction="artifact.wsclient.vuelink.cimmetry.com/BluePrint/getRtcCollaborationResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
    getRtcCollaborationResponse getRtcCollaboration(getRtcCollaborationRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="artifact.wsclient.vuelink.cimmetry.com/BluePrint/clbUserJoinedRequest", ReplyAction="artifact.wsclient.vuelink.cimmetry.com/BluePrint/clbUserJoinedResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
    clbUserJoinedResponse clbUserJoined(clbUserJoinedRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="artifact.wsclient.vuelink.cimmetry.com/BluePrint/clbUserLeftRequest", ReplyAction="artifact.wsclient.vuelink.cimmetry.com/BluePrint/clbUserLeftResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
    clbUserLeftResponse clbUserLeft(clbUserLeftRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="artifact.wsclient.vuelink.cimmetry.com/BluePrint/clbMarkupSavedRequest", ReplyAction="artifact.wsclient.vuelink.cimmetry.com/BluePrint/clbMarkupSavedResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
    clbMarkupSavedResponse clbMarkupSaved(clbMarkupSavedRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="artifact.wsclient.vuelink.cimmetry.com/BluePrint/getGUIDMSRequest", ReplyAction="artifact.wsclient.vuelink.cimmetry.com/BluePrint/getGUIDMSResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
    getGUIDMSResponse getGUIDMS(getGUIDMSRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="artifact.wsclient.vuelink.cimmetry.com/BluePrint/dmsBrowseRequest", ReplyAction="artifact.wsclient.vuelink.cimmetry.com/BluePrint/dmsBrowseResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
    dmsBrowseResponse dmsBrowse(dmsBrowseRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="artifact.wsclient.vuelink.cimmetry.com/BluePrint/getSearchCriteriaRequest", ReplyAction="artifact.wsclient.vuelink.cimmetry.com/BluePrint/getSearchCriteriaResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
    getSearchCriteriaResponse getSearchCriteria(getSearchCriteriaRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="artifact.wsclient.vuelink.cimmetry.com/BluePrint/dmsSearchRequest", ReplyAction="artifact.wsclient.vuelink.cimmetry.com/BluePrint/dmsSearchResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
    dmsSearchResponse dmsSearch(dmsSearchRequest request);

    [System.ServiceModel.OperationContractAttribute(Action="artifact.wsclient.vuelink.cimmetry.com/BluePrint/getSearchGuiRequest", ReplyAction="artifact.wsclient.vuelink.cimmetry.com/BluePrint/getSearchGuiResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
    getSearchGuiResponse getSearchGui(getSearchGuiRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="artifact.wsclient.vuelink.cimmetry.com/BluePrint/getBrowseGuiRequest", ReplyAction="artifact.wsclient.vuelink.cimmetry.com/BluePrint/getBrowseGuiResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
    getBrowseGuiResponse getBrowseGui(getBrowseGuiRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="artifact.wsclient.vuelink.cimmetry.com/BluePrint/getMarkupGuiRequest", ReplyAction="artifact.wsclient.vuelink.cimmetry.com/BluePrint/getMarkupGuiResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
    getMarkupGuiResponse getMarkupGui(getMarkupGuiRequest request);
}
