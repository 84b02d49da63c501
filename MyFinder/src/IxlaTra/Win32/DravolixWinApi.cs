using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using IxlaTra.Win32;

namespace IxlaTra.Win32
{
	#region Summary
	/// <summary>
	/// Classe de prototype et de definition des messages retournés par Windows. 
	/// Evite la ration des prototype de fonction Windows.
	/// </summary>
	#endregion
	
	class DravolixWinApi
	{
		#region lpFile associée à la fonction ShellExecute(ByVal hwnd As Integer, ByVal lpOperation As String, ByVal lpFile As String, ByVal lpParameters As String, ByVal lpDirectory As String, ByVal nShowCmd As Integer) As Integer
		#region Constantes
			public const string OpenFile = "open";
			public const string EditFile = "edit";
			public const string ExploreFolder = "explore";
			public const string FindInFolder = "find";
			public const string PrintFile = "print";
		#endregion

		#region Types de données et definition associées aux fonctions ShellExecuteEx
			/// <summary>
			/// Field order must match the native SHELLEXECUTEINFO layout exactly, since the struct
			/// is passed by reference to ShellExecuteEx. cbSize must hold the marshalled size of
			/// this struct before the call.
			/// </summary>
			public struct SHELLEXECUTEINFO 
			{
				public Int32 cbSize;
				public Int32 fMask;
				public IntPtr hwnd;
				/// <summary>
				/// Strings are marshalled as ANSI, matching the ShellExecuteEx import, which
				/// declares no CharSet and so binds to the ANSI entry point.
				/// </summary>
				[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
					public string lpVerb;
				[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
					public string lpFile;
				[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
					public string lpParameters;
				[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
					public string lpDirectory;
				public Int32 nShow;
				public IntPtr hInstApp;
				public IntPtr lpIDList;
				[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
					public string lpClass;
				public IntPtr hkeyClass;
				public Int32 dwHotKey;
				public DUMMYUNIONNAME dun;
				public IntPtr hProcess; 
			}
			/// <summary>
			/// Native anonymous union: both fields share offset 0, so only the one selected by
			/// fMask (SEE_MASK_ICON or SEE_MASK_HMONITOR) is meaningful.
			/// </summary>
			[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
				public struct DUMMYUNIONNAME 
			{ 
					[System.Runtime.InteropServices.FieldOffset(0)]
					public IntPtr hIcon;
					[System.Runtime.InteropServices.FieldOffset(0)]
					public IntPtr hMonitor;
			}
		#endregion

		#region Imports
			/// <summary>
			/// Returns a value greater than 32 on success; values of 32 or less are error codes
			/// such as those in ShellExecuteReturnCodes.
			/// </summary>
			[System.Runtime.InteropServices.DllImport("shell32.dll")]
			public static extern int ShellExecute(Int32 hwnd, 
				string lpOperation, 
				string lpFile, 
				string lpParameters, 
				string lpDirectory, 
				int nShowCmd);
			[System.Runtime.InteropServices.DllImport("shell32.dll")]
			public static extern bool ShellExecuteEx(ref SHELLEXECUTEINFO si);
		#endregion

		#region Enumerations
			#region ShellExecuteFlags : Int32
			/// <summary>
			/// ShellExecuteEx fMask Flags
			/// http://msdn.microsoft.com/library/default.asp?url=/library/en-us/shellcc/platform/shell/reference/structures/shellexecuteinfo.asp
			/// </summary>
			[Flags]
				public enum ShellExecuteFlags : int
			{
				/// <summary>
				/// Several values overlap bitwise, e.g. SEE_MASK_CLASSKEY (0x3) includes
				/// SEE_MASK_CLASSNAME (0x1), so testing a single bit does not identify one flag.
				/// </summary>
				SEE_MASK_CLASSNAME          = 0x00000001,

				SEE_MASK_CLASSKEY           = 0x00000003,

				SEE_MASK_IDLIST             = 0x00000004,

				SEE_MASK_INVOKEIDLIST       = 0x0000000c,

				// <summary>
				// Use this flag if you are executing from another thread 
				// and do not want shell32.dll to display any message boxes. 
				// For example, a dialog box that enables the user to open 
				// a file would be displayed. This flag should be specified 
				// when calling Shell Execution Functions from a thread
				// that does not have a Win32 message pump, such as a console application.
				// You can still use this flag if your Console Application has a message pump.
				// </summary>
				SEE_MASK_NO_CONSOLE         = 0x00008000,

				// <summary>
				// Use hIcon as a valid member.
				// </summary>
				SEE_MASK_ICON               = 0x00000010,

				// <summary>
				// Use dwHotKey as a valid member.
				// </summary>
				SEE_MASK_HOTKEY             = 0x00000020,
            	SEE_MASK_NOCLOSEPROCESS     = 0x00000040,
				SEE_MASK_CONNECTNETDRV      = 0x00000080,
				SEE_MASK_FLAG_DDEWAIT       = 0x00000100,
				SEE_MASK_DOENVSUBST         = 0x00000200,
				SEE_MASK_FLAG_NO_UI         = 0x00000400,
				SEE_MASK_UNICODE            = 0x00004000,
				SEE_MASK_ASYNCOK            = 0x00100000,
				SEE_MASK_HMONITOR              = 0x00200000,  // Windows Vista:  Use hMonitor as a valid member.
				SEE_MASK_NOQUERYCLASSSTORE  = 0x01000000,
				SEE_MASK_WAITFORINPUTIDLE   = 0x02000000,
				SEE_MASK_FLAG_LOG_USAGE = 0x04000000
	
			}//fin énuméré  ShellExecuteFlags : int
			#endregion

			#region ShellExecuteReturnCodes:int
			/// <summary>
			/// ShellExecuteEx return codes.
			/// </summary>
			public enum ShellExecuteReturnCodes:int
			{
				/// <summary>
				/// Some names share a value (SE_ERR_FNF and ERROR_FILE_NOT_FOUND are both 2), so
				/// converting a code back to a name is ambiguous.
				/// </summary>
				ERROR_OUT_OF_MEMORY    =  0,
				ERROR_FILE_NOT_FOUND   =  2,
				ERROR_PATH_NOT_FOUND   =  3,
				ERROR_BAD_FORMAT       = 11,
				SE_ERR_ACCESSDENIED    =  5,
				SE_ERR_ASSOCINCOMPLETE = 27,
				SE_ERR_DDEBUSY         = 30,
				SE_ERR_DDEFAIL         = 29,
				SE_ERR_DDETIMEOUT      = 28,
				SE_ERR_DLLNOTFOUND     = 32,
				SE_ERR_FNF             =  2,
				SE_ERR_NOASSOC         = 31,
				SE_ERR_OOM             =  8,
				SE_ERR_PNF             =  3,
				SE_ERR_SHARE           = 26
			}//fin énuméré  énuméré ShellExecuteReturnCodes:int
			#endregion

			#region ShowWindowCommands:int
			public enum ShowWindowCommands:int
			{
				/// <summary>
				/// [0] Hides the window and activates another window.
				/// </summary>
				SW_HIDE             = 0,
				/// <summary>
				/// [1] Activates and displays a window. If the window is minimized or 
				/// maximized, the system restores it to its original size and position.
				/// An application should specify this flag when displaying the window 
				/// for the first time.
				/// </summary>
				SW_SHOWNORMAL       = 1,
				/// <summary>
				/// Aliases with the same numeric value as the member above them.
				/// </summary>
				SW_NORMAL           = 1,
				/// <summary>
				/// [2] Activates the window and displays it as a minimized window.
				/// </summary>
				SW_SHOWMINIMIZED    = 2,
				/// <summary>
				/// [3] Activates the window and displays it as a maximized window.
				/// </summary>       
				SW_SHOWMAXIMIZED    = 3,
				SW_MAXIMIZE         = 3,
				/// <summary>
				/// [4] Displays a window in its most recent size and position. This value 
				/// is similar to  SW_SHOWNORMAL, except the window is not actived.
				/// </summary>
				SW_SHOWNOACTIVATE   = 4,
				/// <summary>
				/// [5] Activates the window and displays it in its current size and position. 
				/// </summary>
				SW_SHOW             = 5,
				/// <summary>
				/// [6] Minimizes the specified window and activates the next top-level 
				/// window in the Z order.
				/// </summary>
				SW_MINIMIZE         = 6,
				/// <summary>
				/// [7] Displays the window as a minimized window. This value is similar to
				/// SW_SHOWMINIMIZED, except the window is not activated.
				/// </summary>
				SW_SHOWMINNOACTIVE  = 7,
				/// <summary>
				/// [8] Displays the window in its current size and position. This value is 
				/// similar to SW_SHOW, except the window is not activated.
				/// </summary>
				SW_SHOWNA           = 8,
				/// <summary>
				/// [9] Activates and displays the window. If the window is minimized or 
				/// maximized, the system restores it to its original size and position. 
				/// An application should specify this flag when restoring a minimized window.
				/// </summary>
				SW_RESTORE          = 9,
				/// <summary>
				/// [10] Sets the show state based on the SW_* value specified in the 
				/// STARTUPINFO structure passed to the CreateProcess function by the 
				/// program that started the application.
				/// </summary>
				SW_SHOWDEFAULT      = 10,
			}
			#endregion

		#endregion
		
		#endregion

		/// <summary>
		/// Unicode layout: pFrom and pTo are each read by the shell as a list ending in a double
		/// null character, so each path list needs an extra trailing null.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
			public struct SHFILEOPSTRUCT
		{
			public IntPtr hwnd;
			/// <summary>
			/// Takes one of the FO_MOVE..FO_RENAME operation codes.
			/// </summary>
			public UInt32    wFunc;
			public String  pFrom;
			public String  pTo;
			/// <summary>
			/// Takes an OR of FOF_* flags; being 16 bits wide, every flag must fit below 0x10000.
			/// </summary>
			public UInt16    fFlags;
			/// <summary>
			/// Set non-zero by the shell when the user cancels part of the operation.
			/// </summary>
			public Int32  fAnyOperationsAborted;
			public IntPtr  hNameMappings;
			[MarshalAs(UnmanagedType.LPWStr)]
			public String  lpszProgressTitle;
		}

		[DllImport("shell32.dll", CharSet=CharSet.Unicode)]
		public static extern int SHFileOperation(ref SHFILEOPSTRUCT lpFileOp);
       
		/// <summary>
		/// Mixes operation codes and flags in one enum with clashing values (FO_COPY and
		/// FOF_CONFIRMMOUSE are both 2), so operation codes go in wFunc and FOF_* values only in
		/// fFlags, never ORed together.
		/// </summary>
		public enum FO
		{
			FO_MOVE           = 0x0001,
			FO_COPY           = 0x0002,
			FO_DELETE         = 0x0003,
			FO_RENAME         = 0x0004,
			FOF_CONFIRMMOUSE  = 0x0002,
			FOF_ALLOWUNDO     = 0x0040,
			FOF_FILESONLY     = 0x0080,
			FOF_MULTIDESTFILES        = 0x0001,
			FOF_NOCONFIRMATION        = 0x0010, // Don't prompt the user.
			FOF_NOCONFIRMMKDIR        = 0x0200, // don't confirm making any needed dirs
			FOF_NO_CONNECTED_ELEMENTS = 0x2000,
			FOF_NOCOPYSECURITYATTRIBS = 0x0800,
			FOF_NOERRORUI             = 0x0400,
			FOF_RENAMEONCOLLISION     = 0x0008,
			FOF_SILENT        = 0x0004, // don't create progress/report
			FOF_SIMPLEPROGRESS        = 0x0100,
			FOF_WANTMAPPINGHANDLE     = 0x0020, // Fill in SHFILEOPSTRUCT.hNameMappings.
			FOF_WANTNUKEWARNING       = 0x4000, 
			FOF_NORECURSION           = 0x1000, 
		}
       
		/// <summary>
		/// Plain integer copies of enum values, usable without a cast.
		/// </summary>
		public const Int32 FO_DELETE                  = 3;
		public const Int32 FOF_ALLOWUNDO              = 0x0040;        // Preserve undo information, if possible.
		public const Int32 FOF_NOCONFIRMATION         = 0x0010; 


		#region pour le montage d'unt lecteur virtuel
		/// <summary>
		/// ANSI NETRESOURCE layout for WNetAddConnection2A; field order must match the native
		/// structure.
		/// </summary>
		public struct NETRESOURCEA
		{
			public int       dwScope;
			public int       dwType;
			public int       dwDisplayType;
			public int       dwUsage;
			[MarshalAs(UnmanagedType.LPStr)]
			public string    lpLocalName;
			[MarshalAs(UnmanagedType.LPStr)]
			public string    lpRemoteName;
			[MarshalAs(UnmanagedType.LPStr)]
			public string    lpComment;
			[MarshalAs(UnmanagedType.LPStr)]
			public string    lpProvider; 
		}

		/// <summary>
		/// The resource is passed as a one-element array so it marshals as a pointer to the
		/// structure. Returns 0 on success, otherwise a Windows error code.
		/// </summary>
		[DllImport("mpr.dll")]

		public static extern int  WNetAddConnection2A
			([MarshalAs(UnmanagedType.LPArray)]NETRESOURCEA[] lpNetResource, 
				[MarshalAs(UnmanagedType.LPStr)]string lpPassword,
				[MarshalAs(UnmanagedType.LPStr)]string UserName,
				int dwFlags);
		#endregion


		/// <summary>
		/// Formatage de DD.
		/// </summary>
		/// <param name="hwnd">handle de la fenêtre</param>
		/// <param name="drive">drive logical number (0=A, 1=B, etc)</param>
		/// <param name="fmtID">reserved must be 0xFFFF</param>
		/// <param name="option">formatting options</param>
		[DllImport("shell32.dll")]
		public static extern uint   SHFormatDrive(int hwnd, uint drive, uint fmtID, uint option);
	}
}
