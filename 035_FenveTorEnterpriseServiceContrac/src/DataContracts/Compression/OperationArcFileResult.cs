/*
 * Reports the outcome for one file of an archive operation: its full name, whether it succeeded,
 * and an error message text.
 */
using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Compression
{
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class OperationArcFileResult
    {
        [DataMember]
        public string FileFullName { get; set; }
        [DataMember]
        public bool Succeed { get; set; }
        [DataMember]
        public string ErrorMessage { get; set; }
    }
}
