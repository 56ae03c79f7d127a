/*
 * Checks string ids, property names, type names, sort definitions and filter expressions against
 * the definition lists the caller passes in, and throws on the first bad entry where it throws at
 * all. Ids are parsed to int, with -1 standing for empty or unparsable input, and only positive
 * results count as valid. Filter checks walk binary expressions recursively and test the name of
 * each parameter leaf against the property definitions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenveTor.ExplorerServer.Data.DataTransferObjects;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;
using FenveTor.Supports;

namespace FenveTor.ExplorerServer.Data.Common {
    public class DbValidator {

        /// <summary>
        /// Returns -1 for null, empty or non-integer text; "0" and "-5" parse and are returned
        /// unchanged, and it is left to the callers to reject them.
        /// </summary>
        public int GetIntID(string id) {
            int result = -1;

            if (string.IsNullOrEmpty(id)) {
                return -1;
            }

            if (!int.TryParse(id, out result)) {
                return -1;
            }

            return result;
        }

        /// <summary>
        /// For example, "0" gives 0 and "abc" gives -1, and both throw an ArgumentException; "42"
        /// returns 42.
        /// </summary>
        public int GetValidateID(string id) {
            int result = GetIntID(id);
            if (result > 0) {
                return result;
            }

            throw new ArgumentException("id");
        }

        public bool IsValidID(string id) {
            return (GetIntID(id) > 0);
        }

        public bool IsValidProperty(string propertyName, DbPropertyDefinitionCollection propertyDefinitions) {
            return propertyDefinitions.SingleOrDefaultPropertyDefinition(propertyName) != null;
        }

        public bool IsValidDocumentType(string name, List<DbDocType> types) {
            return types.SingleOrDefaultItemType(name) != null;
        }

        public bool IsValidObjectTagType(string name, List<DbObjectTagType> types) {
            return types.SingleOrDefaultItemType(name) != null;
        }

        public bool IsValidAreaType(string name, List<DbAreaType> types) {
            return types.SingleOrDefaultItemType(name) != null;
        }

        public bool IsValidDocumentReferenceType(string name, List<DbDocumentReferenceType> types) {
            // SingleOrDefault throws an InvalidOperationException when more than one type matches
            // the name, instead of returning false.
            return types.SingleOrDefault(p => p.Name.CompareCultureInvariantIgnoreCase(name)) != null;
        }

        public bool IsValidObjectTagReferenceType(string name, List<DbObjectTagReferenceType> types) {
            return types.SingleOrDefault(p => p.Name.CompareCultureInvariantIgnoreCase(name)) != null;
        }

        /// <summary>
        /// Keeps the requested order and throws on the first unknown name. DTO properties and
        /// repeats are skipped, so ["Name", "Name"] yields one definition.
        /// </summary>
        public DbPropertyDefinitionCollection GetResultColumnsFromNames(DbUtil util, DbPropertyDefinitionCollection allPropertyDefinitions, List<string> requestedPropertyNames) {
            DbPropertyDefinitionCollection result = new DbPropertyDefinitionCollection();

            foreach (string propName in requestedPropertyNames) { //lepkedjuk a specialis mezoket
                DbPropertyDefinition pd = null;
                if (!allPropertyDefinitions.TryFindPropertyDefinition(propName, out pd)) {
                    throw new InvalidOperationException(string.Format("Property {0} doesn't exists.", propName));
                }
                //a System. es DtoProperty-ket nem kell lekerdezni
                if (!DbUtil.IsDtoProperty(pd) && !result.ContainsProperty(pd)) {
                    result.Add(pd);
                }
            }

            return result;
        }

        public void ValidatePropertyNames(DbPropertyDefinitionCollection propertyDefinitions, List<string> propertyNames) {
            foreach (string propName in propertyNames) {
                if (!IsValidProperty(propName, propertyDefinitions)) {
                    throw new InvalidOperationException(string.Format("Property {0} is invalid.", propName));
                }
            }
        }

        public void ValidateSortDefinition(DbPropertyDefinitionCollection propertyDefinitions, Explorer.Common.BusinessObjects.SortDefinition sortDefinition) {
            ValidateSortDefinitionCore(propertyDefinitions, sortDefinition);
        }

        protected virtual void ValidateSortDefinitionCore(DbPropertyDefinitionCollection propertyDefinitions, Explorer.Common.BusinessObjects.SortDefinition sortDefinition) {
            // A sort definition without items passes unchecked.
            if (sortDefinition.SortItems == null) return;
            List<string> propertyNames = sortDefinition.SortItems.Select(si => si.PropertyName).ToList();

            ValidatePropertyNames(propertyDefinitions, propertyNames);
        }

        public void ValidateFilter(DbPropertyDefinitionCollection propertyDefinitions, Expression filter) {
            ValidateFilterCore(filter, propertyDefinitions);
        }

        ///<summary>Filter expression-ben szereplo propertyk ellenorzese</summary>
        protected virtual void ValidateFilterCore(Expression filter, DbPropertyDefinitionCollection propertyDefinitions) {
            // Only parameter and binary expressions are inspected; any other expression type
            // passes without a check, and its children are not visited.
            var be = filter as FenveTor.Explorer.Common.BusinessObjects.Expressions.BinaryExpression;
            var pe = filter as FenveTor.Explorer.Common.BusinessObjects.Expressions.ParameterExpression;

            if (pe != null) {
                if (!IsValidProperty(pe.Name, propertyDefinitions)) {
                    throw new InvalidOperationException(string.Format("Property name {0} is invalid.", pe.Name));
                }
            }
            else if (be != null) {
                // The left side is checked first, so the leftmost invalid name is the one
                // reported.
                ValidateFilterCore(be.Left, propertyDefinitions);
                ValidateFilterCore(be.Right, propertyDefinitions);
            }
        }
    }
}
