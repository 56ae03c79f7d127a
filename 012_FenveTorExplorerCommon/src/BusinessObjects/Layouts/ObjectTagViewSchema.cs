/*
 * Object-tag view schema; every setting and default comes from ViewSchemaBase.
 */
using System;
using FenveTor.Explorer.Common;

namespace FenveTor.Explorer.Common.BusinessObjects.Layouts
{
    [Serializable]
    public class ObjectTagViewSchema : ViewSchemaBase
    {
        public ObjectTagViewSchema()
            : base()
        {

        }
    }
}
