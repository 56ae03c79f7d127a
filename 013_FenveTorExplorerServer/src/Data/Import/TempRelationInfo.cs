/*
 * Field holder for one document and object tag relation: global IDs of both items and their
 * revisions, the session, and the source revision's date range.
 */
using System;

using FenveTor.Explorer.Common.BusinessObjects.Collections;

namespace FenveTor.ExplorerServer.Data.Import
{
    public class TempRelationInfo
    {
        public int ID;
        public string DocumentGlobalID;
        public string DocumentRevisionGlobalID;
        public string ObjectTagGlobalID;
        public string ObjectTagRevisionGlobalID;
        public string SessionGlobalID;    
        public System.DateTime SrcRevStartDate;
        public System.DateTime SrcRevEndDate;
    }
}
