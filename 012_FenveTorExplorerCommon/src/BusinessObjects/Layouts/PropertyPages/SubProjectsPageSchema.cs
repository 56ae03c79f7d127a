/*
 * Page schema whose empty constructor only chains to PageSchemaBase; it adds no settings.
 */
using System;

namespace FenveTor.Explorer.Common.BusinessObjects.Layouts.PropertyPages
{
    [Serializable]
    public class SubProjectsPageSchema : PageSchemaBase
    {
        public SubProjectsPageSchema()
            : base()
        {

        }

    }
}
