using System;

namespace FenveTor.Explorer.Common.BusinessObjects.Layouts.Commands
{
    /// <summary>
    /// Maps a document type to its commands.
    /// </summary>
    [Serializable]
    public class DocumentTypeCommandMap : BusinessEntity
    {
    }

    /// <summary>
    /// Maps an object tag type to its commands.
    /// </summary>
    [Serializable]
    public class ObjectTagTypeCommandMap : BusinessEntity
    {
    }

    /// <summary>
    /// Maps an area type to its commands.
    /// </summary>
    [Serializable]
    public class AreaTypeCommandMap : BusinessEntity
    {
    }
}
