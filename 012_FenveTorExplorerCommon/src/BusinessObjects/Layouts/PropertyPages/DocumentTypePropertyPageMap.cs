/*
 * Document type-to-pages map; all data comes from TypePropertyPageMap.
 */
using System;

namespace FenveTor.Explorer.Common.BusinessObjects.Layouts.PropertyPages
{
    [Serializable]
    public class DocumentTypePropertyPageMap : TypePropertyPageMap
    {
    }
}
