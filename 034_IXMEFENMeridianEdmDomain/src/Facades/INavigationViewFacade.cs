/*
 * Contract for a vault's navigation views: list the views, read the items under a path of level
 * values, and read the levels at a path.
 */
using System;
using System.Collections.Generic;
using IXMEFEN.MeridianEdm.Web.Api.Models.Responses;

namespace IXMEFEN.MeridianEdm.Domain.Facades
{
    public interface INavigationViewFacade
    {
        List<GetViewResponse> GetNavigationViews(string vaultId, DateTime? updatedSince);
        /// <summary>
        /// offset and limit page the items; updatedSince is optional, as in GetNavigationViews.
        /// </summary>
        GetViewItemsResponse GetNavigationViewItems(string vaultId, string viewId, List<object> viewPath,
          DateTime? updatedSince, int offset, int limit);
        GetViewLevelsResponse GetNavigationViewLevel(string vaultId, string viewId, List<object> viewPath);
    }
}
