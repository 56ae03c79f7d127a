/*
 * Keeps one user's display preferences: colour, culture and two checkbox states. Chkgeneralstatus
 * starts true and the other flags start false.
 */
using System;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Preferences
{
    [Serializable]
    public class UserProfile
    {
        public string PreferredColor { get; set; }
        public string CultureCode { get; set; }
        public bool ViewHotspots { get; set; }
        public bool ChkGeneralIsDisabled { get; set; }
        /// <summary>
        /// The initializer runs in every constructor call, so a new profile has this flag on.
        /// </summary>
        public bool Chkgeneralstatus { get; set; } = true;
    }
}
