/*
 * Output engine choice for MicroStation renditions. OutputEngineDefault is 0, so it is selected
 * whenever the field is left unset.
 */
namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.MicroStation
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum OutputEngine
    {
        #region Properties

        [EnumMember]
        OutputEngineDefault = 0,
        [EnumMember]
        OutputEngineBatchPlot = 1

        #endregion

    }
}
