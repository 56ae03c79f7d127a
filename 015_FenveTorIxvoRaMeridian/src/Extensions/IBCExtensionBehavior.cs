using FenveTor.IxvoRa.Meridian.Server;
using FenveTor.IxvoRa.Meridian.Interop;

namespace FenveTor.IxvoRa.Meridian.Extensions
{
    /// <summary>
    /// Extension registration status.
    /// </summary>
    public enum RegistrationStatus
    {
        /// <summary>
        /// Extension is not registered
        /// </summary>
        NotRegistered = 0,
        /// <summary>
        /// Extension is partially registered.
        /// Not all the extension methods are registered.
        /// Typically it occurs when current installed version
        /// has different set of interface methods than old
        /// installed extension version. Re-registering extension
        /// would solve this issue.
        /// </summary>
        PartiallyRegistred,
        /// <summary>
        /// Extension is registered.
        /// </summary>
        Registered
    }

    /// <summary>
    /// The interface defines addtional custom extension behaviors.
    /// </summary>
    public interface IBCExtensionBehavior
    {
        /// <summary>
        /// Called at the extension unregistration (not for every instance)
        /// so that it can remove any extra registry entries.
        /// </summary>
        /// <param name="environment">BCEnvironment object.</param>
        /// <param name="extensionRef">BCComRef object representing the extension COM/.NET class.
        /// Use this object.Display to access the internal name
        /// of the extension (for example Meridian.Extensions.VB6.VB6HelloWorld).</param>
        void OnExtensionUnregister(BCEnvironment environment, BCComRef extensionRef);

        /// <summary>
        /// Called when the register status of new management console extensions is about to be calculated.
        /// </summary>
        /// <param name="environment">BCEnvironment object.</param>
        /// <param name="extensionRef">BCComRef object representing the extension COM/.NET class.
        /// Use this object.Display to access the internal name
        /// of the extension (for example Meridian.Extensions.VB6.VB6HelloWorld).</param>
        /// <remarks>This method shall be used to calculate dynamic status of the extension.
        /// The registration status should not be stored in the registry.</remarks>
        RegistrationStatus OnGetExtensionRegistrationStatus(BCEnvironment environment, BCComRef extensionRef);
    }
}
