/*
 * Declares the Win32 interop that the locale and shell helpers rely on. GetLocaleInfo writes a
 * locale value, such as the decimal separator, into a StringBuilder that the caller sizes.
 * SHFileOperation takes a shell file-operation struct by reference, so that struct's field order
 * and marshaling must match the native layout.
 */
using System.Runtime.InteropServices;
using System.Text;
using System;

namespace Shell
{
    internal static class NativeMethods
    {
        #region Constants
        internal const uint UserLocaleId = 1024u; //LOCALE_USER_DEFAULT
        internal const uint DecimalSeparatorType = 14u; //LOCALE_SDECIMAL
        #endregion

        #region API Imports

        /// <summary>
        /// Returns the number of characters written including the terminating null, or 0 on
        /// failure; DecimalSeparator relies on both cases.
        /// </summary>
        [DllImport("kernel32.dll")]
//gets system locale values like the decimal separator
        internal static extern int GetLocaleInfo(
            uint locale,
            uint lctype,
            [Out] StringBuilder lpLCData,
            int cchData);

        #endregion

        #region Structures

        /// <summary>
        /// ShellFileOperation starts with FO_COPY; SafeDeleteS switches it to FO_DELETE.
        /// </summary>
        internal enum FileOperationType : uint
        {
            FO_MOVE = 0x0001,
            FO_COPY = 0x0002,
            FO_DELETE = 0x0003,
            FO_RENAME = 0x0004
        }
        //structure used for communicating with operating system
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct SHFileOpStruct
        {
            public IntPtr WindowHandle;
            public FileOperationType Operation;  //operationType
            [MarshalAs(UnmanagedType.LPWStr)]
            public string SourcePaths;//operationSource
            /// <summary>
            /// SetSourcePaths appends the double null terminator that the native API expects.
            /// </summary>
            [MarshalAs(UnmanagedType.LPWStr)]
            public string DestinationPaths;//operationTarget
            /// <summary>
            /// Filled by FileOperationOptions.ToFlags just before Execute calls the API.
            /// </summary>
            public ushort OperationFlags;//fileOperationFlags
            public bool AnyOperationsAborted; //bool fileopaborted
            public IntPtr NameMappings;  //nameMappingsHandle
            [MarshalAs(UnmanagedType.LPWStr)]
            public string ProgressTitle;//progress title
        }

        #endregion

        #region API Imports

        /// <summary>
        /// Execute treats only a return of 0 as success.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        internal static extern int SHFileOperation([In] ref SHFileOpStruct fileOperationStruct);

        #endregion
    }


}
