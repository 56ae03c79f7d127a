using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using FenveTor.ExplorerServer.Data.Core;
using FenveTor.ExplorerServer.Data.DataTransferObjects;

using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Collections;

using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;

namespace FenveTor.ExplorerServer.Data.Supports
{
    /// <summary>
    /// Reads one column, named by the definition's ColumnAlias, from every row and returns the
    /// values in row order.
    /// </summary>
    internal class PropertyValueExtractor : IResultSetExtractor<List<object>>
    {
        DbPropertyDefinition _propertyDefinition;
        private PropertyValueExtractor(DbPropertyDefinition propertyDefinition)
        {
            _propertyDefinition = propertyDefinition;
        }
        /// <summary>
        /// Yields one entry per row, with null for database NULLs, so the result count always
        /// equals the row count.
        /// </summary>
        public List<object> ExtractData(IDataReader reader)
        {
            List<object> properties = new List<object>();
            while (reader.Read())
            {
                // A single property is to be extracted !
                object prop = null;
                prop = ExtractDataFromReader(reader, _propertyDefinition);
                properties.Add(prop);
            }
            return properties;
        }


        private object ExtractDataFromReader(IDataReader reader, DbPropertyDefinition propertyDefinition)
        {
            object propValue = null;

            // GetOrdinal is evaluated for every row; a missing alias fails here on the first row.
            int ordinal = reader.GetOrdinal(propertyDefinition.ColumnAlias);
            if (reader.IsDBNull(ordinal)) // Return null, if the property value is null
            {
                propValue = null;
            }
            else
            {
                // Extract the property from the reader
                object prop = reader.GetValue(ordinal);

                // Postprocess if required
                if (prop is string)
                {
                    // Trims text values, so padded or whitespace-only strings come back shortened
                    // or empty.
                    prop = ((string)prop + string.Empty).Trim();
                }

                // Special case for Boolean typed properties!!

                // Boolean values may be stored as numbers or text, so they are mapped to a boolean here
                if (propertyDefinition.DataType == DataType.Boolean)
                {
                    prop = GetBooleanData(prop);
                }
                //  Hereby, we got the required property in a postprocessed format!
                propValue = prop;
            }
            return propValue;
        }

        /// <summary>
        /// Maps a stored value to a bool: integers give false for 0 and true otherwise (e.g. "2"
        /// gives true), "true"/"false" text is parsed, and anything else gives null.
        /// </summary>
        private object GetBooleanData(object propValue)
        {
            if (propValue == null || propValue == DBNull.Value)
            {
                return null;
            }

            if (propValue is bool)
            {
                return propValue;
            }
            // True/False stored as numbers: 0 is false, anything else is true
            string strPropValue = propValue.ToString();
            int intPropVal = -1;
            // The integer check runs before the bool check, so "0" and "1" are read as numbers.
            if (int.TryParse(strPropValue, out intPropVal))
            {
                return (intPropVal == 0 ? false : true);
            }

            bool boolPropVal = false;
            if (bool.TryParse(strPropValue, out boolPropVal))
            {
                return boolPropVal;
            }

            return null;
        }

        /// <summary>
        /// Runs the query and copies every extracted value, nulls included, into a new
        /// PropertyValueCollection.
        /// </summary>
        internal static PropertyValueCollection ReadPropertyValues(RelationalBaseDao dao, string commandText, DbParameterCollection parameters, DbPropertyDefinition property)
        {
            PropertyValueCollection properties = new PropertyValueCollection();
            dao.QueryWithResultSetExtractor(CommandType.Text, commandText, new PropertyValueExtractor(property), parameters).ForEach(prop => properties.Items.Add(prop));
            return properties;
        }


    }
}
