/*
 * System services that call Teigha activation with the stored activation data when constructed.
 */
using Teigha.Core;

namespace FenveTor.Renditions.Teigha
{
    class Services : RxSystemServicesImpl
    {
        public Services()
            : base()
        {
            Globals.odActivate(ActivationData.userInfo, ActivationData.userSignature);
        }
    }
}
