/*
 * Builds a MERGE statement for SQL Server or Oracle. Each clause comes either from raw text (On,
 * WhenMatched, WhenNotMatched, the two conditions, Output) or from column-name lists that are
 * expanded into equality, update and insert clauses. Column lists take precedence:
 * BuildCommandText overwrites WhenMatched and WhenNotMatched when the matching list is non-empty.
 * The provider category captured at construction decides where the extra conditions go, whether
 * OUTPUT is allowed and whether a trailing semicolon is added. TargetTableName and Source must be
 * set before building, and Source may be a table name or a SELECT.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;

namespace FenveTor.MeridianToExplorer.Explorer.DataAccess {
	public class BCMergeCommandBuilder : BCCommandBuilder {
		public BCMergeCommandBuilder(IRepositoryDao dao) {
			ProviderCategory               = dao.ProviderCategory;
			OnConditionColumnNames         = new List<string>();
			WhenNotMatchedInsertColumnNames = new List<string>();
			WhenMatchedUpdateColumnNames  = new List<string>();
		}

		public BCMergeCommandBuilder(IRepositoryDao dao, string targetTableName, string sourceTableName = null) : this(dao) {
			TargetTableName = targetTableName;
			Source      = sourceTableName;
		}
		
		public string TargetTableName { get; set; }

		/// <summary>
		/// This setter and the two below append to the existing list rather than replace it, so two
		/// assignments accumulate both arrays. A null array throws ArgumentNullException, and the
		/// getter returns a copy.
		/// </summary>
		public string[] OnColumns {
			get { return OnConditionColumnNames.ToArray(); }
			set { SetOnColumns(value); }
		}

		public string[] WhenNotMatchedInsertColumns {
			get { return WhenNotMatchedInsertColumnNames.ToArray(); }
			set { SetWhenNotMatchedInsertColumns(value); }
		}

		public string[] WhenMatchedUpdateColumns {
			get { return WhenMatchedUpdateColumnNames.ToArray(); }
			set { SetWhenMatchedUpdateColumns(value); }
		}

		List<string> WhenMatchedUpdateColumnNames{ get; }
		List<string> WhenNotMatchedInsertColumnNames  { get; }
		List<string> OnConditionColumnNames            { get; }
		public string Source                         { get; set; }

		public string On                { get; set; }
		public string WhenMatched       { get; set; }
		public string WhenMatchedCondition { get; set; }
		public string WhenNotMatched    { get; set; } // WhenNotMatchedInsert
		public string WhenNotMatchedCondition    { get; set; }
		public string Output            { get; set; }
		
		DbProviderCategory ProviderCategory { get; }

		public override string BuildCommandText() {
			string on;
			var whenMatchedList = new List<string>();
			
			// Raw On text wins over OnColumns, and when neither is given the builder throws.
			if(!string.IsNullOrWhiteSpace(On)) {
				on = On;
			}
			else if(OnConditionColumnNames.Count > 0) {
				// OnColumns {Id, Ver} gives "target.Id=source.Id AND target.Ver=source.Ver". These
				// aliases match those written into the final statement.
				on = string.Join(" AND ", OnConditionColumnNames.Select(p=>$"target.{p}=source.{p}"));
			}
			else {
				throw new Exception("MERGE requires ON");
			}

			// Update columns replace any WhenMatched text, and the generated text stays in the
			// property after the call. {A,B} gives "UPDATE SET A=source.A,B=source.B".
			if(WhenMatchedUpdateColumnNames.Count > 0) {
				var updateExpr = string.Join(",", WhenMatchedUpdateColumnNames.Select(p=>$"{p}=source.{p}"));
				WhenMatched = $"UPDATE SET {updateExpr}";
			}

			if(!string.IsNullOrWhiteSpace(WhenMatched)) {
				string whenMatchedCond = "";
				// SQL Server takes the condition as "WHEN MATCHED AND cond", while Oracle appends
				// "WHERE cond" after the action. Other providers get no condition.
				if(!string.IsNullOrWhiteSpace(WhenMatchedCondition) && ProviderCategory == DbProviderCategory.SqlServer) {
					whenMatchedCond = $" AND {WhenMatchedCondition}";
				}

				string whenMatchedWhere = "";
				if(!string.IsNullOrWhiteSpace(WhenMatchedCondition) && ProviderCategory == DbProviderCategory.Oracle) {
					whenMatchedWhere = " WHERE " + WhenMatchedCondition;
				}

				// whenMatchedList also collects the WHEN NOT MATCHED and OUTPUT parts, and its
				// entries are joined with newlines in that order.
				whenMatchedList.Add($"WHEN MATCHED {whenMatchedCond} THEN {WhenMatched} {whenMatchedWhere}");
			}

			// Insert columns {A,B} give "INSERT (A,B) VALUES(source.A,source.B)", replacing any
			// WhenNotMatched text.
			if(WhenNotMatchedInsertColumnNames.Count > 0) {
				var insertCols = string.Join(",", WhenNotMatchedInsertColumnNames.Select(p=>$"{p}"));
				var insertVals = string.Join(",", WhenNotMatchedInsertColumnNames.Select(p=>$"source.{p}"));
				WhenNotMatched = $"INSERT ({insertCols}) VALUES({insertVals})";
			}

			if(!string.IsNullOrWhiteSpace(WhenNotMatched)) {
				string whenNotMatchedCond = "";
				if(!string.IsNullOrWhiteSpace(WhenNotMatchedCondition) && ProviderCategory == DbProviderCategory.SqlServer) {
					whenNotMatchedCond = $" AND {WhenNotMatchedCondition}";
				}

				string whenNotMatchedWhere = "";
				if(!string.IsNullOrWhiteSpace(WhenNotMatchedCondition) && ProviderCategory == DbProviderCategory.Oracle) {
					whenNotMatchedWhere = " WHERE " + WhenNotMatchedCondition;
				}

				whenMatchedList.Add($"WHEN NOT MATCHED {whenNotMatchedCond} THEN {WhenNotMatched} {whenNotMatchedWhere}");
			}

			// OUTPUT is appended last, and only for non-Oracle providers; Oracle throws
			// NotSupportedException.
			if(!string.IsNullOrWhiteSpace(Output)) {
				if(ProviderCategory == DbProviderCategory.Oracle) {
					throw new NotSupportedException("MERGE OUTPUT not supported for Oracle");
				}
				whenMatchedList.Add($"OUTPUT {Output}");
			}

			// Source must be non-null. A query starting with SELECT, in any case, is wrapped in
			// parentheses so it can be aliased: "SELECT * FROM X" becomes "(SELECT * FROM X)
			// source".
			var source = Source.Trim();
			if(source.StartsWith("SELECT", StringComparison.OrdinalIgnoreCase)) {
				source = $"({source})";
			}

			// SQL Server requires a MERGE statement to end with a semicolon, and Oracle gets none.
			var semiColon = ProviderCategory == DbProviderCategory.SqlServer ? ";" : "";
			return $"MERGE INTO {TargetTableName} target  USING {source} source  ON ({on}) {string.Join(Environment.NewLine, whenMatchedList)}{semiColon}";
		}

		/// <summary>
		/// Each of these helpers returns this, and they are reached only through the array property
		/// setters.
		/// </summary>
		BCMergeCommandBuilder SetOnColumns(params string[] columnsNames) {
			if(columnsNames == null) throw new ArgumentNullException(nameof(columnsNames));

			foreach(var colName in columnsNames) {
				OnConditionColumnNames.Add(colName);
			}

			return this;
		}

		BCMergeCommandBuilder SetWhenNotMatchedInsertColumns(params string[] columnsNames) {
			if(columnsNames == null) throw new ArgumentNullException(nameof(columnsNames));

			foreach(var colName in columnsNames) {
				WhenNotMatchedInsertColumnNames.Add(colName);
			}

			return this;
		}

		BCMergeCommandBuilder SetWhenMatchedUpdateColumns(params string[] columnsNames) {
			if(columnsNames == null) throw new ArgumentNullException(nameof(columnsNames));

			foreach(var colName in columnsNames) {
				WhenMatchedUpdateColumnNames.Add(colName);
			}

			return this;
		}
	}
}
