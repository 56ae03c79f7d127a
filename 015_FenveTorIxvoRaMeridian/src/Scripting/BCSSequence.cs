using FenveTor.IxvoRa.Interop.AMAutoSO;

namespace FenveTor.IxvoRa.Meridian.Scripting {
    /// <summary>
    /// A sequence object.
    /// </summary>
    public class BCSSequence : BCScriptObject {
        /// <summary>
        /// Interoperability object.
        /// </summary>
        readonly IASSequence _theSequence;
        /// <summary>
        /// Sequence calls go through this property so a disposed wrapper throws before the interop
        /// object is used.
        /// </summary>
        internal IASSequence TheSequence {
            get {
                ThrowIfDisposed();
                return _theSequence;
            }
        }

        /// <summary>
        /// Creates a new object wrapper.
        /// </summary>
        private BCSSequence (IASSequence objectToWrap, BCSMetadata metadata)
            : base(objectToWrap, metadata) {
            _theSequence = objectToWrap;
        }

        /// <see cref="IASSequence.SetTo"/>
        public int SetTo (int number) {
            return TheSequence.SetTo(number);
        }

        /// <see cref="IASSequence.Value"/>
        public int Value {
            get { return TheSequence.Value; }
        }

        /// <see cref="IASSequence.get_Next"/>
        public int Next () {
            // Passes -1 as startAt, the value this wrapper uses when no starting number is given.
            return Next(-1);
        }

        /// <see cref="IASSequence.get_Next"/>
        public int Next(int startAt) {
            // Each call advances the sequence, so reading Value afterwards shows the number just
            // taken.
            return TheSequence.get_Next(startAt);
        }
    }
}
