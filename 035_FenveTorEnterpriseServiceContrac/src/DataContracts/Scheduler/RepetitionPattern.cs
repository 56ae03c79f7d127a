/*
 * Gives how often a trigger repeats and for how long, and whether running instances stop when that
 * time ends.
 */
#region USES
using System.Runtime.Serialization;
#endregion

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Scheduler
{    
    /// <summary>
    /// No namespace is given, so the contract namespace is derived from the CLR namespace, unlike
    /// the classes that use WCF_XML_NAMESPACE.
    /// </summary>
    [DataContract]
    public class RepetitionPattern
    {        
        [DataMember]
        public RepeatFrequency Duration { get; set; }
        
        [DataMember]
        public RepeatFrequency Interval { get; set; }
        
        [DataMember]
        public bool StopAtDurationEnd { get; set; }
    }
}
