using System;
using System.Collections.Generic;
using System.IO;
using FenveTor.IxvoRa.Meridian.Client;
using FenveTor.IxvoRa.Meridian.Server;
using FenveTor.MeridianToExplorer.Common.DataObjects;

namespace FenveTor.MeridianToExplorer.Common.Support
{
    /// <summary>
    /// Reads the content items (streams) of a document revision into records of Columns: one
    /// record a stream, naming the kind of stream and its path relative to the vault's stream
    /// root. The Explorer side turns StreamKind and IsHybridPart into its content types.
    /// </summary>
    public class DocumentContentReader
    {
        public static readonly List<DColumn> Columns = new List<DColumn>
        {
            new DColumn("AMID", DataType.String),
            new DColumn("AMVersionablePropertySet.%X14DD99E1520311D10000000000000000*", DataType.String),
            new DColumn("StreamKind", DataType.String),
            new DColumn("IsHybridPart", DataType.Boolean),
            new DColumn("CommonPropertySet._DISPLAYNAME", DataType.String),
            new DColumn("RelativeStreamPath", DataType.String, 1024),
            new DColumn("AMFSObjectPropertySet._SIZE", DataType.Long),
            new DColumn("AMFSObjectPropertySet._CREATED", DataType.DateTime),
            new DColumn("AMFSObjectPropertySet._CREATEDBY", DataType.String),
            new DColumn("AMFSObjectPropertySet._MODIFIED", DataType.DateTime),
            new DColumn("AMFSObjectPropertySet._MODIFIEDBY", DataType.String),
        };

        public DocumentContentReader(string streamRoot, bool ignoreMissingStreams)
        {
            StreamRoot = streamRoot;
            IgnoreMissingStreams = ignoreMissingStreams;
        }

        public string StreamRoot { get; }

        public bool IgnoreMissingStreams { get; }

        /// <summary>
        /// Missing when the revision has no rendition stream; outdated when the document was
        /// changed after its rendition was made; else up to date.
        /// </summary>
        public RenditionStatusKind GetRenditionStatus(BCDocument revision)
        {
            revision.GetStreamInfo(out bool exists, BCDocument.StreamKind.Rendition);
            if (!exists)
            {
                return RenditionStatusKind.BC_RS_MISSING;
            }
            var updated = revision.Repository.LoadPropertyValues(revision, new[] { "AMDocumentPropertySet._RENDITION_UPDATED" })[0];
            if (updated is DateTime renditionUpdated && renditionUpdated < revision.Modified)
            {
                return RenditionStatusKind.BC_RS_OUTDATED;
            }
            return RenditionStatusKind.BC_RS_UPTODATE;
        }

        /// <summary>
        /// Adds the streams of the revision: its content and redlines unless only the rendition
        /// is published, and the rendition streams when the rendition is included. Redlines only
        /// with publishRedlineData. Streams that do not exist are skipped, except a missing
        /// content stream, which fails the revision unless missing streams are ignored.
        /// </summary>
        public void ReadAllDocumentContent(BCDocument revision, string documentId, string revisionId, List<DRecord> contentPerRevision,
            string displayName, string fileNameForRendition, bool renditionStreamOnly, bool includeRendition, bool publishRedlineData)
        {
            if (!renditionStreamOnly)
            {
                AddStream(revision, documentId, revisionId, contentPerRevision, BCDocument.StreamKind.Content, displayName, false, !IgnoreMissingStreams);
                if (publishRedlineData)
                {
                    AddStream(revision, documentId, revisionId, contentPerRevision, BCDocument.StreamKind.Redlines, displayName, false, false);
                }
            }
            if (includeRendition)
            {
                AddStream(revision, documentId, revisionId, contentPerRevision, BCDocument.StreamKind.Rendition, fileNameForRendition, false, false);
                AddStream(revision, documentId, revisionId, contentPerRevision, BCDocument.StreamKind.PDFTronXOD, Path.ChangeExtension(fileNameForRendition, "xod"), false, false);
                if (publishRedlineData)
                {
                    AddStream(revision, documentId, revisionId, contentPerRevision, BCDocument.StreamKind.RenditionRedlines, fileNameForRendition, false, false);
                }
            }
        }

        /// <summary>Adds the content stream of each part of a hybrid document.</summary>
        public void ReadHybridParts(BCDocument revision, string documentId, string revisionId, List<DRecord> contentPerRevision)
        {
            if (!(revision is BCHybridMainDocument hybrid))
            {
                return;
            }
            foreach (BCHybridPartDocument part in hybrid.HybridParts())
            {
                AddStream(part, documentId, revisionId, contentPerRevision, BCDocument.StreamKind.Content, part.DisplayName, true, !IgnoreMissingStreams);
            }
        }

        private void AddStream(BCDocument document, string documentId, string revisionId, List<DRecord> contentPerRevision,
            BCDocument.StreamKind kind, string fileName, bool isHybridPart, bool mustExist)
        {
            bool exists;
            long size;
            string relativePath;
            try
            {
                relativePath = document.GetStreamInfo(out exists, out size, kind, true);
            }
            catch (ArgumentException)
            {
                // The document's class has no storage of this kind.
                return;
            }
            if (!exists)
            {
                if (mustExist)
                {
                    throw new FileNotFoundException($"Missing {kind} stream of document {documentId} revision {revisionId}.", relativePath);
                }
                return;
            }
            contentPerRevision.Add(new DRecord(new object[]
            {
                documentId, revisionId, kind.ToString(), isHybridPart, fileName, relativePath, size,
                document.Created, document.CreatedBy, document.Modified, document.ModifiedBy,
            }));
        }
    }
}
