/*
 * Serializable pair of a query's name and display name, with no logic.
 */
using System;
using System.Runtime.CompilerServices;

namespace FenveTor.EnterpriseService.Contracts.Dms
{
    [Serializable]
    public class CydetorQuery
    {

        public CydetorQuery()
        {            
        }
        public string Name { get; set; }
        public string DisplayName { get; set; }
    }
}
