/*
 * Describes a document type with an optional revision-numbering scheme. A null RevScheme means no
 * scheme is attached. A type counts as custom only when it records a base type id.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts.MeridianSettings;
using System;

namespace FenveTor.MeridianProxy.Models
{
    public class DocumentTypeWithConfig
    {
        public Guid Id { get; set; }
        public string InternalName { get; set; }
        public string DisplayName { get; set; }
        public bool Enabled { get; set; }

        public RevisionScheme RevScheme { get; set; } = null;

        /// <summary>
        /// Null for built-in types. A value here makes IsCustom return true.
        /// </summary>
        public Guid? BaseDocumentTypeId { get; set; } = null;

        public bool IsCustom()
        {
            return BaseDocumentTypeId.HasValue;
        }

        /// <summary>
        /// Each numbering style and the increment moment start as Unknown until set.
        /// </summary>
        public class RevisionScheme
        {
            public IncrementMoment IncrementMoment { get; set; } = IncrementMoment.Unknown;

            public NumberStyle MajorNumberStyle { get; set; } = NumberStyle.Unknown;

            public bool MajorInitialyBlank { get; set; }

            public string MajorBlankValue { get; set; }

            public NumberStyle MinorNumberStyle { get; set; } = NumberStyle.Unknown;

            public bool MinorInitialyBlank { get; set; }
        }

        /// <summary>
        /// Unknown is the first member and the property default.
        /// </summary>
        public enum IncrementMoment
        {
            Unknown,
            BeginOfProject,
            EndOfProject
        }

        public enum NumberStyle
        {
            Unknown,
            Digital,
            LowerAlphabetic,
            UpperAlphabetic
        }
    }
}
