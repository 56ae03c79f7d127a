/*
 * Serializable row of a search grid: a property and its name, a value and operator, a selection
 * flag, an indent level and a conditional operator string.
 */
using System;

namespace IXMEFEN.MeridianEdm.Domain.Models
{
    [Serializable]
    public class GridSearchPropertyState
    {
        public FormSearchPropertyState property { get; set; }

        public string propertyName { get; set; }

        public object value { get; set; }

        public string Operator { get; set; }

        public bool isSelected { get; set; }

        public int indentLevel { get; set; }

        public string condOp { get; set; }
    }
}
