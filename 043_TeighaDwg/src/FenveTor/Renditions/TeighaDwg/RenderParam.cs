using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions;
using FenveTor.Publisher.Configurations;
using FenveTor.Renditions.TeighaDwg.Properties;

namespace FenveTor.Renditions.TeighaDwg
{
    /// <summary>
    /// Class containing necessary settings for testing and rendering.
    /// </summary>
    internal sealed class RenderParam
    {
        /// <summary>
        /// path of DWG file to be rendered.
        /// </summary>        
	    internal string SourcePath { get; set; }

		/// <summary>
        /// path of output PDF file
        /// </summary>
	    internal string TargetPath { get; set; }

		/// <summary>
        /// Describes the error.
        /// </summary>        
	    internal string ErrorDescription { get; set; }
    }
}
