/*
 * Collects related IDs for lists of documents or tags. Each public method loops over its input and
 * passes one shared accumulator list to a per-item Add helper, which fills that list. The results
 * come back in the order of the input, and an empty input yields an empty list.
 */
using System.Collections.Generic;
using System.Transactions;
using System.Web;
using FenveTor.Explorer.Common;
using C = global::FenveTor.ExplorerServer.Business.Supports.Constants;
using M = global::FenveTor.ExplorerServer.Business.Core;
using FenveTor.ExplorerServer.Business.Security;
using FenveTor.ExplorerServer.Data;
using FenveTor.ExplorerServer.Data.Transactions;
using FenveTor.EnterpriseService.Contracts;
using System.Xml.Serialization;
using FenveTor.Logging;
using System.Resources;
using FenveTor.EnterpriseService.Contracts.DataContracts;


namespace FenveTor.ExplorerServer.Business.MasterMgmt
{
    public partial class MasterMgmtManager
    {
        public List<string> GetReferencedDocumentIDs(List<string> docIDs
                                        , bool recursive, bool partsOnly)
        {
            List<string> relatedDocIDs = new List<string>();

            foreach (string docID in docIDs)
            {
                // The whole docIDs list goes to each call along with the current ID, so the helper
                // can see the full input set.
                AddReferencedDocumentIDs(docID, relatedDocIDs, recursive, partsOnly, docIDs);
            }
            return relatedDocIDs;
        }

        public List<string> GetRelatedObjectTagIDs(List<string> docIDs)
        {
            // Tag IDs from every input document are appended to this one list.
            List<string> relatedTagIDs = new List<string>();
            foreach (string docID in docIDs)
            {
                AddRelatedObjectTagIDs(docID, relatedTagIDs);
            }
            return relatedTagIDs;
        }

        public List<string> GetRelatedDocumentIDs(List<string> tagIDs
                                        , bool recursive, bool partsOnly)
        {
            List<string> relatedDocIDs = new List<string>();

            foreach (string tagID in tagIDs)
            {
                // recursive and partsOnly are passed through unchanged for each tag, and every
                // call appends to the same relatedDocIDs list.
                AddRelatedDocumentIDs(tagID, relatedDocIDs, recursive, partsOnly);
            }
            return relatedDocIDs;
        }
    }
}
