using System;
using System.Diagnostics.CodeAnalysis;

namespace FenveTor.IxvoRa.Meridian.Client
{
    /// <summary>
    /// This class is deprecated. Use "BCFindDialog" class.
    /// </summary>
    [Obsolete("This class is deprecated. Use \"BCFindDialog\" class.", true)]
    public class BCFind
    {
    }
}
