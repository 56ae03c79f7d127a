using FenveTor.MeridianToExplorer.Explorer.DataAccess.Tables;

namespace FenveTor.MeridianToExplorer.Sql.Tables
{
    /// <summary>The names of the SQL Server tables and columns the project import writes.</summary>
    public partial class SqlProjectTable
    {
        private const string FolderTableName = "Folder";
        private const string AreaTableName = "Area";
        private const string CreationDateColumnName = ColumnName.CreationDate;
        private const string CreatedByUserIDColumnName = ColumnName.CreatedByUserId;
    }

    /// <summary>The names of the columns of the content staging table, as the SQL statements use them.</summary>
    public partial class SqlDocumentRevisionContentTable
    {
        private const string ContentDataTypeColumnName = ColumnName.ContentDataType;
        private const string ModificationDateColumnName = ColumnName.ModificationDate;
        private const string ModifiedByUserIDColumnName = ColumnName.ModifiedByUserId;
        private const string IsNewItemColumnName = ColumnName.IsNewItem;
    }
}
