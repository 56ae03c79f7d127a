using FenveTor.IxvoRa.Meridian.Server;

namespace FenveTor.IxvoRa.Meridian.Factory
{
    /// <summary>
    /// Factory that creates object instances.
    /// </summary>
    internal interface IBCObjectFactory
    {
        /// <summary>
        /// Parameters are passed positionally as an object array, so callers must match the order
        /// the concrete factory expects.
        /// </summary>
        object CreateInstance(params object[] parameters);
    }
}
