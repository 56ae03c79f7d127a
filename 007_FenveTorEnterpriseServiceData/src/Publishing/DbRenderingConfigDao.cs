using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions;
using FenveTor.EnterpriseService.Data.Abstract;
using FenveTor.Logging;
using FenveTor.Supports;

namespace FenveTor.EnterpriseService.Data.Publishing
{
	/// <summary>
	/// Database access object for rendering engine configurations.
	/// </summary>
	public abstract class DbRenderingConfigDao : DbBaseDao
	{
		/// <summary>
		/// Row shape shared with the provider subclasses: Data holds the engine settings serialized
		/// as a data contract.
		/// </summary>
		protected class DbRow
		{
			public int Id;
			public string Name;
			public string Data;
		}

		protected DbRenderingConfigDao(DaoFacade facade) : base(facade)
		{
		}

		#region Public Methods

		/// <summary>
		/// Save the given config model into database. If the same name is found, it will be replaced.
		/// </summary>
		/// <param name="configuration">The config to be saved.</param>
		/// <param name="newName">The config name to be saved, if any.</param>
		public void Save(RenderingConfiguration configuration, string newName = null)
		{
			// ConvertToRow runs inside this block, so the name lookup it makes happens within the
			// same data-access call.
			this.ExecuteDataAccess(() =>
				{
					var row = ConvertToRow(configuration);
					// Renaming keeps the Id found for the original name, so a rename changes that
					// row's name instead of adding a row under the new name.
					if (!string.IsNullOrEmpty(newName)) row.Name = newName;
					// Id is 0 when no row has the name; the subclass decides from that whether to
					// insert or update.
					OnUpdate(row);
				});
		}

		/// <summary>
		/// Gets the identifier of the given configuration name. This method can be used to check if a name already exist.
		/// </summary>
		/// <param name="name">The name of the configuration.</param>
		/// <returns>if no configuration with the name exists, <c>null</c> will be returned.</returns>
		public int? GetId(string name)
		{
			int? id = null;
			this.ExecuteDataAccess(() =>
				{
					this.ExecuteCommand(command =>
						{
							var nameParam = this.AddParameterWithValue(command, "NameParam", name);
							command.CommandText = string.Format("SELECT ID FROM BCRenderingConfiguration WHERE Name = {0}", nameParam);
							using (var reader = command.ExecuteReader())
							{
								while (reader.Read()) id = reader.GetInt32(0);
							}
						});
				});
			return id;
		}

		/// <summary>
		/// Gets the configuration with the given name.
		/// </summary>
		/// <param name="name">The name of the configuration.</param>
		/// <returns>If the configuration with the given identifier exists, it will be returned. Otherwise <c>null</c> will be returned.</returns>
		public RenderingConfiguration GetByName(string name)
		{
			RenderingConfiguration result = null;
			this.ExecuteDataAccess(() =>
				{
					this.ExecuteCommand(command =>
						{

							var nameParam = this.AddParameterWithValue(command, "NameParam", name);
							command.CommandText = string.Format("SELECT ID, Name, Data FROM BCRenderingConfiguration WHERE Name = {0}", nameParam);
							using (var reader = command.ExecuteReader())
							{
								while (reader.Read())
								{
									// A null row from the subclass is skipped, so the result stays
									// null or keeps the previous match.
									var row = ExtractData(reader);
									if (row != null)
									{
										result = ConvertFromRow(row);
									}
								}
							}
						});
				});
			return result;
		}

		/// <summary>
		/// Gets the configuration with the given identifier.
		/// </summary>
		/// <param name="id">The identifier of the configuration.</param>
		/// <returns>If the configuration with the given identifier exists, it will be returned. Otherwise <c>null</c> will be returned.</returns>
		public RenderingConfiguration GetById(int id)
		{
			RenderingConfiguration result = null;
			this.ExecuteDataAccess(() =>
				{
					this.ExecuteCommand(command =>
						{

							var idParam = this.AddParameterWithValue(command, "IDParam", id);
							command.CommandText = string.Format("SELECT ID, Name, Data FROM BCRenderingConfiguration WHERE ID = {0}", idParam);
							using (var reader = command.ExecuteReader())
							{
								while (reader.Read())
								{
									var row = ExtractData(reader);
									if (row != null)
									{
										result = ConvertFromRow(row);
									}
								}
							}
						});
				});
			return result;
		}

		/// <summary>
		/// Gets all configuration in database.
		/// </summary>
		/// <returns>All rendering configuration in the database. If none is found, an empty list is returned.</returns>
		public IList<RenderingConfiguration> GetAll()
		{
			List<RenderingConfiguration> result = new List<RenderingConfiguration>();
			this.ExecuteDataAccess(() =>
				{
					this.ExecuteCommand(command =>
						{
							command.CommandText = "SELECT ID, Name, Data FROM BCRenderingConfiguration order by Name ";
							using (var reader = command.ExecuteReader())
							{
								while (reader.Read())
								{
									var row = ExtractData(reader);
									// Unlike the single-row lookups, a null row is not skipped
									// here; ConvertFromRow throws on it.
									result.Add(ConvertFromRow(row));
								}
							}
						});
				});
			return result;
		}

		/// <summary>
		/// Removes the configuration with the given name, if any.
		/// </summary>
		/// <param name="name">The name of the configuration.</param>
		public void RemoveByName(string name)
		{
			this.ExecuteDataAccess(() =>
				{
					OnRemoveByName(name);
				});
		}

		#endregion Public Methods

		#region Abstract Methods
		protected abstract void OnUpdate(DbRow row);
		protected abstract void OnRemoveByName(string name);
		protected abstract DbRow ExtractData(IDataReader reader);
		#endregion Abstract Methods

		#region Converter

		private DbRow ConvertToRow(RenderingConfiguration configuration)
		{
			if (configuration == null)
				throw new ArgumentNullException("configuration");
			// Looking up the id here is what lets Save overwrite an existing config with the same
			// name.
			var existingID = GetId(configuration.Name);
			return new DbRow()
				{
					Id = existingID.HasValue ? existingID.Value : 0,
					Name = configuration.Name,
					Data = SerializationHelper.SerializeDataContract(configuration.EngineSettings)
				};
		}

		private RenderingConfiguration ConvertFromRow(DbRow row)
		{
			if (row == null)
				throw new ArgumentNullException("row");
			return new RenderingConfiguration()
				{
					Name = row.Name,
				EngineSettings = SerializationHelper.DeserializeDataContract<RenderingModuleSettings>(row.Data)
				};
		}

		#endregion Converter
	}
}
