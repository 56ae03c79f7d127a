/*
 * Exposes JSON-callable operations over the items of a view: building a bulk-edit property schema,
 * listing and running commands, reading a command's results, checking global permissions and
 * preparing precheck data. Almost every method first resolves the server view layout from the
 * viewID it receives. The bulk-edit and property-sync entry points pack their input into a
 * userData dictionary and hand it to ExecuteCommand. ExecuteCommand checks the command name
 * against the commands loaded for the items, then submits a task through a service client and
 * returns its token. GetCommandExecutionResult later takes that token's execution ID and adds a
 * name and icon class to each result item through the private lookup helper at the end.
 */
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;
using FenveTor.Explorer.Common.BusinessObjects.Layouts.Commands;
using FenveTor.Explorer.Common.BusinessObjects.Security;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessTasks;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.EnterpriseService.Contracts.Discovery;
using FenveTor.Hyperion.Business.Facades.Explorer;
using FenveTor.Hyperion.Business.WebApi.Supports;
using FenveTor.Hyperion.Business.WebCache;
using FenveTor.Hyperion.LocalDtos.BusinessOperations;
using FenveTor.Hyperion.LocalDtos.Security;
using FenveTor.Hyperion.Supports;
using static FenveTor.Hyperion.Supports.Json;
using FenveTor.Hyperion.Themes;
using Newtonsoted = Newtonsoft;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Web;

namespace FenveTor.Hyperion.Business.WebApi
{
    /// <summary>
    /// Each public method is reachable under the name given in its JsonMethod attribute, and the
    /// class keeps no state between calls.
    /// </summary>
    public class CommandsApi : JsonServiceBase
    {
        /// <summary>
        /// Builds one descriptor per bulk-editable property of the view, carrying the distinct
        /// values the selected items currently hold; an empty list comes back when the view offers
        /// no such property.
        /// </summary>
        [JsonMethod("BS.FN.LoadEditPropertySchema")]
        public object LoadBulkEditSchema(string viewID, List<BatchOperationItem> items)
        {
            List<object> propList = new List<object>(); ;
            ViewLayout view = LayoutFacade.GetServerViewLayout(viewID);
            List<PropertyDefinition> properties = ExplorerFacade.GetPropertyDefinitionsForBulkEdit(view);
            if (properties.Count > 0)
            {
                List<string> propNames = properties.Select(p => p.Name).ToList();
                // Items are matched by Title in business-area views and by Name otherwise, so the
                // IDs sent by the client are compared against that property, with one ContainsIn
                // filter covering the whole selection.
                BinaryExpression expression = Expression.ContainsIn(
                    new ParameterExpression((view.Mode == BusinessObjectCategory.BusinessArea ? DtoProperty.Title : DtoProperty.Name).ToString()), 
                    new ConstantCollectionExpression(items.Select(p=>p.ID).ToList())
                    );
                List<Collection<Property>> propsList = new List<Collection<Property>>();
                // Only these three modes load items; for any other mode propsList stays empty and
                // every descriptor is sent with an empty value array.
                if (view.Mode == BusinessObjectCategory.DocumentObject)
                {
                    foreach (Document d in ExplorerFacade.GetDocuments(view, propNames, expression).Items)
                    {
                        propsList.Add(d.Properties);
                    }
                }
                else if (view.Mode == BusinessObjectCategory.ObjectTag)
                {
                    foreach (ObjectTag d in ExplorerFacade.GetObjectTags(view, propNames, expression).Items)
                    {
                        propsList.Add(d.Properties);
                    }
                }
                else if (view.Mode == BusinessObjectCategory.BusinessArea)
                {
                    foreach (Area d in ExplorerFacade.GetProjects(view, propNames, expression).Items)
                    {
                        propsList.Add(d.Properties);
                    }
                }
                foreach (PropertyDefinition pdef in properties)
                {
                    if (pdef != null)
                    {
                        List<object> values = new List<object>();
                        foreach (Collection<Property> propItem in propsList)
                        {
                            // Property names match case-insensitively, and an item that lacks the
                            // property adds nothing, so the value array can be shorter than the
                            // selection.
                            Property prob = propItem.FirstOrDefault(p => p.Name.Equals(pdef.Name, StringComparison.OrdinalIgnoreCase));
                            if (prob != null)
                            {
                                values.Add(prob.Value);
                            }
                        }
                        // Distinct uses default equality on the boxed values, so items holding
                        // "A", "A" and "B" yield ["A", "B"], and a single entry means the whole
                        // selection shares one value.
                        values = values.Distinct().ToList();
                        // readOnly is always true and nullValue always false; only Choice gets
                        // multiSelect, while Choice, DocumentType and Boolean are all shown as
                        // checkboxes.
                        propList.Add(new
                        {
                            name = pdef.Name,
                            displayName = pdef.DisplayName,
                            category = pdef.PropertySet.DisplayName,
                            dataType = pdef.DataType,
                            multiSelect = pdef.DataType == DataType.Choice,
                            isCheckbox = pdef.DataType == DataType.Choice || pdef.DataType == DataType.DocumentType || pdef.DataType == DataType.Boolean,
                            readOnly = true,
                            nullValue = false,
                            value = values.ToArray()
                        });
                    }
                }
            }
            return propList;
        }

        /// <summary>
        /// propertyNames and newValues are parallel arrays: the name at index i receives the value
        /// at index i, so both must be present and of equal length before anything is sent.
        /// </summary>
        [JsonMethod("BS.FN.EditPropertyValues")]
        public TaskToken ExecuteEditPropertyValueCommand(string viewID, string commandName, List<BatchOperationItem> items, string[] propertyNames, object[] newValues)
        {

            if (propertyNames == null || newValues == null)
            {
                throw new InvalidOperationException("Property names and/or values are not provided.");
            }
            if (propertyNames.Length != newValues.Length)
            {
                throw new InvalidOperationException("Property names and/or values are not correctly specified.");
            }

            Dictionary<string, object> propertiesToSet = new Dictionary<string, object>();
            for (int i = 0; i < propertyNames.Length; i++)
            {
                object value = newValues[i];
                // String sentinels are compared case-insensitively: a match with Json.NullValue
                // becomes null and a match with Json.EmptyStringValue becomes an empty string,
                // which lets the client clear a value or blank it through a string; non-string
                // values pass through unchanged.
                if (value is string)
                {
                    string svalue = value as string;
                    if (svalue.Equals(Json.NullValue, StringComparison.OrdinalIgnoreCase))
                    {
                        value = null;
                    }
                    else if (svalue.Equals(Json.EmptyStringValue, StringComparison.OrdinalIgnoreCase))
                    {
                        value = String.Empty;
                    }
                }
                // The indexer is used rather than Add, so when a name appears twice the later
                // value wins and no exception is thrown.
                propertiesToSet[propertyNames[i]] = value;
            }
            // The command gets every name/value pair under the single key PropertiesToSet.
            Dictionary<string, object> parameters = new Dictionary<string, object>()
            {
                { "PropertiesToSet", propertiesToSet }
            };

            return ExecuteCommand(viewID, items, commandName, parameters);
        }

        /// <summary>
        /// Pairs the first selected item with the left property names and the second with the right
        /// ones, then runs the named command on just those two items.
        /// </summary>
        [JsonMethod("BS.FN.SynchronizeProperties")]
        public TaskToken ExecuteSynchronizeProperties(string viewID, string commandName, List<BatchOperationItem> items, string[] leftPropertyNames, string[] rightPropertyNames)
        {
            if (leftPropertyNames == null)
            {
                throw new ArgumentNullException("leftPropertyNames");
            }

            if (rightPropertyNames == null)
            {
                throw new ArgumentNullException("rightPropertyNames");
            }

            if (String.IsNullOrEmpty(viewID))
            {
                throw new ArgumentNullException("viewID");
            }

            if (items == null)
            {
                throw new ArgumentNullException("items");
            }

            if (String.IsNullOrEmpty(commandName))
            {
                throw new ArgumentNullException("commandName");
            }

            Dictionary<string, object> propertiesCollection = new Dictionary<string, object>();

            List<BatchOperationItem> correctedItems = new List<BatchOperationItem>();
            // Each name goes through ToServerPresentation before it is sent, so the command
            // receives server-side property names.
            List<string> ltrItems = leftPropertyNames.Select(leftName => leftName.ToServerPresentation()).ToList();
            List<string> rtlItems = rightPropertyNames.Select(rightName => rightName.ToServerPresentation()).ToList();
            // Only items[0] and items[1] are forwarded and any further items are dropped; fewer
            // than two items makes the list indexer throw, and two items with the same ID make
            // Dictionary.Add throw ArgumentException.
            correctedItems.Add(items[0]);
            propertiesCollection.Add(items[0].ID, ltrItems);
            correctedItems.Add(items[1]);
            propertiesCollection.Add(items[1].ID, rtlItems);
            
            Dictionary<string, object> arguments = new Dictionary<string, object>()
            {
                { "PropertyCollection", propertiesCollection }
            };

            return ExecuteCommand(viewID, correctedItems, commandName, arguments);
        }

        /// <summary>
        /// Returns the commands available for these items in this view, which is the same lookup
        /// ExecuteCommand uses to accept or reject a command name.
        /// </summary>
        [JsonMethod("BS.FN.LoadCommands")]
        public List<BusinessCommand> LoadCommands(string viewID, List<BatchOperationItem> items)
        {
            ViewLayout view = LayoutFacade.GetServerViewLayout(viewID);
            return ExplorerOperationsFacade.LoadCommands(view.RepositoryName, view.ID, viewID.GetViewMode(), items);
        }

        /// <summary>
        /// Rebuilds a token from the execution ID alone, fetches the batch output for the view's
        /// layout, and attaches each item's display name and icon class.
        /// </summary>
        [JsonMethod("BS.FN.GetCommandResult")]
        public BatchResulJsontDto GetCommandExecutionResult(string viewID, string executionID)
        {
            BatchResulJsontDto result = null;
            ViewLayout layout = LayoutFacade.GetServerViewLayout(viewID);
            BatchOperationTaskOutput output = ExplorerOperationsFacade.GetCommandExecutionResult(new TaskToken() { ExecutionID = executionID }, layout);
            Dictionary<string, Tuple<string, string>> itemDetails = LoadItemDetailsAndBuildMemoryCache(output, layout);
            result = BatchResulJsontDto.Wrap(output);
            // Output items whose ID is missing from the lookup are left out of JsonCollection, so
            // the collection can hold fewer entries than output.Items.
            foreach (BatchOperationOutputItem o in output.Items)
            {
                if (itemDetails.ContainsKey(o.ID))
                {
                    Tuple<string, string> details = itemDetails[o.ID];
                    result.JsonCollection.Add(BatchItemJsonDto.Wrap(o,details.Item1, details.Item2));
                }
            }
            return result;
        }

        /// <summary>
        /// commandName must match, case-insensitively, one of the commands loaded for these items
        /// in this view; otherwise InvalidOperationException is thrown before any service call is
        /// made.
        /// </summary>
        [JsonMethod("BS.FN.ExecuteCommand")]
        public TaskToken ExecuteCommand(string viewID, List<BatchOperationItem> items, string commandName, Dictionary<string, object> userData)
        {
            ViewLayout layout = LayoutFacade.GetServerViewLayout(viewID);
            List<BusinessCommand> commands = ExplorerOperationsFacade.LoadCommands(layout.RepositoryName, layout.ID, viewID.GetViewMode(), items);
            BusinessCommand command = commands.FirstOrDefault(cmd => cmd.Name.Equals(commandName, StringComparison.OrdinalIgnoreCase));
            if (command == null)
            {
                throw new InvalidOperationException(String.Format("Command '{0}' is not valid for the context!", commandName));
            }
            // The client wrapper is disposed by the using block once the call returns; the
            // ExecutionID of the returned token is what GetCommandExecutionResult expects later.
            using (ServiceClientWrapper<IDaldeVikApplication> reference = ProxyFacade.GetDaldeVikApplicationClientContract())
            {
                // CommandName and Description come from the matched command rather than the
                // client's text, so the canonical casing is sent, and the requesting user is taken
                // from SecurityUtils.UserID.
                ExplorerOperationTaskInput taskInput = new ExplorerOperationTaskInput()
                {
                    ViewID = viewID,
                    Category = viewID.GetViewMode(),
                    UserData = userData,
                    CommandName = command.Name,
                    Repository = layout.RepositoryName,
                    Description = command.DisplayName,
                    RequestedByUserID = SecurityUtils.UserID,
                    UseSurrogateProcess = false
                };
                // Items are copied into taskInput.Items one by one, keeping the order the client
                // sent.
                items.ForEach((i) => { taskInput.Items.Add(i); });
                return reference.Client.ExecuteCommand(taskInput);
            }
        }

        /// <summary>
        /// Only the item IDs and the collection name reach the facade, together with the layout's
        /// repository and ID.
        /// </summary>
        [JsonMethod("BS.FN.LoadCollectionCommands")]
        public object LoadCollectionCommands(string viewID, List<BatchOperationItem> items, string collectionName)
        {
            ViewLayout layout = LayoutFacade.GetServerViewLayout(viewID);
            return ExplorerOperationsFacade.LoadCollectionCommands(layout.RepositoryName, layout.ID, collectionName, items.Select(i => i.ID));
        }

        [JsonMethod("BS.FN.LoadCommandParameters")]
        public Dictionary<string, object> LoadCommandParameters(string viewID, List<BatchOperationItem> items, string commandName, Dictionary<string, object> userData)
        {
            ViewLayout layout = LayoutFacade.GetServerViewLayout(viewID);
            return null;
        }

        /// <summary>
        /// Returns every item type the facade yields for the view's layout and mode, boxed as
        /// objects in the facade's order.
        /// </summary>
        [JsonMethod("BS.FN.LoadDocumentTypes")]
        public List<object> LoadDocumentTypes(string viewID, List<BatchOperationItem> items, string commandID, Dictionary<string, object> userData)
        {
            List<object> result = new List<object>();
            ViewLayout layout = LayoutFacade.GetServerViewLayout(viewID);
            foreach (ItemTypeBase t in ExplorerFacade.GetAllTypes(layout, viewID.GetViewMode()))
            {
                result.Add(t);
            }
            return result;
        }


        /// <summary>
        /// A name that Enum.TryParse cannot read as an ItemPermission gives data false rather than
        /// an error, and success is always true; TryParse here is case-sensitive and also accepts
        /// numeric strings.
        /// </summary>
        [JsonMethod("CHECK_GLOBALPERMISSION")]
        public object CheckDocumentControlPermission(string viewID, string permissionName)
        {
            ViewLayout layout = LayoutFacade.GetServerViewLayout(viewID);
            ItemPermission permission = ItemPermission.All;
            bool result = false;
            if (Enum.TryParse<ItemPermission>(permissionName, out permission))
            {
                result = ExplorerFacade.CheckGlobalPermission(layout, permission);
            }
            return new
            {
                success = true,
                data = result
            };
        }

        /// <summary>
        /// Reads a comma-separated list and returns one flag per entry in the same order, so "A,,B"
        /// yields three flags with the middle one false; null or whitespace input yields an empty
        /// array.
        /// </summary>
        [JsonMethod("CHECK_GLOBALPERMISSIONS")]
        public object CheckDocumentControlPermissions(string viewID, string permissionNames)
        {
            ViewLayout layout = LayoutFacade.GetServerViewLayout(viewID);
            ItemPermission permission = ItemPermission.All;
            List<string> permissionList = new List<string>();
            if (!String.IsNullOrWhiteSpace(permissionNames))
            {
                permissionList = permissionNames.Split(',').ToList();
            }
            List<bool> resultList = new List<bool>();
            foreach (string p in permissionList)
            {
                bool result = false;
                if (!String.IsNullOrWhiteSpace(p) && Enum.TryParse<ItemPermission>(p, out permission))
                {
                    result = ExplorerFacade.CheckGlobalPermission(layout, permission);
                }
                resultList.Add(result);
            }
            return new
            {
                success = true,
                data = resultList.ToArray()
            };
        }


        /// <summary>
        /// Reads the Precheck entry of the command parameters and returns each element, rewriting
        /// DateTime values inside any SignatureContext dictionary as JSON short date strings;
        /// elements that are not dictionaries are still returned unchanged.
        /// </summary>
        [JsonMethod("BS.FN.PerformPrecheck")]
        public List<object> PerformPrecheck(string viewID, List<BatchOperationItem> items, string commandID, Dictionary<string, object> userData)
        {
            ViewLayout layout = LayoutFacade.GetServerViewLayout(viewID);

            List<object> result = new List<object>();
            Dictionary<string, object> commandParameters = LoadCommandParameters(viewID, items, commandID, userData);
            // When parameters exist but have no Precheck key, the dictionary indexer throws
            // KeyNotFoundException; a Precheck value that is not enumerable leaves the result
            // empty.
            IEnumerable precheckResults = commandParameters != null ? commandParameters["Precheck"] as IEnumerable : null;

            if (precheckResults != null)
            {
                foreach (object precheck in precheckResults)
                {
                    var precheckGenric = precheck as Dictionary<string, object>;
                    if (precheckGenric != null)
                    {
                        object signatureContext = new object();
                        if (precheckGenric.TryGetValue("SignatureContext", out signatureContext))
                        {
                            var signatureContextGenric = signatureContext as Dictionary<string, object>;

                            if (signatureContextGenric != null)
                            {
                                // Iterating by index with ElementAt instead of foreach avoids the
                                // InvalidOperationException that .NET Framework raises when a
                                // dictionary's values are assigned while it is being enumerated,
                                // at the cost of re-enumerating for each position.
                                for (int i = 0; i < signatureContextGenric.Count; i++)
                                {
                                    string key = signatureContextGenric.ElementAt(i).Key;
                                    var propValue = signatureContextGenric.ElementAt(i).Value;
                                    if (propValue is DateTime)
                                    {
                                        DateTime dtval = (DateTime)propValue;
                                        // The conversion happens in place, so the precheck object
                                        // added to the result carries the string form of the date.
                                        signatureContextGenric[key] = dtval.GetJsonShortDateString();
                                    }
                                }
                            }

                        }
                    }
                    result.Add(precheck);
                }
            }

            return result;
        }

        /// <summary>
        /// Maps each output item's ID to a (name, icon CSS class) pair, loading all matching items
        /// in one filtered query; null output or no items gives an empty dictionary.
        /// </summary>
        private static Dictionary<string, Tuple<string, string>> LoadItemDetailsAndBuildMemoryCache(BatchOperationTaskOutput output, ViewLayout view)
        {
            Dictionary<string, Tuple<string, string>> operationItemDescriptor = new Dictionary<string, Tuple<string, string>>();
            if (output != null && output.Items != null && output.Items.Any())
            {
                // Uses the same Title-or-Name rule as the bulk-edit schema, so output IDs are
                // matched against the property the view mode keys on.
                ParameterExpression idField = Expression.Parameter(view.Mode == BusinessObjectCategory.BusinessArea ? DtoProperty.Title.ToString() : DtoProperty.Name.ToString());
                BinaryExpression filter = Expression.ContainsIn(idField, new ConstantCollectionExpression(output.Items.Select(p => p.ID).ToArray()));
                if (view.Mode == BusinessObjectCategory.DocumentObject)
                {
                    foreach (Document d in ExplorerFacade.GetDocuments(view, null, filter, String.Empty, String.Empty, null, 0, Int32.MaxValue - 1, null).Items)
                    {
                        // Documents and object tags are keyed by RevisionID and areas by ID; these
                        // keys must equal the output item IDs, or GetCommandExecutionResult skips
                        // the item.
                        string key = d.RevisionID;
                        // The document icon class is derived from the name string, while the tag
                        // and area icons come from the loaded objects.
                        operationItemDescriptor[key] = new Tuple<string, string>(d.Name, d.Name.GetIconCSSName());
                    }
                }
                else if (view.Mode == BusinessObjectCategory.ObjectTag)
                {
                    List<string> propertyNames = new List<string>() { SystemProperty.Name.ToString() };
                    foreach (ObjectTag d in ExplorerFacade.GetObjectTags(view, propertyNames, filter, String.Empty, null, null, 0, Int32.MaxValue - 1, null).Items)
                    {
                        string key = d.RevisionID;
                        operationItemDescriptor[key] = new Tuple<string, string>(d.Name, d.GetObjectTagIconCSSName());
                    }
                }
                else
                {
                    List<string> propertyNames = new List<string>() { SystemProperty.Name.ToString() };
                    foreach (Area d in ExplorerFacade.GetProjects(view, propertyNames, filter, null, 0, Int32.MaxValue - 1, String.Empty).Items)
                    {
                        string key = d.ID;
                        operationItemDescriptor[key] = new Tuple<string, string>(d.Name, d.GetAreaIconCSSName());
                    }
                }
            }
            return operationItemDescriptor;
        }
    }
}
