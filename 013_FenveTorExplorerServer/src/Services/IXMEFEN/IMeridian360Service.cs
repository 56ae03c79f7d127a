/*
 * WCF contract that returns a tenancy name, and project and project user lists as strings.
 */
using System.Collections.Generic;
using System.ServiceModel;

namespace FenveTor.ExplorerServer.Services.IXMEFEN
{
    [ServiceContract(Namespace = "http://docservices.example/enterpriseservices", Name = "CYDETORMeridian360Service")]
    public interface IMeridian360Service
    {
        [OperationContract]
        string GetM360TenancyName();

        [OperationContract]
        List<string> GetM360Projects(int projectType = 0);

        [OperationContract]
        List<string> GetM360ProjectUsers(string projectNumber);

        /// <summary>
        /// Lacks OperationContract, so WCF does not publish it as a service operation; only direct
        /// callers of the interface reach it.
        /// </summary>
        List<string> GetM360ProjectMembers(string projectNumber);
    }
}
