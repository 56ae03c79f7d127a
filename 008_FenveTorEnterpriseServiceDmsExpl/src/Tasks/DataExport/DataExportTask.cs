/*
 * Exports the items matched by a saved explorer query to a spreadsheet and sends that file to the
 * requesting user as an alert. ExecuteCore loads the user and calls GenerateExcelDocument. That
 * method builds a filter expression and fetches documents, projects or object tags for the user.
 * It turns each item into a property bag and copies the bags into a DataTable whose columns come
 * from the export spec. The table and items go to NPOIHelper.ConvertToExcelFile, and the returned
 * bytes are attached to the alert. Cancellation is checked between stages, and timings and item
 * counts are reported through the persistent-queue DAO.
 */
using FenveTor.Afx.Extensions.Meridian;
using FenveTor.EnterpriseService.Contracts.DataContracts.Alerts;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings.Export;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;
using FenveTor.EnterpriseService.Data.PersistentQueue;
using FenveTor.EnterpriseService.Data.Security;
using FenveTor.EnterpriseService.Dms.Explorer.ExplorerSystem;
using FenveTor.EnterpriseService.Dms.Explorer.Support;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using FenveTor.EnterpriseService.ServerUtility.WcfServiceCatalog;
using FenveTor.EnterpriseService.TaskManagement.Tasks;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;
using FenveTor.ExplorerServer.Services.Explorer;
using FenveTor.Supports;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;

namespace FenveTor.EnterpriseService.Dms.Explorer.Tasks.DataExport
{
    /// <summary>
    /// Pairs the task with DataExportTaskInput, the type ExecuteCore casts context.InputPayload to.
    /// </summary>
    [TaskDefinition("ES.DaldeVik.DataExport", typeof(DataExportTaskInput))]
    public sealed class DataExportTask : TaskBase
    {
        /// <summary>
        /// A DataColumn that keeps its PropertyDefinition, so row filling can find values by
        /// Property.Name even when ColumnName has a suffix or is the generated URL column name.
        /// </summary>
        public class CustomizedDataColumn : DataColumn
        {
            public PropertyDefinition Property { get; set; }

            public CustomizedDataColumn(string name, PropertyDefinition property)
                : base(name)
            {
                this.ColumnName = name;
                // The caption takes the display name while ColumnName keeps the given name; a null
                // property throws here.
                this.Caption = property.DisplayName;
                this.Property = property;
            }
        }

        /// <summary>
        /// Resolved through PersistanceHelper on each access; all the logging helpers below go
        /// through it.
        /// </summary>
        private DbPersistentQueueDao Dao
        {
            get
            {
                return PersistanceHelper.GetDao<DbPersistentQueueDao>();
            }
        }

        /// <summary>
        /// Returns without setting OutputPayload whenever cancellation is seen. If generation
        /// returns null without a cancellation, the output is still assigned, with Succeeded left
        /// at its default and no alert created.
        /// </summary>
        protected override void ExecuteCore(ExecutionContext context)
        {

            var input = (DataExportTaskInput)context.InputPayload;
            var preference = input.ExportSpec;
            if (CancellationPending) return;
            // The same user is the alert's creator and its only recipient, and it is passed to
            // every Find*ForUser query during generation.
            var user = PersistanceHelper.GetDao<DbSecurityDao>().GetUserByID(input.RequestedByUserID);
            var output = new DataExportTaskOutput
            {
                Input = input
            };
            var excelBlob = GenerateExcelDocument(context, input, preference, user);

            if (CancellationPending) return;
            if (excelBlob != null)
            {
                var alertAttachments = new List<Attachment>();
                alertAttachments.Add(new Attachment { Type = BolbType.Data, Blob = excelBlob });
                // The second attachment carries the serialized task input next to the exported
                // data.
                alertAttachments.Add(new Attachment { Type = BolbType.Task, Blob = input.SerializeToBytes() });
                output.AlertID = Wcf.Catalog.ConfigService.CreateAlert(AlertType.DataExportNotification, user, new List<EnterpriseUser> { user }, alertAttachments);
                output.Succeeded = true;
            }
            context.OutputPayload = output;
        }



        /// <summary>
        /// Integer percentage, truncated; a non-positive total yields 0 instead of dividing by
        /// zero. Callers pass twice the row count, so row building spans 0–50%: with 3000 rows, the
        /// report after 1000 rows is 1000*100/6000 = 16.
        /// </summary>
        private static int GetPercentage(int total, int passed)
        {
            if (total <= 0) return 0;
            return (passed * 100) / total;
        }

        /// <summary>
        /// Builds the filter, creates one column per requested property (plus an optional URL
        /// column), and fills one row per fetched item. It then hands everything to NPOIHelper and
        /// returns its bytes. Returns null as soon as cancellation is pending.
        /// </summary>
        private byte[] GenerateExcelDocument(
            ExecutionContext context,
            DataExportTaskInput exportInput,
            DataExportPreference exportSpec,
            EnterpriseUser user)
        {
            context.Progress.ReportProgress(0, "Filtering data...");
            int totalItems = 0;
            IExplorerConfigurationService configService = ExplorerServerHelper.ConfigurationService;
            if (CancellationPending) return null;
            // The requested property names are passed to every query and copied into each property
            // bag call.
            var propertyNames = exportSpec.PropertyNames.ToList();
            var fields = GetPropertyDefinitions(configService, exportSpec.Repository, exportSpec.Category);
            Expression filter = null;
            // A null or empty serialized filter leaves filter null, meaning no restriction from
            // the spec itself.
            if (exportSpec.Filter != null && exportSpec.Filter.Length != 0)
            {
                filter = exportSpec.Filter.DeserializeFromBytes<Expression>();
            }

            var eTools = new ExpressionUtilsDms();
            // The helper receives the filter cast to BinaryExpression (null if it is any other
            // kind) and eTools by ref; only eTools.TagFilter is read afterwards.
            ExpressionUtilsDms.SeekAndDestroyFullTextPropertyAndTagNameSpecialPropertyRelatedExpressions(filter as BinaryExpression, ref eTools);
            // Take count for the tag lookup, the project query and the object tag query; those
            // calls fetch at most this many items, starting at offset 0.
            int ten_thousands = 10000;
            if (eTools.TagFilter != null)
            {
                // This lookup passes the scope "All" rather than exportSpec.ScopeID.
                var tags = ExplorerServerHelper.ExplorerService.FindObjectTagsForUser(exportSpec.Repository, user, "All", eTools.TagFilter, exportSpec.FullTextSearchKey, exportSpec.CollectionID?.ToString(), null, null, 0, ten_thousands, true);
                if (tags != null && tags.Items.Count > 0)
                {
                    // RevisionIDs are parsed as int, so a non-numeric value throws
                    // FormatException. When no tags come back, no tag restriction is added.
                    var rids = tags.Items.Select(p => int.Parse(p.RevisionID)).ToList();
                    var tagExp = Expression.ContainsIn(Expression.Parameter(SystemProperty.TaggedEntityID), new ConstantCollectionExpression(rids));
                    filter = Expression.And(filter, tagExp);
                }
            }

            if (exportSpec.Scope == ExportScope.SelectedObjects)
            {
                // Selected projects are matched on Id; selected documents and tags are matched on
                // RevisionID.
                var objId = exportSpec.Category == BusinessObjectCategory.Project ? DtoProperty.Id : DtoProperty.RevisionID;
                var pexp = new ParameterExpression(objId.ToString());
                var exp = Expression.ContainsIn(pexp, new ConstantCollectionExpression(exportSpec.RevisionIDs));
                // The cast picks the conditional's type; with no prior filter the ID restriction
                // becomes the whole filter.
                filter = filter == null ? (Expression)exp : Expression.And(filter, exp);
            }

            if (CancellationPending) return null;
            var ExcelDataTable = new DataTable("ExcelExportTable");
            // Counts repeats of a display name, case-insensitively. The first column with a
            // display name keeps it plain, and later ones get "DisplayName-Name". Example:
            // "DocTitle" and "TagTitle" both shown as "Title" produce columns "Title" and
            // "Title-TagTitle".
            var duplicateCounters = new Dictionary<string, int>();
            var propertyDefDictionary = new List<PropertyDefinition>();
            // Distinct compares names case-sensitively, while Single matches case-insensitively
            // and throws if zero or several definitions match. Fields is null for categories
            // GetPropertyDefinitions does not cover, which also throws here.
            foreach (string pname in exportSpec.PropertyNames.Distinct())
            {
                var p = fields.Single(x => x.Name.Equals(pname, StringComparison.OrdinalIgnoreCase));
                propertyDefDictionary.Add(p);
                var counter = 0;
                var lowerdisplayname = p.DisplayName.ToLower();
                if (duplicateCounters.ContainsKey(lowerdisplayname))
                {
                    counter = duplicateCounters[lowerdisplayname];
                    counter++;
                }
                var dataCol = new CustomizedDataColumn(counter <= 0 ? p.DisplayName : string.Format("{0}-{1}", p.DisplayName, p.Name), p);
                ExcelDataTable.Columns.Add(dataCol);
                duplicateCounters[lowerdisplayname] = counter;
            }


            CustomizedDataColumn urlColmn = null;
            if (exportInput.ExportSpec.URLExport != URLExport.None)
            {
                // The URL column is named "URL_" plus four hex characters of a new GUID and
                // captioned "URL". The property bags store the link under this same name, which is
                // also Property.Name, so the row-filling lookup finds it.
                string urlColumnName = string.Format("URL_{0}", Guid.NewGuid().ToString("N").Substring(1, 4));
                var urlProperty = new PropertyDefinition { Name = urlColumnName, DisplayName = "URL" };
                urlColmn = new CustomizedDataColumn(urlColumnName, urlProperty);
                ExcelDataTable.Columns.Add(urlColmn);
            }


            // Holds the fetched items for NPOIHelper, whichever branch runs.
            var itemList = (List<ItemBase>)null;
            int numberSucceeded = 0;
            if (CancellationPending) return null;
            if (exportSpec.Category == BusinessObjectCategory.Document)
            {
                {
                    var sw = new Stopwatch();
                    sw.Start();
                    const int pageSize = 1000;
                    int counter = 0;
                    var docs = new DocumentCollection();
                    // -1 marks "first page not fetched yet"; afterwards it holds ActualRowCount
                    // and counts down by each page's size.
                    int totalRows = -1;
                    while (totalRows > 0 || totalRows == -1)
                    {
                        var innerCollection = ExplorerServerHelper.ExplorerService.FindDocumentsForUser(exportSpec.Repository, user, exportSpec.ScopeID, filter
                            , exportSpec.FullTextSearchKey, exportSpec.CollectionID?.ToString()
                            , propertyNames, null, counter, pageSize, true);

                        var pageItemCount = innerCollection?.Items.Count() ?? 0;
                        // Ends on a missing or empty page. Example with 2500 rows: pages of 1000
                        // and 1000 leave totalRows at 500, and the third page of 500 is short, so
                        // the loop breaks at the next check.
                        if (innerCollection == null || pageItemCount <= 0) break;
                        if (totalRows == -1)
                        {
                            totalRows = innerCollection.ActualRowCount;
                            docs.ActualRowCount = innerCollection.ActualRowCount;
                        }
                        docs.Items.AddRange(innerCollection.Items);
                        // A short page is the last one; with exactly 2000 rows, totalRows reaches
                        // 0 after two full pages and the while condition stops without a third
                        // query.
                        if (pageItemCount < pageSize) break;
                        counter += pageItemCount;
                        totalRows -= pageItemCount;
                    }
                    itemList = docs.Items.OfType<ItemBase>().ToList();
                    sw.Stop();
                    LogExplorerReadingTime(context, sw);
                    totalItems = docs.ActualRowCount;
                    LogTotalWorkItemsCount(context, totalItems);
                    context.Progress.ReportProgress(0, "Exporting..");

                    // Start resumes a stopped Stopwatch without resetting it, so the time logged
                    // after the loop includes the reading time above.
                    sw.Start();
                    foreach (var document in docs.Items)
                    {
                        if (CancellationPending) return null;
                        // Null is passed for the URL column when URL export is off; the bag only
                        // reads it when export is on.
                        var dic = CreateDocumentPropertyBag(document, propertyNames.ToList(), exportInput, urlColmn, fields);
                        var row = ExcelDataTable.NewRow();
                        foreach (DataColumn col in ExcelDataTable.Columns)
                        {
                            // All columns were added as CustomizedDataColumn, so the cast holds.
                            // The lookup uses Property.Name, so renamed duplicate columns still
                            // get their values; columns missing from the bag stay DBNull.
                            var colName = (col as CustomizedDataColumn).Property.Name;
                            if (dic.ContainsKey(colName))
                            {
                                // Null values become empty strings; everything else is stored
                                // through ToString.
                                var strVal = dic[colName] != null ? dic[colName].ToString() : string.Empty;
                                row[col.ColumnName] = strVal;
                            }
                        }
                        ExcelDataTable.Rows.Add(row);
                        numberSucceeded++;
                        // Reports progress and counters every 1000 rows. The call after the loop
                        // covers the remainder.
                        if ((numberSucceeded % 1000) == 0)
                        {
                            context.Progress.ReportProgress(GetPercentage(docs.ActualRowCount * 2, numberSucceeded),
                                "Exporting..");
                            LogProcessedWorkItemsCount(context, numberSucceeded, 0);
                        }
                    }
                    LogProcessedWorkItemsCount(context, numberSucceeded, 0);
                    LogBuildingInMemoryTable(context, sw);
                }
            }
            else if (exportSpec.Category == BusinessObjectCategory.Project)
            {
                var sw = new Stopwatch();
                sw.Start();
                // Projects come from a single call capped at ten_thousands, unlike the paged
                // document fetch.
                var projects = ExplorerServerHelper.ExplorerService.FindProjectsForUser(exportSpec.Repository, user, exportSpec.ScopeID, filter,
                    exportSpec.FullTextSearchKey, propertyNames, null, 0, ten_thousands, false);
                itemList = projects.Items.OfType<ItemBase>().ToList();
                sw.Stop();
                LogExplorerReadingTime(context, sw);
                totalItems = projects.ActualRowCount;
                LogTotalWorkItemsCount(context, totalItems);

                context.Progress.ReportProgress(0, "Exporting..");
                sw.Start();
                // The typed foreach casts each item to Area; any other item type throws
                // InvalidCastException.
                foreach (Area project in projects.Items)
                {
                    if (CancellationPending) return null;
                    var dic = CreateAreaPropertyBag(project, propertyNames.ToList(), exportInput, urlColmn);
                    var row = ExcelDataTable.NewRow();
                    foreach (DataColumn col in ExcelDataTable.Columns)
                    {
                        var colName = (col as CustomizedDataColumn).Property.Name;
                        if (dic.ContainsKey(colName))
                        {
                            var strVal = dic[colName] != null ? dic[colName].ToString() : string.Empty;
                            row[col.ColumnName] = strVal;
                        }
                    }
                    ExcelDataTable.Rows.Add(row);
                    numberSucceeded++;
                    if ((numberSucceeded % 1000) == 0)
                    {
                        context.Progress.ReportProgress(GetPercentage(projects.ActualRowCount * 2, numberSucceeded),
                            "Exporting..");
                        LogProcessedWorkItemsCount(context, numberSucceeded, 0);
                    }
                }
                LogProcessedWorkItemsCount(context, numberSucceeded, 0);
                LogBuildingInMemoryTable(context, sw);
            }
            else
            {
                // Handles every category other than Document and Project.
                var sw = new Stopwatch();
                sw.Start();
                var tags = ExplorerServerHelper.ExplorerService.FindObjectTagsForUser(exportSpec.Repository, user, exportSpec.ScopeID, filter
                    , exportSpec.FullTextSearchKey, exportSpec.CollectionID?.ToString(), propertyNames, null, 0, ten_thousands, false); // ten thousand for max
                itemList = tags.Items.OfType<ItemBase>().ToList();
                sw.Stop();
                LogExplorerReadingTime(context, sw);
                totalItems = tags.ActualRowCount;
                LogTotalWorkItemsCount(context, totalItems);
                context.Progress.ReportProgress(0, "Exporting..");

                sw.Start();
                foreach (ObjectTag tag in tags.Items)
                {
                    if (CancellationPending) return null;
                    // The URL column is passed even when null; the bag reads it only when URL
                    // export is on.
                    var dic = CreateObjectTagPropertyBag(tag, propertyNames.ToList(), exportInput, urlColmn);
                    var row = ExcelDataTable.NewRow();
                    foreach (DataColumn col in ExcelDataTable.Columns)
                    {
                        var colName = (col as CustomizedDataColumn).Property.Name;
                        if (dic.ContainsKey(colName))
                        {
                            // Concatenating with an empty string turns null into "", matching the
                            // explicit null check in the other branches.
                            var strVal = dic[colName] + string.Empty;
                            row[col.ColumnName] = strVal;
                        }
                    }
                    ExcelDataTable.Rows.Add(row);
                    numberSucceeded++;
                    if ((numberSucceeded % 1000) == 0)
                    {
                        context.Progress.ReportProgress(GetPercentage(tags.ActualRowCount * 2, numberSucceeded), "Exporting..");
                        LogProcessedWorkItemsCount(context, numberSucceeded, 0);
                    }
                }
                LogProcessedWorkItemsCount(context, numberSucceeded, 0);
                LogBuildingInMemoryTable(context, sw);
            }



            // Times the spreadsheet conversion apart from the reading and row-building phases.
            var secondSw = new Stopwatch();
            secondSw.Start();
            var excelFileData = NPOIHelper.ConvertToExcelFile(context, itemList, totalItems, urlColmn, ExcelDataTable);
            secondSw.Stop();
            LogExcelGeneration(context, secondSw);
            return excelFileData;

        }

        /// <summary>
        /// Builds the permalink as PermalinkBaseFormat + "ViewID=V&amp;REVISIONID=R". WithContent
        /// appends "&amp;CONTENT=TRUE", and LinkOnly leaves the link unchanged. The two
        /// original-file modes rewrite the link into a download link when the base contains
        /// "home.aspx?".
        /// </summary>
        private static object GetUrl(DataExportTaskInput exportInput, CustomizedDataColumn urlColmn, string revisionID)
        {

            string urlVal = string.Format("{0}ViewID={1}&REVISIONID={2}"
, exportInput.PermalinkBaseFormat
, exportInput.ExportSpec.URLViewID
, revisionID
);
            if (exportInput.ExportSpec.URLExport == URLExport.WithContent)
            {
                urlVal += "&CONTENT=TRUE";
            }
            else if (exportInput.ExportSpec.URLExport == URLExport.LinkOnly)
            {
                //urlVal for one property only should remain the same
            }
            else if (exportInput.ExportSpec.URLExport == URLExport.JustOriginalLink || exportInput.ExportSpec.URLExport == URLExport.JustOriginalLikWithPDF)
            {
                var indx = urlVal.IndexOf("home.aspx?", 0, StringComparison.OrdinalIgnoreCase);
                // A match at position 0, or no match, leaves the link unchanged. Example:
                // "…/home.aspx?ViewID=V&REVISIONID=42" becomes
                // "…/download?ViewID=V&REVID=42&CT=OriginalFile"; the second mode appends "PDF"
                // instead.
                if (indx > 0)
                {
                    urlVal = urlVal.Substring(0, indx) + "download" + urlVal.Substring(indx + "home.aspx".Length);
                    urlVal = urlVal.Replace("&REVISIONID=", "&REVID=");
                    urlVal += "&CT=";
                    urlVal += exportInput.ExportSpec.URLExport == URLExport.JustOriginalLink ? ContentType.OriginalFile.ToString() : ContentType.PDF.ToString();
                }
            }

            return urlVal;
        }
        /// <summary>
        /// The three timing helpers report a fixed label, the current managed thread id as a
        /// string, and the elapsed milliseconds to the DAO.
        /// </summary>
        private void LogExcelGeneration(ExecutionContext context, Stopwatch sw)
        {
            Dao.RaisePerformanceMonitored(context.ExecState, "# EXCEL BUILDING ",
                System.Threading.Thread.CurrentThread.ManagedThreadId.ToString(), sw.ElapsedMilliseconds);
        }
        private void LogBuildingInMemoryTable(ExecutionContext context, Stopwatch st)
        {
            Dao.RaisePerformanceMonitored(context.ExecState, "# METADATA EXTRACTION ",
                System.Threading.Thread.CurrentThread.ManagedThreadId.ToString(), st.ElapsedMilliseconds);
        }
        private void LogExplorerReadingTime(ExecutionContext context, Stopwatch st)
        {
            Dao.RaisePerformanceMonitored(context.ExecState, "# READING from [E]",
                System.Threading.Thread.CurrentThread.ManagedThreadId.ToString(), st.ElapsedMilliseconds);
        }
        /// <summary>
        /// Reports the row count the query returned as the estimated total of work items.
        /// </summary>
        private void LogTotalWorkItemsCount(ExecutionContext context, int totalItems)
        {
            Dao.RaiseTotalItemsEstimated(context.ExecState, totalItems);
        }
        /// <summary>
        /// Reports running counters; callers always pass 0 failures, since a row either succeeds or
        /// the task stops.
        /// </summary>
        private void LogProcessedWorkItemsCount(ExecutionContext context, int numberSucceeded, int numberFailed)
        {
            Dao.ReportWorkItemsCounters(context.ExecState, numberSucceeded, numberFailed);
        }

        /// <summary>
        /// Returns null for any category without a case, which makes the column lookup in
        /// GenerateExcelDocument throw.
        /// </summary>
        private List<PropertyDefinition> GetPropertyDefinitions(IExplorerConfigurationService configService, string repository, BusinessObjectCategory category)
        {
            List<PropertyDefinition> fields = null;
            switch (category)
            {
                case BusinessObjectCategory.Document:
                    fields = configService.GetAllDocumentPropertyDefinitions(repository);
                    break;
                case BusinessObjectCategory.ObjectTag:
                    fields = configService.GetAllObjectTagPropertyDefinitions(repository);
                    break;
                case BusinessObjectCategory.Project:
                    fields = configService.GetAllAreaPropertyDefinitions(repository);
                    break;

            }
            return fields;
        }



        /// <summary>
        /// Built-in values go in first, and custom properties with the same name overwrite them.
        /// Lists are joined with "|" and nulls become "", so [a, null, 3] gives "a||3". Bools use
        /// the current culture, and DateTime values use GetJsonShortDateString with the input's
        /// minute offset. The built-in CreationDate stays a DateTime and is turned into text by
        /// ToString when the row is filled.
        /// </summary>
        public static IDictionary<string, object> CreateObjectTagPropertyBag(ObjectTag tag, List<string> propertyNames
, DataExportTaskInput exportInput
, CustomizedDataColumn urlColmn)
        {
            var dic = new Dictionary<string, object>();

            dic[DtoProperty.IsLatestRevision.ToString()] = tag.IsLatestRevision.ToString(System.Threading.Thread.CurrentThread.CurrentCulture);
            dic[DtoProperty.Name.ToString()] = tag.Name;
            dic[DtoProperty.Id.ToString()] = tag.ID;
            dic[DtoProperty.RevisionID.ToString()] = tag.RevisionID;
            dic[DtoProperty.CreationDate.ToString()] = tag.CreationDate;
            if (exportInput.ExportSpec.URLExport != URLExport.None)
            {
                // The key is the URL column's name, which equals its Property.Name, so the
                // row-filling lookup picks the link up.
                dic[urlColmn.ColumnName] = GetUrl(exportInput, urlColmn, tag.RevisionID);
            }

            foreach (var property in tag.Properties)
            {
                var strValue = property.Value?.ToString() + string.Empty;
                if (property.Value != null && property.Value is List<object>)
                {
                    strValue = string.Join("|", (property.Value as List<object>).Select(x => x?.ToString() + string.Empty).ToArray());
                }
                else if (property.Value != null && property.Value.GetType().Equals(typeof(bool)))
                {
                    strValue = ((bool)property.Value).ToString(System.Threading.Thread.CurrentThread.CurrentCulture);
                }
                else if (property.Value != null && property.Value.GetType().Equals(typeof(DateTime)))
                {
                    strValue = EXTUTIL.GetJsonShortDateString((DateTime)property.Value, exportInput.TimeOffsetInMinutes);
                }
                dic[property.Name] = strValue;

            }
            return dic;
        }

        /// <summary>
        /// Same conversions as the object tag bag, plus rounding for decimal and double values.
        /// Rounding applies only when a definition with the exact, case-sensitive name has a
        /// ValuePrecision above 0. Example: precision 2 turns 2.345m into 2.35, since midpoints
        /// round away from zero. Precision 0 or none keeps plain ToString.
        /// </summary>
        public static IDictionary<string, object> CreateDocumentPropertyBag(Document document, List<string> propertyNames,
            DataExportTaskInput exportInput,
            CustomizedDataColumn urlColmn, List<PropertyDefinition> definitions)
        {
            var dic = (IDictionary<string, object>)new Dictionary<string, object>();

            dic[DtoProperty.IsLatestRevision.ToString()] = document.IsLatestRevision.ToString(System.Threading.Thread.CurrentThread.CurrentCulture);
            dic[DtoProperty.Name.ToString()] = document.Name;
            dic[DtoProperty.Id.ToString()] = document.ID;
            dic[DtoProperty.RevisionID.ToString()] = document.RevisionID;
            dic[DtoProperty.CreationDate.ToString()] = document.CreationDate;
            if (exportInput.ExportSpec.URLExport != URLExport.None)
            {
                dic[urlColmn.ColumnName] = GetUrl(exportInput, urlColmn, document.RevisionID);
            }

            foreach (var customProperty in document.Properties)
            {
                var strValue = customProperty.Value?.ToString() + string.Empty;
                if (customProperty.Value != null && customProperty.Value is List<object>)
                {
                    strValue = string.Join("|", (customProperty.Value as List<object>).Select(x => x?.ToString() + string.Empty).ToArray());
                }
                else if (customProperty.Value != null && customProperty.Value.GetType().Equals(typeof(bool)))
                {
                    strValue = ((bool)customProperty.Value).ToString(System.Threading.Thread.CurrentThread.CurrentCulture);
                }
                else if (customProperty.Value != null && customProperty.Value.GetType().Equals(typeof(DateTime)))
                {
                    strValue = EXTUTIL.GetJsonShortDateString((DateTime)customProperty.Value, exportInput.TimeOffsetInMinutes);
                }
                else if (customProperty.Value != null && customProperty.Value.GetType().Equals(typeof(decimal)))
                {
                    var def = definitions.FirstOrDefault(d => d.Name == customProperty.Name);
                    if (def != null)
                    {
                        if (def.ValuePrecision.HasValue)
                        {
                            if (def.ValuePrecision.Value > 0)
                            {
                                // Math.Round accepts 0–28 digits for decimal and 0–15 for double;
                                // other precisions throw ArgumentOutOfRangeException.
                                strValue = Math.Round((decimal)customProperty.Value, def.ValuePrecision.Value, MidpointRounding.AwayFromZero).ToString();
                            }
                        }
                    }
                }
                else if (customProperty.Value != null && customProperty.Value.GetType().Equals(typeof(double)))
                {
                    var def = definitions.FirstOrDefault(d => d.Name == customProperty.Name);
                    if (def != null)
                    {
                        if (def.ValuePrecision.HasValue)
                        {
                            if (def.ValuePrecision.Value > 0)
                            {
                                strValue = Math.Round((double)customProperty.Value, def.ValuePrecision.Value, MidpointRounding.AwayFromZero).ToString();
                            }
                        }
                    }
                }
                dic[customProperty.Name] = strValue;
            }
            return dic;
        }

        /// <summary>
        /// Projects have no IsLatestRevision or RevisionID entries. CreationDate is formatted here
        /// with the time offset, and the link uses the project's ID where documents and tags use
        /// RevisionID. Custom decimal and double values are not rounded.
        /// </summary>
        public static IDictionary<string, object> CreateAreaPropertyBag(Area area, List<string> plist,
            DataExportTaskInput exportInput,
            CustomizedDataColumn urlColmn)
        {
            var dic = (IDictionary<string, object>)new Dictionary<string, object>();

            dic[DtoProperty.Name.ToString()] = area.Name;
            dic[DtoProperty.Id.ToString()] = area.ID;
            dic[DtoProperty.CreationDate.ToString()] = EXTUTIL.GetJsonShortDateString(area.CreationDate, exportInput.TimeOffsetInMinutes);
            if (exportInput.ExportSpec.URLExport != URLExport.None)
            {
                dic[urlColmn.ColumnName] = GetUrl(exportInput, urlColmn, area.ID);
            }

            foreach (var customProperty in area.Properties)
            {
                var strValue = customProperty.Value?.ToString() + string.Empty;
                if (customProperty.Value != null && customProperty.Value is List<object>)
                {
                    strValue = string.Join("|", (customProperty.Value as List<object>).Select(x => x?.ToString() + string.Empty).ToArray());
                }
                else if (customProperty.Value != null && customProperty.Value.GetType().Equals(typeof(bool)))
                {
                    strValue = ((bool)customProperty.Value).ToString(System.Threading.Thread.CurrentThread.CurrentCulture);
                }
                else if (customProperty.Value != null && customProperty.Value.GetType().Equals(typeof(DateTime)))
                {
                    strValue = EXTUTIL.GetJsonShortDateString((DateTime)customProperty.Value, exportInput.TimeOffsetInMinutes);
                }
                dic[customProperty.Name] = strValue;
            }
            return dic;
        }
    }
}
