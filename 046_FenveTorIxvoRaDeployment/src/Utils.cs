/*
 * Helpers used by the build step. One maps a process exit code to Windows system message text, one
 * tests whether a live COM object answers QueryInterface for an interface, and one formats an
 * assembly's file version with a chosen number of fields.
 */
using System;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Diagnostics;

namespace FenveTor.IxvoRa.Deployment
{
    static class Utils
    {
        public static string GetErrorMessage(int errorCode)
        {
            // Exit code 0 yields an empty string.
            if (errorCode == 0)
            {
                return String.Empty;
            }

            IntPtr buf;
            const uint flags = (NativeInterop.FORMAT_MESSAGE_FROM_SYSTEM |
                NativeInterop.FORMAT_MESSAGE_ALLOCATE_BUFFER);
            uint bufSize = NativeInterop.FormatMessage(flags, IntPtr.Zero,
                (uint)errorCode, 0, out buf, 0, null);
            if (bufSize != 0)
            {
                // The character count from FormatMessage bounds the read, and the buffer is freed
                // right after copying.
                string msg = Marshal.PtrToStringUni(buf, (int)bufSize);
                NativeInterop.LocalFree(buf);
                // E.g. code 2 gives "ErrorCode 2 (0x00000002)" followed by the system text. If no
                // text is found, the shorter "Error" form is returned.
                return String.Format("ErrorCode {0} (0x{0:X8})\r\n{1}", errorCode, msg);
            }
            return String.Format("Error {0} (0x{0:X8})", errorCode);
        }

        public static bool IsComInterfaceSupported(Type interfaceType, object comObject)
        {
            if (interfaceType == null)
            {
                throw new ArgumentNullException("interfaceType");
            }
            if (comObject == null)
            {
                throw new ArgumentNullException("comObject");
            }

            IntPtr unknown = IntPtr.Zero;
            IntPtr newInterface = IntPtr.Zero;
            try
            {
                // Both the IUnknown pointer and a successful QueryInterface result add a
                // reference, so each is released in finally whether or not the call succeeded.
                unknown = Marshal.GetIUnknownForObject(comObject);
                Guid iid = interfaceType.GUID;
                int hr = Marshal.QueryInterface(unknown, ref iid, out newInterface);
                // Only S_OK (0) counts as supported.
                return (hr == 0);
            }
            finally
            {
                if (unknown != IntPtr.Zero)
                {
                    Marshal.Release(unknown);
                }
                if (newInterface != IntPtr.Zero)
                {
                    Marshal.Release(newInterface);
                }
            }
        }

        public static string GetFileVersion(Assembly assembly, int fieldCount)
        {
            Version version = new Version(
                FileVersionInfo.GetVersionInfo(assembly.Location).FileVersion);
            if (version.Build < 0 || version.Revision < 0)
            {
                version = new Version(version.Major, version.Minor,
                    (version.Build >= 0) ? version.Build : 0,
                    (version.Revision >= 0) ? version.Revision : 0);
            }
            return version.ToString(fieldCount);
        }
    }
}
