using System;
using FenveTor.EnterpriseService.Common.Supports;
using FenveTor.EnterpriseService.Contracts.DataContracts.ResourceContents;
using FenveTor.EnterpriseService.Data.ResourceContent;
using System.Data;
using FenveTor.Afx.Extensions;
using System.Data.SqlClient;
using FenveTor.EnterpriseService.Data.Sql.Supports;

namespace FenveTor.EnterpriseService.Data.Sql.ResourceContent
{
    /// <summary>
    /// Writes resource content rows to [BCResourceStorage] in SQL Server.
    /// </summary>
    public class SqlResourceContentDao : DbResourceContentDao
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SqlResourceContentDao"/> class.
        /// </summary>
        /// <param name="facade">The facade.</param>
        public SqlResourceContentDao(SqlDaoFacade facade)
            : base(facade)
        {
        }

        /// <summary>
        /// Saves the core.
        /// </summary>
        /// <param name="dto">The dto.</param>
        /// <returns></returns>
        protected override int SaveCore(ResourceContentDto dto)
        {
            int result = 0;
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand(string.Empty, conn);
                cmd.CommandType = CommandType.Text;

                // A null Value is not sent as NULL. SqlClient treats a null Value as a
                // parameter that was not supplied.
                SqlParameter resourceName = cmd.Parameters.AddWithValue("@ResourceName", dto.Name);


                SqlParameter displayName = cmd.Parameters.AddWithValue("@DisplayName", (object)dto.DisplayName ?? DBNull.Value);

                // The type is stored by its name. Renaming an enum member changes what is written
                // and what must be parsed back.
                SqlParameter resourceType = cmd.Parameters.AddWithValue("@ResourceType", dto.Type.ToString());

                SqlParameter userIDParam = cmd.Parameters.AddWithValue("@userID", dto.UserID);

                SqlParameter dataParam = cmd.Parameters.AddWithValue("@Data", (object)dto.Data ?? DBNull.Value);
                // Typed as VarBinary, so a null array is sent as a binary NULL, not as NVARCHAR.
                dataParam.SqlDbType = SqlDbType.VarBinary;

                // Placeholders come from ParameterName, so renaming a parameter above keeps the
                // text in step.
                cmd.CommandText = string.Format(
                    @" INSERT INTO [BCResourceStorage] ([UserID], [DisplayName], [ResourceName],[ResourceType],[Data]) VALUES({0}, {1}, {2}, {3}, {4}); SELECT CAST(SCOPE_IDENTITY() AS int); ",
                    userIDParam.ParameterName, displayName.ParameterName, resourceName.ParameterName, resourceType.ParameterName, dataParam.ParameterName);




                // Returns the identity of the new row, cast to int in the statement so this
                // unboxing succeeds.
                result = (int)cmd.ExecuteScalar();
            }

            return result;
        }
    }
}
