/*
 * Lists the mapped portal properties for a given document type ID.
 */
using System;
using System.Collections.Generic;

namespace FenveTor.MeridianToExplorer.Explorer.MeridianCloud.Providers
{
    public interface IPortalPropertyProvider
    {
        List<MappedPortalProperty> GetMappedPortalProperties(System.Guid docTypeId);
    }
}
