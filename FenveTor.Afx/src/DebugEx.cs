namespace FenveTor.Afx.Extensions
{
    /// <summary>
    /// Debugging helpers of the library. Parts import it with "using static"; none of its
    /// members is called yet, so none is built.
    /// </summary>
    public static class DebugEx
    {
    }
}
