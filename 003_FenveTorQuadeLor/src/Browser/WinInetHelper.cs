using System;
using System.Runtime.InteropServices;

namespace FenveTor.QuadeLor.Browser
{
    public static class WinInetHelper
    {
        [DllImport("wininet.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool InternetSetOption(IntPtr hInternet, int dwOption, IntPtr lpBuffer, int dwBufferLength);

        /// <summary>
        /// Disables cookies so that authentication must occur each time.
        /// </summary>
        public static bool SupressCookiePersist()
        {
            // Option 81 with value 3 suppresses cookie persistence process-wide for WinInet only,
            // not WebView2.
            return SetOption(81, 3); // INTERNET_SUPPRESS_COOKIE_PERSIST
        }

        /// <summary>
        /// Ends the browser session so that session cookies are discarded.
        /// </summary>
        public static bool EndBrowserSession()
        {
            // Passing null sends a zero-length buffer, which this option accepts.
            return SetOption(42, null); // INTERNET_OPTION_END_BROWSER_SESSION
        }

        /// <summary>
        /// Allows caller to set option via Win32 API.
        /// </summary>
        private static bool SetOption(int settingCode, int? option)
        {
            var optionPtr = IntPtr.Zero;
            var size = 0;

            if (option.HasValue)
            {
                // Boxes the nullable int, giving 4 bytes.
                size = Marshal.SizeOf(option);
                optionPtr = Marshal.AllocCoTaskMem(size);
                Marshal.WriteInt32(optionPtr, option.Value);
            }

            // A null handle applies the option globally to the process rather than to one
            // connection.
            var success = InternetSetOption(IntPtr.Zero, settingCode, optionPtr, size);

            if (optionPtr != IntPtr.Zero)
            {
                Marshal.FreeCoTaskMem(optionPtr);
            }

            return success;
        }
    }
}
