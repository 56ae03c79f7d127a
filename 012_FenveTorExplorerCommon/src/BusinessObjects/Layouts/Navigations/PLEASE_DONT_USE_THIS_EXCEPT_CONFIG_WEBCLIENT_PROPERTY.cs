using System;

namespace FenveTor.Explorer.Common.BusinessObjects.Layouts.Navigations
{
    /// <summary>
    /// A row of the configuration web client's query editor, stored with a query as it came
    /// from the client.
    /// </summary>
    [Serializable]
    public class PLEASE_DONT_USE_THIS_EXCEPT_CONFIG_WEBCLIENT_PROPERTY
    {
    }

    /// <summary>
    /// A group of rows of the configuration web client's query editor, stored with a query as it
    /// came from the client.
    /// </summary>
    [Serializable]
    public class PLEASE_DONT_USE_THIS_EXCEPT_CONFIG_WEBCLIENT_GROUP
    {
    }
}
