using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;

namespace FenveTor.Publisher.Configurations
{
    /// <summary>
    /// The configuration of a rendition module: its settings, whether they are valid and the
    /// licence code the module needs.
    /// </summary>
    public abstract class ModuleConfigurationBase
    {
        public abstract bool Valid { get; }

        public abstract string ValidationMessage { get; }

        public abstract string LicensingProductCode { get; }

        public abstract ModuleSettings Settings { get; }
    }
}
