/*
 * Serializable description of one search form property: name, display text, data type, default
 * expression, default and autocomplete flags, and the UI value as an untyped object.
 */
using System;

namespace IXMEFEN.MeridianEdm.Domain.Models
{
    [Serializable]
    public class FormSearchPropertyState
    {
        public bool allowAutoComplete { get; set; }

        public string dataType { get; set; }

        public string defExpression { get; set; }

        public string display { get; set; }

        public bool isDefault { get; set; }

        public string name { get; set; }

        public object UIValue { get; set; }
    }
}
