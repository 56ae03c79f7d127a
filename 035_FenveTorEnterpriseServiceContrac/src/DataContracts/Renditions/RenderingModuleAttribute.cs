using System;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions
{
    /// <summary>
    /// Attribute that marks the rendering engine a module class implements
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class RenderingModuleAttribute : Attribute
    {        
        /// <summary>
        /// Initializes a new instance of the <see cref="RenderingModuleAttribute"/> class.
        /// </summary>
        /// <param name="engineType">Type of the engine.</param>
        public RenderingModuleAttribute(RenderingEngineKind engineType)
        {
            // AllowMultiple is false, so a module class can declare only one engine kind.
            EngineType = engineType;
        }

        /// <summary>
        /// Gets the <see cref="RenderingEngineKind"/> that the deriving class implements
        /// </summary>
        public RenderingEngineKind EngineType { get; private set; }
    }
}
