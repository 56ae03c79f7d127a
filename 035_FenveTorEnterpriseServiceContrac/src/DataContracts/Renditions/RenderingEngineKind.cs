/*
 * Names the engine a rendition runs on, numbered 1 to 18. 0 is not a member, so an unset field
 * cannot be written by name. Two names share the value 10, and only TeighaDwg carries EnumMember.
 */
namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum RenderingEngineKind
    {
        #region Properties

        [EnumMember]
        AutoVue = 1,
        [EnumMember]
        Office = 2,
        [EnumMember]
        AutoCad = 3,
        [EnumMember]
        Inventor = 4,
        [EnumMember]
        MicroStation = 5,
        [EnumMember]
        SolidWorks = 6,
        [EnumMember]
        Teigha = 7,
        [EnumMember]
        Revit = 8,
        [EnumMember]
        Acme = 9,
        /// <summary>
        /// ToString or Enum.GetName on 10 may return either of the two names, so compare by value,
        /// not by name text.
        /// </summary>
        [EnumMember]
        TeighaDwg = 10,
        // The name the DWG rendition module is marked with; the same engine, so not a second
        // member on the wire.
        OdTeighaProcess = TeighaDwg,
        [EnumMember]
        PdfImage = 11,
        [EnumMember]
        AutoVueDesktopDeployment = 12,
        [EnumMember]
        Custom = 13,
        [EnumMember]
        PdfTron = 14,
        [EnumMember]
        Cpf = 15,
        [EnumMember]
        Forge = 16,
        [EnumMember]
        Aspose = 17,
        /// <summary>
        /// This is the highest value in use, so a new engine takes 19 and no existing number moves.
        /// </summary>
        [EnumMember]
        Ifc = 18

        #endregion

    }
}
