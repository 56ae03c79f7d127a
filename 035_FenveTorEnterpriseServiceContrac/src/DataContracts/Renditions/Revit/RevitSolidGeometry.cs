namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Revit
{
    using System.Runtime.Serialization;
    
    /// <summary>
    /// Polymesh is zero and so is the default. The attribute at this position applies to ACIS, even
    /// though it comes before that member's summary.
    /// </summary>
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum RevitSolidGeometry
    {
        /// <summary>
        /// Export solid geometry as original geometry.
        /// </summary>
        [EnumMember]
        Polymesh = 0,
        [EnumMember]
        /// <summary>
        /// Export solid geometry as ACIS solids.
        /// </summary>
        ACIS = 1,
    }
}
