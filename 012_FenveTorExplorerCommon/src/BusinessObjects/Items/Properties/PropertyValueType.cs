using System;

namespace FenveTor.Explorer.Common.BusinessObjects.Items.Properties
{
    /// <summary>
    /// Represents subset of possible types of visual
    /// representation of a property on the end user
    /// application.
    /// </summary>
    [Serializable]
    public enum PropertyValueType
    {
        /// <summary>
        /// Visual representation is typing text in an entry box.
        /// </summary>
        Single = 1,

        /// <summary>
        /// Visual representation is selecting an item from a predefined choices.
        /// </summary>
        Choice = 2
    }
}
