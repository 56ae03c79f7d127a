/*
 * Serializable content of one revision: a source item, a rendition item and a list of hybrid
 * parts.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace FenveTor.EnterpriseService.Contracts.Dms
{
    [Serializable]
    public class CydetorDocumentRevisionContent
    {

        public CydetorDocumentRevisionContent()
        {
            // The list starts empty rather than null, while Source and Rendition start as null.
            this.HybridParts = new List<CydetorContentItem>();
        }
        public int RevisionId { get; set; }
        public CydetorContentItem Source { get; set; }
        public CydetorContentItem Rendition { get; set; }
        public List<CydetorContentItem> HybridParts { get; set; }
    }
}
