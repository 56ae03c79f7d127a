// Namespaces that the grid data files (ExplorerData*.cs, partly from other versions) import
// while using none of their types; a namespace exists in an assembly only through a type
// declared in it. Declared here, enough for imports inside this assembly.

namespace FenveTor.EnterpriseService.Contracts.ServiceContracts.DataContracts
{
    internal static class ExplorerDataNamespaceDoc { }
}

namespace FenveTor.Exceptions
{
    internal static class ExplorerDataNamespaceDoc { }
}

namespace FenveTor.Explorer.Common.BusinessObjects.Criteria
{
    internal static class ExplorerDataNamespaceDoc { }
}

namespace FenveTor.Explorer.Common.BusinessObjects.Helpers
{
    internal static class ExplorerDataNamespaceDoc { }
}

namespace FenveTor.Explorer.Common.BusinessObjects.Revision
{
    internal static class ExplorerDataNamespaceDoc { }
}

namespace FenveTor.Explorer.Common.BusinessObjects.Scheduler
{
    internal static class ExplorerDataNamespaceDoc { }
}

namespace FenveTor.Explorer.Common.BusinessObjects.Scheduler.Setting
{
    internal static class ExplorerDataNamespaceDoc { }
}

namespace FenveTor.Explorer.Common.BusinessObjects.Streams.GetDocument
{
    internal static class ExplorerDataNamespaceDoc { }
}

namespace FenveTor.Explorer.DataContracts.DataObjects
{
    internal static class ExplorerDataNamespaceDoc { }
}

namespace FenveTor.Explorer.DataContracts.DataObjects.Items
{
    internal static class ExplorerDataNamespaceDoc { }
}

namespace FenveTor.Hyperion.Business.WebApi.Security
{
    internal static class ExplorerDataNamespaceDoc { }
}

namespace FenveTor.Hyperion.Data
{
    internal static class ExplorerDataNamespaceDoc { }
}

namespace FenveTor.Hyperion.Helpers
{
    internal static class ExplorerDataNamespaceDoc { }
}

namespace FenveTor.Hyperion.LocalDto
{
    internal static class ExplorerDataNamespaceDoc { }
}

namespace FenveTor.Hyperion.Plugin
{
    internal static class ExplorerDataNamespaceDoc { }
}

namespace FenveTor.Hyperion.Properties
{
    internal static class ExplorerDataNamespaceDoc { }
}

namespace FenveTor.Hyperion.WebCache
{
    internal static class ExplorerDataNamespaceDoc { }
}
