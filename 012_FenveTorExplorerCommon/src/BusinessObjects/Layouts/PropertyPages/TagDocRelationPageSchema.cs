/*
 * Page schema with no settings; its empty constructor only chains to PageSchemaBase.
 */
using System;

namespace FenveTor.Explorer.Common.BusinessObjects.Layouts.PropertyPages
{
    [Serializable]
    public class TagDocRelationPageSchema : PageSchemaBase
    {
        public TagDocRelationPageSchema()
            : base()
        {

        }
    }
}
