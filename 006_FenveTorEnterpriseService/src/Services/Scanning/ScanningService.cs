/*
 * Scans files for their references, properties and text by handing each file of a manifest to a
 * pluggable document accessor. The accessor types are found once per process, from the matching
 * assemblies beside this one, and are shared by all per-call instances. For each file the types
 * are tried in discovery order, and the first whose fresh instance accepts the path reads the file
 * through TargetFileActivity. That adapter converts the requested properties into the accessor's
 * shape and copies the results back onto the file's activity. The manifest is changed in place and
 * returned.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using FenveTor.Accessor;
using FenveTor.Accessor.ModuleLoader;
using FenveTor.EnterpriseService.Contracts;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Scanning;
using FenveTor.EnterpriseService.ServerUtility;
using FenveTor.EnterpriseService.ServerUtility.Inspectors;
using FenveTor.Logging;

namespace FenveTor.EnterpriseService.Services.Scanning
{
    /// <summary>
    /// Reads references, properties and text of files through the document accessors
    /// (<see cref="AbstractDocumentAccessor"/> implementations in the FenveTor.Accessors.*.dll
    /// assemblies of the program's folder): each file goes to the first accessor that can read it.
    /// A file that no accessor reads stays unprocessed; a file whose reading fails carries the
    /// accessor's error.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    [BCProtectedServiceBehavior]
    public class ScanningService : EnterpriseServiceBase, IScanningService
    {
        /// <summary>
        /// Lazy in its default mode runs DiscoverAccessors at most once, on the first scan, and
        /// caches the list; an exception thrown by the discovery itself is cached too and rethrown
        /// on later scans.
        /// </summary>
        private static readonly Lazy<List<Type>> AccessorTypes = new Lazy<List<Type>>(DiscoverAccessors);

        /// <summary>
        /// Files are handled one after another in manifest order; the returned object is the same
        /// manifest that came in.
        /// </summary>
        public ScanActivityManifest Scan(ScanActivityManifest scanActivityManifest)
        {
            foreach (ScanFileActivity activity in scanActivityManifest.ScanFilesActivities)
            {
                Scan(scanActivityManifest, activity);
            }
            return scanActivityManifest;
        }

        public TaskToken ScanAsync(ScanActivityManifest manifest)
        {
            throw new NotSupportedException();
        }

        public ScanActivityManifest GetScanAsyncResult(TaskToken token)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// An activity that no accessor accepts returns with Processed, HasError and its result
        /// lists untouched, which tells it apart from one whose reading failed.
        /// </summary>
        private static void Scan(ScanActivityManifest manifest, ScanFileActivity activity)
        {
            foreach (Type accessorType in AccessorTypes.Value)
            {
                // A new accessor is created for every type and every file, and the using block
                // disposes it whether it declines, succeeds or fails.
                using (var accessor = (AbstractDocumentAccessor)Activator.CreateInstance(accessorType))
                {
                    if (!accessor.CanRead(activity.Path))
                        continue;

                    // Built before the try so that whatever the accessor gathered before a failure
                    // can still be copied back.
                    var target = new TargetFileActivity(activity);
                    try
                    {
                        accessor.Initialize(new DocumentAccessManifest(manifest));
                        accessor.Read(target);
                    }
                    catch (Exception ex)
                    {
                        // The failure is logged and recorded on the activity, then processing goes
                        // on: results are copied and the file counts as processed, with HasError
                        // marking the unfinished read.
                        LogFacade.WriteError(ex, LogCategory.System);
                        activity.HasError = true;
                        activity.ErrorMessage = ex.Message;
                    }
                    target.CopyResults();
                    activity.Processed = true;
                    // Stops at the first accessor that accepted the file; later types are not
                    // tried, even after a failure.
                    return;
                }
            }
        }

        private static List<Type> DiscoverAccessors()
        {
            var types = new List<Type>();
            string folder = Path.GetDirectoryName(typeof(ScanningService).Assembly.Location);
            // Only FenveTor.Accessors.*.dll files in the folder of this service's own assembly are
            // searched. Directory.GetFiles guarantees no order, and that order decides which
            // accessor wins when two can read a file.
            foreach (string file in Directory.GetFiles(folder, "FenveTor.Accessors.*.dll"))
            {
                try
                {
                    // Only concrete types assignable to AbstractDocumentAccessor are kept. If
                    // loading the assembly or GetTypes throws, none of that assembly's types are
                    // added, and the error is logged before the next file.
                    types.AddRange(Assembly.LoadFrom(file).GetTypes()
                        .Where(t => !t.IsAbstract && typeof(AbstractDocumentAccessor).IsAssignableFrom(t)));
                }
                catch (Exception ex)
                {
                    LogFacade.WriteError(string.Format("Document accessors of '{0}' cannot be loaded: {1}", file, ex.Message));
                }
            }
            return types;
        }

        /// <summary>
        /// The scan manifest as the accessors are started with it.
        /// </summary>
        private sealed class DocumentAccessManifest : IDocumentAccessActivityManifest
        {
            public DocumentAccessManifest(ScanActivityManifest manifest)
            {
                Manifest = manifest;
            }

            public ScanActivityManifest Manifest { get; private set; }
        }

        /// <summary>
        /// One file of the scan as an accessor reads it: the properties asked for go in, and what
        /// the accessor read is copied back into the scan activity.
        /// </summary>
        private sealed class TargetFileActivity : ITargetFileActivity
        {
            private readonly ScanFileActivity _activity;

            public TargetFileActivity(ScanFileActivity activity)
            {
                _activity = activity;
                // The accessor gets the same list reference, and CopyResults writes back whatever
                // list the property then holds.
                SupportedRefTypes = activity.SupportedRefTypes;
                References = new List<IReference>();
                // A null property list becomes empty. Each value passes as its ToString text, with
                // null staying null, and only Write asks for ReadOrWrite: a value 42 with action
                // Read reaches the accessor as "42" and ReadOnly.
                Properties = (activity.Properties ?? new List<ScanProperty>())
                    .Select(p => (IProperty)new Property
                    {
                        Name = p.Name,
                        Value = p.Value == null ? null : p.Value.ToString(),
                        PropertyAction = p.PropertyAction == ScanPropertyActions.Write ? PropertyActions.ReadOrWrite : PropertyActions.ReadOnly
                    }).ToList();
                TextBits = new List<ITextBit>();
            }

            public string Path { get { return _activity.Path; } }

            public bool IsScanReferencesRequired { get { return _activity.IsScanReferencesRequired; } }

            public bool IsScanPropertiesRequired { get { return _activity.IsScanPropertiesRequired; } }

            public bool IsScanTextRequired { get { return _activity.IsScanTextRequired; } }

            public IList<string> SupportedRefTypes { get; set; }

            public IList<IReference> References { get; set; }

            public IList<IProperty> Properties { get; set; }

            public IList<ITextBit> TextBits { get; set; }

            public void SetProgress(string message, int current, int total)
            {
                // Progress goes only to the trace output, for example "a.dwg: reading (3/10)".
                Trace.WriteLine(string.Format("{0}: {1} ({2}/{3})", _activity.Path, message, current, total));
            }

            public void CopyResults()
            {
                // SupportedRefTypes is always written back. The other lists replace the activity's
                // only when that kind of scan was requested, so unrequested lists keep what the
                // caller sent.
                _activity.SupportedRefTypes = SupportedRefTypes;
                if (IsScanReferencesRequired)
                {
                    _activity.References = References.Select(r => new ScanReference
                    {
                        Name = r.Name,
                        Path = r.Path,
                        TypeID = r.TypeID,
                        TypeName = r.TypeName,
                        FileFound = r.FileFound,
                        Processed = r.IsCompleted
                    }).ToList();
                }
                if (IsScanPropertiesRequired)
                {
                    // ReadOrWrite returns as Write and any other action as Read, and every
                    // property is marked processed; references instead take Processed from the
                    // accessor's IsCompleted.
                    _activity.Properties = Properties.Select(p => new ScanProperty
                    {
                        Name = p.Name,
                        Value = p.Value,
                        PropertyAction = p.PropertyAction == PropertyActions.ReadOrWrite ? ScanPropertyActions.Write : ScanPropertyActions.Read,
                        Processed = true
                    }).ToList();
                }
                if (IsScanTextRequired)
                {
                    _activity.TextBits = TextBits.Select(t => new ScanText { Value = t.Text, Processed = true }).ToList();
                }
            }
        }
    }
}
