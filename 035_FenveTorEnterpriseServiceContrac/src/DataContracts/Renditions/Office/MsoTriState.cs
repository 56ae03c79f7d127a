/*
 * Tri-state setting for Office rendition options, with two true members: msoCTrue at 1 and msoTrue
 * at -1. A check against one of them does not match the other.
 */
namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Office
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum MsoTriState
    {
        #region Public Properties

        [EnumMember]
        msoCTrue = 1,
        [EnumMember]
        msoFalse = 0,
        [EnumMember]
        msoTriStateMixed = -2,
        [EnumMember]
        msoTriStateToggle = -3,
        [EnumMember]
        msoTrue = -1

        #endregion

    }
}
