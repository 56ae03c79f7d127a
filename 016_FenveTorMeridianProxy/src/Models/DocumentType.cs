/*
 * Fixed GUIDs for four base document types, plus a data holder describing one document type by ID,
 * internal name, enabled flag and template list.
 */
using System;
using System.Collections.Generic;

namespace FenveTor.MeridianProxy.Models
{
    public static class BaseDocumentTypeGuids
    {
        public static readonly Guid GenericDocument = new Guid("{51b3f538-3145-44b8-95fa-2757bee9ddef}");
        public static readonly Guid FacilityDocument = new Guid("{102a0e61-24fa-4b61-a9c6-720a65e523e2}");
        public static readonly Guid ProjectDocument = new Guid("{8ff23935-3671-4A11-8239-4C8EC37AD40A}");
        public static readonly Guid TransmissionDocument = new Guid("{5e73e1a4-6a1b-4a7a-a017-890ab612b885}");
    }

    public class DocumentTypeWithTemplates
    {
        public Guid Id { get; set; }

        public string InternalName { get; set; }

        public bool Enabled { get; set; }

        /// <summary>
        /// Has no initializer, so it stays null until a caller assigns a list.
        /// </summary>
        public List<DocumentTemplate> Templates { get; set; }
    }
}
