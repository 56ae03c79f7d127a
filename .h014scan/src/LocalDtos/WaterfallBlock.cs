using System;

namespace FenveTor.Hyperion.LocalDtos
{
    [Serializable()]
    public class WaterFallBlock
    {
            
        /// <summary>
        /// Keep property names as they stand, since they are the serialized field names.
        /// </summary>
        public String Fitler { get; set; }
        public String Category { get; set; }
        public String ReferenceTypeName { get; set; }
    }
} 
