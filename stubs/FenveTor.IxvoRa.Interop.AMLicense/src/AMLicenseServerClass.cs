// Stand-in for the vault's licence-server COM type library AMLicense (interop assembly FenveTor.IxvoRa.Interop.AMLicense): the AMLicenseServerClass coclass, its state kept in memory.
namespace FenveTor.IxvoRa.Interop.AMLicense
{
    using FenveTor.IxvoRa.Interop.AMEdm;

    public partial class AMLicenseServerClass : AMLicenseServer, IAMPoolMgr2, IAMLicense
    {
        private readonly StandInState State = new StandInState("AMLicenseServerClass");

        public void ClaimReservedLicense(string p1, string p2, string p3, out object p4)
        {
            throw State.NotKept("ClaimReservedLicense");
        }

        public void ClaimLicense(string p1, string p2, string p3, out object p4)
        {
            throw State.NotKept("ClaimLicense");
        }

        public bool Valid
        {
            get { return State.Get<bool>("Valid"); }
        }

        public string Description
        {
            get { return State.Get<string>("Description"); }
        }

        public string ViolationMessage
        {
            get { return State.Get<string>("ViolationMessage"); }
        }

        public int EnforcementLevel
        {
            get { return State.Get<int>("EnforcementLevel"); }
        }

        public int RegisterPeriod
        {
            get { return State.Get<int>("RegisterPeriod"); }
        }

        public int TrialPeriod
        {
            get { return State.Get<int>("TrialPeriod"); }
        }

        public bool ClaimWebUser(string p1)
        {
            throw State.NotKept("ClaimWebUser");
        }

        public string GetPatchCode
        {
            get { return State.Get<string>("GetPatchCode"); }
        }
    }
}
