namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// Hybrid roles 0 to 2. 0 (DOCUMENT_SINGLE) is also the default value.
    /// </summary>
    public enum HybridKind
    {
        DOCUMENT_SINGLE = 0,
        DOCUMENT_HYBRID_MAIN = 1,
        DOCUMENT_HYBRID_PART = 2
    }
}
