/*
 * Page schema with no settings; its constructor only chains to PageSchemaBase.
 */
using System;

namespace FenveTor.Explorer.Common.BusinessObjects.Layouts.PropertyPages
{
    [Serializable]
    public class SystemPageSchema : PageSchemaBase
    {
        public SystemPageSchema()
            : base()
        {

        }
    }
}
