/*
 * Declares a creatable COM class wrapper; calls on its members go to the underlying COM object,
 * and its events come from the listed source interface.
 */
namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using FenveTor.IxvoRa.Interop.AMEdm;
    

    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [Guid("9B59F804-AEAF-11D2-B569-008048FC64E6")]
    [ComSourceInterfaces("FenveTor.IxvoRa.Interop.AMEdmUI.IAMBaseLinesUIEvents\0\0")]
    [ComConversionLoss()]
    [ComImport()]
    public partial class AMBaseLinesCtlClass : IAMBaseLinesUI, AMBaseLinesCtl, IAMBaseLinesUIEvents_Event
    {
        #region IAMBaseLinesUI Members

        /// <summary>
        /// No managed body: the runtime forwards the call to the COM method with dispatch ID 2.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        public virtual extern void CreateNew();

        #endregion
    }
}
