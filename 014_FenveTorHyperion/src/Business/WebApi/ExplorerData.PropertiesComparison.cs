/*
 * Builds a paged, JSON-ready comparison of document properties between a source and a target
 * revision shown in a view. It loads the view layout and its property definitions, fetches each
 * revision with the properties its document type defines, and converts every value to a display
 * form. It then walks the view's definitions and classifies each property as identical, different,
 * left-only or right-only. Rows are filtered, sorted by group, sliced by start and limit, and the
 * filter choices are stored as user preferences before the result is returned.
 */
using System.Threading;
using System.IO.Compression;
using FenveTor.Afx.Extensions;
using FenveTor.Hyperion.Supports;
using System;
using System.Text.RegularExpressions;
using FenveTor.Hyperion.Business.WebApi.Supports;
using FenveTor.Hyperion.Business.WebApi.Supports;
using System.Collections.Generic;
using System.Web;
using static FenveTor.Hyperion.Api;
using System.Web.Script.Serialization;
using Newtonsoft.Json.Linq;
using FenveTor.Explorer.Common.BusinessObjects;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using FenveTor.Explorer.Common.BusinessObjects;
using System.Collections.Generic;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.Explorer.Common.BusinessObjects.Items;
using FenveTor.ExplorerServer;
using FenveTor.Explorer.Common.BusinessObjects.Items;
using FenveTor.Hyperion.Business.WebApi.Supports;
using FenveTor.Hyperion.Supports;
using FenveTor.Supports;
using Convert = System.Convert;
using LocalizationResources = global::Resources.ResourceStrings;
using FenveTor.EnterpriseService.Common;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;

namespace FenveTor.Hyperion.Business.WebApi
{
	public partial class ExplorerData
	{
		[JsonMethod("PROPERTIES_COMPARISON")]
		public object GetPropertiesComparison(string viewID
			, string sourceRevisionID
			, string sourceDocTypeName
			, string targetRevisionID
			, string targetDocTypeName
			, bool showInternal
			, bool showDifferencesOnly
			, int start
			, int limit)
		{
			var data = new List<Dictionary<string, object>>();

			var view = LayoutFacade.GetServerViewLayout(viewID, true);
			var propertyDefinitions = ExplorerFacade.GetPropertyDefinitions(view, view.Mode, false);
			var sourcePropertyDefinitions = ExplorerFacade.GetDocumentPropertyDefinitions(view, sourceDocTypeName);
			var targetPropertyDefinitions = ExplorerFacade.GetDocumentPropertyDefinitions(view, targetDocTypeName);


			// Only properties defined by each revision's document type are requested; null
			// definitions become an empty name list.
			var sourcePropertyDefinitionNames = sourcePropertyDefinitions != null ? sourcePropertyDefinitions.Select(pDef => pDef.Name).ToList() : new List<string>();
			var targetPropertyDefinitionNames = targetPropertyDefinitions != null ? targetPropertyDefinitions.Select(pDef => pDef.Name).ToList() : new List<string>();
			var sourceRevision = ExplorerFacade.GetDocumentRevisionWithProperties(view, sourceRevisionID, sourcePropertyDefinitionNames);
			var targetRevision = ExplorerFacade.GetDocumentRevisionWithProperties(view, targetRevisionID, targetPropertyDefinitionNames);
			// Keys ignore case so the lookups by definition name further down match whatever
			// casing the revision uses.
			var sourceProperties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);


			foreach (var property in sourceRevision.Properties!)
			{
				var value = property.Value;
				// The file size value is unboxed as a long and shown as a size string rather than
				// a raw byte count.
				if (property.Name.Equals(SystemProperty.FileSize.ToString(), StringComparison.OrdinalIgnoreCase))
				{
					var sizeString = ((long)value).ToSizeString(); ;
					sourceProperties[property.Name] = sizeString;
					continue;
				}
				// DateTime values become a JSON short date string and bools use the current thread
				// culture. Other values use ToString, and null stays null.
				object jsonDateString = value;
				if (value != null)
				{
					if (value is DateTime)
						jsonDateString = ((DateTime)value).GetJsonShortDateString();
					else if (value is bool)
						jsonDateString = ((bool)value).ToString(Thread.CurrentThread.CurrentCulture);
					else
						jsonDateString = value.ToString();
				}
				sourceProperties[property.Name] = jsonDateString;
			}

			var targetProperties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
			// Target values get the same conversion as source values, so both columns are
			// formatted alike.
			foreach (var property in targetRevision.Properties!)
			{
				var value = property.Value;
				if (property.Name.Equals(SystemProperty.FileSize.ToString(), StringComparison.OrdinalIgnoreCase))
				{
					var sizeString = ((long)value).ToSizeString();
					targetProperties[property.Name] = sizeString;
					continue;
				}
				object jsonDateString = value;
				if (value != null)
				{
					if (value is DateTime)
						jsonDateString = ((DateTime)value).GetJsonShortDateString();
					else if (value is bool)
						jsonDateString = ((bool)value).ToString(Thread.CurrentThread.CurrentCulture);
					else
						jsonDateString = value.ToString();
				}
				targetProperties[property.Name] = jsonDateString;
			}


			// Edit rights are fetched once per revision; each row then also requires the property
			// to be non-internal.
			var canEditSourceProperties = ExplorerFacade.CanEditProperties(view, sourceRevisionID);
			var canEditTargetProperties = ExplorerFacade.CanEditProperties(view, targetRevisionID);
			foreach (var definition in propertyDefinitions)
			{
				// Classification uses the raw values, not the formatted strings, so two dates that
				// print the same short date but differ in time count as different.
				var sourceProperty = sourceRevision.Properties!.Find(p => p.Name.Equals(definition.Name, StringComparison.OrdinalIgnoreCase));
				var sourceValue = sourceProperty != null ? sourceProperty.Value : null;
				var targetProperty = targetRevision.Properties!.Find(p => p.Name.Equals(definition.Name, StringComparison.OrdinalIgnoreCase));
				var targetValue = targetProperty != null ? targetProperty.Value : null;

				// Definitions that neither revision carries produce no row at all.
				if (sourceProperty == null && targetProperty == null)
					continue;


				var bothExists = sourceProperty != null && targetProperty != null;
				var compareResult = PropertyCompareResult.Identical;
				if (bothExists)
				{
					if (sourceValue is DateTime && targetValue is DateTime)
					{
						// A gap of at most one millisecond is treated as equal: 10:00:00.000
						// against 10:00:00.001 is identical, but against 10:00:00.002 it is
						// different.
						if (Math.Abs((((DateTime)sourceValue) - ((DateTime)targetValue)).TotalMilliseconds) > 1)
							compareResult = PropertyCompareResult.Different;
					}
					else if (!Equals(sourceValue, targetValue))
						compareResult = PropertyCompareResult.Different;
				}
				else if (targetProperty == null)
					compareResult = PropertyCompareResult.LeftOnly;
				else if (sourceProperty == null)
					compareResult = PropertyCompareResult.RightOnly;

				var isInternal = definition.PropertyType == PropertyType.Internal;



				var canEditSourceProperty = canEditSourceProperties && !isInternal;
				var canEditTargetProperty = canEditTargetProperties && !isInternal;

				// Filtering happens after classification. With showDifferencesOnly set, left-only
				// and right-only rows are dropped along with identical ones.
				if (!showInternal && isInternal)
					continue;

				if (showDifferencesOnly && (compareResult != PropertyCompareResult.Different))
					continue;


				// A side that lacks the property yields a null value in its column.
				var leftValue = sourceProperties.ContainsKey(definition.Name) ? sourceProperties[definition.Name] : null;
				var rightValue = targetProperties.ContainsKey(definition.Name) ? targetProperties[definition.Name] : null;

				// CompareResult is sent as the enum's integer value for the client.
				var item = new Dictionary<string, object>
				{
					{"Name", definition.Name.ToClientPresentation()},
					{"DisplayName", definition.DisplayName},
					{"Group", definition.PropertySet.Name},
					{"LeftValue", leftValue},
					{"CanEditLeftValue", canEditSourceProperty},
					{"RightValue", rightValue},
					{"CanEditRightValue", canEditTargetProperty},
					{"IsInternal", isInternal},
					{"CompareResult", (int)compareResult}
				};

				data.Add(item);
			}
			// Sorting precedes paging so pages follow group order, compared ignoring case.
			// List.Sort is not stable, so row order within one group is not guaranteed.
			data.Sort((p1, p2) => String.Compare(p1["Group"].ToString(), p2["Group"].ToString(), true));
			// The range is clamped to the list. With 10 rows, start 8 and limit 5 give rows 8 and
			// 9; start 20 gives from 10 and an empty page.
			var from = Math.Min(start, data.Count);
			var number = Math.Min(limit, data.Count - from);
			var results = data.GetRange(from, number);
			// The show-internal and differences-only choices are persisted on every call so the
			// dialog reopens with them.
			CommonUserPreferences.SaveCompareDialogUserPreferences(new Hyperion.LocalDtos.Common.CompareMetadataDialogUserPreferencesDto() { ShowDifferencesOnly = showDifferencesOnly, ShowInternalProperties = showInternal });
			// totalCount is the filtered row count before paging, which lets the client compute
			// its page count.
			return new
			{
				success = true,
				totalCount = data.Count,
				records = results
			};
		}

	}
}
