using System;
using System.Linq;
using System.Collections.Generic;
using FenveTor.MeridianToExplorer.Common.DataObjects;
using FenveTor.MeridianToExplorer.Explorer.DataAccess;
using FenveTor.MeridianToExplorer.Explorer.DataAccess.Tables;

namespace FenveTor.MeridianToExplorer.Explorer.DataImport
{
	/// <summary>
	/// Import revision attribute and content data from Meridian to Explorer database
	/// </summary>
	public class RevisionImport
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="sourceTableRevisions">Revision data loaded from Meridian</param>
		/// <param name="sourceTableContent">Content data loaded from Meridian</param>
		/// <param name="repository">Explorer repository</param>
		public RevisionImport(DTable sourceTableRevisions, DTable sourceTableContent, ExplorerImporter repository)
		{
			SourceTableRevisions = sourceTableRevisions;
			SourceTableContent = sourceTableContent;
			Repository = repository;
		}

		/// <summary>
		/// Revision data loaded from Meridian
		/// </summary>
		private DTable SourceTableRevisions { get; }

		/// <summary>
		/// Content data loaded from Meridian
		/// </summary>
		private DTable SourceTableContent { get; }

		/// <summary>
		/// Explorer repository
		/// </summary>
		private ExplorerImporter Repository { get; }

		/// <summary>
		/// Import revision attribute and content data from Meridian to Explorer database
		/// </summary>
		/// <param name="dao">DAO</param>
		/// <param name="datastoreName">Explorer datastore</param>
		/// <param name="customImport">Custom import</param>
		/// <param name="revisionsTable">Destination table for the revision data</param>
		/// <param name="contentTable">Destination table for the revision content</param>
		public void Import(IRepositoryDao dao, string datastoreName,
			RevisionCustomImport customImport, RevisionTable revisionsTable,
			DocumentRevisionContentTable contentTable, bool useRenditionFileExt, bool renditionStreamOnly, List<int> obsoleteRevisionIds)
		{
			// An empty revision table ends the import before the datastore name is checked, so no
			// columns are added and no content is imported.
			if (SourceTableRevisions.RowCount == 0)
			{
				return;
			}

			if (string.IsNullOrWhiteSpace(datastoreName))
			{
				throw new ArgumentException(nameof(datastoreName));
			}

			// add calculated columns for employee Id
			SourceTableRevisions.AddCalculatedColumnWithValues(
				new DColumn("CreatedByUserID", DataType.Int32),
				record => CalculateUserId(record, SourceTableRevisions.GetSourcePropertyIndex("AMFSObjectPropertySet._CREATEDBY")));
			// The calculated user and content-type columns are added before upload so they are
			// part of what goes into the temp tables.
			SourceTableRevisions.AddCalculatedColumnWithValues(
				new DColumn("ModifiedByUserID", DataType.Int32),
				record => CalculateUserId(record, SourceTableRevisions.GetSourcePropertyIndex("AMFSObjectPropertySet._MODIFIEDBY")));
			SourceTableContent?.AddCalculatedColumnWithValues(
				new DColumn("ContentType", DataType.Int32),
				p => CalculateContentTypeValue(p, renditionStreamOnly));
			SourceTableContent?.AddCalculatedColumnWithValues(
				new DColumn("ContentDataType", DataType.Int32),
				CalculateContentDataTypeValue);
			SourceTableContent?.AddCalculatedColumnWithValues(
				new DColumn("CreatedByUserID", DataType.Int32),
				record => CalculateUserId(record, SourceTableContent.GetSourcePropertyIndex("AMFSObjectPropertySet._CREATEDBY")));
			SourceTableContent?.AddCalculatedColumnWithValues(
				new DColumn("ModifiedByUserID", DataType.Int32),
				record => CalculateUserId(record, SourceTableContent.GetSourcePropertyIndex("AMFSObjectPropertySet._MODIFIEDBY")));

			// Revisions are imported before content because the content import joins against the
			// revision temp table by name.
			revisionsTable.UploadDataToTempTable(revisionsTable.MainTempTable, SourceTableRevisions);
			revisionsTable.Import(customImport.GetCustomTableNames(), obsoleteRevisionIds);

			if (contentTable != null)
			{
				contentTable.UploadDataToTempTable(contentTable.ContentTempTable, SourceTableContent);
			}
			// With no content table, only revisions are imported; the content source table may
			// then also be null, which the null-conditional calls above allow.
			contentTable?.Import(revisionsTable.TempTableName, datastoreName, useRenditionFileExt, renditionStreamOnly);
		}

		/// <summary>
		/// Calculate the user id for a revision record
		/// </summary>
		/// <param name="record">Revision record</param>
		/// <param name="indexOfName">user index</param>
		/// <returns>User id</returns>
		private object CalculateUserId(DRecord record, int indexOfName)
		{
			string userName = record.GetStringValue(indexOfName);
			return Repository.GetExplorerUserIdByName(userName);
		}

		private object CalculateContentTypeValue(DRecord record, bool renditionStreamOnly)
		{
			// Column indexes are looked up again for every record rather than cached.
			int indStreamKind = SourceTableContent.GetSourcePropertyIndex("StreamKind");
			int indHybrid = SourceTableContent.GetSourcePropertyIndex("IsHybridPart");

			// Hybrid parts are classified as manifests before the stream kind is read, so their
			// stream kind is never checked.
			if (record.GetBooleanValue(indHybrid))
			{
				// it's a manifest file
				return 2;
			}

			var streamKind = record.GetStringValue(indStreamKind);
			switch (streamKind)
			{
				case "Content":
					return 1;
				case "Redlines":
					return 1;
				case "Thumbnail":
					// Thumbnail and DrawingLayout streams count as rendition type 3 only when
					// importing rendition streams alone, otherwise as type 1.
					return renditionStreamOnly ? 3 : 1;
				case "WorkflowLog":
					return 1;
				case "HotSpots":
					return 1;
				case "DrawingLayout":
					return renditionStreamOnly ? 3 : 1;
				case "Rendition":
					return 3;
				case "RenditionRedlines":
					return 3;
				case "PDFTronXOD":
					return 3;
				default:
					// Any stream kind not listed stops the whole import with an exception.
					throw new Exception("Invalid stream kind: " + streamKind);
			}
		}

		private object CalculateContentDataTypeValue(DRecord record)
		{
			int indStreamKind = SourceTableContent.GetSourcePropertyIndex("StreamKind");
			int indHybrid = SourceTableContent.GetSourcePropertyIndex("IsHybridPart");

			if (record.GetBooleanValue(indHybrid))
			{
				// it's a manifest file
				return 0;
			}

			var streamKind = record.GetStringValue(indStreamKind);
			switch (streamKind)
			{
				case "Content":
					return 0;
				case "Redlines":
					return 2;
				case "Thumbnail":
					return 1;
				case "HotSpots":
					return 3;
				case "DrawingLayout":
					return 5;
				case "Rendition":
					return 0;
				case "RenditionRedlines":
					return 2;
				case "PDFTronXOD":
					return 4;
				default:
					// WorkflowLog is accepted by the content type mapping but is not listed here,
					// so a WorkflowLog record reaches this exception.
					throw new Exception("Invalid content data type: " + streamKind);
			}
		}
	}
}
