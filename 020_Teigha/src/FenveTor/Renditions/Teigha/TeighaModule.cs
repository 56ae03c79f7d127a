/*
 * Renders a drawing file to PDF with the Teigha DGN database and its PDF export module, as one
 * rendering module selected by the RenderingModule attribute. Initialize starts the Teigha runtime
 * once per instance and stores the job configuration and module settings, and CanProcess filters
 * work items by file extension. Process checks the source, optionally updates titleblocks, then
 * runs doRender either inline or on a background thread with a timeout, and maps the result onto
 * the work item's target or an exception. doRender reports failures through ErrorDescription on
 * the RenderParam it receives rather than throwing. findFile is a host-services override that
 * Teigha calls to locate fonts and referenced files, and it relies on _tempWorkItem, which Process
 * sets for the length of a render. Dispose tears the runtime down in reverse order of Initialize.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Threading;
using FenveTor.Supports;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Teigha;
using FenveTor.IxvoRa.Interop.AMLink;
using FenveTor.Publisher;
using FenveTor.Publisher.Configurations;
using FenveTor.Publisher.Renditions;
using FenveTor.Renditions.AutoCADUtils;
using FenveTor.Renditions.Teigha.Properties;
using Teigha.Core;
using Teigha.TG;

namespace FenveTor.Renditions.Teigha
{
	/// <summary>
	/// Represents the Teigha Rendition module.
	/// </summary>
	[RenderingModule(RenderingEngineKind.Teigha)]
	public class TeighaModule : OdExDgnHostAppServices, IRenderModule
	{
		#region Fields
		/// <summary>
		/// Null until the first Initialize call; being non-null is what stops the runtime from
		/// being started twice and tells Dispose there is a runtime to shut down.
		/// </summary>
		private OdRxSystemServices _sysSrv;
		private OdDgDatabase _curDb = null;
		private global::Teigha.Core.MemoryManager _mMan = null;
		/// <summary>
		/// Memory transaction opened during runtime start-up and stopped only in Dispose, so it
		/// spans the whole life of the module.
		/// </summary>
		private global::Teigha.Core.MemoryTransaction _mStartTrans = null;
		/// <summary>
		/// Work item whose render is in progress, so findFile can query references of its source
		/// file; it is null outside Process.
		/// </summary>
		private PublishWorkItem _tempWorkItem = null;
		/// <summary>
		/// Created lazily on the first reference lookup in findFile, reused for later lookups, and
		/// released in Dispose.
		/// </summary>
		private IAMLinkWorkSpace13 _amLinkWS = null;
		private AcadUtils m_AcadUtils;
		private JobConfiguration _jobConfiguration;
		private TeighaConfiguration _configuration = null;
		/// <summary>
		/// Cache for TempPath, rebuilt when empty or when the directory no longer exists.
		/// </summary>
		private string _tempPath;
		#endregion

		#region Public data
		/// <summary>
		/// Casts Configuration, so like Configuration it throws InvalidOperationException before
		/// Initialize has run.
		/// </summary>
		internal TeighaSettings TeighaSettings => ((TeighaConfiguration) Configuration).TeighaSettings;

		/// <summary>
		/// Throws until Initialize has stored a configuration, so every render path fails fast on
		/// an uninitialized module.
		/// </summary>
		public JobConfiguration JobConfiguration
		{
			get
			{
				if (_jobConfiguration == null)
					throw new InvalidOperationException(string.Format(Resources.InvalidOperation_Module_NotInitialized, Name));

				return _jobConfiguration;
			}
		}

		public string Name => Resources.Module_DisplayName;

		public ModuleConfigurationBase Configuration
		{
			get
			{
				if (_configuration == null)
					throw new InvalidOperationException(string.Format(Resources.InvalidOperation_Module_NotInitialized, Name));

				return _configuration;
			}
		}
		#endregion

		#region Public methods

		/// <summary>
		/// Initialized the module.
		/// </summary>
		/// <param name="jobConfiguration">The job configuration.</param>
		/// <param name="settings">The rendition module's specific settings.</param>
		public void Initialize(JobConfiguration jobConfiguration, ModuleSettings settings)
		{
			// Runtime start-up runs only on the first call; later calls only replace the job
			// configuration and settings. odrxInitialize must come first because the dynamic
			// linker used to load the TG_Db and TD_Db modules depends on it.
			if (_sysSrv == null)
			{
				_sysSrv = new Services();
				Globals.odrxInitialize(_sysSrv);
				Globals.odgsInitialize();
				Globals.odrxDynamicLinker().loadModule("TG_Db");
				Globals.odrxDynamicLinker().loadModule("TD_Db.dll", false);
				_mMan = global::Teigha.Core.MemoryManager.GetMemoryManager();
				_mStartTrans = _mMan.StartTransaction();
			}

			// The null check comes after runtime start-up, so a call with null still leaves the
			// runtime running and the earlier configuration in place.
			if (jobConfiguration == null)
				throw new ArgumentNullException(nameof(jobConfiguration));
			_jobConfiguration = jobConfiguration;
			// A settings object of another type throws InvalidCastException at this cast.
			_configuration = new TeighaConfiguration((TeighaSettings) settings);
		}

		/// <summary>
		/// Determines whether the module can process the specified work item.
		/// </summary>
		/// <param name="workItem">The work item.</param>
		/// <returns>
		///   <c>true</c> if can process; otherwise, <c>false</c>.
		/// </returns>
		/// 
		public bool CanProcess(PublishWorkItem workItem)
		{
			// Path.GetExtension includes the dot, which the Substring below removes; for
			// "Plan.DGN" the compared value is "dgn". A name with no extension, or a missing
			// capability, returns false.
			var ext = Path.GetExtension(workItem.Source.Name);
			var capability = TeighaConfiguration.GetModuleCapabilities().Item2;
			if (!string.IsNullOrEmpty(ext) && capability != null)
			{
				ext = ext.Substring(1).ToLower();
				// Two checks must both pass: the extension must be among the module's capability
				// extensions, and the work item itself must accept the configured input
				// extensions.
				if (TeighaConfiguration.ApplicationFileExtensions(capability).Contains(ext))
				{
					return workItem.CanRender(TeighaSettings.InputFileExtensions);
				}
			}
			return false;
		}

		/// <summary>
		/// Processes the content extractor on the specified work item and give it back with new generated data.
		/// </summary>
		/// <param name="workItem">The work item.</param>
		public void Process(PublishWorkItem workItem)
		{
			// Set before rendering so that findFile, called back during the file read, can reach
			// the source document.
			_tempWorkItem = workItem;
			var fileName = Path.GetFileName(workItem.Source.Name);
			var renderParam = new RenderParam();
			renderParam.WorkItem = workItem;
			renderParam.SourcePath = workItem.Source.ContentFilePath;
			// Output goes to the module's temp folder under the source name with the target
			// extension; for source "Plan.dgn" and a TargetExtension of "pdf" it becomes
			// "...\TeighaRender\Plan.pdf".
			renderParam.TargetPath = Path.Combine(TempPath, Path.ChangeExtension(fileName, TeighaSettings.TargetExtension));
			// Removes any earlier output so the File.Exists check after rendering cannot succeed
			// on a stale file.
			CommonEnterpriseServiceExtensions.SafeDeleteFile(renderParam.TargetPath);

			if (string.IsNullOrEmpty(renderParam.SourcePath) || !File.Exists(renderParam.SourcePath))
			{
				var msg = string.Format(Resources.Render_Error, string.Format(Resources.Log_NoFileExist, renderParam.SourcePath));
				workItem.WriteLog(this, msg);
				throw new InvalidOperationException(msg);
			}

			workItem.WriteLog(this, string.Format(Resources.Log_Publishing, fileName));
			var account = WindowsIdentity.GetCurrent().Name;
			workItem.WriteLog(this, string.Format(Resources.Log_CurrentAccount, account));

			// Titleblocks are updated only for a revision that is not outdated and only when the
			// setting is on; the update writes into the source file before rendering.
			// CreateAcadUtil returns true in every case, so it only ensures the helper exists and
			// is bound to this work item's log.
			if (!renderParam.WorkItem.IsOutdatedRevision && TeighaSettings.UpdateTitleblocks && CreateAcadUtil(workItem.Log))
			{
				var modifiedBy = renderParam.WorkItem.ExtendedData.ModifiedByUserName;
				m_AcadUtils.SetModifiedBy(modifiedBy);
				m_AcadUtils.UpdatePropertiesToDoc(renderParam.SourcePath);
			}

			// A timeout of 0 renders on the calling thread with no limit; any other value runs
			// doRender on a background thread and waits that many seconds, for example 300 waits
			// five minutes.
			var secondsTimeout = JobConfiguration.Publishing.CommonJobSettings.SecondsTimeout;
			if (secondsTimeout == 0)
			{
				doRender(renderParam);
			}
			else
			{
				var renderThread = new Thread(new ParameterizedThreadStart(doRender));
				// A background thread does not keep the process alive if a render never finishes.
				renderThread.IsBackground = true;
				renderThread.Start(renderParam);
				if (!renderThread.Join(new TimeSpan(0, 0, secondsTimeout)))
				{
					// On timeout the thread is aborted, _tempWorkItem is cleared, and
					// TimeoutException is thrown without inspecting the target file.
					renderThread.Abort();
					workItem.WriteLog(this, string.Format(Resources.Render_Error, string.Format(Resources.Log_Timeout, secondsTimeout)));
					_tempWorkItem = null;
					throw new TimeoutException();
				}
			}
			_tempWorkItem = null;

			// Three outcomes follow: success needs both an empty ErrorDescription and an existing
			// output file; then the target takes the output's extension and points at the temp
			// file.
			if (string.IsNullOrEmpty(renderParam.ErrorDescription) && File.Exists(renderParam.TargetPath))
			{
				workItem.Target.ChangeExtension(Path.GetExtension(renderParam.TargetPath));
				workItem.Target.ContentFilePath = renderParam.TargetPath;
				workItem.WriteLog(this, string.Format(Resources.Log_PublishedAs, workItem.Target.Name));
				return;
			}

			// A recorded error from doRender is logged and rethrown as InvalidOperationException
			// carrying the same text.
			if (!string.IsNullOrEmpty(renderParam.ErrorDescription))
			{
				workItem.WriteLog(this, string.Format(Resources.Render_Error, renderParam.ErrorDescription));
				throw new InvalidOperationException(renderParam.ErrorDescription);
			}

			// Reached when doRender finished without error but produced no file, for example when
			// it returned early on an empty extension.
			workItem.WriteLog(this, string.Format(Resources.Render_Error, string.Format(Resources.Log_NoFileExist, renderParam.TargetPath)));
			throw new InvalidOperationException(string.Format(Resources.Log_NoFileExist, renderParam.TargetPath));
		}
		/// <summary>
		/// Gets the module's capability specification.
		/// </summary>
		/// <returns>Module's capability specification.</returns>
		public RenderingEngineCapability GetCapability()
		{
			// Item1 of the same tuple whose Item2 CanProcess and doRender use to check extensions.
			return TeighaConfiguration.GetModuleCapabilities().Item1;
		}
		#endregion

		#region Override
		/// <summary>
		/// Tries the WinGDI.txv graphics module for a bitmap device and falls back to the base
		/// implementation if loading it raises OdError.
		/// </summary>
		public override OdGsDevice gsBitmapDevice()
		{
			try
			{
				OdGsModule pGsModule = (OdGsModule)Globals.odrxDynamicLinker().loadModule("WinGDI.txv");
				return pGsModule.createBitmapDevice();
			}
			catch (OdError)
			{
				//never mind
			}
			return base.gsBitmapDevice();
		}
		/// <summary>
		/// The base lookup runs first; the extra searches below run only when it finds nothing and
		/// a file name was given.
		/// </summary>
		public override string findFile(string filename, OdRxObject pDb, OdDbBaseHostAppServices.FindFileHint hint)
		{
			string ret = base.findFile(filename, pDb, hint);
			if (string.IsNullOrEmpty(ret) && !string.IsNullOrEmpty(filename))
			{
				if (FindFileHint.kFontFile == hint || FindFileHint.kTrueTypeFontFile == hint)
				{
					// Fonts are searched in the Teigha.NET folder beside the executing assembly,
					// first as named, then with ".shx", then with ".ttf"; for "romans" that means
					// "romans", "romans.shx", "romans.ttf". The folder string ends in a backslash,
					// so plain concatenation forms a valid path.
					string fonts = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), @"Teigha.NET\");
					string fullpath = fonts + filename;
					if (File.Exists(fullpath))
					{
						ret = fullpath;
					}
					else
					{
						fullpath = fonts + filename + ".shx";
						if (File.Exists(fullpath))
						{
							ret = fullpath;
						}
						else
						{
							fullpath = fonts + filename + ".ttf";
							if (File.Exists(fullpath))
							{
								ret = fullpath;
							}
						}

					}
				}
				else
				if (FindFileHint.kXRefDrawing == hint || FindFileHint.kEmbeddedImageFile == hint)
				{
					// References and embedded images are first resolved through the AMLink
					// workspace; any exception here, including one from _tempWorkItem being null,
					// is swallowed so the configured XRefPaths are still tried.
					try
					{
						if (_amLinkWS == null)
						{
							var o = new AMLinkWorkSpaceClass();
							_amLinkWS = o as IAMLinkWorkSpace13;
							_amLinkWS.InitialiseEx(amlinkAccessMode.amlac_Secure);
							_amLinkWS.set_FeatureValue(amlinkFeature.amlf_References, 1);
						}

						// The reference query is restricted to a collection holding these two
						// reference types.
						var mstatinRef = _amLinkWS.CreateAMLinkObject(amlinkObjectType.amlot_ReferenceType) as AMLinkReferenceType;
						var mstatrRef = _amLinkWS.CreateAMLinkObject(amlinkObjectType.amlot_ReferenceType) as AMLinkReferenceType;
						var refTypeList = _amLinkWS.CreateAMLinkObject(amlinkObjectType.amlot_Collection) as AMLinkObjectCollection;

						mstatinRef.InternalName = "MStationModelRef";
						mstatinRef.DisplayName = "MicroStation Model Reference";
						mstatinRef.Behavior = amlinkRefTypeBeh.amlrb_normal;
						refTypeList.Add(mstatinRef as AMLinkObject);

						mstatrRef.InternalName = "MStationRasterRef";
						mstatrRef.DisplayName = "MicroStation Raster Reference";
						mstatrRef.Behavior = amlinkRefTypeBeh.amlrb_normal;
						refTypeList.Add(mstatrRef as AMLinkObject);

						// References are read from the document currently being rendered,
						// identified through _tempWorkItem.
						var mainDocument = _amLinkWS.GetAMLinkDocFromPath(_tempWorkItem.Source.ContentFilePath);
						var referenceCollection = mainDocument.GetReferencesFromDbase(refTypeList, false);
						if (referenceCollection != null)
						{
							var fileName = Path.GetFileName(filename);
							var referenceCount = referenceCollection.Count;
							// Matching is by file name only, case-insensitive, and requires the
							// referenced file to exist; the loop does not stop on a match, so the
							// last matching reference wins.
							for (var indx = 0; indx < referenceCount; indx++)
							{
								var refObject = referenceCollection[indx] as AMLinkReference;
								if (refObject != null)
								{
									var refFile = refObject.Target;
									if (refFile != null)
									{
										var refFilePath = refFile.FileLocation;
										var refFileName = Path.GetFileName(refFilePath);
										if (string.Compare(fileName, refFileName, true) == 0 && File.Exists(refFilePath))
										{
											ret = refFilePath; 
										}
										// Each COM object is released as soon as it has been read
										// so reference counts do not accumulate across lookups.
										Marshal.ReleaseComObject(refFile);
										refFile = null;
									}
									Marshal.ReleaseComObject(refObject);
									refObject = null;
								}
							}

							Marshal.ReleaseComObject(referenceCollection);
							referenceCollection = null;
						}

						if (mainDocument != null)
						{
							mainDocument.ApplayChangesToDbase(false);
							Marshal.ReleaseComObject(mainDocument);
							mainDocument = null;
						}
						Marshal.ReleaseComObject(refTypeList);
						refTypeList = null;
						Marshal.ReleaseComObject(mstatinRef);
						mstatinRef = null;
						Marshal.ReleaseComObject(mstatrRef);
						mstatrRef = null;
					}
					catch (Exception) { /* never mind */ }
					// XRefPaths is a semicolon-separated list of folders; each folder is tried
					// with the name as given, then with just its file name, and the first existing
					// file wins. For "sub\x.dgn" and "C:\a;D:\b" the order is C:\a\sub\x.dgn,
					// C:\a\x.dgn, D:\b\sub\x.dgn, D:\b\x.dgn.
					var xRefPaths = TeighaSettings.XRefPaths.Trim();
					if (string.IsNullOrEmpty(ret) && !string.IsNullOrEmpty(xRefPaths))
					{
						foreach (var s in xRefPaths.Split(';'))
						{
							var r = Path.Combine(s.Trim(), filename);
							if (File.Exists(r))
							{
								ret = r;
								break;
							}

							r = Path.Combine(s.Trim(), Path.GetFileName(filename));
							if (File.Exists(r))
							{
								ret = r;
								break;
							}

						}
					}
				}
			}

			return ret;
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Renders the source file to PDF; may be called in a new thread.
		/// </summary>
		/// <param name="stateInfo">The <see cref="RenderParam"/> to process.</param>
		private void doRender(object stateInfo)
		{
			RenderParam renderParam;
			// A transaction per render, stopped after the catch block whatever the outcome, so
			// objects created during this render are released together.
			var tempTransaction = _mMan.StartTransaction();
			try
			{

				renderParam = (RenderParam)stateInfo;
				var ext = Path.GetExtension(renderParam.SourcePath);
				var capability = TeighaConfiguration.GetModuleCapabilities().Item2;
				Action<string> pLog = message => renderParam.WorkItem.WriteLog(this, message);
				// Returning here leaves ErrorDescription empty, so Process reports the missing
				// target file instead.
				if (string.IsNullOrEmpty(ext) || capability == null)
					return;

				ext = ext.Substring(1).ToLower();
				if (TeighaConfiguration.ApplicationFileExtensions(capability).Contains(ext))
				{
					// Paper size, colour mode and the all-layouts choice come from PaperSettings,
					// resolved from the job and module settings.
					PaperSettings paperSettings = PaperSettings.GetPaperSettings(JobConfiguration, TeighaSettings, pLog);

					// The PDF export application is loaded on each render; failing to load it is
					// turned into ErrorDescription by the catch below.
					OdRxModule pPdfModule = Globals.odrxDynamicLinker().loadApp("TD_PdfExport");
					if (pPdfModule == null)
					{
						var msg = string.Format(Resources.InvalidOperation_CannotLoadModule, "TD_PdfExport");
						pLog(msg);
						throw new InvalidOperationException(msg);
					}

					var version = versionString();
					pLog(string.Format(Resources.Log_Version, version));
					try
					{
						// The opened database is kept in _curDb and every later step works on it;
						// read errors are rewrapped with the source path.
						var source = readFile(renderParam.SourcePath);
						_curDb = source;
						if (source != null)
							pLog(string.Format(Resources.Log_FileOpened, renderParam.SourcePath));
					}
					catch (Exception e)
					{
						var msg = string.Format(Resources.InvalidOperation_CannotReadFile, renderParam.SourcePath, e.Message);
						pLog(msg);
						throw new InvalidOperationException(msg);
					}

					// Some options come from settings while others are fixed: optimized TTF
					// embedding and hidden line removal are always on, hyperlink export and ASCII
					// hex encoding always off.
					var embedTrueType = TeighaSettings.EmbeddedTTF;
					var noFontSubstitution = true;
					var textAsGeometry = TeighaSettings.TTFTextAsGeometry;
					var useSHXText = TeighaSettings.SHXTextAsGeometry;
					var allowSimpleOptimization = TeighaSettings.SimpleGeomOptimization;
					var zoomToExtents = TeighaSettings.ZoomToExtentsMode;
					var exportHyperlinks = false;
					var flateCompression = TeighaSettings.Encoded;
					var asciiHexEncoding = false;
					var useHiddenLineRemoval = true;

					var exportAllLayouts = paperSettings.ExportAllLayouts;

					double paperWidth = paperSettings.PaperWidth;
					double paperHeight = paperSettings.PaperHeight;


					var setDataFields = TeighaSettings.DataFields;
					var setTextNodes = TeighaSettings.TextNodes;
					var setLineWeights = TeighaSettings.LineWeights;
					var supportLayerPDF = TeighaSettings.SupportLayerPdf;
					var includeOffLayers = TeighaSettings.IncludeOffLayers;
					if (zoomToExtents)
						pLog(Resources.Log_ZoomToExtents);

					using (PDFExportParams pdfExportParams = new PDFExportParams())
					{
						pdfExportParams.setDatabase(_curDb);
						pdfExportParams.setVersion(PDFExportParams.PDFExportVersions.kPDFv1_7);
						// Text stays searchable for both SHX and TrueType fonts.
						pdfExportParams.setSearchableTextType(PDFExportParams.SearchableTextType.kSHX | PDFExportParams.SearchableTextType.kTTF);
						var targetFolder = Path.GetDirectoryName(renderParam.TargetPath);
						// The target folder is created if missing, and the output stream uses
						// kCreateAlways so an existing file is overwritten.
						if (!Directory.Exists(targetFolder))
							Directory.CreateDirectory(targetFolder);
						var streambuf = Globals.odrxSystemServices().createFile(renderParam.TargetPath, FileAccessMode.kFileWrite, FileShareMode.kShareDenyNo, FileCreationDisposition.kCreateAlways);

						var context = new OdGiContextForDgDatabaseToExport();
						context.setDatabase(_curDb);
						pdfExportParams.setOutput(streambuf);

						pdfExportParams.setExportFlags(
								(embedTrueType ? PDFExportParams.PDFExportFlags.kEmbededTTF : 0) |
								(noFontSubstitution ? PDFExportParams.PDFExportFlags.kEmbededOptimizedTTF : 0) |
								(useSHXText ? PDFExportParams.PDFExportFlags.kSHXTextAsGeometry : 0) |
								(textAsGeometry ? PDFExportParams.PDFExportFlags.kTTFTextAsGeometry : 0) |
								(allowSimpleOptimization ? PDFExportParams.PDFExportFlags.kSimpleGeomOptimization : 0) |
								(zoomToExtents ? PDFExportParams.PDFExportFlags.kZoomToExtentsMode : 0) |
								(supportLayerPDF ? PDFExportParams.PDFExportFlags.kEnableLayers : 0) |
								(includeOffLayers ? PDFExportParams.PDFExportFlags.kIncludeOffLayers : 0) |
								(useHiddenLineRemoval ? PDFExportParams.PDFExportFlags.kUseHLR : 0) |
								(flateCompression ? PDFExportParams.PDFExportFlags.kFlateCompression : 0) |
								(asciiHexEncoding ? PDFExportParams.PDFExportFlags.kASCIIHexEncoding : 0) |
								(exportHyperlinks ? PDFExportParams.PDFExportFlags.kExportHyperlinks : 0)
						);


						// The pen table comes from the job's PenStyle when UseJobSettings is on,
						// else from the module's PenTable, and is resolved under the Teigha.NET
						// folder; a missing file is skipped without a log entry.
						var penTable = TeighaSettings.UseJobSettings ? JobConfiguration.PenStyle : TeighaSettings.PenTable;

						if (!string.IsNullOrEmpty(penTable))
						{
							var penTableFile = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Teigha.NET\\" + penTable);
							if (File.Exists(penTableFile))
							{
								_curDb.setCurrentPenTableFile(penTableFile);
								pLog(string.Format(Resources.Log_UsePenTable, penTableFile));
							}
						}

						// Monochrome and Grayscale map to their colour policies; any other mode
						// exports in full colour.
						var colorMode = paperSettings.Color;
						switch (colorMode)
						{
							case TeighaColorMode.Monochrome:
								pLog(Resources.Log_UseMonochromeMode);
								pdfExportParams.setColorPolicy(PDFExportParams.ColorPolicy.kMono);
								break;
							case TeighaColorMode.Grayscale:
								pLog(Resources.Log_UseGrayscaleMode);
								pdfExportParams.setColorPolicy(PDFExportParams.ColorPolicy.kGrayscale);
								break;
							default:
								pLog(Resources.Log_UseColorMode);
								pdfExportParams.setColorPolicy(PDFExportParams.ColorPolicy.kNoPolicy);
								break;
						}

						// The current palette of the drawing is adjusted for a white background
						// and passed to the exporter.
						var pPalette = OdDgColorTable.currentPalette(_curDb);
						pPalette[0xFF] = 0xFFFFFF;
						OdDgColorTable.correctPaletteForWhiteBackground(pPalette);
						pdfExportParams.Palette = pPalette;
						// Uses the active view group, or the recommended one if there is none, and
						// applies the data field, text node and line weight display flags to every
						// visible view.
						var pActiveViewGroup = (OdDgViewGroup)_curDb.getActiveViewGroupId().openObject();
						if (pActiveViewGroup == null)
							pActiveViewGroup = (OdDgViewGroup)_curDb.recommendActiveViewGroupId().openObject();

						if (pActiveViewGroup != null)
						{
							var viewIterators = pActiveViewGroup.createIterator();
							while (!viewIterators.done())
							{
								var view = OdDgView.cast(viewIterators.item().openObject(OpenMode.kForWrite));
								if (view != null && view.getVisibleFlag())
								{
									view.setShowDataFieldsFlag(setDataFields);
									view.setShowTextNodesFlag(setTextNodes);
									view.setShowLineWeightsFlag(setLineWeights);
								}

								viewIterators.step();
							}
						}

						// An empty NamedFence skips fence handling. Otherwise the dictionary table
						// is searched for the "NamedFencesForModel_0" dictionary, then for a child
						// whose name matches case-insensitively.
						var namedFence = TeighaSettings.NamedFence.Trim();
						if (!string.IsNullOrEmpty(namedFence))
						{
							pLog(string.Format(Resources.Log_FindNamedFence, namedFence));

							OdDgElementId fenceElementId = null;

							var dic = _curDb.getDictionaryTable(OpenMode.kForRead);
							if (dic != null)
							{
								var namedFencesDicIterator = dic.createIterator();
								while (fenceElementId == null && !namedFencesDicIterator.done())
								{
									var namedFencesDic = OdDgDictionary.cast(namedFencesDicIterator.item().openObject(OpenMode.kForRead));
									if (namedFencesDic != null && "NamedFencesForModel_0" == namedFencesDic.getName())
									{
										var fenceDicItemIterator = namedFencesDic.createIterator();
										while (fenceElementId == null && !fenceDicItemIterator.done())
										{
											var fenceDic = OdDgDictionary.cast(fenceDicItemIterator.item().openObject(OpenMode.kForRead));
											if (fenceDic != null && String.Compare(namedFence, fenceDic.getName(), true) == 0)
											{
												var linkages = new OdRxObjectPtrArray();
												fenceDic.getLinkages(linkages);
												// The fence element is taken from the first
												// dependency linkage holding at least one entry,
												// whose first value is used as a handle into the
												// database.
												for (int k = 0; fenceElementId == null && k < linkages.Count; k++)
												{
													var depLinkageId = OdDgDepLinkageElementId.cast(linkages[k]);
													if (depLinkageId != null)
													{
														if (depLinkageId.getCount() > 0)
														{
															var entryDataValue = depLinkageId.getAt(0);
															fenceElementId = _curDb.getElementId(new OdDbHandle(entryDataValue));
															pLog(string.Format(Resources.Log_NamedFenceExists, namedFence));
														}
													}
												}
												// The search ends at the first name match even when
												// no usable linkage was found, leaving
												// fenceElementId null.
												break;
											}

											fenceDicItemIterator.step();
										}
										break;
									}

									namedFencesDicIterator.step();
								}
							}

							if (fenceElementId == null)
							{
								pLog(string.Format(Resources.Log_NamedFenceNotExists, namedFence));
							}
							else
							{
								// The fence is applied to the first visible view of the active or
								// recommended view group; if no view qualifies, the id stays null
								// and nothing is applied.
								var destViewId = new OdDgElementId();

								// Getting active view group from database
								var vg = OdDgViewGroup.cast(_curDb.getActiveViewGroupId().openObject(OpenMode.kForRead));
								if (vg == null)
								{
									// Getting recommended view group from database
									vg = OdDgViewGroup.cast(_curDb.recommendActiveViewGroupId().openObject(OpenMode.kForRead));
								}

								if (vg != null)
								{
									var itViews = vg.createIterator();
									while (!itViews.done())
									{
										var view = OdDgView.cast(itViews.item().openObject(OpenMode.kForWrite));
										// Getting destination view
										if (view != null && view.getVisibleFlag())
										{
											destViewId = view.elementId();
											break;
										}

										itViews.step();
									}
								}

								if (!destViewId.isNull())
								{
									pLog(string.Format(Resources.Log_ApplyNamedFence, namedFence));

									// Applying a fence forces a single-layout export. The view's
									// volume clip is set to the fence with undo recording off, and
									// the fence element is made invisible so its outline is not
									// drawn.
									exportAllLayouts = false;
									// Applying Named fence to current view
									// Open the destination view object
									var AfterView = OdDgView.cast(destViewId.openObject(OpenMode.kForWrite));
									var clipElementIdBefore = AfterView.getVolumeClipElementId();
									var showClipVolumeBefore = AfterView.getShowClipVolumeFlag();

									AfterView.disableUndoRecording(true);
									AfterView.setShowClipVolumeFlag(true);
									AfterView.setVolumeClipElementId(fenceElementId);
									AfterView.disableUndoRecording(false);

									{
										var fenceElement = OdDgGraphicsElement.cast(fenceElementId.openObject(OpenMode.kForWrite, true));
										if (fenceElement != null)
										{
											fenceElement.disableUndoRecording(true);
											fenceElement.setInvisibleFlag(true);
											fenceElement.disableUndoRecording(false);
										}
									}
								}
							}
						}

						// When exporting all layouts, every model's name is collected; otherwise
						// the array stays empty, which the log records as exporting the active
						// layout.
						var OdStringArrayLayouts = new OdStringArray();

						if (exportAllLayouts)
						{
							pLog(Resources.Log_ExportAllLayouts);
							var modelTable = _curDb.getModelTable();
							if (modelTable != null)
							{
								var modelItetarator = modelTable.createIterator();
								while (!modelItetarator.done())
								{
									var model = OdDgModel.cast(modelItetarator.item().openObject());
									if (model != null)
									{
										model.getName();
										OdStringArrayLayouts.Add(model.getName());
									}

									modelItetarator.step();
								}
							}
						}
						else
						{
							pLog(Resources.Log_ExportActiveLayout);
						}

						pdfExportParams.setLayouts(OdStringArrayLayouts);

						// At least one page entry is needed; 0 layouts gives 1 entry and 3 models
						// give 3 identical entries, all sized from PaperSettings.
						var layoutSize = (uint)((1 > OdStringArrayLayouts.Count)
							? 1
							: OdStringArrayLayouts.Count);

						var page = new OdGsPageParams();
						page.set(paperWidth, paperHeight);
						// The logged size is truncated to whole numbers; the page itself keeps the
						// double values.
						pLog(string.Format(Resources.Log_PaperXSizeYSize, (int)paperWidth, (int)paperHeight));

						var pageSize = new OdGsPageParamsArray();
						for (uint i = 0; i < layoutSize; i++)
							pageSize.Add(page);

						pdfExportParams.setPageParams(pageSize);


						// Wraps the handle of the module loaded above so its exporter can be
						// created.
						var pPdfExport = new PdfExportModule(OdRxModule.getCPtr(pPdfModule).Handle, false);
						if (pPdfExport == null)
						{
							var msg = string.Format(Resources.InvalidOperation_CannotCreateModule, "TD_PdfExport");
							pLog(msg);
							throw new InvalidOperationException(msg);
						}

						OdPdfExport pExporter = pPdfExport.create();
						if (pExporter == null)
						{
							var msg = string.Format(Resources.InvalidOperation_CannotCreateModule, "TD_PdfExport");
							pLog(msg);
							throw new InvalidOperationException(msg);
						}
						// A non-zero return code is turned into text by exportPdfErrorCode and
						// thrown, ending in ErrorDescription through the catch below.
						uint retCode = pExporter.exportPdf(pdfExportParams);

						if (retCode != 0)
						{
							var retMsg = pExporter.exportPdfErrorCode(retCode);
							var msg = string.Format(Resources.Render_Error, retMsg);
							pLog(msg);
							throw new InvalidOperationException(msg);
						}
					}
				}
				else
				{
					renderParam.ErrorDescription = string.Format(Resources.Log_UnknownFormat, ext);
				}
			}
			catch (Exception ex)
			{
				// Every failure becomes ErrorDescription for Process to report; an exception with
				// an empty message is recorded by its type name.
				var msg = ex.Message;
				var failedParam = stateInfo as RenderParam;
				if (failedParam != null)
					failedParam.ErrorDescription = string.IsNullOrEmpty(msg) ? ex.GetType().Name : msg;
			}

			try
			{
				// Failure to stop the per-render transaction is ignored so it cannot replace the
				// render outcome.
				_mMan.StopTransaction(tempTransaction);
			}
			catch (Exception ex)
			{
				var msg = ex.Message;
			}
		}

		/// <summary>
		/// Returns an empty string unless propName matches, case-insensitively, a metadata
		/// definition of a valid source adaptor that is also an IEntityAdapter; then only that
		/// property is read and the first returned value is converted to text. Any exception also
		/// yields an empty string.
		/// </summary>
		private string GetPropValue(string documentID, string propName)
		{
			string ret = string.Empty;
			try
			{
				if (!string.IsNullOrEmpty(propName) && JobConfiguration != null)
				{
					var ada = JobConfiguration.SourceAdaptor;
					if (ada != null && ada.Valid)
					{
						var ad = ada as IEntityAdapter;
						if (ad != null)
						{
							var mDefs = ada.GetMetaDataDefinitions();
							foreach (var mDef in mDefs)
							{
								if (string.Equals(propName, mDef.Name, StringComparison.OrdinalIgnoreCase))
								{
									ret = Convert.ToString(((object[])ad.ReadMetaData(documentID, new string[] { propName }))[0]);
									break;
								}
							}
						}
					}
				}
			}
			catch (Exception) { }

			return ret;
		}

		private string TempPath
		{
			get
			{
				// A cached path whose directory has vanished is cleared so it is rebuilt below
				// under the job's TemporaryPath.
				if (!string.IsNullOrEmpty(_tempPath) && !Directory.Exists(_tempPath))
					_tempPath = "";

				if (string.IsNullOrEmpty(_tempPath))
				{
					_tempPath = Path.Combine(JobConfiguration.TemporaryPath, @"TeighaRender\");
					// Called only when the path is built, not on every access.
					DirectoryEx.CreateEmptyDirectory(_tempPath);
				}
				return _tempPath;
			}
		}
		#endregion

		#region IDisposable
		/// <summary>
		/// Shutdown order mirrors Initialize: the memory transactions are stopped, then the
		/// database modules unloaded, then graphics and runtime uninitialized. Errors at each stage
		/// are caught so base.Dispose always runs.
		/// </summary>
		public void Dispose()
		{
			if (m_AcadUtils != null)
			{
				m_AcadUtils.Dispose();
				m_AcadUtils = null;
			}

			try
			{
				if (_sysSrv != null)
				{
					{
						if (_mMan != null)
						{
							try
							{
								_mMan.StopTransaction(_mStartTrans);
								_mMan.StopAll();
							}
							catch (Exception ex)
							{
								var msg = ex.Message;
							}
							_mMan = null;
						}
						Globals.odrxDynamicLinker().unloadModule("TD_Db.dll");
						Globals.odrxDynamicLinker().unloadModule("TG_Db");
						Globals.odgsUninitialize();
						// Collecting and waiting for finalizers here lets pending finalizers run
						// before odrxUninitialize.
						GC.Collect();
						GC.WaitForPendingFinalizers();
						try
						{
							Globals.odrxUninitialize();
						}
						catch (Exception ex)
						{
							var msg = ex.Message;
						}
						_sysSrv = null;
					}
				}

				// The AMLink workspace exists only if findFile ever resolved a reference.
				if (_amLinkWS != null)
				{
					Marshal.ReleaseComObject(_amLinkWS);
					_amLinkWS = null;
				}
			}
			catch (OdError er)
			{
				string.Format("OdError {0}", er.description());
			}
			catch (Exception ex)
			{
				string.Format("Other error {0}", ex.Message);
			}
			base.Dispose();
			GC.Collect();
			GC.WaitForPendingFinalizers();
		}

		/// <summary>
		/// Keeps one AcadUtils per module instance and rebinds its log to the current work item on
		/// each call.
		/// </summary>
		private bool CreateAcadUtil(IWorkItemLog log)
		{
			if (m_AcadUtils == null)
				m_AcadUtils = new AcadUtils();

			m_AcadUtils.SetLog(Name, log);

			return true;
		}
		#endregion
	}
}
