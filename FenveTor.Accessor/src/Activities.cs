using System.Collections.Generic;

namespace FenveTor.Accessor
{
    /// <summary>
    /// A unit of work of a document accessor that reports its progress.
    /// </summary>
    public interface IActivity
    {
        void SetProgress(string message, int current, int total);
    }

    /// <summary>
    /// The settings an accessor is started with; the accessors read none of them yet.
    /// </summary>
    public interface IDocumentAccessActivityManifest
    {
    }

    /// <summary>
    /// One file to be read by an accessor: what to scan for, and where the results go.
    /// </summary>
    public interface ITargetFileActivity : IActivity
    {
        string Path { get; }

        bool IsScanReferencesRequired { get; }

        bool IsScanPropertiesRequired { get; }

        bool IsScanTextRequired { get; }

        /// <summary>The reference type identifiers the accessor can report.</summary>
        IList<string> SupportedRefTypes { get; set; }

        IList<IReference> References { get; set; }

        /// <summary>On input the properties asked for; on output the properties read.</summary>
        IList<IProperty> Properties { get; set; }

        IList<ITextBit> TextBits { get; set; }
    }
}
