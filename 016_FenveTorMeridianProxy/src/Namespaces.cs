// Namespaces that files import while using none of their members: type libraries of the vault
// server (declared empty, enough for imports inside this assembly) ...
namespace AmisLib { }
namespace FenveTor.IxvoRa.Interop.Files { }

// ... and namespaces of this library that other parts import (008, 009, 010) without calling
// anything in them; a namespace exists in an assembly only through a type declared in it.
namespace FenveTor.MeridianProxy.Metadata
{
    internal static class NamespaceDoc { }
}

namespace FenveTor.MeridianProxy.Streams
{
    internal static class NamespaceDoc { }
}

namespace FenveTor.MeridianProxy.Contracts
{
    internal static class NamespaceDoc { }
}

namespace FenveTor.MeridianProxy.Publishing.ScriptSupport.Extended
{
    internal static class NamespaceDoc { }
}
