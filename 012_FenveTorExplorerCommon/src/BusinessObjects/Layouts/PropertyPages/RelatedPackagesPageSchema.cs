/*
 * Page schema with no members of its own; all data comes from PageSchemaBase.
 */
using System;

namespace FenveTor.Explorer.Common.BusinessObjects.Layouts.PropertyPages
{
    [Serializable]
    public class RelatedPackagesPageSchema : PageSchemaBase
    {
    }
}
