using FenveTor.Explorer.Common.BusinessObjects.Collections;
using System;


namespace FenveTor.Hyperion.LocalDtos.Security
{
    /// <summary>
    /// Typed collection of value nodes. All of its behavior comes from CollectionBase.
    /// </summary>
    [Serializable]
    public class ExplorerSecurityValueNodeCollection : CollectionBase<ExplorerSecurityValueNode>
    {
    }
}
