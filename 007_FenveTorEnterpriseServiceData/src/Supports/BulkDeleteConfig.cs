/*
 * Describes a date-based purge, that is, the primary table with its date and key columns and the
 * detail tables linked to it by foreign key, for a bulk-delete routine to consume.
 */
using System.Collections.Generic;
using FenveTor.EnterpriseService.Common;


namespace FenveTor.EnterpriseService.Data.Supports
{
	public class BulkDeleteConfig
	{
		public BulkDeleteConfig()
		{
			// DetailTables starts out empty rather than null, so a purge can name only the primary
			// table.
			this.DetailTables = new List<BulkDeleteDetailTable>();
		}

		public int Days { get; set; }
		public string PrimaryTable { get; set; }
		public string DateColumn { get; set; }
		public string PrimaryKey { get; set; }
		public List<BulkDeleteDetailTable> DetailTables { get; set; }
	}

	public class BulkDeleteDetailTable
	{
		public string TableName { get; set; }
		public string PrimaryKey { get; set; }
		public string ForeignKey { get; set; }
	}
}
