namespace FenveTor.IxvoRa.Meridian.Server {
    using System;
    using Interop = FenveTor.IxvoRa.Interop;

    /// <summary>
    ///   Represents a <see cref="BCLicense"/> object.</summary>
    public class BCLicense : DisposableObject {
        /// <summary>
        /// The license is not a repository object, so no repository is kept and it is wrapped
        /// directly.
        /// </summary>
        private readonly Interop.AMLicense.IAMLicense _theLicense;
        /// <summary>
        /// Reading through this accessor makes any use after disposal throw before the COM object
        /// is touched.
        /// </summary>
        internal Interop.AMLicense.IAMLicense TheLicense { get { ThrowIfDisposed(); return _theLicense; } }

        internal BCLicense(Interop.AMLicense.IAMLicense objectToWrap)
            : base(objectToWrap) {
            _theLicense = objectToWrap;
        }

        /// <summary>
        ///   Attempts to reserve a position in the enforcement queue.</summary>
        /// <returns>
        ///   True if the position in the queue was successfully assigned to the specified <paramref name="userID"/>;
        ///   otherwise false.</returns>
        /// <exception cref="T:System.ArgumentException">
        ///   <paramref name="userID"/> is <see langword="null"/> or an empty <see cref="T:System.String"/>.</exception>
        public bool ClaimWebUser(string userID) {
            // Empty or null IDs are not checked here and reach the server as given.
            return TheLicense.ClaimWebUser(userID);
        }

        /// <summary>
        ///   Gets a description of the license.</summary>
        public string Description {
            get { return TheLicense.Description; }
        }

        /// <summary>
        ///   Gets the enforcement level of the license.</summary>
        public int EnforcementLevel {
            get { return TheLicense.EnforcementLevel; }
        }

        /// <summary>
        ///   Gets the encoded patch-code string.</summary>
        public string GetPatchCode {
            // Despite the Get prefix this is a property, kept to match the COM member name.
            get { return TheLicense.GetPatchCode; }
        }

        /// <summary>
        ///   Gets the number of days in the registration period for the license.</summary>
        public int RegisterPeriod {
            get { return TheLicense.RegisterPeriod; }
        }

        /// <summary>
        ///   Gets the number of days in the trial period for the license.</summary>
        public int TrialPeriod {
            get { return TheLicense.TrialPeriod; }
        }

        /// <summary>
        ///   Gets if the license is currently valid for use.</summary>
        public bool Valid {
            get { return TheLicense.Valid; }
        }

        /// <summary>
        ///   Gets the default string used to explain an enforcement unavailability error.</summary>
        public string ViolationMessage {
            get { return TheLicense.ViolationMessage; }
        }
    }
}
