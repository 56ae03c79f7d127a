/*
 * Supplies the Oracle table map used to build joined queries over documents, object tags and
 * areas. Each definition pairs an alias (TableName) with the SQL table reference (UnderlyingName),
 * a join condition (Relation) and the definitions that must already be present for that condition
 * to resolve (Dependencies). Fixed tables are built fresh on every property read, so each read
 * also rebuilds its whole dependency chain. Extra tables for custom properties are read at run
 * time from three definition tables through the shared OracleUtil, inside their own committed
 * transaction when an ambient one exists. Name comparison and custom-property lookup are adapted
 * to Oracle identifier rules.
 */
using System;
using System.Collections.Generic;
using System.Data;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.ExplorerServer.Data.Common;
using FenveTor.ExplorerServer.Data.DataTransferObjects;
using FenveTor.ExplorerServer.Data.Transactions;

namespace FenveTor.ExplorerServer.Data.Oracle.Common
{
    /// <summary>
    /// Three dependency trees are rooted at DocumentRevision, ObjectTagRevision and Area, which
    /// carry no relation and no dependencies. Every other fixed definition hangs off one of them,
    /// directly or through an intermediate such as Document, ObjectTag or
    /// DocumentRevisionContentRelation.
    /// </summary>
    public sealed class OracleTableDescriptor : DbTableDescriptor
    {
        /// <summary>
        /// Source of the transaction manager, of database commands and of null-tolerant column
        /// reads; the three Externals properties rely on all of these.
        /// </summary>
        private OracleUtil _util;

        /// <summary>
        /// The utility is stored as given, and nothing else in the class is set up here.
        /// </summary>
        public OracleTableDescriptor(OracleUtil util)
        {
            _util = util;
        }

        #region Document Table Definitions

        /// <summary>
        /// Root of the document tree: Relation is null and Dependencies is empty, so it acts as the
        /// starting table that the other document relations join onto.
        /// </summary>
        public override DbTableDefinition DocumentRevision
        {
            get
            {
                return new DbTableDefinition()
                {
                    TableName = "DOCUMENTREVISION",
                    UnderlyingName = "DOCUMENTREVISION",
                    Relation = null
                };
            }
        }

        /// <summary>
        /// One document owns many revisions, and this joins the revision's DOCUMENTID to
        /// DOCUMENT.ID. Listing DocumentRevision as a dependency makes sure that alias exists
        /// before the condition is applied.
        /// </summary>
        public override DbTableDefinition Document
        {
            get
            {
                return new DbTableDefinition()
                {
                    TableName = "DOCUMENT",
                    UnderlyingName = "DOCUMENT",
                    Relation = "DOCUMENTREVISION.DOCUMENTID = DOCUMENT.ID",
                    Dependencies = { DocumentRevision }
                };
            }
        }

        /// <summary>
        /// Two-level chain, for example: DOCUMENTROOT depends on DOCUMENT, which depends on
        /// DOCUMENTREVISION. The full path is therefore DOCUMENTREVISION, then DOCUMENT on
        /// DOCUMENTREVISION.DOCUMENTID = DOCUMENT.ID, then DOCUMENTROOT on DOCUMENT.DOCUMENTROOTID
        /// = DOCUMENTROOT.ID.
        /// </summary>
        public override DbTableDefinition DocumentRoot
        {
            get
            {
                return new DbTableDefinition()
                {
                    TableName = "DOCUMENTROOT",
                    UnderlyingName = "DOCUMENTROOT",
                    Relation = "DOCUMENT.DOCUMENTROOTID = DOCUMENTROOT.ID",
                    Dependencies = { Document }
                };
            }
        }

        /// <summary>
        /// The physical table LnkProcessingListDoc is aliased DOCUMENTLIST and joined through
        /// DOCUMENT.ID. DocumentProcessingListRelation uses the same table unaliased and joined
        /// through the revision instead, so the two can sit in one query without an alias clash.
        /// </summary>
        public override DbTableDefinition DocumentList
        {
            get
            {
                return new DbTableDefinition()
                {
                    TableName = "DOCUMENTLIST",
                    UnderlyingName = "LnkProcessingListDoc DOCUMENTLIST",
                    Relation = "DOCUMENT.ID = DOCUMENTLIST.DocumentID",
                    Dependencies = { Document }
                };
            }
        }

        #endregion

        #region Document Custom Property Table Definitions

        /// <summary>
        /// A self-join: DOCUMENTREVISION is referenced a second time under the alias
        /// DOCUMENTREVISIONCUSTOM and matched row for row on ID. This gives custom-property columns
        /// their own alias, which the external document tables then use as their dependency.
        /// </summary>
        public override DbTableDefinition DocumentRevisionCustom
        {
            get
            {
                return new DbTableDefinition()
                {
                    TableName = "DOCUMENTREVISIONCUSTOM",
                    UnderlyingName = "DOCUMENTREVISION DOCUMENTREVISIONCUSTOM",
                    Relation = "DOCUMENTREVISION.ID = DOCUMENTREVISIONCUSTOM.ID",
                    Dependencies = { DocumentRevision }
                };
            }
        }

        /// <summary>
        /// Loads the document extension tables from DocumentTableDefinition. Each row becomes a
        /// definition that depends on DocumentRevisionCustom, and an empty table yields an empty
        /// list. The database is queried again on every read.
        /// </summary>
        public override List<DbTableDefinition> DocumentRevisionExternals
        {
            get
            {
                // Three columns are selected in a fixed order, and ExtractTableDefinition reads
                // them by position 0, 1 and 2, so the order here must not change.
                string commandText = " SELECT TableName,UnderlyingName,Relation FROM DocumentTableDefinition";

                // With an ambient transaction, the lookup runs in a separate RequiredNew
                // transaction at ReadCommitted. Without one, it runs directly on a command from
                // the utility.
                if (_util.TransactionManager.HasTransactionContext)
                {
                    RepositoryDescriptor descriptor = _util.TransactionManager.AmbientDbConfiguration;
                    // The new transaction uses the ambient repository configuration, so it reads
                    // from the same repository as the surrounding work.
                    using (DbConfigurableTransaction setupTransaction = _util.TransactionManager.BeginTransaction(descriptor, System.Data.IsolationLevel.ReadCommitted, TransactionSpecifications.RequiredNew))
                    {
                        List<DbTableDefinition> result = ExecuteCommandToGetDocTableDefinitions(commandText);
                        // Commit happens only after the full list has been read. If the query
                        // throws, the using block disposes the transaction without reaching
                        // Commit.
                        setupTransaction.Commit();
                        return result;
                    }
                }
                else
                {
                    return ExecuteCommandToGetDocTableDefinitions(commandText);
                }
            }
        }

        #endregion

        #region Document Reference Table Definitions

        /// <summary>
        /// Lookup table for the revision's type, joined by DOCUMENTTYPEID.
        /// </summary>
        public override DbTableDefinition DocumentType
        {
            get
            {
                return new DbTableDefinition()
                {
                    TableName = "DOCUMENTTYPE",
                    UnderlyingName = "DOCUMENTTYPE",
                    Relation = "DOCUMENTREVISION.DOCUMENTTYPEID = DOCUMENTTYPE.ID",
                    Dependencies = { DocumentRevision }
                };
            }
        }

        /// <summary>
        /// The shared AREA table is aliased DOCUMENTAREA and joined through the document's AREAID.
        /// An alias is needed because AREA can appear several times in one query under different
        /// roles.
        /// </summary>
        public override DbTableDefinition DocumentArea
        {
            get
            {
                return new DbTableDefinition()
                {
                    TableName = "DOCUMENTAREA",
                    UnderlyingName = "AREA DOCUMENTAREA",
                    Relation = "Document.AREAID = DOCUMENTAREA.ID",
                    Dependencies = { Document }
                };
            }
        }

        /// <summary>
        /// Second use of AREA for the same document, this time through LockAreaID. The distinct
        /// alias DOCUMENTMASTERLOCKED keeps it apart from DOCUMENTAREA.
        /// </summary>
        public override DbTableDefinition DocumentMasterLocked
        {
            get
            {
                return new DbTableDefinition()
                {
                    TableName = "DOCUMENTMASTERLOCKED",
                    UnderlyingName = "AREA DOCUMENTMASTERLOCKED",
                    Relation = "Document.LockAreaID = DOCUMENTMASTERLOCKED.ID",
                    Dependencies = { Document }
                };
            }
        }

        /// <summary>
        /// AREADOCUMENTRELATION is aliased DOCUMENTMASTER and matched where its ProjectCopyID
        /// equals the document ID, which reaches the relation row from the copy side.
        /// </summary>
        public override DbTableDefinition DocumentMaster
        {
            get
            {
                return new DbTableDefinition()
                {
                    TableName = "DOCUMENTMASTER",
                    UnderlyingName = "AREADOCUMENTRELATION DOCUMENTMASTER",
                    Relation = "DOCUMENT.ID = DOCUMENTMASTER.ProjectCopyID",
                    Dependencies = { Document }
                };
            }
        }

        /// <summary>
        /// The table name is double-quoted, which makes Oracle read it as a case-sensitive
        /// identifier instead of the USER keyword. It is aliased here for the creating user.
        /// </summary>
        public override DbTableDefinition DocumentCreatedByUser
        {
            get
            {
                return new DbTableDefinition()
                {
                    TableName = "DOCUMENTCREATEDBYUSER",
                    UnderlyingName = "\"User\"  DOCUMENTCREATEDBYUSER",
                    Relation = "DOCUMENTREVISION.CREATEDBYUSERID = DOCUMENTCREATEDBYUSER.ID",
                    Dependencies = { DocumentRevision }
                };
            }
        }

        /// <summary>
        /// Same quoted user table as DocumentCreatedByUser, under another alias, so the creator and
        /// the modifier can both be joined in one query.
        /// </summary>
        public override DbTableDefinition DocumentModifiedByUser
        {
            get
            {
                return new DbTableDefinition()
                {
                    TableName = "DOCUMENTMODIFIEDBYUSER",
                    UnderlyingName = "\"User\"  DOCUMENTMODIFIEDBYUSER",
                    Relation = "DOCUMENTREVISION.MODIFIEDBYUSERID = DOCUMENTMODIFIEDBYUSER.ID",
                    Dependencies = { DocumentRevision }
                };
            }
        }

        /// <summary>
        /// One-to-one extension of DOCUMENT that shares its ID.
        /// </summary>
        public override DbTableDefinition ImportDocument
        {
            get
            {
                return new DbTableDefinition()
                {
                    TableName = "IMPORTDOCUMENT",
                    UnderlyingName = "IMPORTDOCUMENT",
                    Relation = "DOCUMENT.ID = IMPORTDOCUMENT.ID",
                    Dependencies = { Document }
                };
            }
        }

        /// <summary>
        /// One-to-one extension of DOCUMENTREVISION that shares its ID.
        /// </summary>
        public override DbTableDefinition ImportDocumentRevision
        {
            get
            {
                return new DbTableDefinition()
                {
                    TableName = "IMPORTDOCUMENTREVISION",
                    UnderlyingName = "IMPORTDOCUMENTREVISION",
                    Relation = "DOCUMENTREVISION.ID = IMPORTDOCUMENTREVISION.ID",
                    Dependencies = { DocumentRevision }
                };
            }
        }

        /// <summary>
        /// IMPORTSOURCE is aliased per owner type; the area and object-tag definitions use the same
        /// table under their own aliases.
        /// </summary>
        public override DbTableDefinition DocumentImportSource
        {
            get
            {
                return new DbTableDefinition()
                {
                    TableName = "DOCUMENTIMPORTSOURCE",
                    UnderlyingName = "IMPORTSOURCE DOCUMENTIMPORTSOURCE",
                    Relation = "DOCUMENT.IMPORTSOURCEID = DOCUMENTIMPORTSOURCE.ID",
                    Dependencies = { Document }
                };
            }
        }

        #endregion

        #region ObjectTag Table Definitions

        /// <summary>
        /// Root of the object-tag tree, laid out the same way as DocumentRevision, with no relation
        /// and no dependencies.
        /// </summary>
        public override DbTableDefinition ObjectTagRevision
        {
            get
            {
                return new DbTableDefinition()
                {
                    TableName = "OBJECTTAGREVISION",
                    UnderlyingName = "OBJECTTAGREVISION",
                    Relation = null
                };
            }
        }

        /// <summary>
        /// Mixed-case names such as ObjectTag and ObjectTagREVISION are unquoted, and Oracle folds
        /// unquoted identifiers to upper case. They therefore match the upper-case
        /// OBJECTTAGREVISION alias.
        /// </summary>
        public override DbTableDefinition ObjectTag
        {
            get
            {
                return new DbTableDefinition()
                {
                    TableName = "ObjectTag",
                    UnderlyingName = "ObjectTag",
                    Relation = "ObjectTagREVISION.ObjectTagID = ObjectTag.ID",
                    Dependencies = { ObjectTagRevision }
                };
            }
        }

        /// <summary>
        /// Index rows are matched to the revision through OBJECTTAGREVISIONID, one revision to many
        /// index rows.
        /// </summary>
        public override DbTableDefinition ObjectTagRevisionIndexRelation
        {
            get
            {
                return new DbTableDefinition()
                {
                    TableName = "OBJECTTAGREVISIONINDEX",
                    UnderlyingName = "OBJECTTAGREVISIONINDEX",
                    Relation = "OBJECTTAGREVISIONINDEX.OBJECTTAGREVISIONID = OBJECTTAGREVISION.ID",
                    Dependencies = { ObjectTagRevision }
                };
            }
        }

        /// <summary>
        /// Two-level chain like DocumentRoot: OBJECTTAGREVISION, then ObjectTag, then
        /// ObjectTagROOT.
        /// </summary>
        public override DbTableDefinition ObjectTagRoot
        {
            get
            {
                return new DbTableDefinition()
                {
                    TableName = "ObjectTagROOT",
                    UnderlyingName = "ObjectTagROOT",
                    Relation = "ObjectTag.ObjectTagROOTID = ObjectTagROOT.ID",
                    Dependencies = { ObjectTag }
                };
            }
        }

        /// <summary>
        /// Counterpart of DocumentList for tags: LnkProcessingListTag is aliased OBJECTTAGLIST and
        /// joined through OBJECTTAG.ID.
        /// </summary>
        public override DbTableDefinition ObjectTagList
        {
            get
            {
                return new DbTableDefinition()
                {
                    TableName = "OBJECTTAGLIST",
                    UnderlyingName = "LnkProcessingListTag OBJECTTAGLIST",
                    Relation = "OBJECTTAG.ID = OBJECTTAGLIST.ObjectTagID",
                    Dependencies = { ObjectTag }
                };
            }
        }

        #endregion

        #region ObjectTag Custom Property Table Definitions

        /// <summary>
        /// Self-join of the revision table under a custom alias on matching ID. The external
        /// object-tag tables depend on it.
        /// </summary>
        public override DbTableDefinition ObjectTagRevisionCustom
        {
            get
            {
                return new DbTableDefinition()
                {
                    TableName = "ObjectTagREVISIONCUSTOM",
                    UnderlyingName = "ObjectTagREVISION ObjectTagREVISIONCUSTOM",
                    Relation = "ObjectTagREVISION.ID = ObjectTagREVISIONCUSTOM.ID",
                    Dependencies = { ObjectTagRevision }
                };
            }
        }

        /// <summary>
        /// Same flow as DocumentRevisionExternals, reading ObjectTagTableDefinition and hanging
        /// each row off ObjectTagRevisionCustom.
        /// </summary>
        public override List<DbTableDefinition> ObjectTagRevisionExternals
        {
            get
            {
                // Column order must match the positional reads in ExtractTableDefinition.
                string commandText = " SELECT TableName,UnderlyingName,Relation FROM ObjectTagTableDefinition";

                if (_util.TransactionManager.HasTransactionContext)
                {
                    RepositoryDescriptor descriptor = _util.TransactionManager.AmbientDbConfiguration;
                    // Separate ReadCommitted transaction under the ambient configuration,
                    // committed only after all rows have been read.
                    using (DbConfigurableTransaction setupTransaction = _util.TransactionManager.BeginTransaction(descriptor, System.Data.IsolationLevel.ReadCommitted, TransactionSpecifications.RequiredNew))
                    {
                        List<DbTableDefinition> result = ExecuteCommandToGetOTTableDefinitions(commandText);
                        setupTransaction.Commit();
                        return result;
                    }
                }
                else
                {
                    return ExecuteCommandToGetOTTableDefinitions(commandText);
                }
            }
        }

        /// <summary>
        /// Builds one definition from the current reader row: columns 0 to 2 become TableName,
        /// UnderlyingName and Relation. A database NULL becomes an empty string through the default
        /// argument, and surrounding spaces are trimmed. The caller chooses the single dependency,
        /// which is always one of the Custom self-join definitions.
        /// </summary>
        private DbTableDefinition ExtractTableDefinition(IDataReader dataReader, DbTableDefinition dependencyTable)
        {
            // Trimming matters because the trimmed names are what later comparisons and generated
            // SQL use. For example, " EXT_T " is stored as "EXT_T".
            DbTableDefinition definition = new DbTableDefinition()
            {
                TableName = _util.GetString(dataReader, 0, "").Trim(),
                UnderlyingName = _util.GetString(dataReader, 1, "").Trim(),
                Relation = _util.GetString(dataReader, 2, "").Trim(),
                Dependencies = { dependencyTable }
            };
            return definition;
        }


        /// <summary>
        /// Runs the given SQL on a fresh command and turns every row into a definition that depends
        /// on DocumentRevisionCustom. Command and reader are disposed even if reading throws.
        /// </summary>
        private List<DbTableDefinition> ExecuteCommandToGetDocTableDefinitions(string commandText)
        {
            List<DbTableDefinition> result = new List<DbTableDefinition>();

            using (IDbCommand command = _util.CreateCommand())
            {
                command.CommandType = CommandType.Text;
                command.CommandText = commandText;
                using (IDataReader dataReader = command.ExecuteReader())
                {
                    while (dataReader.Read())
                    {

                        // DocumentRevisionCustom is a property, so it is rebuilt for each row, and
                        // every external definition gets its own dependency object.
                        result.Add(ExtractTableDefinition(dataReader, DocumentRevisionCustom));
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Same loop as the document variant, but each row depends on ObjectTagRevisionCustom.
        /// </summary>
        private List<DbTableDefinition> ExecuteCommandToGetOTTableDefinitions(string commandText)
        {
            List<DbTableDefinition> result = new List<DbTableDefinition>();

            using (IDbCommand command = _util.CreateCommand())
            {
                command.CommandType = CommandType.Text;
                command.CommandText = commandText;
                using (IDataReader dataReader = command.ExecuteReader())
                {
                    while (dataReader.Read())
                    {

                        // A new ObjectTagRevisionCustom, with its own ObjectTagRevision
                        // dependency, is built for every row read.
                        result.Add(ExtractTableDefinition(dataReader, ObjectTagRevisionCustom));
                    }
                }
            }
            return result;
        }

        #endregion

        #region ObjectTag Reference Table Definitions

        /// <summary>
        /// Lookup table for the tag revision's type, joined by ObjectTagTYPEID.
        /// </summary>
        public override DbTableDefinition ObjectTagType
        {
            get
            {
                return new DbTableDefinition()
                {
                    TableName = "ObjectTagTYPE",
                    UnderlyingName = "ObjectTagTYPE",
                    Relation = "ObjectTagREVISION.ObjectTagTYPEID = ObjectTagTYPE.ID",
                    Dependencies = { ObjectTagRevision }
                };
            }
        }

        /// <summary>
        /// AREA aliased for object tags and joined through OBJECTTAG.AREAID, as DocumentArea does
        /// for documents.
        /// </summary>
        public override DbTableDefinition ObjectTagArea
        {
            get
            {
                return new DbTableDefinition()
                {
                    TableName = "OBJECTTAGAREA",
                    UnderlyingName = "AREA OBJECTTAGAREA",
                    Relation = "OBJECTTAG.AREAID = OBJECTTAGAREA.ID",
                    Dependencies = { ObjectTag }
                };
            }
        }

        /// <summary>
        /// AREAOBJECTTAGRELATION aliased OBJECTTAGMASTER and matched on ProjectCopyID against the
        /// tag ID.
        /// </summary>
        public override DbTableDefinition ObjectTagMaster
        {
            get
            {
                return new DbTableDefinition()
                {
                    TableName = "OBJECTTAGMASTER",
                    UnderlyingName = "AREAOBJECTTAGRELATION OBJECTTAGMASTER",
                    Relation = "OBJECTTAG.ID = OBJECTTAGMASTER.ProjectCopyID",
                    Dependencies = { ObjectTag }
                };
            }
        }

        /// <summary>
        /// Quoted user table aliased for the tag revision's creator.
        /// </summary>
        public override DbTableDefinition ObjectTagCreatedByUser
        {
            get
            {
                return new DbTableDefinition()
                {
                    TableName = "ObjectTagCREATEDBYUSER",
                    UnderlyingName = "\"User\" ObjectTagCREATEDBYUSER",
                    Relation = "ObjectTagREVISION.CREATEDBYUSERID = ObjectTagCREATEDBYUSER.ID",
                    Dependencies = { ObjectTagRevision }
                };
            }
        }

        /// <summary>
        /// Quoted user table aliased for the tag revision's modifier. Its alias differs from the
        /// creator alias, so both can be joined together.
        /// </summary>
        public override DbTableDefinition ObjectTagModifiedByUser
        {
            get
            {
                return new DbTableDefinition()
                {
                    TableName = "ObjectTagMODIFIEDBYUSER",
                    UnderlyingName = "\"User\"  ObjectTagMODIFIEDBYUSER",
                    Relation = "ObjectTagREVISION.MODIFIEDBYUSERID = ObjectTagMODIFIEDBYUSER.ID",
                    Dependencies = { ObjectTagRevision }
                };
            }
        }


        /// <summary>
        /// One-to-one extension of ObjectTag that shares its ID.
        /// </summary>
        public override DbTableDefinition ImportObjectTag
        {
            get
            {
                return new DbTableDefinition()
                {
                    TableName = "IMPORTObjectTag",
                    UnderlyingName = "IMPORTObjectTag",
                    Relation = "ObjectTag.ID = IMPORTObjectTag.ID",
                    Dependencies = { ObjectTag }
                };
            }
        }

        /// <summary>
        /// One-to-one extension of the tag revision that shares its ID.
        /// </summary>
        public override DbTableDefinition ImportObjectTagRevision
        {
            get
            {
                return new DbTableDefinition()
                {
                    TableName = "IMPORTObjectTagREVISION",
                    UnderlyingName = "IMPORTObjectTagREVISION",
                    Relation = "ObjectTagREVISION.ID = IMPORTObjectTagREVISION.ID",
                    Dependencies = { ObjectTagRevision }
                };
            }
        }

        /// <summary>
        /// IMPORTSOURCE aliased for object tags and joined by the tag's IMPORTSOURCEID.
        /// </summary>
        public override DbTableDefinition ObjectTagImportSource
        {
            get
            {
                return new DbTableDefinition()
                {
                    TableName = "ObjectTagIMPORTSOURCE",
                    UnderlyingName = "IMPORTSOURCE ObjectTagIMPORTSOURCE",
                    Relation = "ObjectTag.IMPORTSOURCEID = ObjectTagIMPORTSOURCE.ID",
                    Dependencies = { ObjectTag }
                };
            }
        }

        #endregion

        #region DocumentObjectTag Relation Definitions

        /// <summary>
        /// DOCUMENTOBJECTTAGRELATION is reached from the document side under the alias
        /// DOCTAGRELATION, through DOCUMENTREVISIONID.
        /// </summary>
        public override DbTableDefinition DocumentObjectTagRelation
        {
            get
            {
                return new DbTableDefinition()
                {
                    TableName = "DOCTAGRELATION",
                    UnderlyingName = "DOCUMENTOBJECTTAGRELATION  DOCTAGRELATION",
                    Relation = "DOCTAGRELATION.DOCUMENTREVISIONID = DOCUMENTREVISION.ID",
                    Dependencies = { DocumentRevision }
                };
            }
        }

        /// <summary>
        /// The same link table is reached from the tag side under a different alias,
        /// TAGDOCRELATION, through OBJECTTAGREVISIONID.
        /// </summary>
        public override DbTableDefinition ObjectTagDocumentRelation
        {
            get
            {
                return new DbTableDefinition()
                {
                    TableName = "TAGDOCRELATION",
                    UnderlyingName = "DOCUMENTOBJECTTAGRELATION  TAGDOCRELATION",
                    Relation = "TAGDOCRELATION.OBJECTTAGREVISIONID = OBJECTTAGREVISION.ID",
                    Dependencies = { ObjectTagRevision }
                };
            }
        }

        #endregion

        #region Document Content Relation Definitions

        /// <summary>
        /// Link from a document revision to its content rows, keyed by DOCUMENTREVISIONID.
        /// </summary>
        public override DbTableDefinition DocumentRevisionContentRelation
        {
            get
            {
                return new DbTableDefinition()
                {
                    TableName = "LNKDOCUMENTREVISIONCONTENT",
                    UnderlyingName = "LNKDOCUMENTREVISIONCONTENT",
                    Relation = "LNKDOCUMENTREVISIONCONTENT.DOCUMENTREVISIONID = DOCUMENTREVISION.ID",
                    Dependencies = { DocumentRevision }
                };
            }
        }

        /// <summary>
        /// Content index rows join the link table on DOCUMENTREVISIONCONTENTID rather than joining
        /// the revision directly, so the chain is DOCUMENTREVISION, then
        /// LNKDOCUMENTREVISIONCONTENT, then this table.
        /// </summary>
        public override DbTableDefinition DocumentRevisionContentIndexRelation
        {
            get
            {
                return new DbTableDefinition()
                {
                    TableName = "DOCUMENTREVISIONCONTENTINDEX",
                    UnderlyingName = "DOCUMENTREVISIONCONTENTINDEX",
                    Relation = "DOCUMENTREVISIONCONTENTINDEX.DOCUMENTREVISIONCONTENTID = LNKDOCUMENTREVISIONCONTENT.DOCUMENTREVISIONCONTENTID",
                    Dependencies = { DocumentRevisionContentRelation }
                };
            }
        }

        #endregion

        #region Document Index Relation Definitions

        /// <summary>
        /// Index rows for a document revision, matched through DOCUMENTREVISIONID.
        /// </summary>
        public override DbTableDefinition DocumentRevisionIndexRelation
        {
            get
            {
                return new DbTableDefinition()
                {
                    TableName = "DOCUMENTREVISIONINDEX",
                    UnderlyingName = "DOCUMENTREVISIONINDEX",
                    Relation = "DOCUMENTREVISIONINDEX.DOCUMENTREVISIONID = DOCUMENTREVISION.ID",
                    Dependencies = { DocumentRevision }
                };
            }
        }

        #endregion


        #region Document Reference Relation Definitions

        /// <summary>
        /// DOCUMENTREFERENCE rows whose TARGETID is this revision, meaning references pointing at
        /// it.
        /// </summary>
        public override DbTableDefinition DocumentIncomingReference
        {
            get
            {
                return new DbTableDefinition()
                {
                    TableName = "DOCUMENTINCOMINGREFERENCE",
                    UnderlyingName = "DOCUMENTREFERENCE  DOCUMENTINCOMINGREFERENCE",
                    Relation = "DOCUMENTREVISION.ID = DOCUMENTINCOMINGREFERENCE.TARGETID",
                    Dependencies = { DocumentRevision }
                };
            }
        }

        /// <summary>
        /// The same reference table under another alias, matched on SOURCEID, meaning references
        /// going out from this revision.
        /// </summary>
        public override DbTableDefinition DocumentOutgoingReference
        {
            get
            {
                return new DbTableDefinition()
                {
                    TableName = "DOCUMENTOUTGOINGREFERENCE",
                    UnderlyingName = "DOCUMENTREFERENCE  DOCUMENTOUTGOINGREFERENCE",
                    Relation = "DOCUMENTREVISION.ID = DOCUMENTOUTGOINGREFERENCE.SOURCEID",
                    Dependencies = { DocumentRevision }
                };
            }
        }

        #endregion

        #region Document ProcessingList Relation Definitions

        /// <summary>
        /// Unaliased link table joined through DOCUMENTREVISION.DocumentID. It needs only the
        /// revision and not DOCUMENT.
        /// </summary>
        public override DbTableDefinition DocumentProcessingListRelation
        {
            get
            {
                return new DbTableDefinition()
                {
                    TableName = "LnkProcessingListDoc",
                    UnderlyingName = "LnkProcessingListDoc",
                    Relation = "LnkProcessingListDoc.DocumentID = DOCUMENTREVISION.DocumentID",
                    Dependencies = { DocumentRevision }
                };
            }
        }

        /// <summary>
        /// Unaliased tag link table joined through OBJECTTAGREVISION.ObjectTagID. It needs only the
        /// tag revision.
        /// </summary>
        public override DbTableDefinition ObjectTagProcessingListRelation
        {
            get
            {
                return new DbTableDefinition()
                {
                    TableName = "LnkProcessingListTag",
                    UnderlyingName = "LnkProcessingListTag",
                    Relation = "LnkProcessingListTag.ObjectTagID = OBJECTTAGREVISION.ObjectTagID",
                    Dependencies = { ObjectTagRevision }
                };
            }
        }

        #endregion

        #region Area Table Definitions

        /// <summary>
        /// Root of the area tree: the relation is an empty string and there are no dependencies.
        /// </summary>
        public override DbTableDefinition Area
        {
            get
            {
                return new DbTableDefinition()
                {
                    TableName = "AREA",
                    UnderlyingName = "AREA",
                    Relation = string.Empty
                };
            }
        }

        #endregion

        #region Area Custom Property Table Definitions

        /// <summary>
        /// AREA joined to itself under the alias AREACUSTOM on ID. The area external tables depend
        /// on this definition.
        /// </summary>
        public override DbTableDefinition AreaCustom
        {
            get
            {
                return new DbTableDefinition()
                {
                    TableName = "AREAREVISIONCUSTOM",
                    UnderlyingName = "AREA AREACUSTOM",
                    Relation = "AREA.ID = AREACUSTOM.ID",
                    Dependencies = { Area }
                };
            }
        }

        #endregion

        #region Area Reference Table Definitions

        /// <summary>
        /// One-to-one extension of AREA that shares its ID.
        /// </summary>
        public override DbTableDefinition ImportArea
        {
            get
            {
                return new DbTableDefinition()
                {
                    TableName = "IMPORTAREA",
                    UnderlyingName = "IMPORTAREA",
                    Relation = "AREA.ID = IMPORTAREA.ID",
                    Dependencies = { Area }
                };
            }
        }

        /// <summary>
        /// IMPORTSOURCE aliased for areas and joined through AREA.IMPORTSOURCEID.
        /// </summary>
        public override DbTableDefinition AreaImportSource
        {
            get
            {
                return new DbTableDefinition()
                {
                    TableName = "AREAIMPORTSOURCE",
                    UnderlyingName = "IMPORTSOURCE AREAIMPORTSOURCE",
                    Relation = "AREA.IMPORTSOURCEID = AREAIMPORTSOURCE.ID",
                    Dependencies = { Area }
                };
            }
        }

        /// <summary>
        /// Lookup of the area's type through AREATYPEID.
        /// </summary>
        public override DbTableDefinition AreaType
        {
            get
            {
                return new DbTableDefinition()
                {
                    TableName = "AREATYPE",
                    UnderlyingName = "AREATYPE",
                    Relation = "AREA.AREATYPEID = AREATYPE.ID",
                    Dependencies = { Area }
                };
            }
        }

        #endregion

        #region Area Index Table Definitions

        /// <summary>
        /// Index rows for an area, matched by AREAID.
        /// </summary>
        public override DbTableDefinition AreaIndexRelation
        {
            get
            {
                return new DbTableDefinition()
                {
                    TableName = "AREAINDEX",
                    UnderlyingName = "AREAINDEX",
                    Relation = "AREAINDEX.AREAID = AREA.ID",
                    Dependencies = { Area }
                };
            }
        }

        #endregion

        #region Area Relation Definitions

        /// <summary>
        /// Quoted user table aliased for the creator of an area.
        /// </summary>
        public override DbTableDefinition AreaCreatedByUser
        {
            get
            {
                return new DbTableDefinition()
                {
                    TableName = "AREACREATEDBYUSER",
                    UnderlyingName = "\"User\"  AREACREATEDBYUSER",
                    Relation = "AREA.CREATEDBYUSERID = AREACREATEDBYUSER.ID",
                    Dependencies = { Area }
                };
            }
        }

        /// <summary>
        /// Same flow as the other Externals properties, reading AreaTableDefinition and hanging
        /// each row off AreaCustom.
        /// </summary>
        public override List<DbTableDefinition> AreaExternals
        {
            get
            {
                // Selected columns must stay in the order read by ExtractTableDefinition.
                string commandText = " SELECT TableName,UnderlyingName,Relation FROM AreaTableDefinition";

                if (_util.TransactionManager.HasTransactionContext)
                {
                    RepositoryDescriptor descriptor = _util.TransactionManager.AmbientDbConfiguration;
                    // Runs the lookup in its own ReadCommitted, RequiredNew transaction on the
                    // ambient configuration.
                    using (DbConfigurableTransaction setupTransaction = _util.TransactionManager.BeginTransaction(descriptor, System.Data.IsolationLevel.ReadCommitted, TransactionSpecifications.RequiredNew))
                    {
                        List<DbTableDefinition> result = ExecuteCommandToGetAreaTableDefinitions(commandText);
                        setupTransaction.Commit();
                        return result;
                    }
                }
                else
                {
                    return ExecuteCommandToGetAreaTableDefinitions(commandText);
                }
            }
        }



        /// <summary>
        /// Runs the query and turns each row into a definition that depends on AreaCustom. An empty
        /// result gives an empty list.
        /// </summary>
        private List<DbTableDefinition> ExecuteCommandToGetAreaTableDefinitions(string commandText)
        {
            List<DbTableDefinition> result = new List<DbTableDefinition>();

            using (IDbCommand command = _util.CreateCommand())
            {
                command.CommandType = CommandType.Text;
                command.CommandText = commandText;
                using (IDataReader dataReader = command.ExecuteReader())
                {
                    while (dataReader.Read())
                    {

                        // AreaCustom is rebuilt for every row, along with its own Area dependency.
                        result.Add(ExtractTableDefinition(dataReader, AreaCustom));
                    }
                }
            }
            return result;
        }


        #endregion


        #region Comparison

        /// <summary>
        /// Names match when they are equal after trimming, removing every double quote and ignoring
        /// case. For example, "\"User\" " and "user" are equal. Both arguments must be non-null, or
        /// Trim throws.
        /// </summary>
        protected override bool TableNamesAreEqual(string tableName1, string tableName2)
        {
            // Stripping quotes lets a quoted identifier such as "\"User\"" compare equal to the
            // bare name.
            tableName1 = tableName1.Trim().Replace("\"", string.Empty);
            tableName2 = tableName2.Trim().Replace("\"", string.Empty);

            // The comparison ignores culture, so results do not depend on the server locale.
            return tableName1.Equals(tableName2, StringComparison.OrdinalIgnoreCase);
        }

        #endregion

        #region GetCustomPropertyTable

        /// <summary>
        /// Maps a business-object category to the definition whose alias holds its custom-property
        /// columns.
        /// </summary>
        public override DbTableDefinition GetCustomPropertyTable(BusinessObjectCategory propertyItemType)
        {
            switch (propertyItemType)
            {
                // Documents use the revision table definition, the root of the document tree.
                case BusinessObjectCategory.Document:
                    return DocumentRevision;

                case BusinessObjectCategory.ObjectTag:
                    return ObjectTagRevision;

                case BusinessObjectCategory.Area:
                    return Area;

                default:
                    // Any category other than Document, ObjectTag or Area throws instead of
                    // returning a default.
                    throw new NotSupportedException("Unsupported PropertyItemType");
            }
        }

        #endregion
    }
}
