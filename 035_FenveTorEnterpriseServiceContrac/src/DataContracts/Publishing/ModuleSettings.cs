/*
 * Empty abstract base for module settings; members come only from derived classes.
 */
using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Publishing
{
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    [Serializable]
    public abstract class ModuleSettings
    {
        protected ModuleSettings()
        {
        }
    }
}
