using System;

namespace Shell
{
    /// <summary>
    /// Wraps one SHFileOperation call; configure the operation, paths, title and Options, then call
    /// Execute once per operation.
    /// </summary>
    internal class ShellFileOperation
    {
        #region Variables

        /// <summary>
        /// The parameters wrapped by this class
        /// </summary>
        private NativeMethods.SHFileOpStruct operationStruct;

        /// <summary>
        /// Options which are translated into the SHFileOperation flags
        /// </summary>
        public FileOperationOptions Options;

        #endregion

        #region setters

        /// <summary>
        /// The operation to be performed
        /// </summary>
        /// <param name="value"></param>
        public void SetOperation(NativeMethods.FileOperationType value)
        {
            // Only FO_MOVE, FO_COPY, FO_DELETE and FO_RENAME are defined; the default set by the
            // constructor is FO_COPY.
            this.operationStruct.Operation = value;
        }

        /// <summary>
        /// The source path
        /// </summary>
        /// <param name="value"></param>
        public void SetSourcePaths(string value)
        {
            //The SHFileOperation API requires the source path to be
            //double null terminated
            this.operationStruct.SourcePaths = value + '\0' + '\0';
        }

        /// <summary>
        /// The title of the progress dialog
        /// </summary>
        /// <param name="value"></param>
        public void SetProgressTitle(string value)
        {
            // The title gets a single trailing null, unlike the source list, which needs two.
            operationStruct.ProgressTitle = value + '\0';
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Starts with a copy operation and empty paths
        /// </summary>
        public ShellFileOperation()
        {
            // Options starts with every flag false, so ToFlags yields 0 until the caller sets
            // some.
            Options = new FileOperationOptions();

            // Every string field starts empty rather than null, so marshalling always passes a
            // valid pointer.
            operationStruct = new NativeMethods.SHFileOpStruct();
            operationStruct.WindowHandle = IntPtr.Zero;
            operationStruct.Operation = NativeMethods.FileOperationType.FO_COPY;
            operationStruct.SourcePaths = string.Empty;
            operationStruct.DestinationPaths = string.Empty;
            operationStruct.AnyOperationsAborted = false;
            // NameMappings is only filled in by the shell when WantMappingHandle is set.
            operationStruct.NameMappings = IntPtr.Zero;
            operationStruct.ProgressTitle = string.Empty;
        }

        #endregion

        #region Usable Methods

        /// <summary>
        /// This method sets up the struct fileOpStruct to be used with the SHFileOperation Win32 API function.
        /// </summary>
        /// <returns>Returns true if successful, false if there was an error.</returns>
        public bool Execute()
        {
            // Flags are read from Options at execution time, so Options changes made after the
            // setters still take effect.
            operationStruct.OperationFlags = Options.ToFlags();
            // SHFileOperation returns 0 on success and a nonzero error code otherwise; the code
            // itself is dropped here.
            int returnCode = NativeMethods.SHFileOperation(ref operationStruct);
            // A user cancelling can still return 0; AnyOperationsAborted is not consulted.
            if (returnCode == 0) return true;
            return false;
        }

        #endregion

        #region Options translated into the SHFileOperation flags

        /// <summary>
        /// One bool per FOF_ flag; ToFlags ORs the set ones into the 16-bit value the struct
        /// expects.
        /// </summary>
        public class FileOperationOptions
        {
            #region Variables

            /// <summary>
            /// The bitwise flags to be or'ed together later:
            /// </summary>
            public bool MultiDestFiles, ConfirmMouse, Silent, RenameOnCollision, NoConfirmation, WantMappingHandle, AllowUndo, FilesOnly, SimpleProgress, NoConfirmMkdir, NoErrorUi, NoCopySecurityAttribs, NoRecursion, NoConnectedElements, WantNukeWarning, NoRecurseReparse;

            #endregion

            #region Usable Methods

            /// <summary>
            /// Each set bool adds its own bit, so order does not matter; e.g. AllowUndo,
            /// NoConfirmation and SimpleProgress give 0x0040 | 0x0010 | 0x0100 = 0x0150.
            /// </summary>
            public ushort ToFlags()
            {
                // Starts at zero so unset options contribute nothing.
                ushort flagValue = 0;

                if (MultiDestFiles) flagValue |= (ushort)FileOperationFlags.FOF_MULTIDESTFILES;
                if (ConfirmMouse) flagValue |= (ushort)FileOperationFlags.FOF_CONFIRMMOUSE;
                if (Silent) flagValue |= (ushort)FileOperationFlags.FOF_SILENT;
                if (RenameOnCollision) flagValue |= (ushort)FileOperationFlags.FOF_RENAMEONCOLLISION;
                if (NoConfirmation) flagValue |= (ushort)FileOperationFlags.FOF_NOCONFIRMATION;
                if (WantMappingHandle) flagValue |= (ushort)FileOperationFlags.FOF_WANTMAPPINGHANDLE;
                if (AllowUndo) flagValue |= (ushort)FileOperationFlags.FOF_ALLOWUNDO;
                if (FilesOnly) flagValue |= (ushort)FileOperationFlags.FOF_FILESONLY;
                if (SimpleProgress) flagValue |= (ushort)FileOperationFlags.FOF_SIMPLEPROGRESS;
                if (NoConfirmMkdir) flagValue |= (ushort)FileOperationFlags.FOF_NOCONFIRMMKDIR;
                if (NoErrorUi) flagValue |= (ushort)FileOperationFlags.FOF_NOERRORUI;
                if (NoCopySecurityAttribs) flagValue |= (ushort)FileOperationFlags.FOF_NOCOPYSECURITYATTRIBS;
                if (NoRecursion) flagValue |= (ushort)FileOperationFlags.FOF_NORECURSION;
                if (NoConnectedElements) flagValue |= (ushort)FileOperationFlags.FOF_NO_CONNECTED_ELEMENTS;
                if (WantNukeWarning) flagValue |= (ushort)FileOperationFlags.FOF_WANTNUKEWARNING;
                if (NoRecurseReparse) flagValue |= (ushort)FileOperationFlags.FOF_NORECURSEREPARSE;
                return flagValue;
            }

            #endregion

            /// <summary>
            /// We need this additional enum for sending the flags to the SHFileOperation function.
            /// 
            /// Description of the flags:
            /// 
            /// FOF_MULTIDESTFILES
            /// The pTo member specifies multiple destination files (one for each source file) rather than one directory where all source files are to be deposited.
            /// 
            /// FOF_CONFIRMMOUSE
            /// Not currently used.
            /// 
            /// FOF_SILENT
            /// Do not display a progress dialog box.
            /// 
            /// FOF_RENAMEONCOLLISION
            /// Give the file being operated on a new name (such as "Copy #1 of...") in a move, copy, or rename operation if a file of the target name already exists.
            /// 
            /// FOF_NOCONFIRMATION
            /// Respond with "yes to all" for any dialog box that is displayed.
            /// 
            /// FOF_WANTMAPPINGHANDLE
            /// Fills in the hNameMappings member. The handle must be freed by using the SHFreeNameMappings function.
            /// 
            /// FOF_ALLOWUNDO
            /// Preserve undo information, if possible.
            /// 
            /// FOF_FILESONLY
            /// Perform the operation only on files (not on folders) if a wildcard file name (*.*) is specified.
            /// 
            /// FOF_SIMPLEPROGRESS
            /// Display a progress dialog box but do not show the file names.
            /// 
            /// FOF_NOCONFIRMMKDIR
            /// Do not ask the user to confirm the creation of a new directory if the operation requires one to be created.
            /// 
            /// FOF_NOERRORUI
            /// Do not display a dialog box if an error occurs.
            /// 
            /// FOF_NOCOPYSECURITYATTRIBS
            /// Do not copy the security attributes of the file.
            /// 
            /// FOF_NORECURSION	
            /// Only operate in the local directory. Don't operate recursively into subdirectories.
            /// 
            /// FOF_NO_CONNECTED_ELEMENTS
            /// Do not move connected files as a group. Only move the specified files.
            /// 
            /// FOF_WANTNUKEWARNING	
            /// Send a warning if a file is being destroyed during a delete operation rather than recycled. This flag partially overrides FOF_NOCONFIRMATION.
            /// 
            /// FOF_NORECURSEREPARSE
            /// Treat reparse points as objects, not containers.
            /// </summary>
            [Flags]
            private enum FileOperationFlags : ushort
            {
                /// <summary>
                /// Each value is a distinct single bit so flags can be combined with OR without
                /// clashing.
                /// </summary>
                FOF_MULTIDESTFILES = 0x0001,
                FOF_CONFIRMMOUSE = 0x0002,
                FOF_SILENT = 0x0004,
                FOF_RENAMEONCOLLISION = 0x0008,
                FOF_NOCONFIRMATION = 0x0010,
                FOF_WANTMAPPINGHANDLE = 0x0020,
                FOF_ALLOWUNDO = 0x0040,
                FOF_FILESONLY = 0x0080,
                FOF_SIMPLEPROGRESS = 0x0100,
                FOF_NOCONFIRMMKDIR = 0x0200,
                FOF_NOERRORUI = 0x0400,
                FOF_NOCOPYSECURITYATTRIBS = 0x0800,
                FOF_NORECURSION = 0x1000,
                FOF_NO_CONNECTED_ELEMENTS = 0x2000,
                FOF_WANTNUKEWARNING = 0x4000,
                /// <summary>
                /// The top bit of the ushort; the enum must stay ushort to match the OperationFlags
                /// field width.
                /// </summary>
                FOF_NORECURSEREPARSE = 0x8000,
            }

        }
        #endregion
    }

}
