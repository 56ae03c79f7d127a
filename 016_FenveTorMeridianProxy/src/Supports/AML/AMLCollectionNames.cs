namespace FenveTor.MeridianProxy.Supports.AML
{
    /// <summary>
    /// Represent AM Collection names.
    /// </summary>
    public static class AMLCollectionNames
    {
        /// <summary cref="AMConstBase.AM_PDC_NAME_ARCHIVE"/>
        public const string AM_PDC_NAME_ARCHIVE = "ArchivePropertyDefCollection_B3DF8842_4CDF_42fb_AD20_D3E41793D6BB";

        /// <summary cref="AMConstBase.AM_PDC_NAME_DEFAULT"/>
        public const string AM_PDC_NAME_DEFAULT = "DefaultUserPropertyDefCollection";

        /// <summary cref="AMConstBase.AM_PDC_NAME_REVISIONS"/>
        public const string AM_PDC_NAME_REVISIONS = "VersionsPropertyDefCollection_10506D5C_0040_45A9_B287_14B9C20B0AEC";

        /// <summary cref="AMConstBase.AM_PDC_NAME_REFERENCES"/>
        public const string AM_PDC_NAME_REFERENCES = "ReferencesPropertyDefCollection_A434BEFE_3489_45EF_9810_2A041AA2BBEE";

        /// <summary cref="AMConstBase.AM_PDC_NAME_PROJECTCOPIES"/>
        public const string AM_PDC_NAME_PROJECTCOPIES = "ProjectCopiesPropertyDefCollection";
    }
}
