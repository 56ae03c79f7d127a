using System;
using System.Collections.Generic;

namespace FenveTor.Hyperion.LocalDtos.RenderEngines
{
    /// <summary>
    /// Client-side settings shared by every rendering engine: the name the settings are saved under,
    /// the input file extensions the engine takes, and the engine kind (the number of its
    /// RenderingEngineKind member), which each engine sets in its constructor.
    /// </summary>
    [Serializable]
    public abstract class RenderEngineBase
    {
        protected RenderEngineBase()
        {
            InputExtensions = new List<String>();
        }

        public String Name { get; set; }
        public List<String> InputExtensions { get; set; }
        public Int32 EnumValue { get; set; }
    }
}
