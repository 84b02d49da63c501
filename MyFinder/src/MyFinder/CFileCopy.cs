/*
 * Wraps Windows shell and file operations for the file browser. Paths are gathered with Add into a
 * list without duplicates, and GetString joins them into the null-separated form that
 * SHFileOperation expects. Paste then copies or moves them to a folder, choosing between the two
 * from the public _cut flag. Other methods run one shell action at a time: open, print, edit, Open
 * With, the Properties dialog, creating and reading shortcuts, rename, delete, and the map or
 * disconnect network drive dialogs. CopyWithStream copies a single file in managed chunks and
 * reports through OnCopyProgress, whose handler can cancel the copy.
 */
using System;
using System.Text;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Windows.Forms;
using IxlaTra;

namespace MyFinder
{
    public class CFileCopy
    {
        /// <summary>
        /// Codes ShellExecute can return; every listed value is at most 32, which is why Execute
        /// treats any result of 32 or less as failure.
        /// </summary>
        public enum ShellExecuteReturnCodes : int
        {
            ERROR_OUT_OF_MEMORY = 0,
            ERROR_FILE_NOT_FOUND = 0x02,
            ERROR_PATH_NOT_FOUND = 0x03,
            ERROR_BAD_FORMAT = 0x0B,
            SE_ERR_ACCESSDENIED = 0x05,
            SE_ERR_ASSOCINCOMPLETE = 0x1B,
            SE_ERR_DDEBUSY = 0x1E,
            SE_ERR_DDEFAIL = 0x1D,
            SE_ERR_DDETIMEOUT = 0x1C,
            SE_ERR_DLLNOTFOUND = 0x20,
            SE_ERR_FNF = 0x02,
            SE_ERR_NOASSOC = 0x1F,
            SE_ERR_OOM = 0x08,
            SE_ERR_PNF = 0x03,
            SE_ERR_SHARE = 0x1A
        }



        /// <summary>
        /// nShow values for ShellExecute and SHELLEXECUTEINFO; several names share a value, such as
        /// SW_NORMAL and SW_SHOWNORMAL, both 1.
        /// </summary>
        public enum ShowWindowCommands : int
        {
            SW_HIDE = 0,
            SW_SHOWNORMAL = 1,
            SW_NORMAL = 1,
            SW_SHOWMINIMIZED = 2,
            SW_SHOWMAXIMIZED = 3,
            SW_MAXIMIZE = 3,
            SW_SHOWNOACTIVATE = 4,
            SW_SHOW = 5,
            SW_MINIMIZE = 6,
            SW_SHOWMINNOACTIVE = 7,
            SW_SHOWNA = 8,
            SW_RESTORE = 9,
            SW_SHOWDEFAULT = 10,
        }


        /// <summary>
        /// Mask bits for SHELLEXECUTEINFO.fMask, combinable because of the Flags attribute; some
        /// values, such as SEE_MASK_CLASSKEY (3), already include lower bits.
        /// </summary>
        [Flags]
        public enum ShellExecuteFlags : int
        {
            SEE_MASK_CLASSNAME = 0x00000001,
            SEE_MASK_CLASSKEY = 0x00000003,
            SEE_MASK_IDLIST = 0x00000004,
            SEE_MASK_INVOKEIDLIST = 0x0000000C,
            SEE_MASK_ICON = 0x00000010,
            SEE_MASK_HOTKEY = 0x00000020,
            SEE_MASK_NOCLOSEPROCESS = 0x00000040,
            SEE_MASK_CONNECTNETDRV = 0x00000080,
            SEE_MASK_FLAG_DDEWAIT = 0x00000100,
            SEE_MASK_DOENVSUBST = 0x00000200,
            SEE_MASK_FLAG_NO_UI = 0x00000400,
            SEE_MASK_UNICODE = 0x00004000,
            SEE_MASK_NO_CONSOLE = 0x00008000,
            SEE_MASK_ASYNCOK = 0x00100000,
            SEE_MASK_HMONITOR = 0x00200000,
            SEE_MASK_NOQUERYCLASSSTORE = 0x01000000,
            SEE_MASK_WAITFORINPUTIDLE = 0x02000000,
            SEE_MASK_FLAG_LOG_USAGE = 0x04000000,
        }

        /// <summary>
        /// Shell verb strings; OpenFile is used by Execute and PrintFile by PrintDocument.
        /// </summary>
        public const string OpenFile = "open";
        public const string EditFile = "edit";
        public const string ExploreFolder = "explore";
        public const string FindInFolder = "find";
        public const string PrintFile = "print";

        // Taken from SHELLAPI.H

        public struct SHELLEXECUTEINFO
        {
            /// <summary>
            /// No StructLayout is given, so the struct is laid out sequentially and its strings
            /// marshal as ANSI; cbSize must be filled with Marshal.SizeOf of this layout before the
            /// call.
            /// </summary>
            public int cbSize;
            public int fMask;
            public IntPtr hwnd;
            public string lpVerb;
            public string lpFile;
            public string lpParameters;
            public string lpDirectory;
            public int nShow;
            public IntPtr hInstApp;
            public IntPtr lpIDList;
            public string lpClass;
            public IntPtr hkeyClass;
            public int dwHotKey;
            /// <summary>
            /// Union member: hIcon and hMonitor share one slot, matching the native DUMMYUNIONNAME.
            /// </summary>
            public DUMMYUNIONNAME dun;
            public IntPtr hProcess;
        }

        /// <summary>
        /// Explicit layout with both fields at offset 0 makes the two handles overlap, so only one
        /// can be meaningful at a time.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct DUMMYUNIONNAME
        {
            [FieldOffset(0)]
            public IntPtr hIcon;
            [FieldOffset(0)]
            public IntPtr hMonitor;
        }

        /// <summary>
        /// The DllImport sets no CharSet, so ANSI marshalling is used, consistent with the ANSI
        /// string fields of SHELLEXECUTEINFO.
        /// </summary>
        [DllImport("shell32.dll")]
        public static extern bool ShellExecuteEx(ref SHELLEXECUTEINFO si);

        /// <summary>
        /// The window handle is declared as int, so callers pass 0 for no owner window.
        /// </summary>
        [DllImport("shell32.dll")]
        public static extern int ShellExecute(int hwnd, string lpOperation, string lpFile, string lpParameters, string lpDirectory, int nShowCmd);

        /// <summary>
        /// Private copies of values also in the FO enum; they are assigned directly to fFlags in
        /// the Supprime overloads.
        /// </summary>
        private const int FO_DELETE = 3;
        private const int FOF_ALLOWUNDO = 0x40;
        private const int FOF_NOCONFIRMATION = 0x0010;//Don't prompt the user.

        /// <summary>
        /// Holds both operation codes (used in wFunc) and FOF flags (used in fFlags), so values
        /// repeat across the two groups.
        /// </summary>
        public enum FO : int
        {
            FO_COPY = 0x0002,
            FO_DELETE = 0x0003,
            FO_MOVE = 0x0001,
            FO_RENAME = 0x0004,

            FOF_CONFIRMMOUSE = 0x0002,
            FOF_ALLOWUNDO = 0x0040,        // Preserve undo information, if possible.
            FOF_FILESONLY = 0x0080,        // Perform the operation on files only if a wildcard file name (*.*) is specified.
            FOF_MULTIDESTFILES = 0x0001,
            FOF_NOCONFIRMATION = 0x0010,    //Don't prompt the user.
            FOF_NOCONFIRMMKDIR = 0x0200,        // Don't confirm making any needed directories; just do it.
            FOF_NO_CONNECTED_ELEMENTS = 0x2000,        // Do not copy connected files as a group. Only copy the specified files.
            FOF_NOCOPYSECURITYATTRIBS = 0x0800,        // Don't copy file security attributes (ACLs).
            FOF_NOERRORUI = 0x0400,    // Don't put up error UI.
            FOF_RENAMEONCOLLISION = 0x0008,     // Give the file being operated on a new name (such as "Copy #1 of...") in a move, copy, or rename operation if a file of the target name already exists.
            FOF_SILENT = 0x0004,    // Don't display a progress dialog box.
            FOF_SIMPLEPROGRESS = 0x0100,    // Don't show the names of the files or folders that are being processed. Version 4.71. Windows 98, Windows NT 5.0: This value is not supported.
            FOF_WANTMAPPINGHANDLE = 0x0020,        // Fill in SHFILEOPSTRUCT.hNameMappings. Must be freed using SHFreeNameMappings. Introduced in version 4.71.
            FOF_WANTNUKEWARNING = 0x4000,    // Version 4.71. During delete operation, warn if a file is nuked rather than being moved to the Recycle Bin (if FOF_ALLOWUNDO is set), overriding the warn-on-delete-nuke setting in the user's Recycle Bin Properties. Windows NT 4.0, Windows 95: This value is not supported. (?)
            FOF_NORECURSION = 0x1000,
        }

        /// <summary>
        /// Unicode layout so pFrom and pTo marshal as wide strings; each must end with two null
        /// characters, which every caller adds by appending two '\0'.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public struct SHFILEOPSTRUCT
        {
            public IntPtr hwnd;
            /// <summary>
            /// Receives one of the FO_COPY, FO_MOVE, FO_DELETE or FO_RENAME codes.
            /// </summary>
            public uint wFunc;
            public string pFrom;
            public string pTo;
            /// <summary>
            /// Receives OR-ed FOF_ values; it is 16 bits wide, so every flag used here fits below
            /// 0x10000.
            /// </summary>
            public ushort fFlags;
            public int fAnyOperationsAborted;
            public IntPtr hNameMappings;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string lpszProgressTitle;
        }

        /// <summary>
        /// Returns 0 on success and a nonzero code otherwise; callers here pass that number back
        /// unchanged.
        /// </summary>
        [DllImport("shell32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern int SHFileOperation(ref SHFILEOPSTRUCT lpFileOp);

        /// <summary>
        /// Window handle given to the constructor; it is public but no method here reads it.
        /// </summary>
        public IntPtr _handle;
        /// <summary>
        /// Paths waiting for Paste; Add keeps it free of duplicates and Clear empties it.
        /// </summary>
        private System.Collections.ArrayList _liste;
        /// <summary>
        /// Chooses move (true) or copy (false) in both Paste and CopyAndPaste; callers must set it
        /// before pasting.
        /// </summary>
        public Boolean _cut;
        /// <summary>
        /// Shared settings object supplying the default editor, translations and message delay;
        /// Editer may write into it.
        /// </summary>
        private CParam param;

        public CFileCopy(IntPtr handle, CParam param)
        {
            _liste = new System.Collections.ArrayList();
            _handle = handle;
            this.param = param;
        }


        public void Clear()
        {
            _liste.Clear();
        }

        public int Count()
        {
            return _liste.Count;
        }

        /// <summary>
        /// Adds each path in turn, so duplicates inside the array and against the existing list are
        /// dropped.
        /// </summary>
        public void Add(string[] path)
        {
            foreach (string s in path)
            {
                Add(s);
            }
        }

        public void Add(string path)
        {
            // IndexOf uses string equality, so the check is case-sensitive: "C:\A" and "c:\a" are
            // both kept.
            if (_liste.IndexOf(path) < 0)
            {
                _liste.Add(path);
            }
        }

        /// <summary>
        /// Joins the list with single '\0' separators and no trailing null, e.g. "C:\a.txt",
        /// "C:\b.txt" gives "C:\a.txt\0C:\b.txt"; callers add the final double null themselves, and
        /// an empty list gives "".
        /// </summary>
        public string GetString()
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < _liste.Count; i++)
            {
                if (sb.Length > 0) sb.Append('\0');
                sb.Append(_liste[i].ToString());
            }

            return sb.ToString();
        }

        /// <summary>
        /// Sends the file to its associated application with the print verb; UseShellExecute must
        /// be true for a verb to be honoured, and the window opens minimized.
        /// </summary>
        public void PrintDocument(String ldocuments)
        {
            ProcessStartInfo si = new ProcessStartInfo();
            si.Verb = CFileCopy.PrintFile;
            si.CreateNoWindow = false;
            si.WindowStyle = ProcessWindowStyle.Minimized;
            si.FileName = ldocuments;
            si.UseShellExecute = true;
            Process.Start(si);
        }

        public bool Proprietes(string path)
        {
            SHELLEXECUTEINFO shInfo = new SHELLEXECUTEINFO();
            // The native side checks cbSize against its own structure size, so it is computed from
            // the marshaled layout.
            shInfo.cbSize = Marshal.SizeOf(typeof(SHELLEXECUTEINFO));
            shInfo.lpFile = path;
            shInfo.lpVerb = "properties";
            // The "properties" verb is run through the item's ID
            // list, so this mask is needed for the dialog to appear. The method returns true
            // whatever ShellExecuteEx reports.
            shInfo.fMask = (int)ShellExecuteFlags.SEE_MASK_INVOKEIDLIST;
            CFileCopy.ShellExecuteEx(ref shInfo);
            return true;
        }

        /// <summary>
        /// Opens the attributes form modally on the given items and disposes it once the dialog
        /// closes.
        /// </summary>
        public void ShowAttributs(System.Collections.ArrayList items)
        {
            FAttributs fo = new FAttributs(items, param);
            fo.ShowDialog();
            fo.Dispose();
            fo = null;
        }

        /// <summary>
        /// Creates a .lnk beside the target with the same base name, e.g. "C:\d\report.txt" gives
        /// "C:\d\report.lnk"; the description is that base name and the icon comes from the target
        /// itself.
        /// </summary>
        public void Raccourci(string path)
        {
            IWshRuntimeLibrary.WshShellClass wshShell = new IWshRuntimeLibrary.WshShellClass();
            IWshRuntimeLibrary.IWshShortcut MyShortcut;
            // CreateShortcut loads the .lnk if it already exists, so Save then rewrites it with
            // the new target.
            string file = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(path), System.IO.Path.GetFileNameWithoutExtension(path) + ".lnk");
            MyShortcut = (IWshRuntimeLibrary.IWshShortcut)wshShell.CreateShortcut(file);
            MyShortcut.TargetPath = path;
            MyShortcut.Description = System.IO.Path.GetFileNameWithoutExtension(path);
            MyShortcut.IconLocation = path;
            MyShortcut.Save();
        }

        /// <summary>
        /// Same as the single-argument overload but writes the .lnk into cheminRaccourci and
        /// returns the full path it created.
        /// </summary>
        public string Raccourci(string path, string cheminRaccourci)
        {
            IWshRuntimeLibrary.WshShellClass wshShell = new IWshRuntimeLibrary.WshShellClass();
            IWshRuntimeLibrary.IWshShortcut MyShortcut;
            string file = System.IO.Path.Combine(cheminRaccourci, System.IO.Path.GetFileNameWithoutExtension(path) + ".lnk");
            MyShortcut = (IWshRuntimeLibrary.IWshShortcut)wshShell.CreateShortcut(file);
            MyShortcut.TargetPath = path;
            MyShortcut.Description = System.IO.Path.GetFileNameWithoutExtension(path);
            MyShortcut.IconLocation = path;
            MyShortcut.Save();
            return file;
        }

        /// <summary>
        /// Reads a .lnk through WshShell and returns its TargetPath; any failure, such as a file
        /// that is not a shortcut, gives "".
        /// </summary>
        public static string GetShortcutFile(string file)
        {
            IWshRuntimeLibrary.WshShellClass wshShell = new IWshRuntimeLibrary.WshShellClass();
            try
            {

                IWshRuntimeLibrary.IWshShortcut MyShortcut = (IWshRuntimeLibrary.IWshShortcut)wshShell.CreateShortcut(file);
                return MyShortcut.TargetPath;
            }
            catch { }
            return "";
        }

        /// <summary>
        /// Runs rundll32 with the shell32 OpenAs_RunDLL entry point to show the Open With dialog;
        /// the path is quoted so spaces survive.
        /// </summary>
        public void OuvrirAvec(string path)
        {
            ProcessStartInfo si = new ProcessStartInfo("rundll32.exe");
            si.Arguments = "shell32.dll, OpenAs_RunDLL \"" + path + "\"";
            si.UseShellExecute = false;
            Process.Start(si);
        }

        /// <summary>
        /// Launches the configured editor with the quoted path and returns true once the process
        /// starts; start failures are shown to the user in a translated message and give false.
        /// </summary>
        public bool Editer(string path)
        {
            if (param._editeurDefaut.Length == 0)
            {
                // The fallback is written into the shared param object, so later calls and
                // anything else reading _editeurDefaut see notepad.exe.
                param._editeurDefaut = "notepad.exe";
            }

            try
            {
                ProcessStartInfo si = new ProcessStartInfo(param._editeurDefaut);
                si.Arguments = "\"" + path + "\"";
                si.UseShellExecute = false;
                Process.Start(si);

                return true;
            }
            catch (Exception ex)
            {
                FMessageBox.Show(param._trad.Get("ErrorUnknown") + " " + ex.Message, param.delayMessage, MessageBoxIcon.Error);
                return false;
            }
        }

        public bool Execute(string path)
        {
            return Execute(path, null);
        }

        /// <summary>
        /// Opens the file with its associated program, running in the file's own folder and with
        /// optional parameters; ShellExecute returns a value greater than 32 on success, so 32 or
        /// less gives false.
        /// </summary>
        public bool Execute(string path, string parametre)
        {
            int result = ShellExecute(0, OpenFile, path, parametre, Path.GetDirectoryName(path), (int)ShowWindowCommands.SW_SHOWNORMAL);
            if (result <= 32)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Renames through the shell, so the usual shell prompts and errors can appear. It returns
        /// SHFileOperation's code, or 0 when either name is empty or an exception occurs, which
        /// cannot be told apart from success.
        /// </summary>
        public static long Rename(string anc, string nouv)
        {
            long result = 0;
            try
            {
                if (anc.Length > 0 && nouv.Length > 0)
                {
                    SHFILEOPSTRUCT lpFileOp = new SHFILEOPSTRUCT();
                    lpFileOp.wFunc = (uint)FO.FO_RENAME;
                    lpFileOp.pFrom = anc + '\0' + '\0';
                    lpFileOp.pTo = nouv + '\0' + '\0';
                    lpFileOp.fAnyOperationsAborted = 1;
                    result = SHFileOperation(ref lpFileOp);
                }
            }
            catch { }
            return result;
        }

        /// <summary>
        /// Colle quelquechose de localisé dans le presse papier vers une destination précise
        /// </summary>
        /// <param name="pFrom"></param>
        /// <param name="pTo"></param>
        /// <param name="cut"></param>
        /// <returns></returns>
        public long CopyAndPaste(string pFrom, string pTo, bool cut)
        {
            long result = 0;
            if (pFrom.Length > 0)
            {
                try
                {
                    SHFILEOPSTRUCT lpFileOp = new SHFILEOPSTRUCT();
                    // The copy-or-move choice here is read from the _cut field.
                    if (_cut == true)
                    {
                        lpFileOp.wFunc = (uint)FO.FO_MOVE;
                    }
                    else
                    {
                        lpFileOp.wFunc = (uint)FO.FO_COPY;
                    }
                    if (TestMustRename(pFrom, pTo))
                    {
                        lpFileOp.fFlags = (ushort)(lpFileOp.fFlags | (ushort)FO.FOF_RENAMEONCOLLISION); // 8 Give the file being operated on a new name in a move, copy, or rename operation if a file of the target name already exists.
                    }
                    // Asks for the nuke warning, creates missing folders without confirming, and
                    // requests a name-mapping handle.
                    lpFileOp.fFlags = (ushort)(lpFileOp.fFlags | (ushort)(FO.FOF_WANTNUKEWARNING | FO.FOF_NOCONFIRMMKDIR | FO.FOF_WANTMAPPINGHANDLE));

                    lpFileOp.pFrom = pFrom + '\0' + '\0';
                    lpFileOp.pTo = pTo + '\0' + '\0';
                    lpFileOp.fAnyOperationsAborted = 1;
                    result = SHFileOperation(ref lpFileOp);
                }
                catch { }
            }
            return result;
        }


        /// <summary>
        /// Colle ce qui est localisé dans le presse papier vers une destination précise
        /// </summary>
        /// <param name="pTo"></param>
        /// <param name="move"></param>
        /// <returns></returns>
        public long Paste(string pTo, bool move)
        {
            long result = 0;
            string pFrom = GetString();
            try
            {
                if (pFrom.Length > 0)
                {
                    CFileCopy.SHFILEOPSTRUCT lpFileOp = new CFileCopy.SHFILEOPSTRUCT();
                    lpFileOp.fFlags = (ushort)(FO.FOF_WANTNUKEWARNING | FO.FOF_NOCONFIRMMKDIR | FO.FOF_WANTMAPPINGHANDLE);
                    // When pasting into the folder the items already come from, collision renaming
                    // makes the shell create renamed copies instead of reporting a conflict.
                    if (TestMustRename(pFrom, pTo))
                    {
                        lpFileOp.fFlags = (ushort)(lpFileOp.fFlags | (ushort)FO.FOF_RENAMEONCOLLISION);
                    }
                    // The move-or-copy choice comes from _cut.
                    if (_cut == true)
                    {
                        lpFileOp.wFunc = (uint)FO.FO_MOVE;
                    }
                    else
                    {
                        lpFileOp.wFunc = (uint)FO.FO_COPY;
                    }
                    lpFileOp.pFrom = pFrom + '\0' + '\0';
                    lpFileOp.pTo = pTo + '\0' + '\0';
                    lpFileOp.fAnyOperationsAborted = 1;
                    result = SHFileOperation(ref lpFileOp);
                }
            }
            catch { }
            return result;
        }

        /// <summary>
        /// Verifie si le nom seul change de chemin
        /// </summary>
        /// <param name="src"></param>
        /// <param name="dest"></param>
        /// <returns></returns>
        private bool TestMustRename(string src, string dest)
        {
            string[] s = src.Split(new char[] { '\0' });
            string[] d = dest.Split(new char[] { '\0' });
            return (System.IO.Path.GetDirectoryName(s[0]) == d[0]);
        }

        /// <summary>
        /// Backing delegate for OnCopyProgress; CopyWithStream invokes it directly.
        /// </summary>
        private CopyProgressDelegate onCopyProgress;
        public event CopyProgressDelegate OnCopyProgress
        {
            // Synchronized accessors lock the instance, so handlers can be added or removed from
            // several threads.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { onCopyProgress += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { onCopyProgress -= value; }
        }

        /// <summary>
        /// Copie un fichier en utilisant la streamFile
        /// </summary>
        /// <param name="source"></param>
        /// <param name="destination"></param>
        /// <param name="cut"></param>
        /// <returns></returns>

        public string CopyWithStream(string source, string destination, bool cut)
        {
            if (String.IsNullOrEmpty(source)) return "Le fichier source est introuvable";
            if (String.IsNullOrEmpty(destination)) return "Le fichier destination est introuvable";
            string err = "";

            //Lire le fichier Source
            FileStream sourceStream = null;
            FileStream destinationStream = null;
            int BUFFER = 10024;
            int nCount = 0;
            long totalLu = 0;
            bool annule = false;
            try
            {
                sourceStream = new FileStream(source, FileMode.Open, FileAccess.Read);
                // FileMode.Create overwrites any existing destination file.
                destinationStream = new FileStream(destination, FileMode.Create, FileAccess.Write);
                byte[] buffer = new byte[BUFFER];

                // Initial progress call: total length, nothing read yet, and a 1 in the sixth
                // argument, which only this first call sets.
                if (onCopyProgress != null) onCopyProgress(sourceStream.Length, 0, 0, 0, 0, 1, 0, 0, 0);
                // Read returns 0 at end of file, which ends the loop; after every write the
                // handler gets the total length and the bytes copied so far, and a return value of
                // 1 stops the copy.
                while ((nCount = sourceStream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    destinationStream.Write(buffer, 0, nCount);
                    totalLu += nCount;
                    if (onCopyProgress != null)
                        if (onCopyProgress(sourceStream.Length, totalLu, 0, 0, 0, 0, 0, 0, 0) == 1) { annule = true; break; }
                }
                //Cut ?
                if (cut && !annule) { sourceStream.Close(); destinationStream.Close(); File.Delete(source); }
            }
            catch (Exception ex)
            {
                err = ex.Message;
            }
            finally
            {
                // Runs after success, errors and cut alike; closing an already closed FileStream
                // has no effect, so the repeat close after a cut is harmless.
                if (sourceStream != null) sourceStream.Close();
                if (destinationStream != null) destinationStream.Close();
            }

            return err;

        }

        /// <summary>
        /// Supprime un ou plusieurs fichier dans la corbeille
        /// </summary>
        /// <param name="liste"></param>
        /// <param name="poubelle">mise a la poubelle ou suppression</param>
        public void Supprime(string liste, bool poubelle)
        {
            SHFILEOPSTRUCT shFileOp = new SHFILEOPSTRUCT();
            shFileOp.hwnd = IntPtr.Zero;
            shFileOp.wFunc = (uint)CFileCopy.FO.FO_DELETE;
            if (poubelle) shFileOp.fFlags = FOF_ALLOWUNDO;
            shFileOp.pFrom = liste + '\0' + '\0';
            shFileOp.fAnyOperationsAborted = 0;
            shFileOp.hNameMappings = IntPtr.Zero;
            try
            {
                // The shell's result code is not kept, so the caller cannot learn whether the
                // deletion succeeded.
                CFileCopy.SHFileOperation(ref shFileOp);
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Supprime un ou plusieurs fichiers sans confirmation
        /// </summary>
        /// <param name="liste"></param>
        public void Supprime(string liste)
        {
            SHFILEOPSTRUCT shFileOp = new SHFILEOPSTRUCT();
            shFileOp.hwnd = IntPtr.Zero;
            shFileOp.wFunc = (uint)CFileCopy.FO.FO_DELETE;
            shFileOp.fFlags = FOF_NOCONFIRMATION;
            shFileOp.pFrom = liste + '\0' + '\0';
            shFileOp.fAnyOperationsAborted = 0;
            shFileOp.hNameMappings = IntPtr.Zero;
            try
            {
                CFileCopy.SHFileOperation(ref shFileOp);
            }
            catch (Exception)
            {
            }
        }



        /// <summary>
        /// ANSI network resource description for WNetAddConnection2A; the LPStr attributes match
        /// the A entry point.
        /// </summary>
        public struct NETRESOURCEA
        {
            public int dwScope;

            public int dwType;

            public int dwDisplayType;

            public int dwUsage;
            [MarshalAs(UnmanagedType.LPStr)]
            public string lpLocalName;
            [MarshalAs(UnmanagedType.LPStr)]
            public string lpRemoteName;
            [MarshalAs(UnmanagedType.LPStr)]
            public string lpComment;
            [MarshalAs(UnmanagedType.LPStr)]
            public string lpProvider;
        }

        /// <summary>
        /// Shows the Windows dialog for connecting a network resource; dwType selects the resource
        /// kind.
        /// </summary>
        [DllImport("mpr.dll")]
        public static extern int
			WNetConnectionDialog(IntPtr hwnd, int dwType);

        [DllImport("mpr.dll")]
        public static extern int
            WNetDisconnectDialog(IntPtr hwnd, int dwType);

        /// <summary>
        /// ANSI entry point for connecting a network resource; the array carries the NETRESOURCEA
        /// and the strings marshal as LPStr.
        /// </summary>
        [DllImport("mpr.dll")]
        public static extern int
            WNetAddConnection2A([MarshalAs(UnmanagedType.LPArray)]
        NETRESOURCEA[]
            lpNetResource, [MarshalAs(UnmanagedType.LPStr)]
 string lpPassword, [MarshalAs(UnmanagedType.LPStr)]
 string UserName, int dwFlags);

        public enum NW : int
        {
            RESOURCETYPE_DISK = 0x00000001,
        }

        /// <summary>
        /// Shows the map network drive dialog; the 1 passed equals NW.RESOURCETYPE_DISK. The WNet
        /// result code is returned unchanged.
        /// </summary>
        public int ConnectNetworkDrive(IntPtr hwnd)
        {
            int nRet = 0;
            nRet = CFileCopy.WNetConnectionDialog(hwnd, 1);
            return nRet;
        }

        /// <summary>
        /// Shows the disconnect network drive dialog for disk resources (1) and returns the WNet
        /// result code.
        /// </summary>
        public int DisconnectNetworkDrive(IntPtr hwnd)
        {
            int nRet = 0;
            nRet = (CFileCopy.WNetDisconnectDialog(hwnd, 1));
            return nRet;
        }
    }

}
