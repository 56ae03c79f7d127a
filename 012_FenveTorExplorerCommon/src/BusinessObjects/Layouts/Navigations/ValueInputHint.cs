using System;

namespace FenveTor.Explorer.Common.BusinessObjects.Layouts.Navigations
{
    /// <summary>
    /// Represents subset of possible types of visual
    /// representation of a property on the end user
    /// application.
    /// </summary>
    [Serializable]
    public enum ValueInputHint
    {
        /// <summary>
        /// Visual representation is typing text in an entry box.
        /// </summary>
        Text = 0,

        /// <summary>
        /// Visual representation is selecting an item from a predefined choices.
        /// </summary>
        Choice = 1,

        /// <summary>
        /// Similar to a multiple selection picker in active directory users and groups dialog.
        /// </summary>
        List = 2,

        /// <summary>
        /// A custom picker from a dll.
        /// </summary>
        Custom = 3
    }
}
