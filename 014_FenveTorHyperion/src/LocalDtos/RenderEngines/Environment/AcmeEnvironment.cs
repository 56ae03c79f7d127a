using System;

namespace FenveTor.Hyperion.LocalDtos.RenderEngines.Environment
{
    /// <summary>
    /// What the rendering cluster reports about the Acme engine: the application location, used
    /// when the saved settings name none.
    /// </summary>
    [Serializable]
    public class AcmeEnvironment
    {
        public String ApplicationLocation { get; set; }
    }
}
