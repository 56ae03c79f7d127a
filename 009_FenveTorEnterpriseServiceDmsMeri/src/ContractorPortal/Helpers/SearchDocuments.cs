using FenveTor.IxvoRa.Meridian.Server;
using System;
using System.Collections.Generic;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts.ContractorPortal;
using System.Threading;

namespace FenveTor.EnterpriseService.Dms.Meridian.ContractorPortal.Helpers
{
    /// <summary>
    /// Search helpers for the portal; column positions in the returned rows follow the order of the
    /// requested property names.
    /// </summary>
    internal static class SearchDocuments
    {
        /// <summary>
        /// Create a query that returns all documents in the repository.
        /// </summary>
        /// <param name="repository"></param>
        /// <returns></returns>
        private static BCSearchQuery CreateAllDocumentsQuery(BCRepository repository)
        {
            // Every document has a display name, so the wildcard on its own turns the query into
            // an all-documents search.
            BCSearchQuery query = repository.NewSearchQuery();
            query.DisplayNameWildCard = "*.*";
            return query;
        }

        /// <summary>
        /// Create a search query that finds documents based on the provided property.
        /// </summary>
        /// <param name="repository"></param>
        /// <param name="PropDef"></param>
        /// <param name="PropValue"></param>
        /// <returns></returns>
        private static BCSearchQuery CreateOnePropertyFilterQuery(BCRepository repository, BCPropertyDef PropDef, string PropValue)
        {
            // The filter is attached to its own query and later passed as a separate filter
            // argument to ExecuteQuery.
            var query = repository.NewSearchQuery();
            var filter = query.NewPropertyFilter();
            filter.Property = PropDef;
            filter.Operator = OperatorKind.Like; // "Like" gives shortcuts ability in DMS projects.
            filter.Value = PropValue;
            return query;
        }

        /// <summary>
        /// Execute query by collection name (not by property values, bcs behave wierdly)
        /// </summary>
        public static Array DoExecuteQuery(BCRepository repository, string _collection, List<string> returnProps, string projectPropDefName, string projectPropValue, out Dictionary<string, int> allIndexes)
        {
            Dictionary<string, BCPropertyDef> PropertyDefDictionary = createPropDefDictionary(repository);


            // Figure out which props go into the report
            BCCollection<BCPropertyDef> propDefs = CreatePropertyDefCollection(repository, returnProps, "$BdcmMeridian", PropertyDefDictionary);
            // Only names found in the repository reach the collection, so the map may hold fewer
            // entries than returnProps and positions shift for each skipped name.
            allIndexes = indexOfProp(propDefs);

            BCReadOnlyCollection<BCDocument> results;

            // Figure out the query
            BCSearchQuery q = null;
            // A collection name of exactly "*" selects every document rather than a saved search.
            if (_collection.Equals("*"))
            {
                q = CreateAllDocumentsQuery(repository);
            }
            else
            {
                q = getDynamicQueryByName(repository, _collection);
            }

            // if query wasn't found/returned null, null ref exception happens at execute query
            if (q == null)
            {
                throw new ApplicationException(string.Format("Could not find dynamic collection with name '{0}'.", _collection));
            }

            // check for filter values
            bool bpf = false;
            BCSearchQuery pf = null;

            // confirm specs
            if (!string.IsNullOrEmpty(projectPropValue) && !projectPropValue.Equals("*") && IsValidPropDef(projectPropDefName, PropertyDefDictionary))
            {
                //  Build filter property and query
                var projectProp = PropertyDefDictionary[projectPropDefName];
                pf = CreateOnePropertyFilterQuery(repository, projectProp, projectPropValue);
                bpf = true;
            }


            // Execute query
            if (bpf)
            {
                // SortKind -1 is passed as a cast value outside the named members.
                results = repository.ExecuteQuery(q, propDefs, (SortKind)(-1), pf);
            }
            else
            {
                results = repository.ExecuteQuery(q, propDefs, (SortKind)(-1));
            }

            // Rows are read from the first result with -1 as the count; the result is a
            // two-dimensional array of rows by columns.
            return results.GetMultipleRowColumns(0, -1);
        }

        /// <summary>
        /// Execute query by collection name (not by property values, bcs behave wierdly)
        /// </summary>
        public static Array DoExecuteQuery2(BCRepository repository, string _collection, List<string> returnProps, string projectPropDefName, string projectPropValue)
        {
            BCReadOnlyCollection<BCDocument> results;

            // Figure out the query
            BCSearchQuery q = null;
            if (_collection.Equals("*"))
            {
                q = CreateAllDocumentsQuery(repository);
            }
            else
            {
                q = getDynamicQueryByName(repository, _collection);
            }

            // if query wasn't found/returned null, null ref exception happens at execute query
            if (q == null)
            {
                throw new ApplicationException(string.Format("Could not find dynamic collection with name '{0}'.", _collection));
            }

            // check for filter values
            bool bpf = false;
            BCSearchQuery pf = null;

            // confirm specs
            if (!string.IsNullOrEmpty(projectPropValue) && !projectPropValue.Equals("*"))
            {
                //  Build filter property and query
                var projectProp = getPropDefByName(repository, projectPropDefName);
                if (projectProp != null)
                {
                    pf = CreateOnePropertyFilterQuery(repository, projectProp, projectPropValue);
                    bpf = true;
                }
            }

            // Execute query
            if (bpf)
            {
                results = repository.ExecuteQuery(q, returnProps, PropertyDefFlags.IncludePropertyContents, (SortKind)(-1), pf);
            }
            else
            {
                results = repository.ExecuteQuery(q, returnProps, PropertyDefFlags.IncludePropertyContents, (SortKind)(-1));
            }

            return results.GetMultipleRowColumns(0, -1);
        }


        /// <summary>
        /// Add throws on a duplicate name, so returnProps must not repeat a property.
        /// </summary>
        private static Dictionary<string, int> indexOfProp(List<string> props)
        {
            var ret = new Dictionary<string, int>();
            int i = 0;
            foreach (var p in props)
            {
                ret.Add(p, i);
                i++;
            }
            return ret;
        }

        /// <summary>
        /// Search by the provided string at the start of the name, case insensitive search param
        /// </summary>
        private static BCGlobalSearchQuery getDynamicQueryByName(BCRepository repository, string queryname)
        {
            var queries = repository.Environment.GlobalSearchQueries;
            // Prefix match, so "Draw" picks the first saved search whose name starts with it, and
            // list order decides between several matches.
            var ind = queries.ToList().FindIndex(col => col.Name.StartsWith(queryname, StringComparison.InvariantCultureIgnoreCase));

            if (ind < 0)
                return null;

            return queries[ind];
        }

        /// <summary>
        /// Get a property definition by name.
        /// 
        /// Return null if not in repository.
        /// </summary>
        /// <param name="repository"></param>
        /// <param name="propDefFullName"></param>
        /// <returns></returns>
        private static BCPropertyDef getPropDefByName(BCRepository repository, string propDefFullName)
        {
            // Returns null when no property matches, which leaves the search unfiltered.
            return repository.Environment.AllDocumentProperties.FirstOrDefault(p => string.Equals(p.FullName, propDefFullName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Insert by index document property into dictionary.
        /// Used to access by property name indexes.
        /// </summary>
        /// <param name="defs"></param>
        /// <returns></returns>
        private static Dictionary<string, int> indexOfProp(BCCollection<BCPropertyDef> defs)
        {
            var ret = new Dictionary<string, int>();

            int i = 0;
            foreach (BCPropertyDef def in defs)
            {
                // FullName is the key; a property listed twice in the collection would make Add
                // throw.
                ret.Add(def.FullName, i);
                i++;
            }

            return ret;
        }

        /// <summary>
        /// Check if property definition exist.
        /// </summary>
        /// <param name="propdefname"></param>
        /// <param name="PropertyDefDictionary"></param>
        /// <returns></returns>
        private static bool IsValidPropDef(string propdefname, Dictionary<string, BCPropertyDef> PropertyDefDictionary)
        {
            BCPropertyDef returnvalue;
            if (PropertyDefDictionary.TryGetValue(propdefname, out returnvalue))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Create property definition dictionary.
        /// </summary>
        /// <param name="repository"></param>
        /// <returns></returns>
        private static Dictionary<string, BCPropertyDef> createPropDefDictionary(BCRepository repository)
        {
            Dictionary<string, BCPropertyDef> dictionary = new Dictionary<string, BCPropertyDef>();
            foreach (BCPropertyDef current in repository.Environment.AllDocumentProperties)
            {
                // Keys compare case-sensitively, so callers must pass full names with the exact
                // casing.
                dictionary.Add(current.FullName, current);
            }
            return dictionary;
        }

        /// <summary>
        /// Create property definition collection.
        /// </summary>
        /// <param name="repository"></param>
        /// <returns></returns>
        public static BCCollection<BCPropertyDef> CreatePropertyDefCollection(BCRepository repository, List<string> returnProps, string collectionName, Dictionary<string, BCPropertyDef> PropertyDefDictionary)
        {
            BCCollection<BCPropertyDef> collection;

            // Disposing the environment at the end of the block also disposes the object returned
            // by repository.Environment, the same one other helpers read again.
            using (BCEnvironment env = repository.Environment)
            {
                BCCollection<BCPropertyDef> pdc = env.NewStoredPropertyDefCollection(collectionName).PropertyDefs;

                foreach (string propDefName in returnProps)
                {
                    if (PropertyDefDictionary.TryGetValue(propDefName, out var pd))
                    {
                        // Each Add is tried up to five times one second apart; if all five fail
                        // the exception is swallowed and the property is left out.
                        for (int i = 0; i < 5; i++)
                        {
                            try
                            {
                                pdc.Add(pd);
                                break;
                            }
                            catch (Exception)
                            {
                                // i ranges from 0 to 4 inside the loop, so this condition is false
                                // on every pass.
                                if (i.Equals(5))
                                    throw;

                                Thread.Sleep(1000);
                            }
                        }
                    }
                }
                // Columns come out in returnProps order, with unknown names dropped.
                collection = pdc;
            }
            return collection;
        }


    }
}
