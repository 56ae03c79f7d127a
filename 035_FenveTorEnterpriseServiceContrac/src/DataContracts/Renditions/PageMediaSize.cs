using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions
{
    /// <summary>
    /// Defines a media (paper) size for printing
    /// </summary>
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public sealed class PageMediaSize
    {
        /// <summary>
        /// Gets the name of the media (paper) size
        /// </summary>
        [DataMember]
        public string Name { get; private set; }

        /// <summary>
        /// Gets paper height in points
        /// </summary>
        [DataMember]
        public double Height { get; private set; }

        /// <summary>
        /// Gets paper width in points
        /// </summary>
        [DataMember]
        public double Width { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PageMediaSize"/> class.
        /// </summary>
        public PageMediaSize()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PageMediaSize"/> class.
        /// </summary>
        public PageMediaSize(string name, double width, double height)
        {
            // The parameter order is width then height, while assignment sets Height first.
            // Callers must pass width before height.
            Name = name;
            Height = height;
            Width = width;
        }

        /// <summary>
        /// Returns a string(eg. for UI
        /// </summary>
        public override string ToString()
        {
            // Width comes before height, for example "A4 (595x842 pt)".
            return string.Format("{0} ({1}x{2} pt)", Name, Width, Height);
        }
    }
}
