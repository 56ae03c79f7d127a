/*
 * Holds only data declarations. The explicit-layout structs map binary headers and entries field
 * by field at fixed byte offsets. The enums give the numeric codes for query string keys, licensed
 * client features, navigation modes, viewer kinds and feed message kinds. Since these numbers are
 * stored or passed around as values, changing an offset or enum value breaks agreement with
 * whatever produced or consumes them.
 */
using System;
using System.Runtime.InteropServices;
using FenveTor.Hyperion;
using Supports = FenveTor.Hyperion.Supports;

namespace FenveTor.Hyperion
{
    #region ENUMs

    /// <summary>
    /// The title is marshalled with the default ANSI charset, so its 64 characters take exactly 64
    /// bytes and end where fDeleted starts at offset 64. If the charset were Unicode, the title
    /// would need 128 bytes and would overlap the fields that follow.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct REDLAYERDEFINT
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64), FieldOffsetAttribute(0)]
        public string szTitle;

        [FieldOffset(64)]
        private System.UInt16 fDeleted;

        [FieldOffset(66)]
        private System.UInt16 fAllowColorChange;

        [FieldOffset(68)]
        public System.UInt32 clrDefault;

        [FieldOffset(72)]
        private System.UInt16 usFlags;
    }

    #endregion

    #region struct defenitions

    /// <summary>
    /// structure holding block infotmation
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct _BLOCK_INFO
    {
        [FieldOffsetAttribute(0)]
        public System.UInt16 pszCheck1;
        [FieldOffsetAttribute(2)]
        public System.UInt16 pszCheck2;
        [FieldOffsetAttribute(4)]
        public System.UInt16 usDataUsed;
        [FieldOffsetAttribute(6)]
        public System.UInt16 usLength;
    }



    /// <summary>
    /// The general file header structure
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    internal struct _FAL_HDR
    {
        /// <summary>
        /// FileID takes the first 8 bytes. After it, each UInt16 field sits 2 bytes further on,
        /// from offset 8 up to 18.
        /// </summary>
        [FieldOffsetAttribute(0)]
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
        public string FileID;
        [FieldOffsetAttribute(8)]
        public System.UInt16 usVersion;
        [FieldOffsetAttribute(10)]
        public System.UInt16 usFlags;
        [FieldOffsetAttribute(12)]
        public System.UInt16 usRecordSize;
        [FieldOffsetAttribute(14)]
        public System.UInt16 usUserInfoSize;
        [FieldOffsetAttribute(16)]
        public System.UInt16 ulUserInfoStartPos; // long
        [FieldOffsetAttribute(18)]
        public System.UInt16 ulFileStartPos;		// long
    }



    /// <summary>
    /// table entry for key ring
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct _KEYENTRY
    {
        [FieldOffsetAttribute(0)]
        public System.UInt16 usSize;
        [FieldOffsetAttribute(2)]
        public System.UInt16 usNrBlocks;
        [FieldOffsetAttribute(4)]
        public System.UInt32 ulTotalSize;	// long
    }



	/// <summary>
	/// Two 16-bit recognition words, a CRC and a size fill bytes 0 to 7, and the 32-bit section
	/// number takes bytes 8 to 11.
	/// </summary>
	[StructLayout(LayoutKind.Explicit)]
	public struct _KEYHEADER
	{
		[FieldOffsetAttribute(0)]
		public System.UInt16 szRecognize1;
		[FieldOffsetAttribute(2)]
		public System.UInt16 szRecognize2;
		[FieldOffsetAttribute(4)]
		public System.UInt16 usCRC;	
		[FieldOffsetAttribute(6)]
		public System.UInt16 usSize;	
		[FieldOffsetAttribute(8)]
		public System.UInt32 ulSecNr;	
	}



    /// <summary>
    /// preference file header
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    internal struct _PRFHEADER
    {
        [FieldOffsetAttribute(0)]
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
        public string szRecognize;

        /// <summary>
        /// There are 991 UInt32 entries of 4 bytes each, starting at offset 8. They fill 3964 bytes
        /// and end at 8 + 3964 = 3972, which is exactly where ulNewSecNr begins. Changing SizeConst
        /// means moving every later offset too.
        /// </summary>
        [FieldOffsetAttribute(8)]
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 991)]
        public System.UInt32[] ulSecTable;

        [FieldOffsetAttribute(3972)]
        public System.UInt32 ulNewSecNr;

        [FieldOffsetAttribute(3976)]
        public System.UInt32 usCorrupt;

        [FieldOffsetAttribute(3980)]
        private System.UInt16 usCRC;
    }

    /// <summary>
    /// user identification structure
    /// </summary>
    public struct _UserID
    {
        public string m_strUserName;
        public string m_strPassword;
    }


    /// <summary>
    /// Two UInt16 fields at offsets 0 and 2 come first, followed by two UInt32 fields at offsets 4
    /// and 8, so the entry covers 12 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    internal struct _SECENTRY
    {
        [FieldOffsetAttribute(0)]
        public System.UInt16 usSize;
        [FieldOffsetAttribute(2)]
        public System.UInt16 usFlags;
        [FieldOffsetAttribute(4)]
        public System.UInt32 ulSecNr;
        [FieldOffsetAttribute(8)]
        public System.UInt32 ulBlockNr;
    }



    /// <summary>
    /// structure holding value information (values include preferences and configs)
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct _VALHEADER
    {
        /// <summary>
        /// All eight fields are UInt16 and lie back to back in 2-byte steps, from offset 0 through
        /// 14.
        /// </summary>
        [FieldOffsetAttribute(0)]
        public System.UInt16 szRecognize1;
        [FieldOffsetAttribute(2)]
        public System.UInt16 szRecognize2;
        [FieldOffsetAttribute(4)]
        public System.UInt16 usCRCHeader;
        [FieldOffsetAttribute(6)]
        public System.UInt16 usCRCKeyName;
        [FieldOffsetAttribute(8)]
        public System.UInt16 usCRCValue;
        [FieldOffsetAttribute(10)]
        public System.UInt16 usSize;
        [FieldOffsetAttribute(12)]
        public System.UInt16 usBlockNr;
        [FieldOffsetAttribute(14)]
        public System.UInt16 ulSecNr;
    }
#endregion
}

namespace FenveTor.Hyperion.Abstracts
{
    /// <summary>
    /// Only ExecID has an explicit value. Each later member counts up by one, so DocID is 1, cmd is
    /// 18 and Width is 19. Inserting a member anywhere but the end shifts the value of every member
    /// after it.
    /// </summary>
    public enum QueryString
    {
        ExecID = 0,
        DocID,
        RevID,
        ContID,	//like draw, pdf, images etc.
        ViewID,	//if document has multiple views in future
        CT,	//ctSRC, ctRLN, ctRND etc.
        CD,	//content ddisposition Inline or attachment
        PartName,
        IsLatest,
        rdln,
        hotsp,
        meridianrdln,
        ForViewing,
        RefID,
        BatchDownload,
        MODE,
        ID,
        ContType,
        cmd,     // command

        //export parameters specific for cal packages
        Width,
        Height,
        CommentID,
        ImportProfile,
        ImportPackage,
        ExportManifest,
        PDFTron,
        Repository,
        DirectURL,
        RenditionWithRedlines,
        ZIP,
        PdfMerge
    }
}

namespace FenveTor.Hyperion.Business
{
    /// <summary>
    /// Each single feature uses its own bit, and the _All members are unions of the bits below
    /// them. Base_All 0x000F is 1|2|4|8. Standard_All 0x00FF adds ProjectView through Dashboard.
    /// Plus_All 0x07FF adds TagView, TagSearch and RelatedTagsPage. There is no Flags attribute, so
    /// ToString on a combined value does not list its parts by name.
    /// </summary>
    public enum ClientFeatures
    {
        DocumentView = 0x0001,
        Collections = 0x0002,
        ItemViewSecurity = 0x0004,
        ProjectCopies = 0x0008,
        Base_All = 0x000F,
        ProjectView = 0x0010,
        Feedback = 0x0020,
        Packages = 0x0040,
        Dashboard = 0x0080,
        Standard_All = 0x00FF,
        TagView = 0x0100,
        TagSearch = 0x0200,
        RelatedTagsPage = 0x0400,
        Plus_All = 0x07FF
    }
}

namespace FenveTor.Hyperion.LocalDtos
{
    [Serializable]
    public enum NavigationType
    {
        /// <summary>
        /// Numbering starts at 1, so the default value 0 matches no named member.
        /// </summary>
        Search = 1,
        Path = 2,
        NavView = 3,
        Property = 4
    }

    /// <summary>
    /// Defines a temporary enum to segregate viewers
    /// till exact dependency is removed.
    /// </summary>
    [Serializable]
    public enum ViewerType
    {
        /// <summary>
        /// The values after Meridian count up implicitly, so PDFTron is 4 and PDFTron3D is 6.
        /// </summary>
        Meridian = 1,
        AdobePdf,
        OracleAutoVue,
        PDFTron,
        Forge,
        PDFTron3D
    }
}

namespace FenveTor.Hyperion.Feeds.FeedDto
{
    [Serializable]
    public enum FeedType
    {
        /// <summary>
        /// Each value is set explicitly from 1 to 7, so reordering the members does not change
        /// their numbers.
        /// </summary>
        TaskProgress = 1,
        AlertCount = 2,
        Alert = 3,
        TaskPerformance = 4,
        CommentChanged = 5,
        ImportPackageUpdate = 6,
        ExportPackageUpdate = 7
    }
}
