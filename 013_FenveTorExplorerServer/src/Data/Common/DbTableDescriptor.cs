using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using FenveTor.ExplorerServer.Data.DataTransferObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;

namespace FenveTor.ExplorerServer.Data.Common
{
    /// <summary>
    /// Descreve as tabelas utilizadas na montagem de uma consulta.
    /// </summary>
    public abstract class DbTableDescriptor
    {
        private List<DbTableDefinition> _allTableDefinitions;

        #region Document tables

        /// <summary>
        /// Gets the document version data table definition.
        /// </summary>
        public abstract DbTableDefinition DocumentRevision { get; }

        /// <summary>
        /// Gets the document data table definition.
        /// </summary>
        public abstract DbTableDefinition Document { get; }

        /// <summary>
        /// Gets the document root folder data table definition.
        /// </summary>
        public abstract DbTableDefinition DocumentRoot { get; }

        /// <summary>
        /// Gets the document list folder data table definition.
        /// </summary>
        public abstract DbTableDefinition DocumentList { get; }

        /// <summary>
        /// Gets the document version custom properties data table definition.
        /// </summary>
        public abstract DbTableDefinition DocumentRevisionCustom { get; }

        /// <summary>
        /// Gets the document version external properties data table definition.
        /// </summary>
        public abstract List<DbTableDefinition> DocumentRevisionExternals { get; }

        /// <summary>
        /// Gets the type data table definition.
        /// </summary>
        public abstract DbTableDefinition DocumentType { get; }

        /// <summary>
        /// Gets the area data table definition.
        /// </summary>
        public abstract DbTableDefinition DocumentArea { get; }

        /// <summary>
        /// Gets the master document data table definition.
        /// </summary>
        public abstract DbTableDefinition DocumentMaster { get; }

        /// <summary>
        /// Gets the locked master document data table definition.
        /// </summary>
        public abstract DbTableDefinition DocumentMasterLocked { get; }

        /// <summary>
        /// Gets the user data table definition.
        /// </summary>
        public abstract DbTableDefinition DocumentCreatedByUser { get; }

        /// <summary>
        /// Gets the user data table definition.
        /// </summary>
        public abstract DbTableDefinition DocumentModifiedByUser { get; }

        /// <summary>
        /// Gets the data import data table definition.
        /// </summary>
        public abstract DbTableDefinition ImportDocument { get; }

        /// <summary>
        /// Gets the data import data table definition.
        /// </summary>
        public abstract DbTableDefinition ImportDocumentRevision { get; }

        /// <summary>
        /// Gets the document revision data import source data table definition.
        /// </summary>
        public abstract DbTableDefinition DocumentImportSource { get; }

        #endregion Document tables

        #region ObjectTag tables

        /// <summary>
        /// Gets the object tag version data table definition.
        /// </summary>
        public abstract DbTableDefinition ObjectTagRevision { get; }

        /// <summary>
        /// Gets the object tag data table definition.
        /// </summary>
        public abstract DbTableDefinition ObjectTag { get; }

        /// <summary>
        /// Gets the object tag root folder data table definition.
        /// </summary>
        public abstract DbTableDefinition ObjectTagRoot { get; }

        /// <summary>
        /// Gets the object tag list folder data table definition.
        /// </summary>
        public abstract DbTableDefinition ObjectTagList { get; }

        /// <summary>
        /// Gets the object tag version full-text indexed data table definition.
        /// </summary>
        public abstract DbTableDefinition ObjectTagRevisionIndexRelation { get; }

        /// <summary>
        /// Gets the object tag version custom properties data table definition.
        /// </summary>
        public abstract DbTableDefinition ObjectTagRevisionCustom { get; }

        /// <summary>
        /// Gets the object tag version external properties data table definition.
        /// </summary>
        public abstract List<DbTableDefinition> ObjectTagRevisionExternals { get; }

        /// <summary>
        /// Gets the type data table definition.
        /// </summary>
        public abstract DbTableDefinition ObjectTagType { get; }

        /// <summary>
        /// Gets the area data table definition.
        /// </summary>
        public abstract DbTableDefinition ObjectTagArea { get; }

        /// <summary>
        /// Gets the master object tag data table definition.
        /// </summary>
        public abstract DbTableDefinition ObjectTagMaster { get; }

        /// <summary>
        /// Gets the user data table definition.
        /// </summary>
        public abstract DbTableDefinition ObjectTagCreatedByUser { get; }

        /// <summary>
        /// Gets the user data table definition.
        /// </summary>
        public abstract DbTableDefinition ObjectTagModifiedByUser { get; }

        /// <summary>
        /// Gets the data import data table definition.
        /// </summary>
        public abstract DbTableDefinition ImportObjectTag { get; }

        /// <summary>
        /// Gets the data import data table definition.
        /// </summary>
        public abstract DbTableDefinition ImportObjectTagRevision { get; }

        /// <summary>
        /// Gets the object tag revision data import source data table definition.
        /// </summary>
        public abstract DbTableDefinition ObjectTagImportSource { get; }

        #endregion

        #region Relation tables

        /// <summary>
        /// Gets the document metadata relation data table definition.
        /// </summary>
        public abstract DbTableDefinition DocumentObjectTagRelation { get; }

        /// <summary>
        /// Gets the document metadata relation data table definition.
        /// </summary>
        public abstract DbTableDefinition ObjectTagDocumentRelation { get; }

        /// <summary>
        /// Gets the document content relation data table definition.
        /// </summary>
        public abstract DbTableDefinition DocumentRevisionContentRelation { get; }

        /// <summary>
        /// Gets the document content full-text relation data table definition.
        /// </summary>
        public abstract DbTableDefinition DocumentRevisionContentIndexRelation { get; }

        /// <summary>
        /// Gets the document full-text relation data table definition.
        /// </summary>
        public abstract DbTableDefinition DocumentRevisionIndexRelation { get; }

        /// <summary>
        /// Gets the document incoming reference data table definition.
        /// </summary>
        public abstract DbTableDefinition DocumentIncomingReference { get; }

        /// <summary>
        /// Gets the document outgoing reference data table definition.
        /// </summary>
        public abstract DbTableDefinition DocumentOutgoingReference { get; }

        /// <summary>
        /// Gets the list processing document relation data table definition.
        /// </summary>
        public abstract DbTableDefinition DocumentProcessingListRelation { get; }

        /// <summary>
        /// Gets the list processing ObjectTag relation data table definition.
        /// </summary>
        public abstract DbTableDefinition ObjectTagProcessingListRelation { get; }


        #endregion

        #region Area tables

        /// <summary>
        /// Gets the area data table definition.
        /// </summary>
        public abstract DbTableDefinition Area { get; }

        /// <summary>
        /// Gets the container custom properties data table definition.
        /// </summary>
        public abstract DbTableDefinition AreaCustom { get; }

        /// <summary>
        /// Gets the data import data table definition.
        /// </summary>
        public abstract DbTableDefinition ImportArea { get; }

        /// <summary>
        /// Gets the container data import source data table definition.
        /// </summary>
        public abstract DbTableDefinition AreaImportSource { get; }

        /// <summary>
        /// Gets the area type data table definition.
        /// </summary>
        public abstract DbTableDefinition AreaType { get; }

        /// <summary>
        /// Gets the user data table definition.
        /// </summary>
        public abstract DbTableDefinition AreaCreatedByUser { get; }

        /// <summary>
        /// Gets the external properties data table definitions.
        /// </summary>
        public abstract List<DbTableDefinition> AreaExternals { get; }

        /// <summary>
        /// Gets the area full-text relation data table definition.
        /// </summary>
        public abstract DbTableDefinition AreaIndexRelation { get; }

        #endregion

        /// <summary>
        /// Gets the collection of data table definitions.
        /// </summary>
        public virtual List<DbTableDefinition> AllTableDefinitions
        {
            get
            {
                // Built once, on first access, and cached. Tables or lists that subclass
                // properties would return later are not reflected here. Access is not
                // synchronized, so two threads reading it first at the same time can each build
                // their own list.
                if (this._allTableDefinitions == null)
                {
                    List<DbTableDefinition> allTables = new List<DbTableDefinition>();
                    // Reflection reads every public instance property, including those of
                    // subclasses. Its order is not guaranteed, so the order of this list should
                    // not be relied on.
                    var props = this.GetType().GetProperties();
                    foreach (PropertyInfo pInfo in props)
                    {
                        // Only properties typed exactly as DbTableDefinition or
                        // List<DbTableDefinition> are collected. A property declared with a
                        // subclass or another collection type is ignored, and null values are
                        // skipped.
                        if (pInfo.PropertyType.Equals(typeof(DbTableDefinition)))
                        {
                            DbTableDefinition table = pInfo.GetValue(this, null) as DbTableDefinition;
                            if (table != null)
                            {
                                allTables.Add(table);
                            }
                        }
                        else if (pInfo.PropertyType.Equals(typeof(List<DbTableDefinition>)))
                        {
                            // Evita a referência circular na propriedade 'AllTableDefinitions'.
                            if (pInfo.Name != "AllTableDefinitions")
                            {
                                // This reads each external-table list getter, so each such list is
                                // fetched once when the cache is built.
                                List<DbTableDefinition> tables = pInfo.GetValue(this, null) as List<DbTableDefinition>;
                                if (tables != null)
                                {
                                    allTables.AddRange(tables);
                                }
                            }
                        }
                    }
                    this._allTableDefinitions = allTables;
                    return this._allTableDefinitions;
                }
                else
                {
                    return this._allTableDefinitions;
                }

            }
        } // AllTableDefinitions



        public virtual List<DbTableDefinition> GetUsedTableCollection(List<DbPropertyDefinition> propertiesUsedInSelect, List<DbPropertyDefinition> propertiesUsedInOrderBy,
            List<DbPropertyDefinition> propertiesUsedInWhere, List<DbTableDefinition> includeTables)
        {
            //pega todas as propriedades usadas em todas as coleções de propriedades
            List<DbPropertyDefinition> allProps = new List<DbPropertyDefinition>();
            // Any of the three property lists may be null and is then skipped. They are merged in
            // the order select, order by, where, which sets the order in which tables are first
            // added.
            if (propertiesUsedInSelect != null)
            {
                propertiesUsedInSelect.ForEach(p => allProps.Add(p));
            }
            if (propertiesUsedInOrderBy != null)
            {
                propertiesUsedInOrderBy.ForEach(p => allProps.Add(p));
            }
            if (propertiesUsedInWhere != null)
            {
                propertiesUsedInWhere.ForEach(p => allProps.Add(p));
            }

            List<DbTableDefinition> tables = new List<DbTableDefinition>();

            // Adiciona as tabelas.
            foreach (DbPropertyDefinition prop in allProps)
            {
                DbTableDefinition table = prop.OwnerTable;
                if (table == null)
                {
                    // Every property used in select, order by or where must have an owner table;
                    // one without it fails the whole call instead of being skipped.
                    throw new ArgumentNullException("OwnerTable");
                }

                // SingleOrDefault throws if two entries match, but the check before every Add
                // keeps names unique under TableNamesAreEqual, so at most one can ever match. The
                // first property that names a table decides which definition object is kept.
                if (tables.SingleOrDefault(dtd => this.TableNamesAreEqual(dtd.TableName, table.TableName)) == null)
                {
                    tables.Add(table);
                }
            }

            // Adiciona as tabelas passadas por parametro e que ainda não foram adicionadas.
            if (includeTables != null)
            {
                foreach (DbTableDefinition table in includeTables)
                {
                    // Include tables are added after the tables found from properties, and only
                    // when no table with an equal name is already present, so a property's owner
                    // table wins over an included one with the same name.
                    if (tables.SingleOrDefault(dtd => this.TableNamesAreEqual(dtd.TableName, table.TableName)) == null)
                    {
                        tables.Add(table);
                    }
                }
            }

            // Dependencies are resolved last, after the include tables are merged, so tables that
            // come only from includeTables also get their dependencies moved to the front.
            this.ResolveDependencies(tables);
            return tables;
        } // GetUsedTableCollection
        #region Custom and external properties

        /// <summary>
        /// Obtém a tabela de propriedades personalizáveis correta para o tipo de item.
        /// </summary>
        /// <param name="propertyItemType">Tipo do item que contém as propriedades.</param>
        public virtual DbTableDefinition GetCustomPropertyTable(BusinessObjectCategory propertyItemType)
        {
            // Only DocumentRevision, ObjectTagRevision and Area have custom property tables; any
            // other category throws NotSupportedException.
            switch (propertyItemType)
            {
                case BusinessObjectCategory.DocumentRevision:
                    return this.DocumentRevisionCustom;

                case BusinessObjectCategory.ObjectTagRevision:
                    return this.ObjectTagRevisionCustom;

                case BusinessObjectCategory.Area:
                    return this.AreaCustom;

                default:
                    throw new NotSupportedException("Unsupported PropertyItemType");
            }

        } // GetCustomPropertyTable

        /// <summary>
        /// Obtém as tabelas de propriedades externas correta para o tipo de item.
        /// </summary>
        /// <param name="propertyItemType">Tipo do item que contém as propriedades.</param>
        public virtual List<DbTableDefinition> GetExternalPropertyTables(BusinessObjectCategory propertyItemType)
        {
            // Uses the same categories as GetCustomPropertyTable. The returned list is the
            // subclass's own list object, so changes made to it by a caller are visible to
            // everyone else who reads it.
            switch (propertyItemType)
            {
                case BusinessObjectCategory.DocumentRevision:
                    return this.DocumentRevisionExternals;

                case BusinessObjectCategory.ObjectTagRevision:
                    return this.ObjectTagRevisionExternals;

                case BusinessObjectCategory.Area:
                    return this.AreaExternals;

                default:
                    throw new NotSupportedException("Unsupported PropertyItemType");
            }

        } // GetExternalPropertyTables

        /// <summary>
        /// Resolve as dependências das tabelas na coleção.
        /// </summary>
        /// <param name="tables">Coleção de tabelas.</param>
        private void ResolveDependencies(List<DbTableDefinition> tables)
        {
            //obtem as tabelas de dependencia que em seguida vao ficar como tabelas principais
            Dictionary<string, DbTableDefinition> dependencies = new Dictionary<string, DbTableDefinition>();
            foreach (DbTableDefinition table in tables)
            {
                foreach (DbTableDefinition dep in table.Dependencies)
                {
                    // Dependencies are keyed by their exact table name, so only the first
                    // definition seen for a name is kept. Only the tables' direct dependencies are
                    // collected; a dependency's own dependencies are not added.
                    if (!dependencies.ContainsKey(dep.TableName))
                    {
                        dependencies.Add(dep.TableName, dep);
                    }
                }
            }

            // remove as tabelas já existentes, as de dependencia serão inseridas no topo da coleção em seguida
            List<string> tableNames = tables.Select(p => p.TableName).ToList();
            foreach (DbTableDefinition dep in dependencies.Values)
            {
                if (!tableNames.Contains(dep.TableName))
                {
                    tableNames.Add(dep.TableName);
                }
                else
                {
                    // há uma ocorrencia da tabela nas que vao ficar no topo
                    // remove para que ela não apareça duplicada apos a insercao das tabelas de dependencia
                    tables.Remove(tables.Find(p => p.TableName == dep.TableName));
                }
                // tabela de dependencia, vai no topo da coleção
                tables.Insert(0, dep);
            }
        }

        #endregion

        /// <summary>
        /// Obtém a tabela que possui a propriedade do sistema nativo.
        /// </summary>
        public DbTableDefinition GetOwnerTableForSystemProperty(string propertyName, string columnName)
        {
            // columnName must contain a '.'. The text before the first dot is the table name, so
            // "[Doc].[Name]" gives "[Doc]". Without a dot, IndexOf returns -1 and Substring throws
            // ArgumentOutOfRangeException, and a null columnName throws before that.
            string tableName = columnName.Substring(0, columnName.IndexOf('.'));
            // The first table whose name matches wins. If none matches, NotSupportedException is
            // thrown carrying the property name.
            foreach (DbTableDefinition table in this.AllTableDefinitions)
            {
                // Pesquisa pelo nome da tabela.
                if (this.TableNamesAreEqual(table.TableName, tableName))
                {
                    return table;
                }
            }
            throw new NotSupportedException(propertyName);
        }

        /// <summary>
        /// Obtém a tabela que possui a propriedade especial externa sendo adicionada na consulta.
        /// </summary>
        /// <param name="externalTableDefinitions">Colecao de tabelas possíveis.</param>
        /// <param name="tableName">Nome da tabela que possui a propriedade.</param>
        public DbTableDefinition GetOwnerTableForExternalProperty(List<DbTableDefinition> externalTableDefinitions, string tableName, string propertyName)
        {
            // The search covers only the list passed in, and the first table with a matching name
            // wins. A null list throws, and no match throws NotSupportedException with the
            // property name.
            foreach (DbTableDefinition table in externalTableDefinitions)
            {
                if (this.TableNamesAreEqual(table.TableName, tableName))
                {
                    return table;
                }
            }
            throw new NotSupportedException(propertyName);
        }

        /// <summary>
        /// Compara se o nome das tabelas são iguais.
        /// </summary>
        /// <param name="firstTableName">Nome da primeira tabela.</param>
        /// <param name="secondTableName">Nome da segunda tabela</param>
        public bool Equal(string firstTableName, string secondTableName)
        {
            // Public entry point to the protected comparison, so callers outside the class match
            // names the same way the lookups here do.
            return this.TableNamesAreEqual(firstTableName, secondTableName);
        }


        /// <summary>
        /// Compara se o nome das tabelas são iguais.
        /// </summary>
        /// <param name="tableName1">Nome da primeira tabela.</param>
        /// <param name="tableName2">Nome da segunda  tabela.</param>
        protected virtual bool TableNamesAreEqual(string tableName1, string tableName2)
        {
            // Remove os símbolos opcionais "[" e "]" na comparação dos nomes.
            tableName1 = tableName1.Trim().Replace("[", string.Empty).Replace("]", string.Empty);
            tableName2 = tableName2.Trim().Replace("[", string.Empty).Replace("]", string.Empty);

            return tableName1.Equals(tableName2, StringComparison.OrdinalIgnoreCase);
        }
    }
}
