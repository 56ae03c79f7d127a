using System;

namespace FenveTor.Explorer.Common.BusinessObjects.Layouts.PropertyPages
{
    ///<summary>
    /// Nesne otomatik olarak hýzlý arama ekranýnda çalýþtýrýlýyor.
    ///</summary>
    [Serializable]
    public class AutoPageSchema : PageSchemaBase
    {

    }
}
