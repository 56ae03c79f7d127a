/*
 * Area type-to-pages map; TypeName and PropertyPageNames come from TypePropertyPageMap.
 */
using System;

namespace FenveTor.Explorer.Common.BusinessObjects.Layouts.PropertyPages
{
    [Serializable]
    public class AreaTypePropertyPageMap : TypePropertyPageMap
    {
    }
}
