using System;

namespace FenveTor.Explorer.Common.BusinessObjects.Layouts
{
    /// <summary>
    /// The provider of a layout's property handlers, as the view configurator takes it from the
    /// layout it edits. Nothing in the repo asks it for a handler, so it holds no members yet.
    /// </summary>
    [Serializable]
    public class PropertyHandlersProvider
    {
    }
}
