/*
 * Page schema with no members of its own; PageSchemaBase lists it for XML serialization.
 */
using System;

namespace FenveTor.Explorer.Common.BusinessObjects.Layouts.PropertyPages
{
    [Serializable]
    public class AreaItemsPageSchema : PageSchemaBase
    {
        public AreaItemsPageSchema()
            : base()
        {

        }
    }
}
