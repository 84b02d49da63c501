/*
 * Holds an enumeration of file properties and a locked list of pending updates, each pairing a
 * path, a list view row and shell folder objects. AddItem, RemoveItem, Clear, Count and GetItem
 * each take the monitor on the list itself before touching it. This lets one thread queue items
 * while another reads and removes them by index. Count and GetItem are separate calls, so a count
 * read earlier can be stale when its index is used.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

using System.ComponentModel;

namespace MyFinder
{
    #region CFileInfo
    public class CFileInfo
    {
        // Information on file
        public enum InfoFic { Name, Size, Type, DateModified, DateCreated, DateAccessed, Attributs, Status,
                              /* From shell */ Owner, Author, Title, Subject, Category, Pages, Comments,
                              /// <summary>
                              /// Values count up from Name = 0, so Company is 30; the three Notused
                              /// entries hold places, and removing them would shift Company and
                              /// every later value down by three.
                              /// </summary>
                              Copyright, Artist, AlbumTitle, Year, TrackNumber, Genre, Duration, BitRate,
                              Protected, CameraModel, DatePictureTaken, Dimensions, Notused1, Notused2, Notused3,
                              Company, Description, FileVersion, ProductName, ProductVersion };
        
        public CFileInfo() { }
    }
    #endregion CFileInfo

    #region CFileUpdateInfo

    /// <summary>
    /// Class only for update some information in another thread
    /// </summary>
    public class CFileUpdateInfo
    {
        /// <summary>
        /// As a struct, an entry is copied on each read, but its row and folder fields still refer
        /// to the same objects.
        /// </summary>
        public struct TCFileUpdateInfo
        {
            public String pathItem;
            public System.Windows.Forms.ListViewItem item;
            public Shell32.Folder dossierActu;
            public Shell32.FolderItem folder;

            public TCFileUpdateInfo(String pathItem,
            System.Windows.Forms.ListViewItem item,
            Shell32.Folder dossierActu,
            Shell32.FolderItem folder)
            {
                this.pathItem = pathItem;
                this.item = item;
                this.dossierActu = dossierActu;
                this.folder = folder;
            }
        };

        public CFileUpdateInfo()
        {
            lItemToUpdate = new ArrayList();
        }

        public void AddItem(String pathItem,
            System.Windows.Forms.ListViewItem item,
            Shell32.Folder dossierActu,
            Shell32.FolderItem folder)
        {
            System.Threading.Monitor.Enter(lItemToUpdate);
            lItemToUpdate.Add(new TCFileUpdateInfo(pathItem, item, dossierActu, folder));
            System.Threading.Monitor.Exit(lItemToUpdate);
        }

        public void RemoveItem(int index)
        {
            System.Threading.Monitor.Enter(lItemToUpdate);

            // An index at or past the end is ignored rather than thrown on, so a removal that
            // races a Clear does nothing.
            if (lItemToUpdate.Count > index)
            {
                lItemToUpdate.RemoveAt(index);
            }

            System.Threading.Monitor.Exit(lItemToUpdate);
        }

        public void Clear()
        {
            System.Threading.Monitor.Enter(lItemToUpdate);
            lItemToUpdate.Clear();
            System.Threading.Monitor.Exit(lItemToUpdate);
        }

        public Int32 Count()
        {
            Int32 count;

            System.Threading.Monitor.Enter(lItemToUpdate);
            count = lItemToUpdate.Count;
            System.Threading.Monitor.Exit(lItemToUpdate);

            return count;
        }

        public TCFileUpdateInfo GetItem(int index)
        {
            TCFileUpdateInfo element;
            System.Threading.Monitor.Enter(lItemToUpdate);
            // The finally releases the monitor even when ArrayList throws for an out-of-range
            // index.
            try
            {
                element = (TCFileUpdateInfo)lItemToUpdate[index];
            }
            finally
            {
                System.Threading.Monitor.Exit(lItemToUpdate);
            }
            
            return element;
        }

        /// <summary>
        /// Monitor is reentrant, so a caller holding this list's lock can still call these methods.
        /// </summary>
        public ArrayList lItemToUpdate;
    }
    #endregion CFileUpdateInfo
}
