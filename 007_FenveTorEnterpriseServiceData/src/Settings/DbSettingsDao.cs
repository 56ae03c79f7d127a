/*
 * Stores and reads configuration-store records through ADO.NET: registered repositories in
 * BCRepositories, per-repository serialized settings in BCRepositoryConfiguration, application
 * locations, web access servers and feature toggles. Public methods are thin entry points that
 * check input or look up a repository by name and category, then call the protected Core methods.
 * The Core methods build SQL text from the placeholder names that AddParameterWithValue returns,
 * so values travel as parameters rather than as literals. Every BCRepositories row read passes
 * through ReadSystemRow, which builds an Explorer, Meridian or Meridian360 specification from its
 * Category column. Several writes use the affected row count of an UPDATE to decide whether an
 * INSERT is still needed; only application-location registration wraps its steps in one
 * transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Data.Abstract;
using FenveTor.Supports;
using System.Linq;
using System.Text;
using FenveTor.Logging;

namespace FenveTor.EnterpriseService.Data.Settings
{
    /// <summary>
    /// Derived classes construct it with a DaoFacade. All database work goes through the
    /// connection, command and parameter helpers of DbBaseDao, and most writes go through
    /// ExecuteCommand, whose lambda receives a ready command.
    /// </summary>
    public abstract class DbSettingsDao : DbBaseDao
    {
        /// <summary>
        /// Select list shared by the repository lookups. ReadSystemRow finds columns with
        /// GetOrdinal by name, so the order here does not matter, but every column it reads must
        /// appear in this list.
        /// </summary>
        protected const string COLUMNS = "ID,SystemName,Category,RegistrationDate,Active,ServerName,StreamRoot,DatabaseCategory,DatastoreName,DatabaseName,TrustedConnection,UserName,UserPassword,URL,LocID,ConnectionString,SiteID";

        protected DbSettingsDao(DaoFacade facade)
            : base(facade)
        {
        }

        /// <summary>
        /// When the flag is true, every catalog row of the location's application type is deleted
        /// before the upsert, so at most that one server stays registered for the type; when false,
        /// other servers of the same type are kept.
        /// </summary>
        public void RegisterApplicationLocation(AppLocation appLocation, bool removeExistingRowsWithSameCatagories)
        {
            RegisterApplicationLocationCore(appLocation, removeExistingRowsWithSameCatagories);
        }

        public void UnregisterApplicationLocation(AppLocation appLocation)
        {
            UnregisterApplicationLocationCore(appLocation);
        }

        public List<AppLocation> GetAllRegisteredAppLocation()
        {
            return GetAllRegisteredAppLocationCore();
        }

        /// <summary>
        /// Returns false for a null spec, for a name and category that are already registered, or
        /// for a spec type with no insert routine. Returns true only after one of the three insert
        /// methods has run.
        /// </summary>
        public bool RegisterRepository(DmsSpecification spec)
        {
            if (spec == null)
            {
                return false;
            }

            // Duplicates are detected by SystemName plus Category, so the same name may be
            // registered once under each category. Changes to an existing entry go through
            // UpdateRegisteredSystem instead.
            if (GetRegisteredSystemCore(spec.Name, spec.Category) != null) // Existing repository by name and category. So bypass. Update will take care to update
            {
                return false;
            }

            // Type tests run in this order, and the first match decides which insert runs. A spec
            // of any other DmsSpecification type falls through to the final else and inserts
            // nothing.
            if (spec is ExplorerSpecification) // Test condition before parent else true for all non-null
            {
                RegisterExplorerSystemCore((ExplorerSpecification)spec);
            }
            else if (spec is MeridianSpecification)
            {
                RegisterMeridianSystemCore((MeridianSpecification)spec);
            }
            else if (spec is Meridian360Specification)
            {
                RegisterMeridian360SystemCore((Meridian360Specification)spec);
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Matches on SystemName alone, so every category registered under this name is switched,
        /// both here and in BringOnline.
        /// </summary>
        public void TakeOffline(string repository)
        {
            ChangeRepositoryStatusCore(repository, false);
        }

        public void BringOnline(string repository)
        {
            ChangeRepositoryStatusCore(repository, true);
        }

        /// <summary>
        /// Nothing happens for a null spec or an unregistered name and category. Otherwise the
        /// stored row's ID drives the type-specific column update, and then the SiteID is written
        /// by name. A spec type without an update routine still gets its SiteID changed.
        /// </summary>
        public void UpdateRegisteredSystem(DmsSpecification spec)
        {
            if (spec == null)
            {
                return;
            }

            // The stored row supplies the database ID. The incoming spec may not carry an ID, so
            // it cannot be used for the WHERE clause.
            DmsSpecification registeredSys = GetRegisteredSystemCore(spec.Name, spec.Category); // Some specs will contain additional info
            if (registeredSys == null)
            {
                return;
            }

            //Because the ExplorerSpecification now contains additional properties which are saved in the BCRepositories table we will need a method
            //that updates the data in the DB. This function checks the type of the Specification that has been passed in, and calls an appropriate update function if necessary
            if (spec is ExplorerSpecification)
            {
                UpdateExplorerSystemCore(registeredSys.ID, (ExplorerSpecification)spec);
            }
            else if (spec is MeridianSpecification)
            {
                UpdateRegisteredMeridianSystemCore(registeredSys.ID, (MeridianSpecification)spec);
            }
            else if (spec is Meridian360Specification)
            {
                UpdateRegisteredMeridian360SystemCore(registeredSys.ID, (Meridian360Specification)spec);
            }

            // update the site id of the repository
            ChangeRepositorySiteID(spec.Name, spec.SiteID);
        }
        
        /// <summary>
        /// The config type's parameterless constructor supplies the Category string that keys the
        /// stored blob. Each config type therefore has one slot per repository. If the repository
        /// is not registered, the bytes are serialized and then discarded without an error.
        /// </summary>
        public void SaveDmsConfigurationData<TConfigType>(string dmsName, DmsCategory dmsCategory, TConfigType configObject)
            where TConfigType : DmsConfigBase, new()
        {
            // A throwaway instance is created only to read its Category; the new() constraint
            // guarantees that this constructor exists.
            var category = new TConfigType().Category;
            byte[] bytes = SerializationHelper.SerializeToBytes(configObject);

            DmsSpecification dmsSpec = GetRegisteredSystemCore(dmsName, dmsCategory);
            if (dmsSpec != null)
            {
                SaveDmsConfigurationDataCore(dmsSpec.ID, category, bytes);
            }
        }

        /// <summary>
        /// Returns defaultValue when the repository is not registered or has no row for this config
        /// type. Otherwise the stored bytes are deserialized into a new instance.
        /// </summary>
        public TConfigType LoadDmsConfigurationData<TConfigType>(string dmsName, DmsCategory dmsCategory, TConfigType defaultValue = default(TConfigType))
            where TConfigType : DmsConfigBase, new()
        {
            TConfigType settings = defaultValue;
            var category = new TConfigType().Category;

            DmsSpecification dmsSpec = GetRegisteredSystemCore(dmsName, dmsCategory);
            if (dmsSpec != null)
            {
                byte[] bytes;
                // True means only that a row exists. Its ConfigData may still be null, in which
                // case bytes stays null and is passed to the deserializer as it is.
                bool loadOk = LoadDmsConfigurationDataCore(dmsSpec.ID, category, out bytes);
                if (loadOk)
                {
                    settings = SerializationHelper.DeserializeFromBytes<TConfigType>(bytes);
                }
            }

            return settings;
        }

        public List<ExplorerSpecification> GetAllExplorerRepositories()
        {
            // Filters the full ordered list in memory. ReadSystemRow creates an
            // ExplorerSpecification for every Explorer-category row, so the "as" cast yields that
            // object for each row kept.
            return GetAllRegisteredSystemsCore().Where(p => p.Category == DmsCategory.Explorer).Select(p => p as ExplorerSpecification).ToList();
        }

        public DmsSpecification GetRegisteredSystem(string name, DmsCategory dmsCategory)
        {
            return GetRegisteredSystemCore(name, dmsCategory);
        }

        public DmsSpecification GetRegisteredSystemByID(int id)
        {
            return GetRegisteredSystemCore(id);
        }

        public List<DmsSpecification> GetAllRegisteredSystems()
        {
            return GetAllRegisteredSystemsCore();
        }

        /// <summary>
        /// Unlike GetRegisteredSystem, which returns null when nothing matches, this throws
        /// InvalidOperationException naming the missing repository.
        /// </summary>
        public DmsSpecification GetExplorerRepositoryByName(string name)
        {
            const DmsCategory category = DmsCategory.Explorer;
            DmsSpecification spec = GetRegisteredSystemCore(name, category);
            if (spec == null)
                throw new InvalidOperationException(string.Format("No repository was registered as '{0}'.", name));
            return spec;
        }

        /// <summary>
        /// Looks up the ID first and deletes by ID, so an unknown name and category pair is
        /// ignored. Only the BCRepositories row is deleted here.
        /// </summary>
        public void UnregisterDmsSystem(string dmsSystemName, DmsCategory dmsCategory)
        {
            DmsSpecification dmsSpec = GetRegisteredSystemCore(dmsSystemName, dmsCategory);
            if (dmsSpec != null)
            {
                DeleteRegisteredSystemsCore(dmsSpec.ID);
            }
        }

        #region Core


        /// <summary>
        /// Both name and category go in as parameters; the category enum is stored and compared as
        /// its ToString text. The query has no ORDER BY, so if duplicates exist, whichever row the
        /// database returns first wins.
        /// </summary>
        protected DmsSpecification GetRegisteredSystemCore(string dmsSystemName, DmsCategory dmsCategory)
        {
            using (IDbConnection connection = CreateAndOpenDbConnection())
            using (IDbCommand command = CreateDbCommand(connection))
            {
                string systemNameParamName = AddParameterWithValue(command, "SYSTEMNAME", dmsSystemName);
                string categoryParamName = AddParameterWithValue(command, "CAT", dmsCategory.ToString());
                command.CommandText = string.Format("SELECT {0} FROM BCRepositories WHERE SystemName={1} AND Category={2}",
                    COLUMNS, systemNameParamName, categoryParamName);

                using (IDataReader reader = command.ExecuteReader())
                {
                    // The first row that ReadSystemRow converts is returned at once, and the using
                    // blocks dispose the reader, command and connection on the way out. An
                    // unsupported category throws NotSupportedException instead of being skipped.
                    while (reader.Read())
                    {
                        DmsSpecification spec = ReadSystemRow(reader);
                        if (spec != null)
                            return spec;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Fetches the repo by ID
        /// </summary>
        /// <param name="repositoryID"></param>
        /// <returns></returns>
        protected DmsSpecification GetRegisteredSystemCore(int repositoryID)
        {
            // Same flow as the name-and-category lookup, keyed on the primary key instead. Returns
            // null when no row has this ID.
            using (IDbConnection connection = CreateAndOpenDbConnection())
            using (IDbCommand command = CreateDbCommand(connection))
            {
                string systemNameParamName = AddParameterWithValue(command, "RID", repositoryID);
                command.CommandText = string.Format("SELECT {0} FROM BCRepositories WHERE ID={1} ",
                    COLUMNS, systemNameParamName);

                using (IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        DmsSpecification spec = ReadSystemRow(reader);
                        if (spec != null)
                            return spec;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Every call opens its own connection and materializes all rows. One row with an
        /// unsupported category makes ReadSystemRow throw, and the whole listing fails.
        /// </summary>
        protected List<DmsSpecification> GetAllRegisteredSystemsCore()
        {
            var result = new List<DmsSpecification>();

            using (IDbConnection connection = CreateAndOpenDbConnection())
            using (IDbCommand command = CreateDbCommand(connection))
            {
                // The column list repeats COLUMNS word for word, so a column added to one must be
                // added to the other. Rows come back grouped by category, then name, then
                // registration date.
                command.CommandText = "SELECT ID,SystemName,Category,RegistrationDate,Active,ServerName,StreamRoot,DatabaseCategory,DatastoreName,DatabaseName,TrustedConnection,UserName,UserPassword,URL,LocID,ConnectionString,SiteID FROM BCRepositories ORDER BY Category,SystemName,RegistrationDate";

                using (IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        DmsSpecification spec = ReadSystemRow(reader);
                        if (spec != null)
                            result.Add(spec);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// New Meridian rows are always inserted as active and stamped with the current UTC time.
        /// The Explorer-only columns are left out of the INSERT.
        /// </summary>
        protected void RegisterMeridianSystemCore(MeridianSpecification meridianSpecification)
        {
            // The parameters and the command text are both built inside the lambda, because the
            // placeholder names belong to the command that ExecuteCommand supplies.
            ExecuteCommand(command =>
            {
                string systemNameParamName = AddParameterWithValue(command, "systemNameParam", meridianSpecification.Name);
                string categoryParamName = AddParameterWithValue(command, "categoryParam", meridianSpecification.Category.ToString());
                string activeParamName = AddParameterWithValue(command, "activeParam", true);
                string serverNameParamName = AddParameterWithValue(command, "serverNameParam", meridianSpecification.Server);
                string dataStoreNameParamName = AddParameterWithValue(command, "dataStoreNameParam", meridianSpecification.DataStore);
                string regDateParamName = AddParameterWithValue(command, "regDateParam", DateTime.UtcNow);

                //--Meridian Specific--
                string streamRootParamName = AddParameterWithValue(command, "StreamRootParam", meridianSpecification.StreamRoot + string.Empty);
                // Concatenating string.Empty turns a null value into "", so these three columns
                // are never written as null; for example, a null WebAccessRoot stores "" in URL.
                string waURLParamName = AddParameterWithValue(command, "WAURLParam", meridianSpecification.WebAccessRoot + string.Empty);
                string locIDParamName = AddParameterWithValue(command, "LocIDParam", meridianSpecification.WebAccessLocationID + string.Empty);
                //--Meridian Specific--

                var sb = new StringBuilder();

                sb.AppendFormat(@"	INSERT INTO BCRepositories ");
                sb.AppendFormat(@" (SystemName,Category,Active,ServerName,DatastoreName,RegistrationDate, StreamRoot,URL,LocID)");
                sb.AppendFormat(@" VALUES");
                // Placeholders must line up with the column list above, one to one: the ninth
                // column LocID takes the ninth placeholder, locIDParamName.
                sb.AppendFormat(@" ({0},{1},{2},{3},{4},{5},{6},{7},{8})", systemNameParamName, categoryParamName,
                    activeParamName, serverNameParamName, dataStoreNameParamName, regDateParamName, streamRootParamName, waURLParamName, locIDParamName);

                command.CommandText = sb.ToString();
                command.ExecuteNonQuery();
            });
        }

        /// <summary>
        /// Changes only StreamRoot, URL and LocID of the row with this ID. Name, server, datastore
        /// and Active are left as stored.
        /// </summary>
        private void UpdateRegisteredMeridianSystemCore(int id, MeridianSpecification meridianSpecification)
        {
            ExecuteCommand(command =>
            {
                // In the format string below, ID is placeholder {0} but appears last in the SQL.
                // The other values fill {1} to {3} in the SET list.
                string paramID = AddParameterWithValue(command, "ID", id);

                //--Meridian Specific--
                string streamRootParamName = AddParameterWithValue(command, "StreamRootParam", meridianSpecification.StreamRoot + string.Empty);
                string waURLParamName = AddParameterWithValue(command, "WAURLParam", meridianSpecification.WebAccessRoot + string.Empty);
                string locIDParamName = AddParameterWithValue(command, "LocIDParam", meridianSpecification.WebAccessLocationID + string.Empty);
                //--Meridian Specific--

                command.CommandText = string.Format("UPDATE BCRepositories set StreamRoot = {1},URL = {2},LocID = {3} WHERE ID = {0}"
                    , paramID, streamRootParamName, waURLParamName, locIDParamName);
                command.ExecuteNonQuery();
            });
        }

        /// <summary>
        /// Columns are mapped as follows: SystemName and ServerName both receive spec.Name,
        /// UserName receives spec.UserName, and UserPassword receives spec.Password. Like Meridian
        /// rows, the new row is active and stamped with UTC now.
        /// </summary>
        protected void RegisterMeridian360SystemCore(Meridian360Specification spec)
        {
            ExecuteCommand(command =>
            {
                string systemNameParamName = AddParameterWithValue(command, "systemNameParam", spec.Name);
                string categoryParamName = AddParameterWithValue(command, "categoryParam", spec.Category.ToString());
                string activeParamName = AddParameterWithValue(command, "activeParam", true);
                // The parameter names here ("dataStoreNameParam", "StreamRootParam") do not match
                // the columns they fill; the column list in the INSERT decides where each value
                // lands.
                string serverNameParamName = AddParameterWithValue(command, "serverNameParam", spec.Name);
                string dataStoreNameParamName = AddParameterWithValue(command, "dataStoreNameParam", spec.UserName);
                string regDateParamName = AddParameterWithValue(command, "regDateParam", DateTime.UtcNow);

                string streamRootParamName = AddParameterWithValue(command, "StreamRootParam", spec.Password + string.Empty);

                var sb = new StringBuilder();

                sb.AppendFormat(@"	INSERT INTO BCRepositories ");
                sb.AppendFormat(@" (SystemName,Category,Active,ServerName,UserName,RegistrationDate, UserPassword)");
                sb.AppendFormat(@" VALUES");
                sb.AppendFormat(@" ({0},{1},{2},{3},{4},{5},{6})", systemNameParamName, categoryParamName,
                    activeParamName, serverNameParamName, dataStoreNameParamName, regDateParamName, streamRootParamName);

                command.CommandText = sb.ToString();
                command.ExecuteNonQuery();
            });
        }

        
        /// <summary>
        /// Function used to update in the BCRepositories table the ServerName, UserName, UserPassword of a Meridian360 repository
        /// </summary>
        /// <param name="id" type="int">The ID of the current repository</param>
        /// <param name="spec" type="Meridian360Specification">The repo to take the new info from</param>
        private void UpdateRegisteredMeridian360SystemCore(int id, Meridian360Specification spec)
        {
            // The update writes spec.TenancySubDomain to ServerName. The insert, by contrast,
            // fills ServerName from spec.Name. Null values become "" through the string.Empty
            // concatenation.
            ExecuteCommand(command =>
            {
                string paramID = AddParameterWithValue(command, "ID", id);
                string paramNA = AddParameterWithValue(command, "pName", spec.TenancySubDomain + string.Empty);
                string paramUN = AddParameterWithValue(command, "pUser", spec.UserName + string.Empty);
                string paramPP = AddParameterWithValue(command, "pp", spec.Password + string.Empty);

                command.CommandText = string.Format("UPDATE BCRepositories set ServerName = {0},UserName = {1},UserPassword = {2} WHERE ID = {3}"
                    , paramNA, paramUN, paramPP, paramID);
                command.ExecuteNonQuery();
            });
        }

        /// <summary>
        /// Function used to update in the BCRepositories table the new info
        /// </summary>
        /// <param name="id" type="int">The ID of the repo</param>
        /// <param name="newSpecification" type="ExplorerSpecification">The new info</param>
        private void UpdateExplorerSystemCore(int id, ExplorerSpecification newSpecification)
        {
            // Overwrites the database connection columns of the row with this ID. Active,
            // SystemName and ConnectionString are not touched.
            ExecuteCommand(command =>
            {
                var paramID = AddParameterWithValue(command, "ID", id);
                var paramDBCategory = AddParameterWithValue(command, "databaseCategory", newSpecification.DatabaseCategory.ToString());
                var paramSN = AddParameterWithValue(command, "serverName", newSpecification.ServerName);
                var paramDN = AddParameterWithValue(command, "databaseName", newSpecification.DatabaseName);
                // The boolean IntegratedSecurity is stored in the TrustedConnection column;
                // ReadSystemRow reads it back through DaoFacade.GetBoolean.
                var paramIS = AddParameterWithValue(command, "trustedConn", newSpecification.IntegratedSecurity);
                var paramUN = AddParameterWithValue(command, "userName", newSpecification.UserName);
                var paramPP = AddParameterWithValue(command, "password", newSpecification.Password);
                command.CommandText = string.Format("UPDATE BCRepositories set DatabaseCategory = {0}, ServerName = {1}, DatabaseName = {2},TrustedConnection = {3}, UserName = {4}, UserPassword = {5} WHERE ID = {6}",
                    paramDBCategory, paramSN, paramDN, paramIS, paramUN, paramPP, paramID);
                command.ExecuteNonQuery();
            });
        }

        /// <summary>
        /// Unlike the Meridian inserts, Active comes from the spec instead of being forced to true.
        /// The enum DatabaseCategory is stored as its name so that ReadSystemRow can Enum.TryParse
        /// it.
        /// </summary>
        protected void RegisterExplorerSystemCore(ExplorerSpecification explorerSpecification)
        {
            ExecuteCommand(command =>
            {
                string systemNameParamName = AddParameterWithValue(command, "systemName", explorerSpecification.Name);
                string categoryParamName = AddParameterWithValue(command, "category", explorerSpecification.Category.ToString());
                string activeParamName = AddParameterWithValue(command, "active", explorerSpecification.Active);
                string databaseCategoryParamName = AddParameterWithValue(command, "databaseCategory", explorerSpecification.DatabaseCategory.ToString());
                string serverNameParamName = AddParameterWithValue(command, "serverName", explorerSpecification.ServerName);
                string databaseNameParamName = AddParameterWithValue(command, "databaseName", explorerSpecification.DatabaseName);
                string integratedSecurityParamName = AddParameterWithValue(command, "trustedConn", explorerSpecification.IntegratedSecurity);
                string userNameParamName = AddParameterWithValue(command, "userName", explorerSpecification.UserName);
                string passwordParamName = AddParameterWithValue(command, "password", explorerSpecification.Password);
                string regDateParamName = AddParameterWithValue(command, "regDate", DateTime.UtcNow);

                var sb = new StringBuilder();
                //--Explorer Specific--
                sb.AppendFormat(@"	INSERT INTO BCRepositories");
                sb.AppendFormat(@" (SystemName, Category, Active,DatabaseCategory,ServerName,DatabaseName,TrustedConnection, UserName, UserPassword,RegistrationDate)");
                sb.AppendFormat(@" VALUES");
                sb.AppendFormat(@" ({0},{1},{2},{3},{4},{5}, {6}, {7}, {8},{9}) ", systemNameParamName, categoryParamName, activeParamName, databaseCategoryParamName, serverNameParamName, databaseNameParamName, integratedSecurityParamName, userNameParamName, passwordParamName, regDateParamName);
                //--Explorer Specific--
                command.CommandText = sb.ToString();
                command.ExecuteNonQuery();
            });
        }

        /// <summary>
        /// Deletes by application type and server name together, so other servers registered for
        /// the same type stay in the catalog.
        /// </summary>
        protected void UnregisterApplicationLocationCore(AppLocation appLocation)
        {
            ExecuteCommand(command =>
            {
                string catParamName = AddParameterWithValue(command, "APPLOC", appLocation.AppType.ToString());
                string servParamName = AddParameterWithValue(command, "SRVNAME", appLocation.Server);

                command.CommandText = string.Format("DELETE FROM BCAppLocationCatalog WHERE Category={0} and ServerName = {1} ", catParamName, servParamName);
                command.ExecuteNonQuery();
            });
        }

        /// <summary>
        /// The optional delete, the update and the fallback insert share one connection and one
        /// transaction. They take effect only when Commit is reached at the end.
        /// </summary>
        protected void RegisterApplicationLocationCore(AppLocation appLocation, bool removeExistingRowsWithSameCatagories)
        {
            using (IDbConnection connection = CreateAndOpenDbConnection())
            {
                using (IDbTransaction tx = connection.BeginTransaction())
                {
                    // Clears every server registered for this application type, so the upsert
                    // below always finds no row and inserts a new one.
                    if (removeExistingRowsWithSameCatagories)
                    {
                        using (IDbCommand command = CreateDbCommand(connection, tx))
                        {
                            string catParamName = AddParameterWithValue(command, "APPLOC", appLocation.AppType.ToString());
                            command.CommandText = string.Format(@"DELETE FROM BCAppLocationCatalog WHERE Category={0} ", catParamName);
                            command.ExecuteNonQuery();
                        }
                    }

                    using (IDbCommand command = CreateDbCommand(connection, tx))
                    {
                        string catParamName = AddParameterWithValue(command, "category", appLocation.AppType.ToString());
                        string dateParamName = AddParameterWithValue(command, "regDate", DateTime.UtcNow);
                        string urlParamName = AddParameterWithValue(command, "url", appLocation.URL);
                        string serverParamName = AddParameterWithValue(command, "serverName", appLocation.Server);
                        string portParamName = AddParameterWithValue(command, "portNumber", appLocation.Port);

                        // Placeholder {2} is used both as a SET value and in the WHERE clause, so
                        // the row is matched by category plus server and the server name is
                        // rewritten unchanged.
                        command.CommandText = string.Format(
                            @" Update BCAppLocationCatalog set RegistrationDate = {1}, ServerName = {2}, URL = {3}, PortNumber = {4} where Category = {0} and ServerName = {2} ",
                            catParamName, dateParamName, serverParamName, urlParamName, portParamName);

                        // Zero affected rows means the category and server pair is new. The insert
                        // must then run on the same connection and transaction to join the commit.
                        int rowsAffected = command.ExecuteNonQuery();

                        if (rowsAffected <= 0)
                        {
                            DoInsertAppLocation(appLocation, connection, tx);
                        }
                    }

                    // An exception in any step skips this Commit, so none of the delete, update or
                    // insert is committed.
                    tx.Commit();
                }
            }
        }

        /// <summary>
        /// Uses the caller's connection and transaction, and it must be called only from inside an
        /// open transaction.
        /// </summary>
        private void DoInsertAppLocation(AppLocation appLocation, IDbConnection connection, IDbTransaction tx)
        {
            using (IDbCommand command = CreateDbCommand(connection, tx))
            {
                string catParamName = AddParameterWithValue(command, "category", appLocation.AppType.ToString());
                string dateParamName = AddParameterWithValue(command, "regDate", DateTime.UtcNow);
                string urlParamName = AddParameterWithValue(command, "url", appLocation.URL);
                string serverParamName = AddParameterWithValue(command, "serverName", appLocation.Server);
                string portParamName = AddParameterWithValue(command, "portNumber", appLocation.Port);

                var sb = new StringBuilder();

                sb.AppendFormat(@" INSERT INTO BCAppLocationCatalog");
                sb.AppendFormat(@" (Category,RegistrationDate,ServerName,URL,PortNumber)");
                sb.AppendFormat(@" VALUES");
                sb.AppendFormat(@" ({0},{1},{2},{3},{4})", catParamName, dateParamName, serverParamName, urlParamName, portParamName);
                command.CommandText = sb.ToString();

                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Rows whose Category does not map to an ApplicationType are skipped. Any exception is
        /// logged, and the locations read before the failure are still returned, so the result may
        /// be partial or empty.
        /// </summary>
        protected List<AppLocation> GetAllRegisteredAppLocationCore()
        {
            var locations = new List<AppLocation>();
            try // try-catch to avoid failure when database tables are not available yet which may happen during infraset- configurator
            {
                using (IDbConnection connection = CreateAndOpenDbConnection())
                using (IDbCommand command = CreateDbCommand(connection))
                {
                    command.CommandText = @"SELECT ID, Category, RegistrationDate, URL, ServerName, PortNumber from BCAppLocationCatalog order by Category, RegistrationDate ";

                    using (IDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Column indexes follow the SELECT list: 1 Category, 2
                            // RegistrationDate, 3 URL, 4 ServerName, 5 PortNumber.
                            ApplicationType? appType = GetApplicationType(reader, 1);
                            if (appType.HasValue)
                            {
                                DateTime lastModified = GetDateTime(reader, 2, DateTime.UtcNow);
                                string url = GetString(reader, 3, string.Empty);
                                string server = GetString(reader, 4, string.Empty);
                                string portStr = GetString(reader, 5, string.Empty);
                                int port = 0;
                                // PortNumber is read as text, and TryParse leaves port at 0 when
                                // the value is empty or not numeric; for example, "8080" gives
                                // 8080 and "" gives 0.
                                Int32.TryParse(portStr, out port);

                                var location = new AppLocation
                                {
                                    AppType = appType.Value,
                                    LastModified = lastModified,
                                    URL = url,
                                    Server = server,
                                    Port = port
                                };

                                locations.Add(location);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged under the Database category rather than rethrown, so callers
                // cannot tell a failed read from an empty catalog.
                LogFacade.WriteError(ex, LogCategory.Database);
            }
            return locations;
        }

        /// <summary>
        /// Works as an upsert in two separate commands. If no row exists for this system and
        /// category, an empty row is inserted first; then ConfigData is always set by UPDATE.
        /// </summary>
        protected void SaveDmsConfigurationDataCore(int dmsSystemID, string configCategory, byte[] bytes)
        {
            byte[] existingConfig = null;
            // The loaded bytes are discarded; only the existence flag is used to decide whether to
            // insert.
            bool foundConfig = LoadDmsConfigurationDataCore(dmsSystemID, configCategory, out existingConfig);
            if (!foundConfig)
            {
                // Insert row of category but no data
                ExecuteCommand(cmd =>
                {
                    string systemParamName = AddParameterWithValue(cmd, "SYSTEMID", dmsSystemID);
                    string catParamName = AddParameterWithValue(cmd, "CAT", configCategory);
                    cmd.CommandText = string.Format("INSERT INTO BCRepositoryConfiguration (DmsSystemID,ConfigCategory) VALUES ({0},{1})", systemParamName, catParamName);
                    cmd.ExecuteNonQuery();
                });
            }

            // All row exists. Proceed with update
            ExecuteCommand(cmd =>
            {
                // At this point a row for the system and category exists, whether it was found or
                // just inserted, so the UPDATE always has a row to change.
                string systemParamName = AddParameterWithValue(cmd, "SYSTEMID", dmsSystemID);
                string catParamName = AddParameterWithValue(cmd, "CAT", configCategory);
                string dataParamName = AddParameterWithValue(cmd, "DATA", bytes);
                cmd.CommandText = string.Format("UPDATE BCRepositoryConfiguration SET ConfigData={0} WHERE DmsSystemID={1} AND ConfigCategory = {2}", dataParamName, systemParamName, catParamName);
                cmd.ExecuteNonQuery();
            });
        }

        /// <summary>
        /// bytes is set to null before the query, so callers see null both when no row exists and
        /// when the row's ConfigData is not a byte array.
        /// </summary>
        protected bool LoadDmsConfigurationDataCore(int dmsSystemID, string configCategory, out byte[] bytes)
        {
            bytes = null;
            using (IDbConnection connection = CreateAndOpenDbConnection())
            using (IDbCommand cmd = CreateDbCommand(connection))
            {
                string systemParamName = AddParameterWithValue(cmd, "SYSTEMID", dmsSystemID);
                string catParamName = AddParameterWithValue(cmd, "CAT", configCategory);
                cmd.CommandText = string.Format(" SELECT ConfigData from BCRepositoryConfiguration WHERE DmsSystemID={0} AND ConfigCategory={1}", systemParamName, catParamName);
                using (IDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // This is an existing config row. Data may be null though
                        if (reader[0] is byte[])
                        {
                            // Only a byte[] value is taken. A DBNull or any other type leaves
                            // bytes null while the method still returns true.
                            bytes = (byte[])reader[0];
                        }
                        // Returns on the first row read; any further rows with the same key are
                        // ignored.
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Deletes exactly one repository row by primary key.
        /// </summary>
        protected void DeleteRegisteredSystemsCore(int systemID)
        {
            ExecuteCommand(command =>
            {
                string systemsParamName = AddParameterWithValue(command, "SystemIdParam", systemID);
                command.CommandText = string.Format("DELETE FROM BCRepositories WHERE ID={0}", systemsParamName);
                command.ExecuteNonQuery();
            });
        }
       
        /// <summary>
        /// Updates every BCRepositories row with this SystemName, whatever its category. An unknown
        /// name changes nothing and raises no error.
        /// </summary>
        protected void ChangeRepositoryStatusCore(string repositoryName, bool active)
        {
            ExecuteCommand((command) =>
            {
                string activeParamName = AddParameterWithValue(command, "ACTIVEFLAG", active);
                string nameParamName = AddParameterWithValue(command, "REPOSITORY", repositoryName);
                command.CommandText = string.Format("UPDATE BCRepositories SET Active = {0} WHERE SystemName = {1}",
                    activeParamName, nameParamName);
                command.ExecuteNonQuery();
            });
        }

        /// <summary>
        /// A SiteID of zero or below is written as a null parameter value; for example, 0 or -1
        /// clears the column, while 7 stores 7. The update matches every row with this SystemName.
        /// </summary>
        protected void ChangeRepositorySiteID(string repositoryName, int siteID)
        {
            var siteIDObj = (object)null;
            if (siteID > 0)
            {
                siteIDObj = siteID;
            }

            ExecuteCommand((command) =>
            {
                string sidParamName = AddParameterWithValue(command, "SITEID", siteIDObj);
                string nameParamName = AddParameterWithValue(command, "REPOSITORY", repositoryName);
                command.CommandText = string.Format("UPDATE BCRepositories SET SiteID = {0} WHERE SystemName = {1}",
                    sidParamName, nameParamName);
                command.ExecuteNonQuery();
            });
        }

        /// <summary>
        /// Reads a system row from database
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        protected DmsSpecification ReadSystemRow(IDataReader reader)
        {
            // Builds the subtype that matches the row's Category. The shared fields ID, Name,
            // SiteID and Active are filled at the end for every branch.
            DmsSpecification imagingSystem = null;
            // The category decides which columns are read next; a category outside the three
            // handled here ends in NotSupportedException.
            DmsCategory category = ReadDmsCategory(reader, reader.GetOrdinal("Category"));
            if (category == DmsCategory.Explorer)
            {
                var exp = new ExplorerSpecification();
                imagingSystem = exp;
                imagingSystem.Category = DmsCategory.Explorer;
                DbProviderCategory dbProvider = DbProviderCategory.Unknown;
                // On a failed parse, Enum.TryParse sets dbProvider to the enum's zero value.
                Enum.TryParse<DbProviderCategory>(reader.GetString(reader.GetOrdinal("DatabaseCategory")), out dbProvider);

                // Handle connection string. If string is not empty then process and overwrite old information
                // The format for connection string is adapted from the one of the ADO connection strings

                exp.DatabaseCategory = dbProvider;
                exp.ConnectionString = GetString(reader, reader.GetOrdinal("ConnectionString"), "");

                // When ConnectionString holds text, the separate server, database, security and
                // credential fields are not read and keep their defaults. They are read only when
                // the connection string is empty or whitespace.
                if (string.IsNullOrWhiteSpace(exp.ConnectionString))
                {
                    exp.ServerName = reader.GetString(reader.GetOrdinal("ServerName"));
                    int orginal = reader.GetOrdinal("DatabaseName");
                    exp.DatabaseName = reader.IsDBNull(orginal) ? string.Empty : reader.GetString(orginal);

                    exp.IntegratedSecurity = base.DaoFacade.GetBoolean(reader, reader.GetOrdinal("TrustedConnection"), default(bool));
                    exp.UserName = GetString(reader, reader.GetOrdinal("UserName"), null);
                    exp.Password = GetString(reader, reader.GetOrdinal("UserPassword"), null);
                }
            }
            else if (category == DmsCategory.Meridian)
            {
                // ServerName and DatastoreName are read with reader.GetString directly, while the
                // three columns below go through GetString with a String.Empty fallback.
                string serverName = reader.GetString(reader.GetOrdinal("ServerName"));
                string dataStoreName = reader.GetString(reader.GetOrdinal("DatastoreName"));
                var meridian = new MeridianSpecification { DataStore = dataStoreName, Server = serverName };
                imagingSystem = meridian;
                imagingSystem.Category = DmsCategory.Meridian;

                meridian.StreamRoot = GetString(reader, reader.GetOrdinal("StreamRoot"), String.Empty);
                meridian.WebAccessRoot = GetString(reader, reader.GetOrdinal("URL"), String.Empty);
                meridian.WebAccessLocationID = GetString(reader, reader.GetOrdinal("LocID"), String.Empty);
            }
            else if (category == DmsCategory.Meridian360)
            {
                // ServerName, UserName and UserPassword are all read with reader.GetString
                // directly. Name is set from ServerName here and then replaced by SystemName after
                // the branch.
                string serverName = reader.GetString(reader.GetOrdinal("ServerName"));
                string userName = reader.GetString(reader.GetOrdinal("UserName"));
                string password = reader.GetString(reader.GetOrdinal("UserPassword"));

                var meridian360 = new Meridian360Specification
                {
                    Name = serverName,
                    UserName = userName,
                    Password = password
                };
                imagingSystem = meridian360;
                imagingSystem.Category = DmsCategory.Meridian360;
            }
            else
            {
                throw new NotSupportedException(category.ToString());
            }

            // GetInt32 is given -1 as the fallback for both ID and SiteID. ChangeRepositorySiteID
            // stores null for any SiteID of zero or below.
            imagingSystem.ID = GetInt32(reader, reader.GetOrdinal("ID"), -1);
            imagingSystem.Name = reader.GetString(reader.GetOrdinal("SystemName"));
            imagingSystem.SiteID = GetInt32(reader, reader.GetOrdinal("SiteID"), -1);
            imagingSystem.Active = DaoFacade.GetBoolean(reader, reader.GetOrdinal("Active"), default(bool));
            return imagingSystem;
        }

        /// <summary>
        /// This function is used to check if the ApplicationSettings table of the database holds data
        /// </summary>
        /// <returns></returns>
        public bool CheckFor2012DataInConfigDatabase()
        {
            // Returns true only when the ApplicationSettings table exists and has at least one
            // row. A missing table or any other error makes the query throw and yields false.
            var canCheckTheData = false;
            var connectionString = string.Empty;
            try
            {
                ExecuteCommand(cmd =>
                {
                    // The table name is a fixed literal formatted into the SQL; no caller input
                    // reaches this text.
                    cmd.CommandText = string.Format(@"SELECT COUNT(*) FROM {0}", "ApplicationSettings");
                    cmd.CommandType = CommandType.Text;

                    var result = Convert.ToInt32(cmd.ExecuteScalar());
                    canCheckTheData = (result > 0);

                    if (canCheckTheData)
                    {
                        connectionString = cmd.Connection.ConnectionString;
                    }
                });
            }
            catch (Exception)
            {
                canCheckTheData = false;
            }

            return canCheckTheData;
        }

        /// <summary>
        /// This function removes 2012 data from ConfigurationDatabase:
        /// ApplicationSettings, DexJobStatus, DexSyncJob, DexSyncJobItem, DexWorkItemErrors, Publish
        /// </summary>
        /// <returns></returns>
        public bool Remove2012Data()
        {
            // All six DROP statements go to the server as one batch. True is returned only when
            // ExecuteNonQuery completes without throwing; any exception gives false.
            var canRemove2012Data = false;

            try
            {
                ExecuteCommand(cmd =>
                {
                    cmd.CommandText = @"DROP table ApplicationSettings; DROP table DexJobStatus; DROP table DexSyncJob; DROP table DexSyncJobItem; DROP table DexWorkItemErrors; DROP table Publish;";
                    cmd.CommandType = CommandType.Text;

                    cmd.ExecuteNonQuery();

                    canRemove2012Data = true;
                });
            }
            catch (Exception)
            {
                canRemove2012Data = false;
            }

            return canRemove2012Data;
        }

        // Registers a webaccess server URL with the configuration store - if it already exists then just updates the row
        public void RegisterWebAccessServer(string serverURL, string serverDesc)
        {
            // Upsert keyed on ServerURL: the description is updated first, and a row is inserted
            // only when no existing row matched that URL.
            int rows = UpdateWebAccessServer(serverURL, serverDesc);
            if (rows <= 0)
            {
                ExecuteCommand(cmd =>
                {
                    string url = AddParameterWithValue(cmd, "SERVERURL", serverURL);
                    string desc = AddParameterWithValue(cmd, "DESCRIPTION", serverDesc);

                    cmd.CommandText = string.Format("INSERT INTO BCWebAccessServers (ServerURL,ServerDesc) VALUES ({0},{1})", url, desc);
                    cmd.ExecuteNonQuery();
                });
            }
        }

        // Unregisters a webaccess server URL from the configuration store
        public void UnregisterWebAccessServer(string serverURL)
        {
            // Deletes by exact ServerURL; an unknown URL changes nothing.
            ExecuteCommand(cmd =>
            {
                string url = AddParameterWithValue(cmd, "SERVERURL", serverURL);
                cmd.CommandText = string.Format("DELETE FROM BCWebAccessServers WHERE ServerURL={0}", url);
                cmd.ExecuteNonQuery();
            });
        }

        // Updates a webaccess server description or URL with the configuration store - Used in the Add/Update WebAccessServer web UI
        public int UpdateWebAccessServer(string serverURL, string serverDesc)
        {
            // Starts at -1 and is replaced by the affected row count inside the lambda, so 0 means
            // no row has this URL.
            int rows = -1;
            ExecuteCommand(cmd =>
            {
                string desc = AddParameterWithValue(cmd, "DESCRIPTION", serverDesc);
                string url = AddParameterWithValue(cmd, "SERVERURL", serverURL);
                cmd.CommandText = string.Format("UPDATE BCWebAccessServers SET ServerDesc = {0} WHERE ServerURL = {1}", desc, url);
                rows = cmd.ExecuteNonQuery();
            });
            return rows;
        }

        /// <summary>
        /// Each entry is "URL|description"; for example, URL u1 with description d1 gives "u1|d1",
        /// and a null description gives "u1|". Any failure returns whatever was read so far.
        /// </summary>
        public List<string> GetWebAccessServers()
        {
            var result = new List<string>();
            try
            {
                using (IDbConnection connection = CreateAndOpenDbConnection())
                using (IDbCommand command = CreateDbCommand(connection))
                {
                    command.CommandText = @"SELECT ServerURL, ServerDesc from BCWebAccessServers";

                    using (IDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // ServerURL is read with reader.GetString directly, while ServerDesc
                            // goes through GetString with an empty-string fallback.
                            string row = reader.GetString(reader.GetOrdinal("ServerURL"));
                            row += "|";
                            row += GetString(reader, reader.GetOrdinal("ServerDesc"), string.Empty);

                            result.Add(row);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // ignore the exception. Possibly no web access servers saved
            }
            return result; // fine even empty list gets returned
        }

        /// <summary>
        /// A null name lists every toggle. A name adds a WHERE clause and its parameter, so the
        /// result has one entry per matching row.
        /// </summary>
        public List<ToggleData> GetToggles(string toggleName = null)
        {
            var result = new List<ToggleData>();

            using (IDbConnection connection = CreateAndOpenDbConnection())
            using (IDbCommand command = CreateDbCommand(connection))
            {
                // The TOGGLENAME parameter is added to the command only when a name is given,
                // keeping the parameter set in step with the SQL text.
                string whereClause = toggleName == null ? string.Empty : string
                    .Format("WHERE Name={0}", AddParameterWithValue(command, "TOGGLENAME", toggleName));
                command.CommandText = string.Format(@"SELECT Name, Description, Enabled FROM BCToggles {0}"
                    , whereClause);

                using (IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        result.Add(new ToggleData
                        {
                            Name = reader.GetString(reader.GetOrdinal("Name")),
                            Description = reader.GetString(reader.GetOrdinal("Description")),
                            Enable = reader.GetBoolean(reader.GetOrdinal("Enabled"))
                        });
                    }
                }
            }
            return result; // fine even empty list gets returned
        }

        /// <summary>
        /// Returns the number of toggles with this name. With neither a description nor a flag
        /// given, it only counts them through GetToggles; otherwise it returns the UPDATE's
        /// affected rows.
        /// </summary>
        public int UpdateToggle(string toggleName, string toggleDesc = null, bool? toggleEnabled = null)
        {
            int toggles = 0;
            if ((toggleDesc == null) && !toggleEnabled.HasValue)
            {
                toggles = GetToggles(toggleName).Count;
            }
            else
            {
                using (IDbConnection connection = CreateAndOpenDbConnection())
                using (IDbCommand command = CreateDbCommand(connection))
                {
                    // The SET list holds only the values given: description only gives "SET
                    // Description = p1", flag only gives "SET Enabled = p2", and both give "SET
                    // Description = p1, Enabled = p2".
                    string setClause = "SET ";
                    if (toggleDesc != null)
                    {
                        setClause += string.Format("Description = {0}", AddParameterWithValue(command, "TOGGLEDESCR", toggleDesc));
                    }
                    if (toggleEnabled != null)
                    {
                        setClause += string.Format("{0}Enabled = {1}"
                                                                , toggleDesc == null ? string.Empty : ", "
                                                                , AddParameterWithValue(command, "TOGGLEENABLE", toggleEnabled));
                    }

                    command.CommandText = string.Format(@"UPDATE BCToggles {0} WHERE Name = {1}"
                        , setClause, AddParameterWithValue(command, "TOGGLENAME", toggleName));
                    toggles = command.ExecuteNonQuery();
                }
            }
            return toggles;
        }

        public void RegisterToggle(string toggleName, string toggleDesc, bool toggleEnabled = false)
        {
            // toggleEnabled is always passed as a value, so UpdateToggle takes its UPDATE path and
            // overwrites the description and flag of an existing toggle; the insert below runs
            // only when no row has this name.
            int rows = UpdateToggle(toggleName, toggleDesc, toggleEnabled); // It wont register duplicates
            if (rows <= 0)
            {
                ExecuteCommand(cmd =>
                {
                    string name = AddParameterWithValue(cmd, "TOGGLENAME", toggleName);
                    string desc = AddParameterWithValue(cmd, "TOGGLEDESCR", toggleDesc);
                    string enab = AddParameterWithValue(cmd, "TOGGLEENABLE", toggleEnabled);

                    cmd.CommandText = string.Format("INSERT INTO BCToggles (Name,Description,Enabled) VALUES ({0},{1},{2})"
                        , name, desc, enab);
                    cmd.ExecuteNonQuery();
                });
            }
        }

        /// <summary>
        /// Deletes every BCToggles row with this name; an unknown name changes nothing.
        /// </summary>
        public void UnregisterToggle(string toggleName)
        {
            ExecuteCommand(cmd =>
            {
                string url = AddParameterWithValue(cmd, "TOGGLENAME", toggleName);
                cmd.CommandText = string.Format("DELETE FROM BCToggles WHERE Name={0}", url);
                cmd.ExecuteNonQuery();
            });
        }

        #endregion //Core
    }
}
