using System;

namespace FenveTor.Explorer.Common.BusinessObjects.Layouts.Commands
{
    /// <summary>
    /// A named value, such as a command parameter.
    /// </summary>
    [Serializable]
    public class NameValuePair
    {
        public string Name { get; set; }

        public object Value { get; set; }
    }
}
