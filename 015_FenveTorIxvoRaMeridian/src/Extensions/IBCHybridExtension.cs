using System;
using FenveTor.IxvoRa.Meridian.Server;
using FenveTor.IxvoRa.Meridian.Client;

namespace FenveTor.IxvoRa.Meridian.Extensions
{
    /// <summary>
    /// This interface is used for hybrid extensions.
    /// </summary>
    public interface IBCHybridExtension
    {
        /// <summary>
        /// This event is triggered when the hybrid part is about to change.
        /// </summary>
        /// <param name="action">A HybridActionType value that specifies the action type.</param>
        /// <param name="partName">A String value that specifies the name of the hybrid part.</param>
        /// <returns>FALSE, if change is canceled, otherwise TRUE.</returns>
        bool OnHybridPartChanging(HybridActionKind action, string partName);

        /// <summary>
        /// This event is triggered when the hybrid part has been changed.
        /// </summary>
        /// <param name="action">A HybridActionType value that specifies the action type.</param>
        /// <param name="partName">A String value that specifies the name of the hybrid part.</param>
        void OnHybridPartChanged(HybridActionKind action, string partName);


    }
}
