using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Publishing
{
    /// <summary>
    /// Enumeration to inform which is the strategy to name documents when exporting/publishing a data package.
    /// </summary>
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum DocumentNameKind
    {
        /// <summary>
        /// Use the origial filename of the document, the file in the package will have a one-to-one
        /// match with the original file name in the source repository
        /// </summary>
        [EnumMember]
        Original = 0,
        /// <summary>
        /// Use the value of a document property to name files being export as part of a package
        /// </summary>
        [EnumMember]
        FromProperty = 1,
        /// <summary>
        /// Use an expression to generate the renaming of the files that are part of the resulting export/publish package.
        /// The expression can contain combinatons of static and dynamix sections. Dynamic sections are indicated between
        /// &lt;% and %&gt; {00x}, I.e. Final&lt;%DocNumber%&gt;{003}.pdf
        /// </summary>
        /// <remarks>
        /// Paddings/formatting arguments from C# are supported in the format {size,alignment:formatarg}
        /// However not all formatting arguments are supported. At minimum, padding by characters, padding by digits (numeric values) are
        /// the main functions of expected use in the context of this state
        /// </remarks>
        [EnumMember]
        Expression = 2
    }
}
