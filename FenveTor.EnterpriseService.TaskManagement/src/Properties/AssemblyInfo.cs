using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyTitle("FenveTor.EnterpriseService.TaskManagement")]
[assembly: InternalsVisibleTo("Enterprise.Tests")]
