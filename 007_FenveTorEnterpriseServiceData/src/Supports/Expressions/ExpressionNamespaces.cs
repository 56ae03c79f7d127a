// Namespaces that SqlUtils and the SQL Server DAOs import; nothing of them is used by the code.
namespace FenveTor.EnterpriseService.Data.Supports.Expressions
{
}

namespace FenveTor.EnterpriseService.Data.Supports.Expressions.SQL
{
}
