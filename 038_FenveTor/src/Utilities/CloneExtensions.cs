using FenveTor.Supports;

namespace FenveTor.Utilities
{
    /// <summary>
    /// Deep copies of objects that are stored as XML (the Explorer layouts and their schemas).
    /// </summary>
    public static class CloneExtensions
    {
        /// <summary>
        /// Returns a deep copy made by an XmlSerializer round trip, so the copy holds exactly what
        /// a stored copy would and shares no lists or child objects with the source. A null source
        /// gives null.
        /// </summary>
        public static T Clone<T>(this T source) where T : class
        {
            if (source == null) return null;
            return source.XmlSerialize().XmlDeserialize<T>();
        }
    }
}
