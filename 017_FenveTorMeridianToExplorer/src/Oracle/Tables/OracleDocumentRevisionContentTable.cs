/*
 * Oracle variant of the revision content table that gives new content rows IDs from an Oracle
 * sequence and writes its size column under a quoted name.
 */
using FenveTor.MeridianToExplorer.Explorer.DataAccess;
using FenveTor.MeridianToExplorer.Explorer.DataAccess.Tables;

namespace FenveTor.MeridianToExplorer.Oracle.Tables
{
    public class OracleDocumentRevisionContentTable : DocumentRevisionContentTable
    {
        public OracleDocumentRevisionContentTable(IRepositoryDao dao) : base(dao)
        {
        }

        /// <summary>
        /// Handles only temp rows with IsNewItem=1 and ContentDataType=0, in three ordered steps.
        /// The UPDATE fills ContentID from the sequence, and both INSERTs then read ContentID, so
        /// running either insert first would copy empty IDs. The bound value of paramLocation
        /// becomes LocationName for every inserted row.
        /// </summary>
        protected override void ImportNewItems(BCParameter paramLocation)
        {
            // We are renaming the "documentRevisionContent_SEQ" sequence to "DocRevisionContent_SEQ" because the original name was over the Oracle maximum object length characters, witch is 30
            var seqKeyword = "DocRevisionContent_SEQ";

            // Populate ID
            Execute($@"UPDATE " + TempTableName + @" SET ContentID=" + seqKeyword + @".nextval" +
                    " WHERE IsNewItem=1 AND ContentDataType = 0");

            // insert it into [DocumentRevisionContent]
            Execute(@"INSERT INTO DocumentRevisionContent  (ID,Filename,ContentType,"
                    + SizeColumnName +
                    @",StreamPath,LocationName,CreationDate,CreatedByUserId,ModificationDate,ModifiedByUserId)   SELECT   ContentID,Filename,ContentType,FileSize,StreamPath,"
                    + paramLocation.Name +
                    @",CreationDate,CreatedByUserID,ModificationDate,ModifiedByUserID"
                    + $" FROM {TempTableName} WHERE ContentDataType = 0" +
                    @"   AND IsNewItem=1 ", paramLocation);

            // insert it into [LnkDocumentRevisionContent] table
            Execute(@"INSERT INTO LnkDocumentRevisionContent (DocumentRevisionContentID, DocumentRevisionID) " +
                    @" SELECT ContentID, RevisionID "
                    + $"  FROM {TempTableName} WHERE ContentDataType = 0" +
                    @"   AND IsNewItem=1 "
                );
        }

        protected override string SizeColumnName
        {
            // Quoted because SIZE is an Oracle keyword; the quotes also fix the exact case of the
            // name.
            get { return "\"Size\""; }
        }
    }
}
