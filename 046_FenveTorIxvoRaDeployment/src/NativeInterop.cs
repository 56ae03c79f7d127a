/*
 * Declares the FormatMessage flag values and two kernel32 imports. Utils.GetErrorMessage uses them
 * to turn a process exit code into system message text and then free the buffer the system
 * allocated for it.
 */
using System;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Deployment
{
    static class NativeInterop
    {
        #region Constants

        public const uint FORMAT_MESSAGE_ALLOCATE_BUFFER = 0x00000100;
        public const uint FORMAT_MESSAGE_IGNORE_INSERTS = 0x00000200;
        public const uint FORMAT_MESSAGE_FROM_STRING = 0x00000400;
        public const uint FORMAT_MESSAGE_FROM_HMODULE = 0x00000800;
        public const uint FORMAT_MESSAGE_FROM_SYSTEM = 0x00001000;
        public const uint FORMAT_MESSAGE_ARGUMENT_ARRAY = 0x00002000;
        public const uint FORMAT_MESSAGE_MAX_WIDTH_MASK = 0x000000FF;
        #endregion Constants

        #region P/Invoke methods

        /// <summary>
        /// With FORMAT_MESSAGE_ALLOCATE_BUFFER, lpBuffer receives a system-allocated Unicode string
        /// that the caller must release with LocalFree. The return value is its length in
        /// characters, and 0 means no message was produced.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        internal static extern uint FormatMessage(
            uint dwFlags,
            IntPtr lpSource,
            uint dwMessageId,
            uint dwLanguageId,
            out IntPtr lpBuffer,
            uint nSize,
            int[] Arguments);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern IntPtr LocalFree(IntPtr hMem);

        #endregion P/Invoke methods
    }
}
