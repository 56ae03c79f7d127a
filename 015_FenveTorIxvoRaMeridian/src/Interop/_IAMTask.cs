using System;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Meridian.Interop
{
    /// <summary>
    /// Copy of the task interface _IAMTask of the AMEdm type library that the task server calls
    /// on a task object; BCTaskObject implements it. Its members follow the implementation.
    /// </summary>
    internal interface _IAMTask
    {
        string Description { get; }
        DateTime RunAgain { get; }
        bool ConnectToServer(ref string machineName, ref string dataStoreName, ref string sectionName, ref string workAreaID, ref string userName, out object password);
        void Initialize([MarshalAs(UnmanagedType.IDispatch)] object repository, string currentObjectID);
        void Set(string argName, [MarshalAs(UnmanagedType.Struct)] object argValue);
        bool Execute(ref string errorMessage);
        void Clear();
    }
}
