namespace IXMEFEN.MeridianEdm.Domain.Facades.Meridian
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Reflection;

    using log4net;

    using IXMEFEN.MeridianEdm.Web.Api.Models.Responses;

    /// <summary>
    /// Provides a set of methods to interact with the navigation views.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class NavigationViewFacade : INavigationViewFacade
    {
        // Fields
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly IEdmConnectionFactory _connection;
        private readonly ILocalizedValuesProvider _localization;

        // Constructors
        public NavigationViewFacade(IEdmConnectionFactory connection, ILocalizedValuesProvider localization)
        {
            _connection = connection;
            _localization = localization;
        }

        // Methods
        /// <summary>
        /// Gets the all navigational views registered in Meridian.
        /// </summary>
        /// <param name="vaultId">The global id of vault.</param>
        /// <param name="updatedSince">Filter of updated since certainly date.</param>
        /// <returns>A list of views.</returns>
        public List<GetViewResponse> GetNavigationViews(string vaultId, DateTime? updatedSince)
        {
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();

            List<GetViewResponse> data = new List<GetViewResponse>();
            // The repository is disposed at the end of this block, so every view lookup and
            // document count must happen inside it.
            using (var bcRepository = _connection.Open(vaultId))
            {
                //// Get all views from Meridian
                FenveTor.IxvoRa.Meridian.Server.BCEnvironment bcEnvironment = bcRepository.Environment;
                FenveTor.IxvoRa.Meridian.Server.BCReadOnlyCollection<FenveTor.IxvoRa.Meridian.Server.BCNavigationView> bcViewObjects = bcEnvironment.AvailableNavigationViews;

                // Views are fetched one by one by their AMID; only those the current user is
                // allowed to see are returned, so the result may be shorter than the collection.
                for (int i = 0; i < bcViewObjects.Count; i++)
                {
                    string bcViewId = bcViewObjects.GetRowAMID(i);

                    FenveTor.IxvoRa.Meridian.Server.BCNavigationView bcView = bcEnvironment.GetNavigationView(bcViewId);
                    if (bcView.IsViewAllowed())
                    {
                        // An empty path counts documents across the whole view; a null
                        // updatedSince applies no date filter.
                        int documentCount = bcView.GetViewDocumentCount(new List<object>(), updatedSince);

                        data.Add(new GetViewResponse
                        {
                            Id = bcView.Name,
                            Name = bcView.DisplayName,
                            DocumentCount = documentCount
                        });
                    }
                }
            }

            // The stopwatch is never stopped, so the logged time covers everything up to this
            // call, including the repository dispose.
            Log.Info("Get all navigation views. " +
                $"Vault: {vaultId}, UpdatedSince: {updatedSince:O}, Count: {data.Count}, " +
                $"TimeSpent: {stopwatch.Elapsed:hh\\:mm\\:ss\\.fff}");

            return data;
        }

        /// <summary>
        /// Gets the items of a navigation view.
        /// </summary>
        /// <param name="vaultId">The global id of vault.</param>
        /// <param name="viewId">The view global id.</param>
        /// <param name="viewPath">The path in the view.</param>
        /// <param name="updatedSince">The filter on updated since certainly date.</param>
        /// <param name="offset">Record offset for pagination.</param>
        /// <param name="limit">Record limit for pagination.</param>
        /// <returns>The view items.</returns>
        public GetViewItemsResponse GetNavigationViewItems(
            string vaultId,
            string viewId,
            List<object> viewPath,
            DateTime? updatedSince,
            int offset,
            int limit)
        {
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();

            // Normalizing before building the log string means null and "\0" segments show as
            // "<NoValue>" and "<EmptyValue>" in logs and errors.
            var normalizedViewPath = NormalizeViewPath(viewPath);
            var viewPathAsString = GetViewPathAsString(normalizedViewPath);

            GetViewItemsResponse response;
            using (var bcRepository = _connection.Open(vaultId))
            {
                var bcView = bcRepository.GetView(viewId, _localization);

                //// Check if viewPath is long
                if (bcView.Levels.Count < normalizedViewPath.Count)
                {
                    throw new ArgumentException(string.Format(_localization.GetString("Error_ArgumentLongViewPath"), viewPathAsString));
                }

                // Offset and limit are passed through unchecked; any range rules are left to the
                // view.
                response = bcView.GetNavigationViewItems(_localization, vaultId, normalizedViewPath, updatedSince, offset, limit);
            }

            Log.Info("Get navigation view items. " +
                $"Vault: {vaultId}, View: {viewId}, ViewPath: {viewPathAsString}, " +
                $"UpdatedSince: {updatedSince:O}, " +
                $"Offset: {offset}, Limit: {limit}, " +
                $"DataCount: {response.Data.Count}, TotalCount: {response.Meta.TotalCount}, " +
                $"TimeSpent: {stopwatch.Elapsed:hh\\:mm\\:ss\\.fff}");

            return response;
        }

        /// <summary>
        /// Gets the items of a navigation view.
        /// </summary>
        /// <param name="vaultId">The global id of vault.</param>
        /// <param name="viewId">The view global id.</param>
        /// <param name="viewPath">The path in the view.</param>
        /// <returns>The view items.</returns>
        public GetViewLevelsResponse GetNavigationViewLevel(string vaultId, string viewId, List<object> viewPath)
        {
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();

            var normalizedViewPath = NormalizeViewPath(viewPath);
            var viewPathAsString = GetViewPathAsString(normalizedViewPath);

            GetViewLevelsResponse response;
            using (var bcRepository = _connection.Open(vaultId))
            {
                var bcView = bcRepository.GetView(viewId, _localization);
                var bcViewLevelCount = bcView.Levels.Count;

                //// Check if viewPath is long
                if (bcViewLevelCount < normalizedViewPath.Count)
                {
                    throw new ArgumentException(string.Format(_localization.GetString("Error_ArgumentLongViewPath"), viewPathAsString));
                }

                // The path length is the index of the next level to list: a path of two values
                // selects Levels[2].
                int currentLevel = normalizedViewPath.Count;
                string currentLevelId = string.Empty;
                string currentLevelName = string.Empty;
                string currentLevelType = string.Empty;

                // When the path already covers every level there is no next level, so Id, Name and
                // Type stay empty strings instead of indexing past the end.
                if (bcViewLevelCount != currentLevel)
                {
                    // Only the first property of a level describes it; a level with no properties
                    // would throw here.
                    var currentProperty = bcView.Levels[currentLevel].Properties[0];
                    currentLevelId = currentProperty.FullName;
                    currentLevelName = currentProperty.DisplayName;
                    currentLevelType = EdmHelpers.MapPropertyType(currentProperty.Type).Name;
                }

                response = new GetViewLevelsResponse
                {
                    Id = currentLevelId,
                    Name = currentLevelName,
                    ViewPath = normalizedViewPath,
                    Type = currentLevelType,
                };
                // Items are read after the level metadata so the response carries both for the
                // same normalized path.
                response.Data = bcView.GetNavigationLevelItems(normalizedViewPath);
            }

            Log.Info("Get navigation view levels. " +
                $"Vault: {vaultId}, View: {viewId}, ViewPath: {viewPathAsString}, " +
                $"DataCount: {response.Data.Count}, " +
                $"TimeSpent: {stopwatch.Elapsed:hh\\:mm\\:ss\\.fff}");

            return response;
        }

        /// <summary>
        /// Gets the view path as string.
        /// </summary>
        /// <param name="viewPath">The view path.</param>
        /// <returns>String representation of view path.</returns>
        private string GetViewPathAsString(List<object> viewPath)
        {
            var viewPathAsString = string.Join(
                "/",
                viewPath.Select(x =>
                {
                    // DBNull marks a missing value (from a null segment) and is kept apart from an
                    // empty string, so the two read differently in the path text.
                    if (x == DBNull.Value)
                    {
                        return "<NoValue>";
                    }

                    var stringValue = Convert.ToString(x);
                    // Example: ["A", "", DBNull] gives "A/<EmptyValue>/<NoValue>".
                    return !string.IsNullOrEmpty(stringValue) ? stringValue : "<EmptyValue>";
                }));

            return viewPathAsString;
        }

        /// <summary>
        /// Normalizes the path by replacing special characters by basic value.
        /// </summary>
        /// <param name="viewPath">The view path.</param>
        /// <returns>Normalized view path.</returns>
        private List<object> NormalizeViewPath(List<object> viewPath)
        {
            // Order matters: "\0" first becomes an empty string, then null becomes DBNull.Value,
            // so a "\0" segment never turns into DBNull. Other values pass through unchanged.
            return viewPath
                .Select(x => x as string == "\0" ? string.Empty : x)
                .Select(x => x ?? DBNull.Value)
                .ToList();
        }
    }
}
