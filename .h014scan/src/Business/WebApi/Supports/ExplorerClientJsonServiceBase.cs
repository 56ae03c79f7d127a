#region

using FenveTor.Hyperion.LocalDtos;
using FenveTor.Hyperion.Supports;

#endregion

namespace FenveTor.Hyperion.Business.WebApi.Supports
{
    public class ExplorerClientJsonServiceBase : JsonServiceBase
    {
        protected BCExpClientURLSpec GetExplorerContextParam()
        {
            //Wrapper around BC Explorer context (viewState)
            var viewState = Api.GetContextRequestParam("BCEX_GBL_QUERYSTRING", typeof (BCExpClientURLSpec)) as BCExpClientURLSpec;
            if (viewState == null)
            {
                viewState = new BCExpClientURLSpec();
            }
            return viewState;
        }

        protected override void OnBeforeInvokeWebApi(string messageName)
        {
            ExplorerFacade.CheckUserLicensesValidity(false);
        }
    }
}
