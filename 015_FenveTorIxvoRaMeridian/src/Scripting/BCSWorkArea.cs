/*
 * Exposes a work area interop object to scripts by forwarding each property and method to it
 * through TheWorkArea. Results that are themselves work areas or sequences are turned into script
 * wrappers by the shared Metadata's GetWrapper, so scripts only see BCSWorkArea and BCSSequence
 * and not raw interop types. Plain values such as strings, dates, ints and booleans are returned
 * unchanged, and StateFlags is cast to an enum.
 */
using FenveTor.IxvoRa.Interop.AMAutoSO;

namespace FenveTor.IxvoRa.Meridian.Scripting {
    /// <summary>
    /// A work area object.
    /// </summary>
    public class BCSWorkArea : BCScriptObject {
        /// <summary>
        /// Interoperability object.
        /// </summary>
        readonly IASWorkArea _theWorkArea;
        /// <summary>
        /// Every member reads the interop object through this property and not through the field,
        /// so once the wrapper is disposed each access throws before the interop object is touched.
        /// </summary>
        internal IASWorkArea TheWorkArea {
            get {
                ThrowIfDisposed();
                return _theWorkArea;
            }
        }

        /// <summary>
        /// Creates a new object wrapper.
        /// </summary>
        private BCSWorkArea (IASWorkArea objectToWrap, BCSMetadata metadata)
            : base(objectToWrap, metadata)  {
            // The base class receives the same object; this typed field keeps the IASWorkArea view
            // of it, so members can call it without casting.
            _theWorkArea = objectToWrap;
        }

        /// <see cref="IASWorkArea.CanExecuteTransition"/>
        public bool CanExecuteTransition (string name) {
            return TheWorkArea.CanExecuteTransition(name);
        }

        /// <see cref="IASWorkArea.Created"/>
        public System.DateTime Created {
            get { return TheWorkArea.Created; }
        }

        /// <see cref="IASWorkArea.CurrentState"/>
        public string CurrentState {
            get { return TheWorkArea.CurrentState; }
        }

        /// <see cref="IASWorkArea.Depth"/>
        public int Depth {
            get { return TheWorkArea.Depth; }
        }

        /// <see cref="IASWorkArea.DisplayName"/>
        public string DisplayName {
            get { return TheWorkArea.DisplayName; }
            set { TheWorkArea.DisplayName = value; }
        }

        /// <see cref="IASWorkArea.ExecuteTransition"/>
        public void ExecuteTransition (string name) {
            TheWorkArea.ExecuteTransition(name);
        }

        /// <see cref="IASWorkArea.GetSubWorkArea"/>
        public BCSWorkArea GetSubWorkArea (string name) {
            // The sub work area comes back as a raw interop object and is wrapped through the
            // shared metadata before being returned.
            return Metadata.GetWrapper<BCSWorkArea>(TheWorkArea.GetSubWorkArea(name));
        }

        /// <see cref="IASWorkArea.ID"/>
        public string ID {
            get { return TheWorkArea.ID; }
        }
          
        /// <summary>
        /// [Obsolete]
        /// Use <see cref="Name"/> instead.
        /// </summary>
        [System.Obsolete("This property might be removed from future versions. Use the \"Name\" property.")]
        public string InternalName {
            // Delegates to Name, so both properties read IASWorkArea.InternalName and always
            // return the same value.
            get { return Name; }
        }

        /// <see cref="IASWorkArea.InternalName"/>
        public string Name {
            get { return TheWorkArea.InternalName; }
        }

        /// <see cref="IASWorkArea.MaintainsHistory"/>
        public bool MaintainsHistory {
            get { return TheWorkArea.MaintainsHistory; }
        }

        /// <see cref="IASWorkArea.ParentWorkArea"/>
        public BCSWorkArea ParentWorkArea {
            get {
                var wa = TheWorkArea.ParentWorkArea;
                // A work area with no parent gives null here; returning null directly means
                // GetWrapper is only ever called with a real object.
                if (wa == null)
                    return null;

                return Metadata.GetWrapper<BCSWorkArea>(wa);
            }
        }

        /// <see cref="IASWorkArea.Path"/>
        public string Path {
            get { return TheWorkArea.Path; }
        }

        /// <see cref="IASWorkArea.RetainsHistory"/>
        public bool RetainsHistory {
            get { return TheWorkArea.RetainsHistory; }
        }

        /// <see cref="IASWorkArea.StateFlags"/>
        public SWorkAreaState StateFlags {
            // The interop value is an int; the cast reinterprets it as SWorkAreaState bit for bit
            // without checking it.
            get { return (SWorkAreaState)TheWorkArea.StateFlags; }
        }

        /// <see cref="IASWorkArea.TemplateName"/>
        public string TemplateName {
            get { return TheWorkArea.TemplateName; }
        }

        /// <see cref="IASWorkArea.WorkIsolationMode"/>
        public bool WorkIsolationMode {
            get { return TheWorkArea.WorkIsolationMode; }
        }

        /// <see cref="IASWorkArea.get_Sequence(System.String)"/>
        public BCSSequence Sequence () {
            // The parameterless overload passes a null name straight through to get_Sequence,
            // leaving the interop object to decide which sequence that selects.
            return Sequence(null);
        }

        /// <see cref="IASWorkArea.get_Sequence(System.String)"/>
        public BCSSequence Sequence(string name) {
            return Metadata.GetWrapper<BCSSequence>(TheWorkArea.get_Sequence(name));
        }
    }
}
