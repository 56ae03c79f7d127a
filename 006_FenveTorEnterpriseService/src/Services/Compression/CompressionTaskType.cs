/*
 * Selects whether a compression task unpacks (0) or packs (1).
 */
namespace FenveTor.EnterpriseService.Services.Compression
{
    public enum CompressionTaskType
    {
        Unpacking = 0,
        Packing = 1
    }
}
