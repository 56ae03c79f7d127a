using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Publishing {
    /// <summary>
    /// PublishingCapability Class
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public sealed class PublishingCapability {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the PublishingCapability class.
        /// </summary>
        public PublishingCapability() {
            // Runs the same defaults as deserialization, so a new instance and one read from a
            // message start from identical values.
            OnDeserializing();
        }
        #endregion

        #region Properties
        /// <summary>
        ///     是否启用 Documentum DMS
        /// </summary>
        [DataMember()]
        public bool EnableDocumentumDMS { get; set; }

        /// <summary>
        ///     将输出内容发布到Meridian 360时，移除源文件
        /// </summary>
        [DataMember()]
        public bool EnableRemoveMeridianSource { get; set; }

        /// <summary>
        ///     将输出内容发布到Meridian 360时，拷贝文件修订版本
        /// </summary>
        [DataMember()]
        public bool EnableCopyMeridianRevisions { get; set; }

        /// <summary>
        ///     将输出作为SharePoint文档上传时，移除已有的目标文件
        /// </summary>
        [DataMember()]
        public bool EnableRemoveSharePointTarget { get; set; }

        /// <summary>
        ///     更新输出SharePoint文档的创建时间和修改时间和源文件保持一致
        /// </summary>
        [DataMember()]
        public bool UpdateSharePointModifiedFields { get; set; }

        /// <summary>
        ///     对链接的文档使用其渲染生成的版本
        /// </summary>
        [DataMember()]
        public bool EnableUseRenditionForLinkedDocuments { get; set; }

        /// <summary>
        ///     源文件为PDF时不进行渲染
        /// </summary>
        [DataMember()]
        public bool DoNotRenderIfSourcePDF { get; set; }

        /// <summary>
        ///     一个Inventor进程渲染最大文件数量，当超出这个数量时，程序将自动关闭Inventor，然后重新开启一个新的Inventor进程
        /// </summary>
        [DataMember()]
        public int InventorRenderSessionMaxDocuments { get; set; }

        /// <summary>
        ///     如果进程渲染失败，强制执行重新开启一个新Inventor进程，再次尝试渲染
        /// </summary>
        [DataMember()]
        public bool InventorRenderRestartFailedSession { get; set; }

        /// <summary>
        ///     生成的日志包含渲染日志，但是文件比较大
        /// </summary>
        [DataMember()]
        public bool AutoCADRenderExtendedLog { get; set; }

        /// <summary>
        ///     渲染AutoCAD图纸时，包含红线图层.
        /// </summary>
        [DataMember()]
        public bool AutoCADRenderShowRedlines { get; set; }

        /// <summary>
        ///     是否保留打包临时文件
        /// </summary>
        [DataMember()]
        public bool KeepPackageTempFiles { get; set; }

        /// <summary>
        ///     写入发布包出错重试次数
        /// </summary>
        [DataMember()]
        public int RetryWriteRendition { get; set; }

        /// <summary>
        ///     下一次重试等待时间
        /// </summary>
        [DataMember()]
        public int WaitWriteRendition { get; set; }

        /// <summary>
        ///     允许外部程序修改属性
        /// </summary>
        [DataMember()]
        public bool ExternalUpdateProperties { get; set; }

        /// <summary>
        ///     打包导出的临时文件夹
        /// </summary>
        [DataMember()]
        public string PackageTempFolder { get; set; }

        #endregion

        #region Data Contract Serialization Callback Methods
        /// <summary>
        /// Implements the method called when the Data Contract serializer constructs
        /// an instance of the data contract before deserializing any data into it.
        /// </summary>
        [OnDeserializing()]
        void OnDeserializing(StreamingContext context) {
            // The data contract serializer does not call the constructor, so without this callback
            // any member missing from the incoming data would stay false, 0 or null instead of the
            // defaults below.
            OnDeserializing();
        }

        /// <summary>
        /// Members present in the incoming data overwrite these values afterwards. Changing a
        /// default here changes both new instances and messages from senders that omit the member.
        /// </summary>
        void OnDeserializing() {
            EnableDocumentumDMS = false;
            DoNotRenderIfSourcePDF = false;
            InventorRenderSessionMaxDocuments = 100;
            InventorRenderRestartFailedSession = false;
            AutoCADRenderExtendedLog = false;
            EnableRemoveMeridianSource = false;
            // This is the only flag that defaults to true, so a sender that omits it still gets
            // revisions copied.
            EnableCopyMeridianRevisions = true;
            EnableRemoveSharePointTarget = false;
            UpdateSharePointModifiedFields = false;
            EnableUseRenditionForLinkedDocuments = false;
            AutoCADRenderShowRedlines = false;
            RetryWriteRendition = 10;
            WaitWriteRendition = 2;
            ExternalUpdateProperties = false;
            // The %ProgramData% token is stored literally and is not expanded here. The doubled
            // backslashes are C# escapes for single separators.
            PackageTempFolder="%ProgramData%\\FenveTor\\EnterpriseServices\\Meridian360\\Export";
        }
        #endregion
    }
}
