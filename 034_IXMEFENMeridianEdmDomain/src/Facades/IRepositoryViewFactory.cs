/*
 * Contract implemented by RepositoryViewFactory: build a view definition for a view id and
 * category, and test a user's access to a view.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.Explorer.Common.BusinessObjects.Layouts;
using IXMEFEN.MeridianEdm.Domain.Models;

namespace IXMEFEN.MeridianEdm.Domain.Facades
{
    public interface IRepositoryViewFactory
    {
        RepositoryViewDefinition GetViewDefinition(string viewId, BusinessObjectCategory mode);
    
      bool HasUserViewAccess(RepositoryView view);
    }
}
