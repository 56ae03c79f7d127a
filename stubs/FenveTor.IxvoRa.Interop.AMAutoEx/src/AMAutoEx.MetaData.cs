// Stand-in for the vault's COM type library AMAutoEx (interop assembly FenveTor.IxvoRa.Interop.AMAutoEx): members the meridian proxy (016) calls.
using FenveTor.IxvoRa.Interop.AMAutoSO;

namespace FenveTor.IxvoRa.Interop.AMAutoEx
{
    public partial interface IAEMetaData6
    {
        IAEProperty GetPropertyWithSource(string source, bool create);
        void DeletePropertyEx(int flags, ref object properties);
    }

    public partial interface IAEMetaData8
    {
        object get_Extension(string name);
    }

    public partial interface IAEWFTransitionDesigner7
    {
        bool EnableESignature { get; set; }
    }

    public partial interface IAExtensionDesigner6
    {
        bool GetEnableESignature(AS_WF_STATE fromState, AS_WF_STATE toState);
        void SetEnableESignature(AS_WF_STATE fromState, AS_WF_STATE toState, bool enable);
    }
}
