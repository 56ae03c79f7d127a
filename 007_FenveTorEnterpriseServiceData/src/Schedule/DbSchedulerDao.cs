/*
 * Stores, reads, updates and deletes schedule definitions in the BCSchedule table, running every
 * statement through the inherited ExecuteCommand callback. Each value is bound with
 * AddParameterWithValue or AddBlobParameterWithValue, and the placeholder string they return is
 * spliced into the SQL text, so lists of placeholder names must stay in the same order as the
 * column lists they fill. Source and target specifications are split by ConversionHelper into a
 * category, a name and data parts, and four data parts go into columns for each side. The
 * free-form task text is stored as UTF-16 bytes in the DATA column. Every SELECT shares one column
 * order that ReadRowFromReader depends on when it maps a row back to a ScheduleDefinitionDto.
 */
namespace FenveTor.EnterpriseService.Data.Schedule
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Text;

    using FenveTor.EnterpriseService.Contracts.DataContracts;
    using FenveTor.EnterpriseService.Contracts.DataContracts.Scheduler;
    using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;
    using FenveTor.EnterpriseService.Data.Abstract;
    using FenveTor.EnterpriseService.Data.Supports;

    /// <summary>
    /// Abstract, so it is only used through a derived type; the public methods either forward to
    /// the protected Core methods or build their own parameterized commands.
    /// </summary>
    public abstract class DbSchedulerDao : DbBaseDao
    {
        protected DbSchedulerDao(DaoFacade facade)
           : base(facade)
        {
        }

        /// <summary>
        /// Forwards to GetFilteredByIDCore, which returns an empty list for a null or empty
        /// collection without querying.
        /// </summary>
        public List<ScheduleDefinitionDto> GetFilteredByID(List<string> uniqueIDColl)
        {
            return this.GetFilteredByIDCore(uniqueIDColl);
        }
        
        public List<ScheduleDefinitionDto> GetAll()
        {
            return this.GetAllCore();
        }

        /// <summary>
        /// Returns the key the row was stored under, a Guid in "N" format: 32 hex digits with no
        /// hyphens.
        /// </summary>
        public string CreateScheduleItem(ScheduleDefinitionDto sdDto)
        {
            return this.CreateScheduleItemCore(sdDto);
        }

        /// <summary>
        /// Returns null when no row has this UniqueID; if several rows match, each one is read and
        /// the last one replaces the earlier ones.
        /// </summary>
        public ScheduleDefinitionDto Load(string uniqueID)
        {
            ScheduleDefinitionDto task = null;
            this.ExecuteCommand(command =>
            {
                string paramUniqueID = this.AddParameterWithValue(command, "UniqueID", uniqueID);
                // The column order here must stay identical to GetAllCore and GetFilteredByIDCore,
                // because ReadRowFromReader reads these columns by position (ID at 0 through
                // TargetData4 at 17).
                command.CommandText = $" SELECT ID,UniqueID,Modified,TaskType,TaskName,ExecMode,SourceCategory,SourceName,SourceData1,SourceData2,SourceData3,SourceData4,TargetCategory,TargetName,TargetData1,TargetData2,TargetData3,TargetData4, DATA " +
                                        $" FROM BCSchedule " +
                                        $" WHERE UniqueID = {paramUniqueID} ";

                using (IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        task = this.ReadRowFromReader(reader);
                    }
                }
            });

            return task;
        }

        /// <summary>
        /// Returns true only when the DELETE reports at least one affected row, so an unknown
        /// UniqueID gives false rather than an error.
        /// </summary>
        public bool Delete(string uniqueID)
        {
            bool isSuccessful = false;
            this.ExecuteCommand(command =>
            {
                string paramUniqueID = this.AddParameterWithValue(command, "UniqueID", uniqueID);
                command.CommandText = $" DELETE FROM BCSchedule " +
                                        $" WHERE UniqueID = {paramUniqueID} ";

                isSuccessful = command.ExecuteNonQuery() > 0;
            });

            return isSuccessful;
        }
        
        /// <summary>
        /// Replaces only the DATA column; no row count is checked, so an unknown UniqueID changes
        /// nothing and reports nothing.
        /// </summary>
        public void UpdateOtherData(string uniqueID, string dataString)
        {
            this.ExecuteCommand(command =>
            {
                // Null, empty or whitespace-only text is stored as a database null rather than
                // empty bytes; otherwise UTF-16 is used, two bytes per character, so "ab" becomes
                // 4 bytes.
                byte[] dataByteArray = string.IsNullOrWhiteSpace(dataString) ? null : Encoding.Unicode.GetBytes(dataString);
                var paramsName = new List<string>();
                paramsName.Add(AddBlobParameterWithValue(command, "PARAM_OTHERDATA", dataByteArray));

                paramsName.Add(this.AddParameterWithValue(command, "UniqueID", uniqueID));
                // paramsName[0] is the blob and paramsName[1] the UniqueID, matching the order
                // they were added above.
                command.CommandText = $" UPDATE BCSchedule SET DATA = {paramsName[0]} " +
                                      $" WHERE UniqueID = {paramsName[1]} ";
                
                command.ExecuteNonQuery();
            });
        }

        /// <summary>
        /// Rewrites the source and target columns of every row whose TaskName equals jobName, not a
        /// single row by UniqueID; Modified, TaskType, ExecMode and DATA are left as they were.
        /// </summary>
        public void UpdatePublishTask(string jobName, DmsSpecification source, DmsSpecification target)
        {
            this.ExecuteCommand(command =>
            {
                var paramsName = new List<string>();
                string tmpSrcName;
                string tmpSrcData1;
                string tmpSrcData2;
                string tmpSrcData3;
                string tmpSrcData4;
                string tmpSrcData5;
                string tmpSrcData6;
                // The helper returns a name and six data parts, but only four data columns exist,
                // so tmpSrcData5 and tmpSrcData6 are dropped.
                ConversionHelper.ConvertDmsSpecification2Parts(source, out tmpSrcName, out tmpSrcData1, out tmpSrcData2, out tmpSrcData3, out tmpSrcData4, out tmpSrcData5, out tmpSrcData6);
                // A null source stores an empty category, which ReadRowFromReader later treats as
                // "no source".
                string paramSrcCategory = this.AddParameterWithValue(command, "SRC_Category", source?.Category.ToString() ?? string.Empty);
                string paramSrcName = this.AddParameterWithValue(command, "SRC_NAME", tmpSrcName);
                string paramSrcData1 = this.AddParameterWithValue(command, "SRC_Data1", tmpSrcData1);
                string paramSrcData2 = this.AddParameterWithValue(command, "SRC_Data2", tmpSrcData2);
                string paramSrcData3 = this.AddParameterWithValue(command, "SRC_Data3", tmpSrcData3);
                string paramSrcData4 = this.AddParameterWithValue(command, "SRC_Data4", tmpSrcData4);
                // Placeholders are collected in a fixed layout: indexes 0 to 5 for the source, 6
                // to 11 for the target, 12 for the task name; the UPDATE text below addresses them
                // by these indexes.
                paramsName.Add(paramSrcCategory);
                paramsName.Add(paramSrcName);
                paramsName.Add(paramSrcData1);
                paramsName.Add(paramSrcData2);
                paramsName.Add(paramSrcData3);
                paramsName.Add(paramSrcData4);

                string tmpTgtName;
                string tmpTgtData1;
                string tmpTgtData2;
                string tmpTgtData3;
                string tmpTgtData4;
                string tmpTgtData5;
                string tmpTgtData6;
                ConversionHelper.ConvertDmsSpecification2Parts(target, out tmpTgtName, out tmpTgtData1, out tmpTgtData2, out tmpTgtData3, out tmpTgtData4, out tmpTgtData5, out tmpTgtData6);
                string paramTgtCategory = this.AddParameterWithValue(command, "TGT_Category", target?.Category.ToString() ?? string.Empty);
                string paramTgtName = this.AddParameterWithValue(command, "TGT_NAME", tmpTgtName);
                string paramTgtData1 = this.AddParameterWithValue(command, "TGT_Data1", tmpTgtData1);
                string paramTgtData2 = this.AddParameterWithValue(command, "TGT_Data2", tmpTgtData2);
                string paramTgtData3 = this.AddParameterWithValue(command, "TGT_Data3", tmpTgtData3);
                string paramTgtData4 = this.AddParameterWithValue(command, "TGT_Data4", tmpTgtData4);

                paramsName.Add(paramTgtCategory);
                paramsName.Add(paramTgtName);
                paramsName.Add(paramTgtData1);
                paramsName.Add(paramTgtData2);
                paramsName.Add(paramTgtData3);
                paramsName.Add(paramTgtData4);
                
                string paramTaskName = this.AddParameterWithValue(command, "TaskName", jobName);
                paramsName.Add(paramTaskName);

                // Each SET target must line up with the index layout above; inserting a parameter
                // earlier in paramsName would shift every later column.
                command.CommandText = $" UPDATE BCSchedule SET SourceCategory = {paramsName[0]},SourceName = {paramsName[1]},SourceData1 = {paramsName[2]},SourceData2 = {paramsName[3]},SourceData3 = {paramsName[4]},SourceData4 = {paramsName[5]},TargetCategory = {paramsName[6]},TargetName = {paramsName[7]},TargetData1 = {paramsName[8]},TargetData2 = {paramsName[9]},TargetData3 = {paramsName[10]},TargetData4 = {paramsName[11]} " +
                                      $" WHERE TaskName = {paramsName[12]} ";

                command.ExecuteNonQuery();
            });
        }

        /// <summary>
        /// The key is generated here, not by the database, so the caller gets it back without a
        /// second query; a null sdDto fails at sdDto.Type with a NullReferenceException.
        /// </summary>
        protected string CreateScheduleItemCore(ScheduleDefinitionDto sdDto)
        {
            string uniqueTaskID = Guid.NewGuid().ToString("N");

            this.ExecuteCommand(command =>
            {
                var paramsName = new List<string>();
                string paramUniqueID = this.AddParameterWithValue(command, "UniqueID", uniqueTaskID);
                string paramTaskType = this.AddParameterWithValue(command, "TaskType", sdDto.Type.ToString());
                // A blank or whitespace-only task name is stored as an empty string.
                string paramTaskName = this.AddParameterWithValue(command, "TaskName", string.IsNullOrWhiteSpace(sdDto.TaskName) ? string.Empty : sdDto.TaskName);
                string paramTaskExec = this.AddParameterWithValue(command, "ExecMode", sdDto.ExecMode.ToString());
                // Modified is always the current UTC time at insert; any Modified value on sdDto
                // is ignored.
                string paramTaskExecTime = this.AddParameterWithValue(command, "Modified", DateTime.UtcNow);

                // Modified is added second even though it was bound last, because the INSERT
                // column list below puts it right after UniqueID.
                paramsName.Add(paramUniqueID);
                paramsName.Add(paramTaskExecTime);
                paramsName.Add(paramTaskType);
                paramsName.Add(paramTaskName);
                paramsName.Add(paramTaskExec);

                string tmpSrcName;
                string tmpSrcData1;
                string tmpSrcData2;
                string tmpSrcData3;
                string tmpSrcData4;
                string tmpSrcData5;
                string tmpSrcData6;
                ConversionHelper.ConvertDmsSpecification2Parts(sdDto.Source, out tmpSrcName, out tmpSrcData1, out tmpSrcData2, out tmpSrcData3, out tmpSrcData4, out tmpSrcData5, out tmpSrcData6);
                string paramSrcCategory = this.AddParameterWithValue(command, "SRC_Category", sdDto.Source?.Category.ToString() ?? string.Empty);
                string paramSrcName = this.AddParameterWithValue(command, "SRC_NAME", tmpSrcName);
                string paramSrcData1 = this.AddParameterWithValue(command, "SRC_Data1", tmpSrcData1);
                string paramSrcData2 = this.AddParameterWithValue(command, "SRC_Data2", tmpSrcData2);
                string paramSrcData3 = this.AddParameterWithValue(command, "SRC_Data3", tmpSrcData3);
                string paramSrcData4 = this.AddParameterWithValue(command, "SRC_Data4", tmpSrcData4);
                paramsName.Add(paramSrcCategory);
                paramsName.Add(paramSrcName);
                paramsName.Add(paramSrcData1);
                paramsName.Add(paramSrcData2);
                paramsName.Add(paramSrcData3);
                paramsName.Add(paramSrcData4);

                string tmpTgtName;
                string tmpTgtData1;
                string tmpTgtData2;
                string tmpTgtData3;
                string tmpTgtData4;
                string tmpTgtData5;
                string tmpTgtData6;
                ConversionHelper.ConvertDmsSpecification2Parts(sdDto.Target, out tmpTgtName, out tmpTgtData1, out tmpTgtData2, out tmpTgtData3, out tmpTgtData4, out tmpTgtData5, out tmpTgtData6);
                string paramTgtCategory = this.AddParameterWithValue(command, "TGT_Category", sdDto.Target?.Category.ToString() ?? string.Empty);
                string paramTgtName = this.AddParameterWithValue(command, "TGT_NAME", tmpTgtName);
                string paramTgtData1 = this.AddParameterWithValue(command, "TGT_Data1", tmpTgtData1);
                string paramTgtData2 = this.AddParameterWithValue(command, "TGT_Data2", tmpTgtData2);
                string paramTgtData3 = this.AddParameterWithValue(command, "TGT_Data3", tmpTgtData3);
                string paramTgtData4 = this.AddParameterWithValue(command, "TGT_Data4", tmpTgtData4);

                paramsName.Add(paramTgtCategory);
                paramsName.Add(paramTgtName);
                paramsName.Add(paramTgtData1);
                paramsName.Add(paramTgtData2);
                paramsName.Add(paramTgtData3);
                paramsName.Add(paramTgtData4);

                // Same encoding rule as UpdateOtherData: blank text is stored as null, anything
                // else as UTF-16 bytes.
                byte[] dataByteArray = string.IsNullOrWhiteSpace(sdDto.OtherTaskData) ? null : Encoding.Unicode.GetBytes(sdDto.OtherTaskData);
                paramsName.Add(AddBlobParameterWithValue(command, "PARAM_OTHERDATA", dataByteArray));

                // 18 placeholders are joined here (5 header values, 6 source, 6 target, 1 blob),
                // one for each of the 18 columns in the INSERT list, in the same order.
                string headers = string.Join(", ", paramsName.Select(p => p).ToArray());

                command.CommandText = $" INSERT INTO BCSchedule ( UniqueID,Modified,TaskType,TaskName,ExecMode,SourceCategory,SourceName,SourceData1,SourceData2,SourceData3,SourceData4,TargetCategory,TargetName,TargetData1,TargetData2 ,TargetData3,TargetData4, DATA) VALUES({headers}) ";

                command.ExecuteNonQuery();
            });

            return uniqueTaskID;
        }

        /// <summary>
        /// Return all datas from database for scheduler settings.
        /// </summary>
        protected List<ScheduleDefinitionDto> GetAllCore()
        {
            // No WHERE clause: every row is returned, and an empty table yields an empty list
            // rather than null.
            List<ScheduleDefinitionDto> results = new List<ScheduleDefinitionDto>();

            this.ExecuteCommand(command =>
            {
                command.CommandText = " SELECT ID,UniqueID,Modified,TaskType,TaskName,ExecMode,SourceCategory,SourceName,SourceData1,SourceData2,SourceData3,SourceData4,TargetCategory,TargetName,TargetData1,TargetData2,TargetData3,TargetData4, DATA " +
                                      " FROM BCSchedule ";

                using (IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {

                        results.Add(this.ReadRowFromReader(reader));
                    }
                }
            });

            return results;
        }

        protected List<ScheduleDefinitionDto> GetFilteredByIDCore(List<string> uniqueIDColl)
        {
            var results = new List<ScheduleDefinitionDto>();
            // Returning early avoids building "IN ( )", which is not valid SQL.
            if (uniqueIDColl == null || uniqueIDColl.Count == 0)
                return results;

            this.ExecuteCommand(command =>
            {
                var @params = new List<string>();
                // One placeholder per id, named P_0, P_1 and so on; repeated ids only add repeated
                // values to the IN list, so a matching row is still returned once.
                for (int i = 0; i < uniqueIDColl.Count(); i++)
                {
                    @params.Add(this.AddParameterWithValue(command, $"P_{i}", uniqueIDColl[i]));
                }

                string inClause = string.Join(", ", @params.Select(p => p).ToArray());
                // There is no ORDER BY, so results come back in database order, not in the order
                // of uniqueIDColl.
                command.CommandText = $" SELECT ID,UniqueID,Modified,TaskType,TaskName,ExecMode,SourceCategory,SourceName,SourceData1,SourceData2,SourceData3,SourceData4,TargetCategory,TargetName,TargetData1,TargetData2,TargetData3,TargetData4, DATA " +
                                        $" FROM BCSchedule " +
                                        $" WHERE UniqueID IN ( {inClause} ) ";

                using (IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {

                        results.Add(this.ReadRowFromReader(reader));
                    }
                }
            });

            return results;
        }

        /// <summary>
        /// Reads columns by position with a running index i, so it only works for a reader whose
        /// columns follow the shared SELECT order; each getter is given a fallback value for that
        /// column.
        /// </summary>
        protected ScheduleDefinitionDto ReadRowFromReader(IDataReader reader)
        {
            var task = new ScheduleDefinitionDto();

            int i = 0;
            // ID is read as an integer and kept as text, so a fallback of -1 becomes "-1".
            task.DbRowID = GetInt32(reader, i++, -1).ToString();
            task.UniqueID = this.GetString(reader, i++, string.Empty);
            task.Modified = this.GetDateTime(reader, i++, DateTime.UtcNow);
            task.Type = this.GetEnumValue(reader, i++, ScheduledTaskType.Original);
            task.TaskName = this.GetString(reader, i++, string.Empty);
            task.ExecMode = this.GetEnumValue(reader, i++, ExecProcessModel.Isolated);

            // SourceCategory (position 6) is peeked without advancing i; a blank value means no
            // source was stored, and Source stays unset.
            if (!string.IsNullOrWhiteSpace(GetString(reader, i, string.Empty)))
            {
                var tmpSrcCategory = this.GetEnumValue(reader, i++, DmsCategory.MAX);
                string tmpSrcName = this.GetString(reader, i++, string.Empty);
                string tmpSrcData1 = this.GetString(reader, i++, string.Empty);
                string tmpSrcData2 = this.GetString(reader, i++, string.Empty);
                string tmpSrcData3 = this.GetString(reader, i++, string.Empty);
                string tmpSrcData4 = this.GetString(reader, i++, string.Empty);
                // Only four data parts are stored, so the remaining two are passed as empty
                // strings.
                task.Source = ConversionHelper.Convert2DmsSpecification(tmpSrcCategory, tmpSrcName, tmpSrcData1, tmpSrcData2, tmpSrcData3, tmpSrcData4, string.Empty, string.Empty);
            }
            else
            {
                // Skipping the six source columns keeps i at 12, TargetCategory; without it the
                // target checks would read source columns.
                i += 6;
            }

            // A target is only read for the Original task type; for any other type Target stays
            // unset even if the target columns hold values, and i is not advanced.
            if (task.Type == ScheduledTaskType.Original && !string.IsNullOrWhiteSpace(GetString(reader, i, string.Empty)))
            {
                var tmpTgtCategory = this.GetEnumValue(reader, i++, DmsCategory.MAX);
                string tmpTgtName = GetString(reader, i++, string.Empty);
                string tmpTgtData1 = GetString(reader, i++, string.Empty);
                string tmpTgtData2 = GetString(reader, i++, string.Empty);
                string tmpTgtData3 = GetString(reader, i++, string.Empty);
                string tmpTgtData4 = GetString(reader, i++, string.Empty);
                task.Target = ConversionHelper.Convert2DmsSpecification(tmpTgtCategory, tmpTgtName, tmpTgtData1, tmpTgtData2, tmpTgtData3, tmpTgtData4, string.Empty, string.Empty);
            }

            // DATA is found by name instead of by i, so it is read correctly whichever source and
            // target branches ran above.
            var dataOrdinal = reader.GetOrdinal("Data");
            // A database null, or any value that is not a byte array, yields null.
            byte[] dataByteArray = reader[dataOrdinal] is byte[] ? (byte[])reader[dataOrdinal] : null;
            // Null or zero-length data leaves OtherTaskData unassigned instead of setting it to an
            // empty string.
            if (dataByteArray != null && dataByteArray.Length > 0)
            {
                // Decodes with the same UTF-16 encoding that CreateScheduleItemCore and
                // UpdateOtherData use for writing.
                task.OtherTaskData = Encoding.Unicode.GetString(dataByteArray);
            }

            return task;
        }
    }
}
