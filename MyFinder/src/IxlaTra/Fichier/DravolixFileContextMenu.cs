/*
 * Shows the Windows shell's own context menu for one path, several paths or an item ID list at a
 * screen point, and runs the command the user picks. SplitObjectPath splits a path into parent and
 * child. GetChildIDList parses the parent from the desktop folder, binds to it, parses the child
 * into an item ID relative to that folder, and hands the folder back through a ref parameter.
 * GetUIObjectOf on that folder yields an IContextMenu. ShowMenu fills a popup from it, tracks the
 * popup and invokes the chosen command. The menu object also goes back to the caller through the
 * icm3 ref parameter.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;

namespace IxlaTra.Fichier
{
public class DravolixFileContextMenu {

	// This value is used to identify the range of IDs that can be used by the calling application and the
	// shell extension. The calling application can specify the minidCmdFirst parameter in the 
	// IContextMenu.QueryContextMenu method to a value that is greater than MIN_SHELL_ID to identify the
	// first menu item ID that it can use. Additionally, the shell extension can specify the idCmdLast 
	// parameter that it uses for the last menu item ID that it can use.
	public const int MAX_SHELL_ID = 0x7FFF;
	public const int MIN_SHELL_ID = 1;

	// Constants used in this sample.
	[Flags]
	public enum SW: short {
		SW_HIDE             = 0,
			SW_SHOWNORMAL       = 1,
			SW_NORMAL           = 1,
			SW_SHOWMINIMIZED    = 2,
			SW_SHOWMAXIMIZED    = 3,
			SW_MAXIMIZE         = 3,
			SW_SHOWNOACTIVATE   = 4,
			SW_SHOW             = 5,
			SW_MINIMIZE         = 6,
			SW_SHOWMINNOACTIVE  = 7,
			SW_SHOWNA           = 8,
			SW_RESTORE          = 9,
			SW_SHOWDEFAULT      = 10,
			SW_FORCEMINIMIZE    = 11,
			SW_MAX              = 11
	}
	/// <summary>
	/// This [Flags] applies to TPM below. TPM_LEFTALIGN and TPM_LEFTBUTTON are both zero, so the
	/// combination ShowMenu passes equals TPM_RETURNCMD alone, 0x0100.
	/// </summary>
	[Flags]

	// Track popup menu constants. Appropriated from winuser.h.
	public enum TPM: int
	{
		TPM_LEFTBUTTON    = 0x0000,
		TPM_RIGHTBUTTON   = 0x0002,
		TPM_LEFTALIGN     = 0x0000,  
		TPM_CENTERALIGN   = 0x0004,  
		TPM_RIGHTALIGN    = 0x0008,  
		TPM_TOPALIGN      = 0x0000,  
		TPM_VCENTERALIGN  = 0x0010,  
		TPM_BOTTOMALIGN   = 0x0020,  
		TPM_HORIZONTAL    = 0x0000,  
		TPM_VERTICAL      = 0x0040,  
		TPM_NONOTIFY      = 0x0080,  
		TPM_RETURNCMD     = 0x0100,
		TPM_RECURSE       = 0x0001,
		TPM_HORPOSANIMATION = 0x0400,
		TPM_HORNEGANIMATION = 0x0800,
		TPM_VERPOSANIMATION = 0x1000,
		TPM_VERNEGANIMATION = 0x2000,
		TPM_NOANIMATION = 0x4000,
		TPM_LAYOUTRTL = 0x8000,
	}
	[Flags]

	public enum STRRETFlags: int
	{
		STRRET_WSTR = 0,
		STRRET_OFFSET = 0x0001,
		STRRET_CSTR = 0x0002
	}

	/// <summary>
	/// ShowMenu ORs CMF_EXPLORE and CMF_CANRENAME, 0x04 | 0x10 = 0x14, as the uFlags of
	/// QueryContextMenu.
	/// </summary>
	public enum CMF : long
	{
		CMF_NORMAL      = 0x00000000,
		CMF_DEFAULTONLY = 0x00000001,
		CMF_VERBSONLY   = 0x00000002,
		CMF_EXPLORE		= 0x00000004,
		CMF_NOVERBS     = 0x00000008,
		CMF_CANRENAME   = 0x00000010,
		CMF_NODEFAULT   = 0x00000020,
		CMF_INCLUDESTATIC = 0x00000040,
		CMF_RESERVED    = 0xffff0000
	}






	/// <summary>
	/// Passed to InvokeCommand. Sequential layout keeps the field order of the native struct, and
	/// cbSize must carry the marshaled size, which ShowMenu sets before the call.
	/// </summary>
	[StructLayout(LayoutKind.Sequential,CharSet=CharSet.Auto)]
public struct CMINVOKECOMMANDINFO
	{
		public uint cbSize;
		public uint fMask;
		public IntPtr hwnd;
		public IntPtr lpVerb;
		public IntPtr lpParameters;
		public IntPtr lpDirectory;
		public int nShow;
		public uint dwHotKey;
		public IntPtr hIcon;
	}

	/// <summary>
	/// Filled through TrackPopupMenu's out parameter; ShowMenu never reads it.
	/// </summary>
	[StructLayout(LayoutKind.Sequential,CharSet=CharSet.Unicode)]
public struct RECT
	{
		public int Left;
		public int Top;
		public int Right;
		public int Bottom;
	}

	/// <summary>
	/// Yields the desktop folder, the root from which GetChildIDList parses full paths and from
	/// which the PIDL overload of ShowContextMenu starts.
	/// </summary>
	[DllImport("shell32.dll",SetLastError=true,CallingConvention=CallingConvention.StdCall)]
public static extern void SHGetDesktopFolder(ref IShellFolder sf);

	[DllImport("user32.dll",SetLastError=true,CallingConvention=CallingConvention.StdCall)]
public static extern IntPtr CreatePopupMenu();

	/// <summary>
	/// With TPM_RETURNCMD the call returns the chosen item's ID, or 0 when the menu is dismissed,
	/// instead of sending a command message to hwnd.
	/// </summary>
	[DllImport("user32.dll",SetLastError=true,CallingConvention=CallingConvention.StdCall)]
public static extern int TrackPopupMenu(
							IntPtr hMenu,
							int    wFlags,
							int    x,
							int    y,
							int    nReserved,
							IntPtr hwnd,
							out RECT lprc);
	[StructLayout(LayoutKind.Sequential,CharSet=CharSet.Auto)]
public struct STRRET
	{
		public STRRETFlags uType;
		/// <summary>
		/// A fixed 1024-byte inline buffer; how its bytes are read depends on uType.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray,ArraySubType=UnmanagedType.U1, SizeConst=1024)] public byte[] cStr;
	}

	/// <summary>
	/// A ComImport interface maps its methods onto the native vtable by declaration order, so these
	/// methods must stay in this order. PreserveSig returns each HRESULT as an int instead of
	/// throwing.
	/// </summary>
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("000214e6-0000-0000-c000-000000000046")]
public interface IShellFolder {

		[PreserveSig()]
		int ParseDisplayName(IntPtr hWnd, IntPtr bindingContext,
							[MarshalAs(UnmanagedType.LPWStr)] String OLEString, 
							ref int chEaten, ref IntPtr idList, ref int attributes);

	[PreserveSig()]
		int EnumObjects(IntPtr hWnd,
						int flags, 
						ref IEnumIDList enumList);
		
		[PreserveSig()]
		int BindToObject(IntPtr idList, 
						IntPtr bindingContext,
						ref  REFIID refiid,
						[MarshalAs( UnmanagedType.Interface )]ref IShellFolder folder);

		[PreserveSig()]
		int BindToStorage(ref IntPtr idList, IntPtr bindingContext, 
						ref REFIID riid,IntPtr pVoid);

		[PreserveSig()]
		int CompareIDs(int lparam, IntPtr idList1, IntPtr idList2);

		[PreserveSig()]
		int CreateViewObject(IntPtr hWnd, REFIID riid, IntPtr pVoid);

		[PreserveSig()]
		int GetAttributesOf(int count, ref IntPtr idList, out uint attributes);
		
		[PreserveSig()]
		int GetUIObjectOf(IntPtr hwndOwner, uint cidl, ref IntPtr apidl, ref REFIID riid, out uint rgfReserved, [MarshalAs(UnmanagedType.Interface)] ref IContextMenu ppv);

		[PreserveSig()]
		int GetDisplayNameOf(IntPtr idList, int flags, ref STRRET strRet);

		[PreserveSig()]
		int SetNameOf(IntPtr hWnd, ref IntPtr idList, IntPtr pOLEString, int flags, ref IntPtr pItemIDList);
	}

	
	/// <summary>
	/// Mirrors the native GUID layout: one 32-bit group, two 16-bit groups and eight single bytes.
	/// This lets it be passed by ref where the shell expects an interface ID.
	/// </summary>
	[StructLayout(LayoutKind.Sequential,CharSet=CharSet.Auto)]
public struct REFIID {
		public int x;          // first 8 hex digits 
		public short s1;		// 4
		public short s2;		// 4
		[MarshalAs(UnmanagedType.ByValArray,ArraySubType=UnmanagedType.U1, SizeConst=8)]
		public byte[] chars;
		/// <summary>
		/// Expects five dash-separated hex groups; fewer groups throw on indexing. For
		/// 000214E6-0000-0000-c000-000000000046, x is 0x000214E6, s1 and s2 are 0, and rest is
		/// c000000000000046, giving chars C0 00 00 00 00 00 00 46.
		/// </summary>
		public REFIID(string guid) {
			string[] parts = guid.Split('-');
			x = Convert.ToInt32(parts[0], 16);
			s1 = Convert.ToInt16(parts[1], 16);
			s2 = Convert.ToInt16(parts[2], 16);
			string rest = parts[3] + parts[4];
			this.chars = new byte[8];
			chars[0] = Convert.ToByte(rest.Substring(0,2), 16);
			chars[1] = Convert.ToByte(rest.Substring(2,2), 16);
			chars[2] = Convert.ToByte(rest.Substring(4,2), 16);
			chars[3] = Convert.ToByte(rest.Substring(6,2), 16);
			chars[4] = Convert.ToByte(rest.Substring(8,2), 16);
			chars[5] = Convert.ToByte(rest.Substring(10,2), 16);
			chars[6] = Convert.ToByte(rest.Substring(12,2), 16);
			chars[7] = Convert.ToByte(rest.Substring(14,2), 16);
		}
	}
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("000214f2-0000-0000-c000-000000000046")]
public interface IEnumIDList {
		[PreserveSig()]
		int Next(int count, ref IntPtr idList, out uint fetched);
		[PreserveSig()]
		int Skip(int count);
		[PreserveSig()]
		int Reset();
		[PreserveSig()]
		int Clone(ref IEnumIDList list);
	}

	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("000214e4-0000-0000-c000-000000000046")]
	public interface IContextMenu
	{
        [PreserveSig()]
		int QueryContextMenu(uint hMenu, uint indexMenu, uint idCmdFirst, uint idCmdLast, uint uFlags);

        [PreserveSig()]
		void InvokeCommand(ref CMINVOKECOMMANDINFO pici);

        [PreserveSig()]
		void GetCommandString(int idcmd, uint uflags, uint reserved, StringBuilder commandstring, uint cch );
	}

	/// <summary>
	/// A ComImport interface does not inherit its base's vtable slots. IContextMenu2 and
	/// IContextMenu3 therefore redeclare every base method first, in the same order, before their
	/// own.
	/// </summary>
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid( "000214f4-0000-0000-c000-000000000046" )]
	public interface IContextMenu2 : IContextMenu
	{
		[PreserveSig()]
		int QueryContextMenu(uint hMenu, uint indexMenu, uint idCmdFirst, uint idCmdLast, uint uFlags);

		[PreserveSig()]
		void InvokeCommand(ref CMINVOKECOMMANDINFO pici);

		[PreserveSig()]
	    void GetCommandString(int idcmd, uint uflags, uint reserved, StringBuilder commandstring, uint cch );

		[PreserveSig()]
		int HandleMenuMsg(
			uint uMsg,
			IntPtr wParam,
			IntPtr lParam);
	}

	
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid( "bcfce0a0-ec17-11d0-8d10-00a0c90f2719" )]
	public interface IContextMenu3 : IContextMenu2
	{
		[PreserveSig()]
		int QueryContextMenu(uint hMenu, uint indexMenu, uint idCmdFirst, uint idCmdLast, uint uFlags);

		[PreserveSig()]
		void InvokeCommand(ref CMINVOKECOMMANDINFO pici);

		[PreserveSig()]
	    void GetCommandString(int idcmd, uint uflags, uint reserved, StringBuilder commandstring, uint cch );

		[PreserveSig()]
		int HandleMenuMsg(
			uint uMsg,
			IntPtr wParam,
			IntPtr lParam);

		[PreserveSig()]
		int HandleMenuMsg2(
			uint uMsg,
			IntPtr wParam,
			IntPtr lParam, ref IntPtr plResult);
	}





	/// <summary>
	/// Private, so the class is used only through its static members.
	/// </summary>
	private DravolixFileContextMenu()
	{}
	// convert ArrayList to IntPtr[], needed for the marshaling
private static IntPtr[] ArrayListToIPArray(System.Collections.ArrayList alPIDLS)
	{
		int i = 0;
		IntPtr[] pbuf=null;

		// An empty list gives null rather than an empty array. CreatePIDLList is reached only with
		// a non-empty string array, so its list always holds at least one entry.
		if(alPIDLS.Count>0)
		{
			pbuf = new IntPtr[alPIDLS.Count];
			System.Collections.IEnumerator enumerator = alPIDLS.GetEnumerator();
			while(enumerator.MoveNext())
				pbuf[i++] = (IntPtr)enumerator.Current;
		}
		return pbuf;
	}
private static IntPtr[] CreatePIDLList(IntPtr hwnd,string[] strFiles, ref  IShellFolder ParentFolder)
	{
		System.Collections.ArrayList alPIDLS= new System.Collections.ArrayList();
		int i;
		IntPtr ptr=new IntPtr();
		
		string strFilePath="", strFileName="";

		// Each path is split and parsed on its own, and ParentFolder is overwritten on every pass.
		// It ends holding the folder of the last path, and the caller hands every returned item ID
		// to that folder.
		for(i=0;i<=strFiles.GetUpperBound(0);i++)
		{
			SplitObjectPath(strFiles[i], out strFilePath, out strFileName);
			ptr = GetChildIDList (hwnd,strFilePath, strFileName, ref ParentFolder);
			alPIDLS.Add(ptr);
		}
		return (IntPtr[])ArrayListToIPArray(alPIDLS);
	}
/// <summary>
/// Keeps only the low 16 bits, so a command offset travels as an integer resource value rather than
/// as a pointer to a verb string. For example, 4 stays 4 and 0x12345 becomes 0x2345.
/// </summary>
private static int MAKEINTRESOURCE(int res) { return ((res)&0x0000FFFF);} 

	//version for folder/file - IntPtr version
	public static bool ShowContextMenu(IntPtr hwnd, IntPtr ipPIDL, System.Drawing.Point pt, ref IContextMenu3 icm3)
	{
		uint uiAttribs = 0;
		IntPtr ptr = new IntPtr();
		IShellFolder psfFolder = null;

		IShellFolder subFolder = null;

		SHGetDesktopFolder(ref psfFolder);

		subFolder = null; 

		REFIID iidShellFolder = new REFIID("000214E6-0000-0000-c000-000000000046");
		REFIID iidContextMenu = new REFIID("000214E4-0000-0000-c000-000000000046");

		// Binds the desktop with a zero item ID; any folder this yields replaces the desktop for
		// GetUIObjectOf.
		psfFolder.BindToObject(ptr,(System.IntPtr)0,ref iidShellFolder, ref subFolder);

		IContextMenu icm4 = null;

		// ipPIDL goes to whichever folder is available, so it is read relative to subFolder when
		// the bind produced one and relative to the desktop otherwise.
		if(subFolder!=null)
			subFolder.GetUIObjectOf(hwnd,1,ref ipPIDL, ref iidContextMenu, out uiAttribs, ref icm4);
		else
			psfFolder.GetUIObjectOf(hwnd,1,ref ipPIDL, ref iidContextMenu, out uiAttribs, ref icm4);

		return ShowMenu(hwnd,pt,icm4, ref icm3);
	}
	
	// version for file/folder - full path+filename
public static bool ShowContextMenu(IntPtr hwnd, string strFQFileName, Point pt, ref IContextMenu3 icm3)
	{
		string strFilePath="", strFileName="";
		bool bWindows=false;
		uint uiAttribs = 0;
		IntPtr ptr = new IntPtr();
		IShellFolder psfFolder= null;
		// determine if it is folder or filename
		REFIID iidUnknown = new REFIID("000214E4-0000-0000-c000-000000000046");
		
		// False means the path could not be examined at all. A path that exists nowhere still
		// returns true, with an empty parent and the whole string as the child.
		bWindows = SplitObjectPath(strFQFileName, out strFilePath, out strFileName);

		if (!bWindows)
			return false;

		// Sets psfFolder to the bound parent folder, which owns ptr; GetUIObjectOf needs IDs
		// relative to the folder it is called on.
		ptr = GetChildIDList (hwnd,strFilePath, strFileName, ref psfFolder);

		IContextMenu icm4 = null;
		psfFolder.GetUIObjectOf(hwnd,1,ref ptr, ref iidUnknown, out uiAttribs, ref icm4);

		return ShowMenu(hwnd,pt,icm4, ref icm3);
	}
	// version for file/folder - array of full path+filename
public static bool ShowContextMenu(IntPtr hwnd, string[] strFiles, Point pt, ref IContextMenu3 icm3)
	{
		// GetUpperBound(0) is -1 for an empty array, so no files means no menu and a false result.
		if(strFiles.GetUpperBound(0)<0) return false;

		uint uiAttribs = 0;
		IShellFolder psfFolder=null;
		REFIID iidUnknown = new REFIID("000214E4-0000-0000-c000-000000000046");
		IntPtr[] pidls = CreatePIDLList (hwnd,strFiles, ref psfFolder);
		if(pidls.GetUpperBound(0)<0) return false;
		IContextMenu icm4 =null;
		// The count is the array length, and ref pidls[0] passes the first element's address, so
		// the shell reads all the IDs as one contiguous array.
		psfFolder.GetUIObjectOf(hwnd,(uint)(pidls.GetUpperBound(0)+1),
			ref pidls[0], ref iidUnknown, out uiAttribs, ref icm4);
		return ShowMenu(hwnd,pt,icm4, ref icm3);
	}

	// actual worker function
private static bool ShowMenu(IntPtr hwnd, Point pt, IContextMenu iu, ref IContextMenu3 icm3)
	{
		CMINVOKECOMMANDINFO ci=new CMINVOKECOMMANDINFO();

		// The cast hands the menu object to the caller through icm3. A null iu gives null and
		// skips the menu, yet the method still returns true.
		icm3 = (IContextMenu3) iu;
		if(icm3!=null)
		{		
			RECT rect;
			int iSelected=0;

			IntPtr popup = CreatePopupMenu();
			// Items get IDs from MIN_SHELL_ID to MAX_SHELL_ID, so each item's ID is 1 plus that
			// command's offset.
			icm3.QueryContextMenu((uint)(int)popup,0,(uint)MIN_SHELL_ID, (uint)MAX_SHELL_ID, 
				(uint)CMF.CMF_EXPLORE | (uint)CMF.CMF_CANRENAME);
			iSelected=TrackPopupMenu(popup, 
				(int)(TPM.TPM_LEFTALIGN | TPM.TPM_LEFTBUTTON | TPM.TPM_RETURNCMD),
				pt.X, pt.Y, 0, hwnd, out rect);
			if(iSelected!=0)
			{
				// cbSize must hold the struct's marshaled size before InvokeCommand is called.
				ci.cbSize = (uint)Marshal.SizeOf(ci);
				ci.hwnd = hwnd;
				// Example: picking the item with ID 5 sends offset 4 as lpVerb, which is why 1 is
				// subtracted to undo the idCmdFirst of 1.
				ci.lpVerb = (IntPtr) MAKEINTRESOURCE(iSelected-1);
				ci.lpParameters = IntPtr.Zero;
				ci.lpDirectory = IntPtr.Zero;
				ci.nShow = (int)SW.SW_SHOWNORMAL;
				icm3.InvokeCommand(ref ci);
			}

		}
		return true;
	}

	//	extracts filename and path
public static bool SplitObjectPath(string strFQPath, out String strParent, out string strChild)
	{
		strParent="";strChild="";
		try
		{
            System.IO.FileInfo fi = new System.IO.FileInfo(strFQPath);
			// Files are tried first. For an existing C:\a\b.txt the child is b.txt and the parent
			// is C:\a.
			if(fi.Exists)
			{
				strChild = fi.Name;
				strParent = fi.DirectoryName;
			}
			else
			{
                System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(strFQPath);
				if(di.Exists)
				{
					try
					{
						strChild = di.Name;
						// Parent is null for a root such as C:\, so FullName throws. The catch
						// then leaves an empty parent while the child keeps the root's name.
						strParent = di.Parent.FullName;
					}
					catch
					{
						strParent = "";
					}
				}

				else
				{
					// The path matches neither a file nor a directory: the whole input becomes the
					// child and the parent stays empty.
					strParent="";
					strChild=strFQPath;
				}
			}
		}
		catch
		{	
			// Reached only when building or querying FileInfo or DirectoryInfo throws; both
			// outputs are then still empty.
			return false;
		}
		return true;
	}
	// this is where the real work gets done
	// this function takes the path, filename and the interface
	// and returns an IntPtr to the subfolder pidl, or File pidl

	public static IntPtr GetChildIDList(IntPtr hwnd, string strParent, string strChild, ref IShellFolder ParentFolder)
	{	
		int iAttribs=0;
		int pdwEaten=0;
		IntPtr ChildID =new IntPtr();
		IntPtr hParentID=new IntPtr();
		IShellFolder dFolder=null;

		REFIID iidShellFolder = new REFIID("000214E6-0000-0000-c000-000000000046");

		SHGetDesktopFolder(ref dFolder);

		// pdwEaten and iAttribs are in/out for ParseDisplayName, so they are reset before each
		// parse. An iAttribs of 0 asks for no attributes.
		iAttribs=0; pdwEaten=1;hParentID = new IntPtr();
		// Parsing from the desktop turns the parent path into an item ID list relative to the
		// desktop, which BindToObject on dFolder can resolve.
		dFolder.ParseDisplayName(hwnd, IntPtr.Zero, strParent, ref pdwEaten, 
			ref hParentID, ref iAttribs);

		ParentFolder= null; 
		// The bound folder comes back through the caller's ParentFolder, replacing whatever it
		// held.
		dFolder.BindToObject(hParentID, IntPtr.Zero, 
			ref iidShellFolder , ref ParentFolder);

		iAttribs=0; pdwEaten=1;ChildID = new IntPtr();
		// The child name is parsed by the parent folder, so ChildID is relative to ParentFolder
		// and only has meaning together with it.
		ParentFolder.ParseDisplayName(hwnd,IntPtr.Zero, strChild, 
			ref pdwEaten, ref ChildID , ref iAttribs);

		return ChildID;
	}
	
	
	
	
}
}
