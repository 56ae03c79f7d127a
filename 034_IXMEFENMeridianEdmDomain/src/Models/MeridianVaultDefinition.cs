/*
 * Identifies a Meridian vault by an id, a separate vault id and a name.
 */
using System.Diagnostics.CodeAnalysis;

namespace IXMEFEN.MeridianEdm.Domain.Models
{
    [ExcludeFromCodeCoverage]
    public class MeridianVaultDefinition
    {
        public string Id { get; set; }

        public string VaultId { get; set; }

        public string Name { get; set; }
    }
}
