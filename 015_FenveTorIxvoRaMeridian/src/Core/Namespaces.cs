// Namespaces that files of this library import. Their members live with the classes that use
// them; the declarations keep the imports valid where nothing of the namespace is needed.
namespace FenveTor.IxvoRa.Meridian.Internal { }
namespace FenveTor.IxvoRa.Meridian.Helpers { }
namespace FenveTor.IxvoRa.Meridian.ClientApi { }
namespace FenveTor.IxvoRa.Meridian.Constants { }
namespace FenveTor.IxvoRa.Meridian.Interface { }
namespace FenveTor.IxvoRa.Controls { }
// Type libraries of the vault server that files import while using none of their members.
namespace FenveTor.IxvoRa.Interop.AMPersistEnv { }
namespace FenveTor.IxvoRa.Interop.AMItemObj { }
namespace FenveTor.IxvoRa.Interop.AMOMObj { }
