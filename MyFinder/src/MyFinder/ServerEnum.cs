/*
 * Wraps Windows network enumeration from mpr.dll. The enums mirror the WNet scope, type, usage and
 * display-type constants, and NETRESOURCE mirrors the native structure. ServerEnum reads the
 * children of one resource into a list at construction: it opens an enumeration handle, pulls
 * batches into a 16 KB unmanaged buffer until WNetEnumResource returns non-zero, and copies each
 * entry into a managed NETRESOURCE. A finally block releases the buffer and the handle.
 * Enumerating the object afterwards only walks that list, with no further native calls.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

public enum ResourceScope : int
{
    RESOURCE_CONNECTED = 1,
    RESOURCE_GLOBALNET = 2,
    RESOURCE_REMEMBERED = 3,
    RESOURCE_RECENT = 4,
    RESOURCE_CONTEXT = 5
}

public enum ResourceType : int
{
    RESOURCETYPE_ANY = 0,
    RESOURCETYPE_DISK = 1,
    RESOURCETYPE_PRINT = 2
}

[Flags]
public enum ResourceUsage : int
{
    RESOURCEUSAGE_CONNECTABLE = 0x1,
    RESOURCEUSAGE_CONTAINER = 0x2,
    RESOURCEUSAGE_ATTACHED = 0x10,
    RESOURCEUSAGE_ALL = 0x13
}

public enum ResourceDisplayType : int
{
    RESOURCEDISPLAYTYPE_GENERIC = 0,
    RESOURCEDISPLAYTYPE_DOMAIN = 1,
    RESOURCEDISPLAYTYPE_SERVER = 2,
    RESOURCEDISPLAYTYPE_SHARE = 3,
    RESOURCEDISPLAYTYPE_FILE = 4,
    RESOURCEDISPLAYTYPE_GROUP = 5,
    RESOURCEDISPLAYTYPE_NETWORK = 6,
    RESOURCEDISPLAYTYPE_ROOT = 7,
    RESOURCEDISPLAYTYPE_SHAREADMIN = 8,
    RESOURCEDISPLAYTYPE_DIRECTORY = 9
}

/// <summary>
/// Ressources réseau contenues dans une ressource (null : la racine du réseau), lues par
/// WNetOpenEnum / WNetEnumResource de mpr. Sans réseau la liste est vide.
/// </summary>
public class ServerEnum : IEnumerable
{
    /// <summary>
    /// Sequential layout with CharSet.Auto gives the field order and string width the native
    /// structure uses; being a class, it is passed by reference and can be filled in place by
    /// PtrToStructure.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public class NETRESOURCE
    {
        public ResourceScope dwScope = 0;
        public ResourceType dwType = 0;
        public ResourceDisplayType dwDisplayType = 0;
        public ResourceUsage dwUsage = 0;
        public string lpLocalName = null;
        public string lpRemoteName = null;
        public string lpComment = null;
        public string lpProvider = null;
    }

    [DllImport("mpr.dll", CharSet = CharSet.Auto)]
    private static extern int WNetOpenEnum(ResourceScope dwScope, ResourceType dwType, ResourceUsage dwUsage, [In] NETRESOURCE lpNetResource, out IntPtr lphEnum);

    [DllImport("mpr.dll", CharSet = CharSet.Auto)]
    private static extern int WNetEnumResource(IntPtr hEnum, ref int lpcCount, IntPtr lpBuffer, ref int lpBufferSize);

    [DllImport("mpr.dll")]
    private static extern int WNetCloseEnum(IntPtr hEnum);

    private ArrayList ressources = new ArrayList();

    /// <summary>
    /// Lit les ressources filles de parent (displayType n'est pas un filtre : tous les enfants sont rendus).
    /// </summary>
    public ServerEnum(NETRESOURCE parent, ResourceScope scope, ResourceType type, ResourceUsage usage, ResourceDisplayType displayType)
    {
        IntPtr handle = IntPtr.Zero;
        IntPtr buffer = IntPtr.Zero;
        try
        {
            // Any non-zero code leaves the list empty; the finally block still runs.
            if (WNetOpenEnum(scope, type, usage, parent, out handle) != 0)
                return;

            int taille = 16384;
            buffer = Marshal.AllocHGlobal(taille);
            int tailleStruct = Marshal.SizeOf(typeof(NETRESOURCE));
            while (true)
            {
                // -1 asks for as many entries as fit in the buffer; tailleBuffer is reset on each
                // pass because the call can change it.
                int nb = -1;
                int tailleBuffer = taille;
                // Any non-zero code ends the loop, including the end-of-list code, so an error
                // partway through keeps the entries already read.
                if (WNetEnumResource(handle, ref nb, buffer, ref tailleBuffer) != 0)
                    break;
                for (int i = 0; i < nb; i++)
                {
                    NETRESOURCE r = new NETRESOURCE();
                    // Entries lie back to back, tailleStruct bytes apart; their strings are copied
                    // into managed strings here, before the next call reuses the buffer.
                    Marshal.PtrToStructure(new IntPtr(buffer.ToInt64() + i * tailleStruct), r);
                    ressources.Add(r);
                }
            }
        }
        finally
        {
            if (buffer != IntPtr.Zero)
                Marshal.FreeHGlobal(buffer);
            if (handle != IntPtr.Zero)
                WNetCloseEnum(handle);
        }
    }

    public IEnumerator GetEnumerator()
    {
        return ressources.GetEnumerator();
    }
}
