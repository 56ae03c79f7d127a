namespace IXMEFEN.MeridianEdm.Domain.Streams
{
    /// <summary>
    /// Storage access modes passed to IAMDocument.GetStream (the COM STGM flags).
    /// </summary>
    public enum STGM
    {
        DIRECT = 0x00000000,
        READ = 0x00000000,
        WRITE = 0x00000001,
        READWRITE = 0x00000002
    }
}
