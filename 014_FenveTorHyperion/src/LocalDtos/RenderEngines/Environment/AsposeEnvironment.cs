using System;

namespace FenveTor.Hyperion.LocalDtos.RenderEngines.Environment
{
    /// <summary>
    /// What the rendering cluster reports about the Aspose engine. The engine's conversions take it
    /// for the same shape as the other engines, but read nothing from it.
    /// </summary>
    [Serializable]
    public class AsposeEnvironment
    {
    }
}
