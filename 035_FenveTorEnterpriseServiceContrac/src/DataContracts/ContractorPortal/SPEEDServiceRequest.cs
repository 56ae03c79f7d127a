/*
 * Defines request shapes for updating a document and for creating a folder. DocumentUpdateRequest
 * is a WCF message contract that sends its metadata as headers and the file as a streamed body,
 * and it owns and closes that stream. FolderCreateRequest carries similar naming and location data
 * as a plain data contract.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.ContractorPortal
{
    [Serializable]
    [MessageContract]
    public class DocumentUpdateRequest :  IDisposable
    {
        [MessageHeader()]
        public DocumentIdSpec ID { get; set; }
        
        [MessageHeader()]
        public String DisplayName { get; set; }

        [MessageHeader()]
        public String FolderPath { get; set; }

        [MessageHeader()]
        public String DocumentType { get; set; }

        [MessageHeader()]
        public MeridianVault Vault;

        /// <summary>
        /// This is the only body member, because WCF streaming needs a Stream body with all other
        /// values in headers; that is why ContentLength travels separately.
        /// </summary>
        [MessageBodyMember]
        public Stream FileContent;

        [MessageHeader]
        public long ContentLength { get; set; }

        [MessageHeader(), DefaultValue(StorageEnum.Content)]
        public StorageEnum ContentType { get; set; }

        public void Dispose()
        {
            if (FileContent != null)
            {
                FileContent.Close();
                // Clearing the field makes a second Dispose call do nothing.
                FileContent=null;
            }
        }
    }

    [MessageContract]
    public class DocumentIdSpec
    {
        [MessageHeader()]
        public String DocumentID { get; set; }
    }

    [Serializable]
    [DataContract(Namespace = ServiceConstants.WS_NAMESPACE)]
    public class FolderCreateRequest
    {
        [DataMember]
        public String DisplayName { get; set; }

        [DataMember]
        public String FolderPath { get; set; }

        [DataMember]
        public String FolderType { get; set; }

        [DataMember]
        public MeridianVault Vault;

    }
}
