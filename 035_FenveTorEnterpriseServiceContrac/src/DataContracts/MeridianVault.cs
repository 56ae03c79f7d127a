/*
 * Carries a vault's server, data store, collection, project property definition, project name and
 * folder type, plus a flag named SkipConnectorLicense. All of these are plain data-contract
 * members with no logic.
 */
using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts
{
    [Serializable]
    [DataContract(Namespace = Constants.Namespace)]
    public class MeridianVault
    {
        [DataMember]
        public string Server { get; set; }

        [DataMember]
        public string DataStore { get; set; }

        [DataMember]
        public string Collection { get; set; }

        [DataMember]
        public string ProjectPropDef { get; set; }

        [DataMember]
        public string ProjectName { get; set; }

        [DataMember]
        public string ProjectFolderType { get; set; }

        [DataMember]
        public bool SkipConnectorLicense { get; set; }
    }
}
