using System;

namespace MyFinder
{
	/// <summary>
	/// Styles étendus de la listview (LVM_GETEXTENDEDLISTVIEWSTYLE / LVM_SETEXTENDEDLISTVIEWSTYLE).
	/// </summary>
	[Flags]
	public enum LVS_EX : int
	{
		LVS_EX_BORDERSELECT = 0x00008000,
		LVS_EX_DOUBLEBUFFER = 0x00010000
	}
}
