namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Revit
{
    using System.Runtime.Serialization;
    
    /// <summary>
    /// Object keeps object data but exports more slowly; Geometry is faster. Object is zero and is
    /// the default.
    /// </summary>
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum RevitACAObjectPreference
    {
        /// <summary>
        /// Select this when you need any object information, such as objects properties, compound objects etc.. This option can not be Validate for complex geometry 
        /// </summary>
        [EnumMember]
        Object = 0,
        /// <summary>
        /// Select this when faster export is needed. Only static aec geometry in the published views are exported. 
        /// </summary>
        [EnumMember]
        Geometry = 1,
    }
}
