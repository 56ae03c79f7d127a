// Namespaces of the library that parts import (using directives) without calling anything in
// them yet; a namespace exists in an assembly only through a type declared in it.
namespace FenveTor.Afx.Collections
{
    internal static class NamespaceDoc { }
}

namespace FenveTor.Afx.Supports
{
    internal static class NamespaceDoc { }
}

namespace FenveTor.Afx.Extensions.IO
{
    internal static class NamespaceDoc { }
}

namespace FenveTor.Afx.Extensions.Meridian
{
    internal static class NamespaceDoc { }
}
