/*
 * Encodes file change kinds as integers; each member's meaning rests on its explicit value, not
 * declaration order.
 */
using FenveTor;
using FenveTor.Afx.Extensions;
using FenveTor.EnterpriseService.Common;


namespace FenveTor.ExplorerServer.Services.Supports
{
    internal enum FileAction
    {
        Added=1,
        Dispose=-2,
        Overwhelming=0,
        Error=-1,
        Modified=3,
        Removed=2,
        RenamedOldName=4,
        RenamedNewName=5
    }
}
