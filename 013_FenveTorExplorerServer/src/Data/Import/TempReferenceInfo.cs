/*
 * Field holder for one reference: source, source revision and target global IDs, session,
 * direction, type name, name, and the source revision's date range.
 */
using System;

using FenveTor.Explorer.Common.BusinessObjects.Collections;

namespace FenveTor.ExplorerServer.Data.Import
{
    public class TempReferenceInfo
    {
        public int ID;
        public string SourceGlobalID;
        public string SourceRevisionGlobalID;
        public string TargetGlobalID;
        public string SessionGlobalID;
        public bool IsIncoming;
        public string TypeName;
        public string Name;
        public DateTime SrcRevStartDate;
        public DateTime SrcRevEndDate;  
    }
}
