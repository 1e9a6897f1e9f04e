using System;
using System.Runtime.InteropServices;

namespace Solver_FEA_2D
{
    /// <summary>
    /// The Windows loader calls that Wrapper uses to load the solver libraries and find their exports.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// Loads a library by file name; returns a zero handle on failure, with the reason in the
        /// last Win32 error.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern IntPtr LoadLibrary(string dllToLoad);

        /// <summary>
        /// Returns the address of an export of a loaded library, or a zero pointer.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern IntPtr GetProcAddress(IntPtr hModule, string procedureName);
    }
}
