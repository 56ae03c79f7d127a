/*
 * Declares a dual, non-extensible COM interface with a fixed GUID, so COM and script callers can
 * invoke BrowserNavigate by dispatch ID 201.
 */
using System;
using System.Runtime.InteropServices;

namespace FenveTor.QuadeLor.Client
{
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("2E6313EF-1A05-462C-9681-ACBD25E4377D")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible)]
    public interface IQuadeLorClient2
    {
        [DispId(201)]
        void BrowserNavigate(string navigateURL, string frameTitle);
    }
}
