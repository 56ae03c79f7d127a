/*
 * Nine plain data classes carry the values of separate notifications, each with public fields and
 * one constructor that copies every argument into the field of the same name, in the same order as
 * its parameters. None checks, converts or validates anything, so null strings and any integer
 * values pass through unchanged. No class refers to another, and none keeps state beyond its own
 * fields.
 */
namespace AxFenveTor.IxvoRa.Interop.AMViewX2Ex {
    
    /// <summary>
    /// The fields are public and not readonly, so code holding an instance can change them after
    /// construction, pfCancel included. This is the only class here with a bool field.
    /// </summary>
    public class _IAMViewXEvents_BeforePreviewEvent {
        
        public bool pfCancel;
        
        public string bsFileName;
        
        public int lFlags;
        
        public string bsFormatInfo;
        
        public string bsFileID;
        
        public _IAMViewXEvents_BeforePreviewEvent(bool pfCancel, string bsFileName, int lFlags, string bsFormatInfo, string bsFileID) {
            this.pfCancel = pfCancel;
            this.bsFileName = bsFileName;
            this.lFlags = lFlags;
            this.bsFormatInfo = bsFormatInfo;
            this.bsFileID = bsFileID;
        }
    }
    
    /// <summary>
    /// ThumbnailReady, MetafileReady and ClipboardReady events all have the same single-field
    /// shape, with lStatus stored exactly as passed.
    /// </summary>
    public class _IAMViewXEvents_ThumbnailReadyEvent {
        
        public int lStatus;
        
        public _IAMViewXEvents_ThumbnailReadyEvent(int lStatus) {
            this.lStatus = lStatus;
        }
    }
    
    public class _IAMViewXEvents_MetafileReadyEvent {
        
        public int lStatus;
        
        public _IAMViewXEvents_MetafileReadyEvent(int lStatus) {
            this.lStatus = lStatus;
        }
    }
    
    public class _IAMViewXEvents_ClipboardReadyEvent {
        
        public int lStatus;
        
        public _IAMViewXEvents_ClipboardReadyEvent(int lStatus) {
            this.lStatus = lStatus;
        }
    }
    
    /// <summary>
    /// lPercent is not clamped, so a value such as 150 or -1 is kept as given.
    /// </summary>
    public class _IAMViewXEvents_ProgressChangedEvent {
        
        public int lPercent;
        
        public _IAMViewXEvents_ProgressChangedEvent(int lPercent) {
            this.lPercent = lPercent;
        }
    }
    
    /// <summary>
    /// The file name and ID travel together with the percent, with no check that either string is
    /// set.
    /// </summary>
    public class _IAMViewXEvents_ThumbnailProgressChangedEvent {
        
        public string bsFileName;
        
        public string bsFileID;
        
        public int lPercent;
        
        public _IAMViewXEvents_ThumbnailProgressChangedEvent(string bsFileName, string bsFileID, int lPercent) {
            this.bsFileName = bsFileName;
            this.bsFileID = bsFileID;
            this.lPercent = lPercent;
        }
    }
    
    /// <summary>
    /// ViewCompleted and PreviewCompleted events hold identical fields, so only the type tells the
    /// two apart.
    /// </summary>
    public class _IAMViewXEvents_ViewCompletedEvent {
        
        public string bsFileName;
        
        public int lFlags;
        
        public string bsFormatInfo;
        
        public string bsFileID;
        
        public _IAMViewXEvents_ViewCompletedEvent(string bsFileName, int lFlags, string bsFormatInfo, string bsFileID) {
            this.bsFileName = bsFileName;
            this.lFlags = lFlags;
            this.bsFormatInfo = bsFormatInfo;
            this.bsFileID = bsFileID;
        }
    }
    
    public class _IAMViewXEvents_PreviewCompletedEvent {
        
        public string bsFileName;
        
        public int lFlags;
        
        public string bsFormatInfo;
        
        public string bsFileID;
        
        public _IAMViewXEvents_PreviewCompletedEvent(string bsFileName, int lFlags, string bsFormatInfo, string bsFileID) {
            this.bsFileName = bsFileName;
            this.lFlags = lFlags;
            this.bsFormatInfo = bsFormatInfo;
            this.bsFileID = bsFileID;
        }
    }
    
    public class _IAMViewXEvents_HotSpotEditModeStartEvent {
        
        public string bsRedID;
        
        public int fAllowed;
        
        /// <summary>
        /// fAllowed is an int rather than a bool, so any integer, not just 0 or 1, is kept.
        /// </summary>
        public _IAMViewXEvents_HotSpotEditModeStartEvent(string bsRedID, int fAllowed) {
            this.bsRedID = bsRedID;
            this.fAllowed = fAllowed;
        }
    }
}
