#region Using Directives

using System;
using System.Windows.Forms;
using FenveTor.IxvoRa.Interop.AMEdmUI;
using FenveTor.IxvoRa.Interop.AMOmlUI;

using FenveTor.IxvoRa.Meridian.Server;

#endregion

namespace FenveTor.IxvoRa.Meridian.Client
{
    #region BCDocumentTemplateUI

    public class BCDocumentTemplateUI : DisposableObject
    {
        #region Interop objects
        
        /// <summary>
        /// Every interop call in this class passes through this accessor, which is why they all
        /// share the same disposed check.
        /// </summary>
        internal FenveTor.IxvoRa.Interop.AMEdmUI.AMDocumentTemplateUI TheDocumentTemplate
        {
            get
            {
                ThrowIfDisposed();

                return _theDocumentTemplate;
            }
        }

        #endregion

        #region Interfaces to work with DocumentTemplate

        /// <summary>
        /// The interface is queried again on every access and never cached. Because every access
        /// goes through TheDocumentTemplate, all storage, cache and edit operations throw after
        /// disposal.
        /// </summary>
        private IAMUIStorage theStorage
        {
            get { return Utils.QueryInterface<IAMUIStorage>(TheDocumentTemplate); }
        }

        private IAMEdmUICache theCache
        {
            get { return Utils.QueryInterface<IAMEdmUICache>(TheDocumentTemplate); }
        }

        private IAMEdmUIEdit theEditItem
        {
            get { return Utils.QueryInterface<IAMEdmUIEdit>(TheDocumentTemplate); }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// With error set to true, any call to this constructor fails to compile. The throw only
        /// matters if it is invoked through reflection.
        /// </summary>
        [Obsolete(
           "The default constructor is deprecated. Use the parameterized constructor of the \"BCDocumentTemplateUI\" class.", true)]
        public BCDocumentTemplateUI()
            :
                base(null)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Delegates with a null service provider, which reaches Init as null.
        /// </summary>
        public BCDocumentTemplateUI(BCDocumentTemplate template)
            :
            this(template, null)
        {
        }

        public BCDocumentTemplateUI(BCDocumentTemplate template, BCServiceProvider services)
            : this(createTracedComInstance(template), template, services)
        {
        }

        /// <summary>
        /// objectToWrap goes both to the base class and to the typed field, so the accessor never
        /// needs to cast.
        /// </summary>
        private BCDocumentTemplateUI(FenveTor.IxvoRa.Interop.AMEdmUI.AMDocumentTemplateUI objectToWrap, BCDocumentTemplate template, BCServiceProvider services)
            :
            base(objectToWrap)
        {
            _documentTemplate = template;
            _theDocumentTemplate = objectToWrap;
            IAMEdmUIPersist theUI = Utils.QueryInterface<IAMEdmUIPersist>(objectToWrap);
            // Binds the UI component to the template's interop object. When no service provider is
            // given, null is passed in its place.
            theUI.Init(template.TheDocumentTemplate, services != null ? services.TheServiceProvider : null );
        }

        /// <summary>
        /// The template is checked here, not in the constructor body, because this runs before the
        /// base constructor. A null template therefore fails with ArgumentNullException before any
        /// COM instance is created. The instance is wrapped with the repository's object tracer.
        /// </summary>
        private static FenveTor.IxvoRa.Interop.AMEdmUI.AMDocumentTemplateUI createTracedComInstance(BCDocumentTemplate anObject)        
        {
            if (anObject == null)
            {
                throw new ArgumentNullException("anObject");
            }

            return (FenveTor.IxvoRa.Interop.AMEdmUI.AMDocumentTemplateUI)
                ComInterceptor.GetWrapper(
                    new FenveTor.IxvoRa.Interop.AMEdmUI.AMDocumentTemplateUIClass(), typeof(FenveTor.IxvoRa.Interop.AMEdmUI.AMDocumentTemplateUI),
                    anObject.Repository.ObjectTracer, true);
        }

        /// <summary>
        /// The detach call goes through TheDocumentTemplate, which throws once the object is
        /// disposed, so it only runs on the first dispose. It runs before base.OnDispose so the
        /// component is released from the template while the wrapper is still live.
        /// </summary>
        protected override void OnDispose()
        {
            if (!IsDisposed)
            {
                ((IAMEdmUIPersist)TheDocumentTemplate).Init(null, null);
            }

            base.OnDispose();
        }

        #endregion

        #region Properties

        private readonly FenveTor.IxvoRa.Interop.AMEdmUI.AMDocumentTemplateUI _theDocumentTemplate;

        public BCDocumentTemplate DocumentTemplate
        {
            get { return _documentTemplate; }
        }

        private readonly BCDocumentTemplate _documentTemplate;

        #endregion       
        
        #region Methods

        /// <summary>
        /// Marked as a compile error in the same way as the default constructor. It throws if
        /// reached through reflection.
        /// </summary>
        [Obsolete("This method is deprecated. Use the parameterized constructor of the \"BCDocumentTemplateUI\" class.", true)]
        public void Init()
        {
            throw new NotSupportedException();
        }

        #endregion

        #region Storage operations

        /// <summary> Проверяет документ на наличие данных. </summary>
        /// <value><code>True</code> - если данных в документе нет, иначе - <code>False</code>.</value>
        public bool IsEmpty
        {
            get { return theStorage.IsEmpty(); }
        }

        /// <summary> Очищает документ от данных. </summary>
        public void Clean()
        {
            theStorage.Clean();
        }

        /// <summary> Загружает документ из заранее заданного файла. </summary>
        /// <remarks>
        /// Загрузка является разовой операцией. Попытка повторной загрузки приводит к ошибке.
        /// </remarks>
        /// <param name="filePath">Полный путь к загружаемому файлу.</param>
        public void LoadFromFile(string filePath)
        {
            theStorage.LoadFromFile(filePath, null);
        }

        /// <summary> Устанавливает или возвращает опции хранения документа. </summary>
        public StorageOptionFlags Options { get { return (StorageOptionFlags)theStorage.Options; } set { theStorage.Options = (int)value; } }

        /// <summary> Сохраняет документ в заранее заданный файл. </summary>
        /// <remarks>
        /// Повторное сохранение в тот же файл рекомендуется выполнять только в случае, если с момента
        /// загрузки содержимое документа было явно модифицировано. В противном случае существует
        /// возможность возникновения ошибок, связанных с потерей идентификации объектов бизнес-логики.
        /// </remarks>
        /// <param name="filePath">Полный путь к файлу для сохранения.</param>
        public void SaveToFile(string filePath)
        {
            theStorage.SaveToFile(filePath, null);
        }

        #endregion

        #region Cache operations

        /// <summary>
        /// Проверяет использует ли данный экземпляр кеш-файл в ADMS-формате.
        /// </summary>
        /// <value><code>True</code> - если используется кеш-файл в ADMS-формате, иначе - <code>False</code>.</value>
        public bool IsAmfs { get { return theCache.IsAmfs; } }

        /// <summary> Определяет синхронизацию в данный момент с использованием различных типов кеша. </summary>
        public CacheSyncKind Status { get { return (CacheSyncKind)theCache.Status; } }

        /// <summary> Синхронизирует текущий кеш с основным хранилищем. </summary>
        /// <param name="syncType">
        /// Тип кеша, задействованного при синхронизации данных.
        /// <para>
        /// <see cref="CacheSyncKind.AMUICACHE_DEFAULT"/> - основное хранилище синхронизируется с кешем по умолчанию;
        /// <see cref="CacheSyncKind.AMUICACHE_ADMS"/> - основное хранилище синхронизируется с кешем в формате ADMS.
        /// </para>
        /// </param>
        public void Sync(CacheSyncKind syncType)
        {
            // The enum is passed on as its raw integer value.
            theCache.Sync((int)syncType);
        }

        /// <summary> Возвращает путь к локальному файлу синхронизации по умолчанию. </summary>
        public string Location() { return Location(CacheSyncKind.AMUICACHE_DEFAULT); }
        /// <summary> Возвращает путь к локальному файлу синхронизации. </summary>
        /// <param name="syncType">
        /// Тип кеша, задействованного при синхронизации данных.
        /// <para>
        /// <see cref="CacheSyncKind.AMUICACHE_DEFAULT"/> - основное хранилище синхронизируется с кешем по умолчанию;
        /// <see cref="CacheSyncKind.AMUICACHE_ADMS"/> - основное хранилище синхронизируется с кешем в формате ADMS.
        /// </para>
        /// </param>
        public string Location(CacheSyncKind syncType) { return theCache.get_Location((int)syncType); }

        #endregion

        #region Import from file operations

        /// <summary>
        /// Разрешает импортировать данные в основное хранилище из выбранного файла. 
        /// </summary>
        public void ImportFile() { ImportFile(null, true, null, null); }
        /// <summary>
        /// Разрешает импортировать данные в основное хранилище из выбранного файла. 
        /// </summary>
        /// <param name="owner"> Окно-владелец.</param>
        public void ImportFile(IWin32Window owner) { ImportFile(owner, true, null, null); }
        /// <summary>
        /// Разрешает импортировать данные в основное хранилище из выбранного файла.
        /// </summary>
        /// <param name="owner"> Ссылка на окно-владелец.</param>
        /// <param name="showDialog">
        /// Если <paramref name="showDialog"/>=<see langword="false"/>, то не будет появляться диалоговое окно для выбора файла-источника и закрываться окно редактирования.
        /// </param>
        /// <param name="filePath"> Путь к файлу-источнику.</param>
        /// <param name="dialogTitle"> Заголовок диалога открытия файла-источника.</param>
        public void ImportFile(IWin32Window owner, bool showDialog, string filePath, string dialogTitle)
        {
            // The shorter overloads pass showDialog as true and leave filePath and dialogTitle
            // null. A null owner is handed to Utils.GetOwnerHandle as it is.
            theEditItem.ImportFile(Utils.GetOwnerHandle(owner), showDialog, filePath, dialogTitle);
        }

        #endregion

        #region Misc

        /// <summary>
        /// Инициирует запуск редактора.
        /// </summary>
        public void Run() { Run(null); }
        /// <summary>
        /// Инициирует запуск редактора.
        /// </summary>
        /// <param name="owner"> Окно-владелец для запускаемого редактора.</param>
        public void Run(IWin32Window owner)
        {
            // A null owner is forwarded to Utils.GetOwnerHandle as it is.
            theEditItem.Run(Utils.GetOwnerHandle(owner));
        }

        #endregion
    }
    #endregion
}
