/*
 * Describes, for the SQL layer, how each logical table of the document, object tag and area models
 * is reached in a query: a table alias, the FROM text behind it, the join condition, and the
 * tables that must already be joined. Most definitions are fixed literals; each one with a join
 * condition names a parent table, so the parents form chains that lead back to DocumentRevision,
 * ObjectTagRevision or Area. The three externals properties instead read extra definitions from
 * definition tables in the database at every access. Each row read there becomes a definition hung
 * under the matching custom table. These reads run in a new committed transaction whenever an
 * ambient transaction context exists.
 */
using FenveTor.ExplorerServer.Data.Common;
using FenveTor.ExplorerServer.Data.DataTransferObjects;
using System.Collections.Generic;
using System.Data;

namespace FenveTor.ExplorerServer.Data.Sql.Common
{
    /// <summary>
    /// TableName is the alias that other definitions' Relation strings refer to. UnderlyingName is
    /// the text placed in the FROM clause, and may add "AS alias" when the alias differs from the
    /// real table. Dependencies lists the definitions whose aliases the Relation uses.
    /// </summary>
    public sealed class SqlTableDescriptor : DbTableDescriptor
    {
        /// <summary>
        /// Supplies the transaction manager, the command factory and the column reader used by the
        /// three externals lookups.
        /// </summary>
        private SqlUtil _util;

        /// <summary>
        /// The given util is stored as is; only the externals properties and ExtractTableDefinition
        /// use it.
        /// </summary>
        public SqlTableDescriptor(SqlUtil util)
        {
            _util = util;
        }

        /// <summary>
        /// One of the three roots: it has a null Relation and no dependencies, and every
        /// document-side chain ends here.
        /// </summary>
        public override DbTableDefinition DocumentRevision
        {
            get
            {
                // A fresh object is built on every get, and dependent getters call this one.
                // Callers therefore never share instances, and changing one returned definition
                // affects no other.
                return new DbTableDefinition
                {
                    TableName = "DOCUMENTREVISION",
                    UnderlyingName = "DOCUMENTREVISION",
                    Relation = null
                };
            }
        }

        /// <summary>
        /// The bracketed UnderlyingName is a SQL Server delimited identifier. The join matches each
        /// revision row to the DOCUMENT row whose ID equals its DOCUMENTID.
        /// </summary>
        public override DbTableDefinition Document
        {
            get 
            {
                return new DbTableDefinition
                {
                    TableName = "DOCUMENT",
                    UnderlyingName = "[DOCUMENT]",
                    Relation = "DOCUMENTREVISION.DOCUMENTID = [DOCUMENT].ID",
                    Dependencies = 
                    {   
                        DocumentRevision
                    }
                };
            }
        }

        /// <summary>
        /// Tracing the chain: reading DocumentRoot builds DocumentRoot, then Document, then
        /// DocumentRevision, which is three new objects. The Relation uses the [DOCUMENT] alias, so
        /// Document must be joined first.
        /// </summary>
        public override DbTableDefinition DocumentRoot
        {
            get 
            {
                return new DbTableDefinition
                {
                    TableName = "DOCUMENTROOT",
                    UnderlyingName = "DOCUMENTROOT",
                    Relation = "[DOCUMENT].DOCUMENTROOTID = [DOCUMENTROOT].ID",
                    Dependencies = 
                    {   
                        Document
                    }
                };
            }
        }

        /// <summary>
        /// Aliases the processing-list link table as DOCUMENTLIST and joins it through DOCUMENT.ID.
        /// DocumentProcessingListRelation joins the same table under its own name through
        /// DOCUMENTREVISION.DocumentID instead, and that form needs no Document join.
        /// </summary>
        public override DbTableDefinition DocumentList
        {
            get 
            {
                return new DbTableDefinition
                {
                    TableName = "DOCUMENTLIST",
                    UnderlyingName = "LnkProcessingListDocument AS DOCUMENTLIST",
                    Relation = "DOCUMENT.ID = DOCUMENTLIST.DocumentID",
                    Dependencies = 
                    {   
                        Document
                    }
                };
            }
        }

        /// <summary>
        /// Also serves as the parent of every definition returned by DocumentRevisionExternals.
        /// </summary>
        public override DbTableDefinition DocumentRevisionCustom
        {
            get { return new DbTableDefinition { TableName = "DOCUMENTREVISIONCUSTOM", UnderlyingName = "DOCUMENTREVISIONCUSTOM", Relation = "DOCUMENTREVISION.ID = DOCUMENTREVISIONCUSTOM.DOCUMENTREVISIONID", Dependencies = { DocumentRevision } }; }
        }

        /// <summary>
        /// Queries the database on each access and keeps no cache. A caller that reads this
        /// property twice runs the query twice and gets two separate lists.
        /// </summary>
        public override List<DbTableDefinition> DocumentRevisionExternals
        {
            get
            {
                // The column order here must match the ordinals 0, 1 and 2 read in
                // ExtractTableDefinition. Reordering the SELECT would put values into the wrong
                // properties.
                string tableDescriptorCommand = " SELECT [TableName],[UnderlyingName],[Relation] "
                                              + " FROM [DocumentTableDefinition] ";

                // With an ambient context, the lookup gets its own transaction. Without one, the
                // command runs with no transaction begun here.
                if (_util.TransactionManager.HasTransactionContext)
                {
                    var explorerDatabaseDescriptor = this._util.TransactionManager.AmbientDbConfiguration;
                    // The new transaction reuses the ambient database configuration at
                    // ReadCommitted with the RequiredNew specification. It is committed only after
                    // the rows are read. If the read throws, the using block disposes the
                    // transaction without committing it.
                    using (var transaction = this._util.TransactionManager.BeginTransaction(explorerDatabaseDescriptor, IsolationLevel.ReadCommitted, Data.Transactions.TransactionSpecifications.RequiredNew))
                    {
                        var result = this.ExecuteCommandToGetDocTableDefinitions(tableDescriptorCommand);
                        transaction.Commit();
                        return result;
                    }
                }
                else
                    return this.ExecuteCommandToGetDocTableDefinitions(tableDescriptorCommand);
            }
        }

        /// <summary>
        /// Turns the current reader row into one definition. Column 0 becomes TableName, 1 becomes
        /// UnderlyingName and 2 becomes Relation. The dependency passed in is added as the single
        /// parent, so every externally defined table hangs under a custom table.
        /// </summary>
        private DbTableDefinition ExtractTableDefinition(IDataReader dataReader,
            DbTableDefinition dependencyTable)
        {
            // Each value is read with an empty-string default and then trimmed. For example, a
            // stored TableName of "MYTABLE   " comes out as "MYTABLE", so padded values still
            // match aliases used in Relation strings.
            DbTableDefinition table = new DbTableDefinition
            {
                TableName = _util.GetString(dataReader, 0, "").Trim(),
                UnderlyingName = _util.GetString(dataReader, 1, "").Trim(),
                Relation = _util.GetString(dataReader, 2, "").Trim(),
                Dependencies =
                    {
                        dependencyTable
                    }
            };
            return table;
        }

        /// <summary>
        /// Runs the given text and maps each row. An empty result set gives an empty list.
        /// DocumentRevisionCustom is read once per row, so each row gets its own parent object, and
        /// beneath it its own DocumentRevision.
        /// </summary>
        private List<DbTableDefinition> ExecuteCommandToGetDocTableDefinitions(string commandText)
        {
            var result = new List<DbTableDefinition>();
            using (var dbCommand = this._util.CreateCommand())
            {
                dbCommand.CommandType = CommandType.Text;
                dbCommand.CommandText = commandText;
                // The reader walks the rows forward only. Each definition is built while its row
                // is current.
                using (var dataReader = dbCommand.ExecuteReader())
                {
                    try
                    {
                        while (dataReader.Read())
                            result.Add(this.ExtractTableDefinition(dataReader, this.DocumentRevisionCustom));
                    }
                    finally
                    {
                        // Closes the reader even when mapping a row throws. The enclosing using
                        // disposes the reader afterwards as well.
                        if (dataReader != null)
                            dataReader.Close();
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Same steps as the document variant. The only difference is the parent: every row here is
        /// hung under ObjectTagRevisionCustom.
        /// </summary>
        private List<DbTableDefinition> ExecuteCommandToGetOTTableDefinitions(string commandText)
        {
            var result = new List<DbTableDefinition>();
            using (var dbCommand = this._util.CreateCommand())
            {
                dbCommand.CommandType = CommandType.Text;
                dbCommand.CommandText = commandText;
                using (var dataReader = dbCommand.ExecuteReader())
                {
                    try
                    {
                        while (dataReader.Read())
                            result.Add(this.ExtractTableDefinition(dataReader, this.ObjectTagRevisionCustom));
                    }
                    finally
                    {
                        if (dataReader != null)
                            dataReader.Close();
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Joins the type row through the revision's DOCUMENTTYPEID, so it needs DocumentRevision
        /// rather than Document.
        /// </summary>
        public override DbTableDefinition DocumentType
        {
            get { return new DbTableDefinition { TableName = "DOCUMENTTYPE", UnderlyingName = "DOCUMENTTYPE", Relation = "DOCUMENTREVISION.DOCUMENTTYPEID = DOCUMENTTYPE.ID", Dependencies = { DocumentRevision } }; }
        }

        /// <summary>
        /// Aliases AREA as DOCUMENTAREA. This keeps a document's area separate from the AREA root
        /// alias and from DOCUMENTMASTERLOCKED, which also reads AREA. The Relation reaches the
        /// area through the document's AREAID.
        /// </summary>
        public override DbTableDefinition DocumentArea
        {
            get
            {
                return new DbTableDefinition
                {
                    TableName = "DOCUMENTAREA",
                    UnderlyingName = "[AREA] AS DOCUMENTAREA",
                    Relation = "[Document].AREAID = DOCUMENTAREA.ID",
                    Dependencies = 
                    {   
                        Document
                    }
                };
            }
        }

        /// <summary>
        /// Joins the area-document relation table on its ProjectCopyID, matched against the
        /// document's ID.
        /// </summary>
        public override DbTableDefinition DocumentMaster
        {
            get
            {
                return new DbTableDefinition
                {
                    TableName = "DOCUMENTMASTER",
                    UnderlyingName = "[AreaDocumentRelation] AS DOCUMENTMASTER",
                    Relation = "[Document].ID = DOCUMENTMASTER.ProjectCopyID",
                    Dependencies = 
                    {   
                        Document
                    }
                };
            }
        }

        /// <summary>
        /// A second alias of AREA, joined through the document's LockAreaID. The distinct alias
        /// lets this join sit in the same query as DocumentArea without a name clash.
        /// </summary>
        public override DbTableDefinition DocumentMasterLocked
        {
            get
            {
                return new DbTableDefinition
                {
                    TableName = "DOCUMENTMASTERLOCKED",
                    UnderlyingName = "[AREA] AS DOCUMENTMASTERLOCKED",
                    Relation = "[Document].LockAreaID = DOCUMENTMASTERLOCKED.ID",
                    Dependencies = 
                    {   
                        Document
                    }
                };
            }
        }

        /// <summary>
        /// USER is a reserved word in SQL Server, so the table name is bracketed. Each user role
        /// gets its own alias so that the creator and the modifier can both be joined at once.
        /// </summary>
        public override DbTableDefinition DocumentCreatedByUser
        {
            get
            {
                return new DbTableDefinition
                {
                    TableName = "DOCUMENTCREATEDBYUSER",
                    UnderlyingName = "[USER] AS DOCUMENTCREATEDBYUSER",
                    Relation = "[DOCUMENTREVISION].CREATEDBYUSERID = DOCUMENTCREATEDBYUSER.ID",
                    Dependencies = 
                    {   
                        DocumentRevision
                    }
                };
            }
        }

        /// <summary>
        /// Same USER table as the creator join, matched on MODIFIEDBYUSERID under a separate alias.
        /// </summary>
        public override DbTableDefinition DocumentModifiedByUser
        {
            get
            {
                return new DbTableDefinition
                {
                    TableName = "DOCUMENTMODIFIEDBYUSER",
                    UnderlyingName = "[USER] AS DOCUMENTMODIFIEDBYUSER",
                    Relation = "[DOCUMENTREVISION].MODIFIEDBYUSERID = DOCUMENTMODIFIEDBYUSER.ID",
                    Dependencies = 
                    {   
                        DocumentRevision
                    }
                };
            }
        }

        /// <summary>
        /// Matched on equal IDs, so an import row shares its ID with the DOCUMENT row it belongs
        /// to.
        /// </summary>
        public override DbTableDefinition ImportDocument
        {
            get { return new DbTableDefinition { TableName = "IMPORTDOCUMENT", UnderlyingName = "IMPORTDOCUMENT", Relation = "[DOCUMENT].ID = IMPORTDOCUMENT.ID", Dependencies = { Document } }; }
        }

        /// <summary>
        /// The revision-level counterpart, matched on equal IDs with DOCUMENTREVISION.
        /// </summary>
        public override DbTableDefinition ImportDocumentRevision
        {
            get { return new DbTableDefinition { TableName = "IMPORTDOCUMENTREVISION", UnderlyingName = "IMPORTDOCUMENTREVISION", Relation = "[DOCUMENTREVISION].ID = IMPORTDOCUMENTREVISION.ID", Dependencies = { DocumentRevision } }; }
        }

        /// <summary>
        /// Aliases IMPORTSOURCE and reaches it through the document's IMPORTSOURCEID.
        /// </summary>
        public override DbTableDefinition DocumentImportSource
        {
            get
            {
                return new DbTableDefinition
                {
                    TableName = "DOCUMENTIMPORTSOURCE",
                    UnderlyingName = "IMPORTSOURCE AS DOCUMENTIMPORTSOURCE",
                    Relation = "[DOCUMENT].IMPORTSOURCEID = DOCUMENTIMPORTSOURCE.ID",
                    Dependencies = 
                    {   
                        Document
                    }
                };
            }
        }

        /// <summary>
        /// The root of the object tag chains: it has a null Relation and no dependencies, like
        /// DocumentRevision on the document side.
        /// </summary>
        public override DbTableDefinition ObjectTagRevision
        {
            get
            {
                return new DbTableDefinition
                {
                    TableName = "OBJECTTAGREVISION",
                    UnderlyingName = "OBJECTTAGREVISION",
                    Relation = null
                };
            }
        }

        /// <summary>
        /// Mirrors Document: each tag revision is matched to the tag whose ID equals its
        /// ObjectTagID.
        /// </summary>
        public override DbTableDefinition ObjectTag
        {
            get 
            {
                return new DbTableDefinition
                {
                    TableName = "ObjectTag",
                    UnderlyingName = "[ObjectTag]",
                    Relation = "ObjectTagREVISION.ObjectTagID = [ObjectTag].ID",
                    Dependencies = 
                    {   
                        ObjectTagRevision
                    }
                };
            }
        }

        /// <summary>
        /// Index rows are matched to their revision through OBJECTTAGREVISIONID.
        /// </summary>
        public override DbTableDefinition ObjectTagRevisionIndexRelation
        {
            get
            {
                return new DbTableDefinition
                {
                    TableName = "OBJECTTAGREVISIONINDEX",
                    UnderlyingName = "OBJECTTAGREVISIONINDEX",
                    Relation = "OBJECTTAGREVISIONINDEX.OBJECTTAGREVISIONID = OBJECTTAGREVISION.ID",
                    Dependencies = 
                    {   
                        ObjectTagRevision
                    }
                };
            }
        }

        /// <summary>
        /// The chain built on each read is ObjectTagRoot, then ObjectTag, then ObjectTagRevision.
        /// </summary>
        public override DbTableDefinition ObjectTagRoot
        {
            get 
            {
                return new DbTableDefinition
                {
                    TableName = "ObjectTagROOT",
                    UnderlyingName = "ObjectTagROOT",
                    Relation = "[ObjectTag].ObjectTagROOTID = [ObjectTagROOT].ID",
                    Dependencies = 
                    {   
                        ObjectTag
                    }
                };
            }
        }

        /// <summary>
        /// The tag counterpart of DocumentList. It aliases the tag processing-list link table and
        /// joins it through OBJECTTAG.ID, so ObjectTag must be present.
        /// </summary>
        public override DbTableDefinition ObjectTagList
        {
            get 
            {
                return new DbTableDefinition
                {
                    TableName = "OBJECTTAGLIST",
                    UnderlyingName = "LnkProcessingListObjectTag AS OBJECTTAGLIST",
                    Relation = "OBJECTTAG.ID = OBJECTTAGLIST.ObjectTagID",
                    Dependencies = 
                    {   
                        ObjectTag
                    }
                };
            }
        }

        /// <summary>
        /// Also serves as the parent of every definition returned by ObjectTagRevisionExternals.
        /// </summary>
        public override DbTableDefinition ObjectTagRevisionCustom
        {
            get { return new DbTableDefinition { TableName = "ObjectTagREVISIONCUSTOM", UnderlyingName = "ObjectTagREVISIONCUSTOM", Relation = "ObjectTagREVISION.ID = ObjectTagREVISIONCUSTOM.ObjectTagREVISIONID", Dependencies = { ObjectTagRevision } }; }
        }

        /// <summary>
        /// Follows the same transaction rules as DocumentRevisionExternals, but reads
        /// ObjectTagTableDefinition and maps rows under ObjectTagRevisionCustom.
        /// </summary>
        public override List<DbTableDefinition> ObjectTagRevisionExternals
        {
            get
            {
                string tableDescriptorCommand = " SELECT [TableName],[UnderlyingName],[Relation] "
                                              + " FROM [ObjectTagTableDefinition]";

                if (_util.TransactionManager.HasTransactionContext)
                {
                    var explorerDatabaseDescriptor = this._util.TransactionManager.AmbientDbConfiguration;
                    using (var transaction = this._util.TransactionManager.BeginTransaction(explorerDatabaseDescriptor, IsolationLevel.ReadCommitted, Data.Transactions.TransactionSpecifications.RequiredNew))
                    {
                        var result = this.ExecuteCommandToGetOTTableDefinitions(tableDescriptorCommand);
                        transaction.Commit();
                        return result;
                    }
                }
                else
                    return this.ExecuteCommandToGetOTTableDefinitions(tableDescriptorCommand);
            }
        }

        /// <summary>
        /// Joined from the revision's ObjectTagTYPEID, so it depends on ObjectTagRevision.
        /// </summary>
        public override DbTableDefinition ObjectTagType
        {
            get { return new DbTableDefinition { TableName = "ObjectTagTYPE", UnderlyingName = "ObjectTagTYPE", Relation = "ObjectTagREVISION.ObjectTagTYPEID = ObjectTagTYPE.ID", Dependencies = { ObjectTagRevision } }; }
        }

        /// <summary>
        /// Aliases AREA for a tag's area, reached through the tag's AREAID.
        /// </summary>
        public override DbTableDefinition ObjectTagArea
        {
            get
            {
                return new DbTableDefinition
                {
                    TableName = "OBJECTTAGAREA",
                    UnderlyingName = "[AREA] AS OBJECTTAGAREA",
                    Relation = "[OBJECTTAG].AREAID = OBJECTTAGAREA.ID",
                    Dependencies = 
                    {   
                        ObjectTag
                    }
                };
            }
        }

        /// <summary>
        /// Joins the area-tag relation table on ProjectCopyID, matched against the tag's ID.
        /// </summary>
        public override DbTableDefinition ObjectTagMaster
        {
            get
            {
                return new DbTableDefinition
                {
                    TableName = "OBJECTTAGMASTER",
                    UnderlyingName = "[AreaObjectTagRelation] AS OBJECTTAGMASTER",
                    Relation = "[ObjectTag].ID = OBJECTTAGMASTER.ProjectCopyID",
                    Dependencies = 
                    {   
                        ObjectTag
                    }
                };
            }
        }

        /// <summary>
        /// Another alias of the bracketed USER table, matched on the tag revision's
        /// CREATEDBYUSERID.
        /// </summary>
        public override DbTableDefinition ObjectTagCreatedByUser
        {
            get
            {
                return new DbTableDefinition
                {
                    TableName = "ObjectTagCREATEDBYUSER",
                    UnderlyingName = "[USER] AS ObjectTagCREATEDBYUSER",
                    Relation = "[ObjectTagREVISION].CREATEDBYUSERID = ObjectTagCREATEDBYUSER.ID",
                    Dependencies = 
                    {   
                        ObjectTagRevision
                    }
                };
            }
        }

        /// <summary>
        /// Another alias of the bracketed USER table, matched on the tag revision's
        /// MODIFIEDBYUSERID.
        /// </summary>
        public override DbTableDefinition ObjectTagModifiedByUser
        {
            get
            {
                return new DbTableDefinition
                {
                    TableName = "ObjectTagMODIFIEDBYUSER",
                    UnderlyingName = "[USER] AS ObjectTagMODIFIEDBYUSER",
                    Relation = "[ObjectTagREVISION].MODIFIEDBYUSERID = ObjectTagMODIFIEDBYUSER.ID",
                    Dependencies = 
                    {   
                        ObjectTagRevision
                    }
                };
            }
        }

        /// <summary>
        /// Matched on equal IDs with the ObjectTag row.
        /// </summary>
        public override DbTableDefinition ImportObjectTag
        {
            get { return new DbTableDefinition { TableName = "IMPORTObjectTag", UnderlyingName = "IMPORTObjectTag", Relation = "[ObjectTag].ID = IMPORTObjectTag.ID", Dependencies = { ObjectTag } }; }
        }

        /// <summary>
        /// Matched on equal IDs with the tag revision row.
        /// </summary>
        public override DbTableDefinition ImportObjectTagRevision
        {
            get { return new DbTableDefinition { TableName = "IMPORTObjectTagREVISION", UnderlyingName = "IMPORTObjectTagREVISION", Relation = "[ObjectTagREVISION].ID = IMPORTObjectTagREVISION.ID", Dependencies = { ObjectTagRevision } }; }
        }

        /// <summary>
        /// The alias follows the table name without AS. SQL accepts a table alias in either form,
        /// so this aliases the same way as the AS forms elsewhere.
        /// </summary>
        public override DbTableDefinition ObjectTagImportSource
        {
            get
            {
                return new DbTableDefinition
                {
                    TableName = "ObjectTagIMPORTSOURCE",
                    UnderlyingName = "IMPORTSOURCE ObjectTagIMPORTSOURCE",
                    Relation = "[ObjectTag].IMPORTSOURCEID = ObjectTagIMPORTSOURCE.ID",
                    Dependencies = 
                    {   
                        ObjectTag
                    }
                };
            }
        }

        /// <summary>
        /// The document-tag relation table is aliased twice. This alias is entered from the
        /// document side through DOCUMENTREVISIONID, and TAGDOCRELATION is entered from the tag
        /// side.
        /// </summary>
        public override DbTableDefinition DocumentObjectTagRelation
        {
            get
            {
                return new DbTableDefinition
                {
                    TableName = "DOCTAGRELATION",
                    UnderlyingName = "DOCUMENTOBJECTTAGRELATION AS DOCTAGRELATION",
                    Relation = "DOCTAGRELATION.DOCUMENTREVISIONID = DOCUMENTREVISION.ID",
                    Dependencies = 
                    {   
                        DocumentRevision
                    }
                };
            }
        }

        /// <summary>
        /// Enters the same relation table from the tag side, through OBJECTTAGREVISIONID.
        /// </summary>
        public override DbTableDefinition ObjectTagDocumentRelation
        {
            get
            {
                return new DbTableDefinition
                {
                    TableName = "TAGDOCRELATION",
                    UnderlyingName = "DOCUMENTOBJECTTAGRELATION AS TAGDOCRELATION",
                    Relation = "TAGDOCRELATION.OBJECTTAGREVISIONID = OBJECTTAGREVISION.ID",
                    Dependencies = 
                    {   
                        ObjectTagRevision
                    }
                };
            }
        }

        /// <summary>
        /// The link table between revisions and content. DocumentRevisionContentIndexRelation
        /// depends on it.
        /// </summary>
        public override DbTableDefinition DocumentRevisionContentRelation
        {
            get
            {
                return new DbTableDefinition
                {
                    TableName = "LNKDOCUMENTREVISIONCONTENT",
                    UnderlyingName = "LNKDOCUMENTREVISIONCONTENT",
                    Relation = "LNKDOCUMENTREVISIONCONTENT.DOCUMENTREVISIONID = DOCUMENTREVISION.ID",
                    Dependencies = 
                    {   
                        DocumentRevision
                    }
                };
            }
        }

        /// <summary>
        /// The relation refers to LNKDOCUMENTREVISIONCONTENT, so DocumentRevisionContentRelation is
        /// listed as the dependency and is joined before this table.
        /// </summary>
        public override DbTableDefinition DocumentRevisionContentIndexRelation
        {
            get
            {
                // Because DocumentRevisionContentRelation itself depends on DocumentRevision, each
                // read here builds a three-level chain.
                return new DbTableDefinition
                {
                    TableName = "DOCUMENTREVISIONCONTENTINDEX",
                    UnderlyingName = "DOCUMENTREVISIONCONTENTINDEX",
                    Relation = "DOCUMENTREVISIONCONTENTINDEX.DOCUMENTREVISIONCONTENTID = LNKDOCUMENTREVISIONCONTENT.DOCUMENTREVISIONCONTENTID",
                    Dependencies = 
                    {   
                        DocumentRevisionContentRelation
                    }
                };
            }
        }

        /// <summary>
        /// Revision index rows are matched through DOCUMENTREVISIONID.
        /// </summary>
        public override DbTableDefinition DocumentRevisionIndexRelation
        {
            get
            {
                return new DbTableDefinition
                {
                    TableName = "DOCUMENTREVISIONINDEX",
                    UnderlyingName = "DOCUMENTREVISIONINDEX",
                    Relation = "DOCUMENTREVISIONINDEX.DOCUMENTREVISIONID = DOCUMENTREVISION.ID",
                    Dependencies = 
                    {   
                        DocumentRevision
                    }
                };
            }
        }

        /// <summary>
        /// DOCUMENTREFERENCE is used under two aliases. This one matches references whose TARGETID
        /// is the current revision, meaning references pointing at it.
        /// </summary>
        public override DbTableDefinition DocumentIncomingReference
        {
            get
            {
                return new DbTableDefinition
                {
                    TableName = "DOCUMENTINCOMINGREFERENCE",
                    UnderlyingName = "DOCUMENTREFERENCE AS DOCUMENTINCOMINGREFERENCE",
                    Relation = "DOCUMENTREVISION.ID = DOCUMENTINCOMINGREFERENCE.TARGETID",
                    Dependencies = 
                    {   
                        DocumentRevision
                    }
                };
            }
        }

        /// <summary>
        /// The other alias of DOCUMENTREFERENCE, matched on SOURCEID, meaning references leaving
        /// the current revision.
        /// </summary>
        public override DbTableDefinition DocumentOutgoingReference
        {
            get
            {
                return new DbTableDefinition
                {
                    TableName = "DOCUMENTOUTGOINGREFERENCE",
                    UnderlyingName = "DOCUMENTREFERENCE AS DOCUMENTOUTGOINGREFERENCE",
                    Relation = "DOCUMENTREVISION.ID = DOCUMENTOUTGOINGREFERENCE.SOURCEID",
                    Dependencies = 
                    {   
                        DocumentRevision
                    }
                };
            }
        }

        /// <summary>
        /// Uses the link table under its real name. It joins through DOCUMENTREVISION.DocumentID,
        /// so only the revision root is needed, not Document.
        /// </summary>
        public override DbTableDefinition DocumentProcessingListRelation
        {
            get
            {
                return new DbTableDefinition
                {
                    TableName = "LnkProcessingListDocument",
                    UnderlyingName = "LnkProcessingListDocument",
                    Relation = "LnkProcessingListDocument.DocumentID = DOCUMENTREVISION.DocumentID",
                    Dependencies = 
                    {   
                        DocumentRevision
                    }
                };
            }
        }

        /// <summary>
        /// The tag counterpart. It joins through OBJECTTAGREVISION.ObjectTagID, so only the tag
        /// revision root is needed.
        /// </summary>
        public override DbTableDefinition ObjectTagProcessingListRelation
        {
            get
            {
                return new DbTableDefinition
                {
                    TableName = "LnkProcessingListObjectTag",
                    UnderlyingName = "LnkProcessingListObjectTag",
                    Relation = "LnkProcessingListObjectTag.ObjectTagID = OBJECTTAGREVISION.ObjectTagID",
                    Dependencies = 
                    {   
                        ObjectTagRevision
                    }
                };
            }
        }

        /// <summary>
        /// The root of the area chains. It has no dependencies, and its Relation is an empty string
        /// rather than null.
        /// </summary>
        public override DbTableDefinition Area
        {
            get
            {
                return new DbTableDefinition
                {
                    TableName = "AREA",
                    UnderlyingName = "AREA",
                    Relation = string.Empty
                };
            }
        }

        public override DbTableDefinition ImportArea
        {
            // Matched on equal IDs with the AREA row.
            get { return new DbTableDefinition { TableName = "IMPORTAREA", UnderlyingName = "IMPORTAREA", Relation = "AREA.ID = IMPORTAREA.ID", Dependencies = { Area } }; }
        }

        public override DbTableDefinition AreaImportSource
        {
            get
            {
                // Aliases IMPORTSOURCE without AS and reaches it through the area's
                // IMPORTSOURCEID.
                return new DbTableDefinition
                {
                    TableName = "AREAIMPORTSOURCE",
                    UnderlyingName = "IMPORTSOURCE AREAIMPORTSOURCE",
                    Relation = "AREA.IMPORTSOURCEID = AREAIMPORTSOURCE.ID",
                    Dependencies = 
                    {   
                        Area
                    }
                };
            }
        }

        public override DbTableDefinition AreaCustom
        {
            // Also serves as the parent of every definition returned by AreaExternals.
            get { return new DbTableDefinition { TableName = "AREACUSTOM", UnderlyingName = "AREACUSTOM", Relation = "AREA.ID = AREACUSTOM.AREAID", Dependencies = { Area } }; }
        }

        public override DbTableDefinition AreaType
        {
            // Reached through the area's AREATYPEID.
            get { return new DbTableDefinition { TableName = "AREATYPE", UnderlyingName = "AREATYPE", Relation = "AREA.AREATYPEID = AREATYPE.ID", Dependencies = { Area } }; }
        }

        public override DbTableDefinition AreaCreatedByUser
        {
            get
            {
                // Another alias of the bracketed USER table, reached through the area's
                // CREATEDBYUSERID.
                return new DbTableDefinition
                {
                    TableName = "AREACREATEDBYUSER",
                    UnderlyingName = "[USER] AS AREACREATEDBYUSER",
                    Relation = "[AREA].CREATEDBYUSERID = AREACREATEDBYUSER.ID",
                    Dependencies = 
                    {   
                        Area
                    }
                };
            }
        }

        public override DbTableDefinition AreaIndexRelation
        {
            get
            {
                // Area index rows are matched through AREAID.
                return new DbTableDefinition
                {
                    TableName = "AREAINDEX",
                    UnderlyingName = "AREAINDEX",
                    Relation = "AREAINDEX.AREAID = AREA.ID",
                    Dependencies = 
                    {   
                        Area
                    }
                };
            }
        }

        /// <summary>
        /// Follows the same transaction rules as the other two externals properties, reading
        /// AreaTableDefinition and mapping rows under AreaCustom.
        /// </summary>
        public override List<DbTableDefinition> AreaExternals
        {
            get
            {
                string tableDescriptorCommand = " SELECT [TableName],[UnderlyingName],[Relation] "
                                              + " FROM [AreaTableDefinition]";

                if (_util.TransactionManager.HasTransactionContext)
                {
                    var explorerDatabaseDescriptor = this._util.TransactionManager.AmbientDbConfiguration;
                    using (var transaction = this._util.TransactionManager.BeginTransaction(explorerDatabaseDescriptor, IsolationLevel.ReadCommitted, Data.Transactions.TransactionSpecifications.RequiredNew))
                    {
                        var result = this.ExecuteCommandToGetAreaTableDefinitions(tableDescriptorCommand);
                        transaction.Commit();
                        return result;
                    }
                }
                else
                    return this.ExecuteCommandToGetAreaTableDefinitions(tableDescriptorCommand);
            }
        }

        /// <summary>
        /// Same steps as the document variant. The only difference is the parent: every row here is
        /// hung under a fresh AreaCustom, which in turn has its own Area.
        /// </summary>
        private List<DbTableDefinition> ExecuteCommandToGetAreaTableDefinitions(string commandText)
        {
            var result = new List<DbTableDefinition>();
            using (var dbCommand = this._util.CreateCommand())
            {
                dbCommand.CommandType = CommandType.Text;
                dbCommand.CommandText = commandText;
                using (var dataReader = dbCommand.ExecuteReader())
                {
                    try
                    {
                        while (dataReader.Read())
                            result.Add(this.ExtractTableDefinition(dataReader, this.AreaCustom));
                    }
                    finally
                    {
                        if (dataReader != null)
                            dataReader.Close();
                    }
                }
            }

            return result;
        }
    }
}
