/*
 * Reads, lists, updates and deletes resource rows in BCResourceStorage through DbBaseDao's
 * ExecuteCommand and parameter helpers. Inserting a row is left to the provider-specific SaveCore.
 * Every query maps rows through ReadRow. Listing leaves out the Data column, while fetching one
 * resource includes it.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts.ResourceContents;
using FenveTor.EnterpriseService.Data.Abstract;

namespace FenveTor.EnterpriseService.Data.ResourceContent
{
    /// <summary>
    /// Resource content (uploaded images, scripts, drivers, ...) kept in BCResourceStorage. Only
    /// the insert, which has to return the new ID, is provider specific.
    /// </summary>
    public abstract class DbResourceContentDao : DbBaseDao
    {
        /// <summary>
        /// The facade is passed straight to DbBaseDao.
        /// </summary>
        protected DbResourceContentDao(DaoFacade facade) : base(facade)
        {
        }

        /// <summary>
        /// Inserts the row and returns its new ID.
        /// </summary>
        protected abstract int SaveCore(ResourceContentDto dto);

        /// <summary>
        /// The public entry for inserts; it returns whatever ID the provider's SaveCore reports.
        /// </summary>
        public int Save(ResourceContentDto dto)
        {
            return SaveCore(dto);
        }

        /// <summary>
        /// Deletes the rows with these IDs and returns how many were removed; an empty list deletes
        /// nothing.
        /// </summary>
        public int Delete(List<int> ids)
        {
            // Set inside the ExecuteCommand callback and read after it returns.
            var count = 0;
            // Null or empty input returns 0 without touching the database, which also avoids
            // building an invalid "IN ()" clause.
            if (ids == null || ids.Count == 0)
                return count;

            ExecuteCommand(command =>
            {
                // Adds one parameter per ID, named ID0, ID1 and so on. The Select is lazy, so the
                // parameters are actually added when ToArray runs inside string.Format; for
                // example, ids [5, 9] give two parameters, whose placeholders are joined into "IN
                // (…, …)".
                var names = ids.Select((id, i) => AddParameterWithValue(command, "ID" + i, id));
                command.CommandText = string.Format("DELETE FROM BCResourceStorage WHERE ID IN ({0})", string.Join(",", names.ToArray()));
                count = command.ExecuteNonQuery();
            });
            return count;
        }

        /// <summary>
        /// Lists every resource without its data.
        /// </summary>
        public List<ResourceContentDto> GetAll()
        {
            var result = new List<ResourceContentDto>();
            ExecuteCommand(command =>
            {
                // Data is not selected here, which is why ReadRow is called with withData false.
                command.CommandText = "SELECT ID, UserID, DisplayName, ResourceName, ResourceType FROM BCResourceStorage ORDER BY ID";
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                        result.Add(ReadRow(reader, false));
                }
            });
            return result;
        }

        /// <summary>
        /// The resource with its data, or null when there is no such ID.
        /// </summary>
        public ResourceContentDto GetResource(int id)
        {
            ResourceContentDto result = null;
            ExecuteCommand(command =>
            {
                command.CommandText = string.Format("SELECT ID, UserID, DisplayName, ResourceName, ResourceType, Data FROM BCResourceStorage WHERE ID = {0}",
                    AddParameterWithValue(command, "ID", id));
                using (var reader = command.ExecuteReader())
                {
                    // Only the first row is read; when there is no row, result stays null.
                    if (reader.Read())
                        result = ReadRow(reader, true);
                }
            });
            return result;
        }

        public byte[] GetContent(int id)
        {
            byte[] result = null;
            ExecuteCommand(command =>
            {
                // Data is read by ordinal 0; an unknown ID returns null.
                command.CommandText = string.Format("SELECT Data FROM BCResourceStorage WHERE ID = {0}", AddParameterWithValue(command, "ID", id));
                using (var reader = command.ExecuteReader())
                {
                    if (reader.Read())
                        result = GetBytes(reader, 0);
                }
            });
            return result;
        }

        public void UpdateContent(int id, byte[] data)
        {
            ExecuteCommand(command =>
            {
                // The affected row count is discarded, so an unknown ID changes nothing and
                // reports nothing.
                command.CommandText = string.Format("UPDATE BCResourceStorage SET Data = {0} WHERE ID = {1}",
                    AddBlobParameterWithValue(command, "Data", data), AddParameterWithValue(command, "ID", id));
                command.ExecuteNonQuery();
            });
        }

        /// <summary>
        /// withData must be false whenever the query leaves out the Data column, because Data is
        /// read by name only when withData is true.
        /// </summary>
        private ResourceContentDto ReadRow(IDataReader reader, bool withData)
        {
            return new ResourceContentDto
            {
                ID = GetInt32(reader, "ID", 0),
                UserID = GetInt32(reader, "UserID", 0),
                DisplayName = GetString(reader, "DisplayName", string.Empty),
                Name = GetString(reader, "ResourceName", string.Empty),
                Type = GetEnumValue(reader, "ResourceType", default(ResourceContentType)),
                Data = withData ? GetBytes(reader, "Data") : null,
            };
        }
    }
}
