/*
 * Fills a Windows Forms ListView with the drives, special folders, bookmarks, FTP entries, a
 * network browse entry and plugin drives, each stored in the item's Tag as a TDisques whose _type
 * is a TTypeDisques value. A refresh starts at ListAff, which pauses the low-space timer and runs
 * Worker_DoWork on a BackgroundWorker. That method pushes every entry to the UI thread through
 * ClearList and AddToList, which marshal with Control.Invoke, and the completion handler turns the
 * timer back on. Every five minutes the timer recolours drives that are short of free space.
 * Device arrival and removal, the context-menu actions and drag-and-drop all call back into
 * ListAff, while ActiveSync connect and disconnect events swap the mobile entry's icon.
 */
using IxlaTra.Fichier;
using IxlaTra.Mobile;
using IxlaTra.Win32;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using NotifyDevice;
using DravolixPluginInterface;


namespace MyFinder
{
    /// <summary>
    /// Uses a ListView, settings, an icon cache and a copy helper supplied by the caller, and
    /// creates its own timer, device notifier, mobile watcher and worker, which Dispose releases.
    /// </summary>
    public class CDisques : IDisposable
    {
        /// <summary>
        /// Kind of a list entry; it is stored as an int in TDisques._type, so every test casts the
        /// enum member to int before comparing.
        /// </summary>
        public enum TTypeDisques 
	    {
		    Disque,
		    Favoris,
            Ftp,
            Reseau,
            Plugin,
            MobileDevice,
	    }

        /// <summary>
        /// The list view this class fills and whose mouse, key and drag events it handles.
        /// </summary>
        private ListView _lv;
        private CParam _param;
        /// <summary>
        /// Icon cache; its imageList becomes the list's SmallImageList, and GetIcon or AddIcon give
        /// the ImageIndex of each entry.
        /// </summary>
        private DravolixFileInfoIcon _iconeList;
        /// <summary>
        /// Runs DisqueAlerte on each tick; ListAff disables it while a refresh runs and
        /// worker_RunWorkerCompleted enables it again.
        /// </summary>
        private Timer _timerAlerte;
        /// <summary>
        /// Shared copy queue: drops onto a drive or bookmark are pasted through it, and it also
        /// opens the map and unmap network drive dialogs.
        /// </summary>
        private CFileCopy _copy;
        public DeviceNotify notify;
        public DravolixPocketPc mobile;
        /// <summary>
        /// The mobile-device entry from the latest refresh; UpdateMobileImageIndex changes its
        /// icon, so it must be set before an ActiveSync event arrives.
        /// </summary>
        private ListViewItem itemMobile;

        /// <summary>
        /// Groups created once in the constructor and reused by Worker_DoWork on every refresh;
        /// ListAff2 replaces them with new groups of its own.
        /// </summary>
        private ListViewGroup groupDisques;
        private ListViewGroup groupFavoris;
        private ListViewGroup groupFtp;
        private ListViewGroup groupPlugin;
        private ListViewGroup groupReseau;
        /// <summary>
        /// Runs Worker_DoWork; while it is busy, further ListAff calls are ignored, so only one
        /// refresh runs at a time.
        /// </summary>
        private BackgroundWorker worker;
        /// <summary>
        /// Wires the list and the helpers but adds no entries; the caller must call ListAff to fill
        /// the list. The timer starts here, so alert checks begin five minutes after construction.
        /// </summary>
        public CDisques(ListView lv, CParam param, DravolixFileInfoIcon iconeList,CFileCopy copy)
	    {
		    _lv=lv;
            _param = param;
            _iconeList = iconeList;
                  _copy=copy;
         
          // Cancellation is not enabled, so a refresh that has started always runs until it ends.
          worker = new BackgroundWorker();
          worker.DoWork += new DoWorkEventHandler(Worker_DoWork);
          worker.WorkerSupportsCancellation = false;
          worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);


            // Group headers come from the translation table; the order in which they are added to
            // _lv below sets the order of the sections in the list.
            groupDisques = new ListViewGroup(_param._trad.Get("labFolderGroupDrive"));
            groupFtp = new ListViewGroup(_param._trad.Get("labFolderGroupFtp"));
            groupFavoris = new ListViewGroup(_param._trad.Get("labFolderGroupBookmark"));
            groupPlugin = new ListViewGroup(_param._trad.Get("labFolderGroupPlugin"));
            groupReseau = new ListViewGroup(_param._trad.Get("labFolderGroupReseau"));


            _lv.Groups.Add(groupDisques);
            _lv.Groups.Add(groupFavoris);
            _lv.Groups.Add(groupFtp);
            _lv.Groups.Add(groupReseau);
            _lv.Groups.Add(groupPlugin);

            // With no icon cache the list keeps its current image list; later GetIcon calls still
            // go through _iconeList.
            if (iconeList != null)
            {
                _lv.SmallImageList = iconeList.imageList;
            }

            // Drag-and-drop handlers: a drop on an empty area bookmarks folders, and a drop on an
            // entry copies or moves files there.
            _lv.AllowDrop = true;
            _lv.DragDrop += new DragEventHandler(lv_DragDrop);
            _lv.DragEnter += new DragEventHandler(lv_DragEnter);
            _lv.DragOver += new DragEventHandler(lv_DragOver);

            _lv.MouseDown += new MouseEventHandler(lv_MouseDown);
            _lv.KeyDown += new KeyEventHandler(_lv_KeyDown);
            
            _lv.Scrollable = true;
            // ActiveSync connect and disconnect only change the mobile entry's icon; they do not
            // rebuild the list.
            mobile = new DravolixPocketPc(true);
            mobile.OnActivesyncConnect += new DravolixPocketPc.ActiveSyncConnect(mobile_OnActivesyncConnect);
            mobile.OnActivesyncDisconnect += new DravolixPocketPc.ActiveSyncConnect(mobile_OnActivesyncDisconnect);


            // Any device arrival or removal rebuilds the whole list through ListAff(false).
            notify = new DeviceNotify();
            notify.DeviceArrival +=new DeviceNotifyHandler(notify_DeviceArrival);
            notify.DeviceRemoveComplete += new DeviceNotifyHandler(notify_DeviceRemoveComplete);

            _timerAlerte = new Timer();
            _timerAlerte.Interval= 300000; // 5 minutes
            _timerAlerte.Tick += new EventHandler(_timerAlerte_Tick);
            _timerAlerte.Start();
        }

        #region IDisposable membres
        /// <summary>
        /// Standard dispose pattern; the finalizer is suppressed once resources have been released.
        /// </summary>
        public void Dispose()
	    {
            Dispose(true);
            GC.SuppressFinalize(this);
	    }
	    /// <summary>
	    /// Both the disposing and the finalizer paths release the same objects. Each field is set
	    /// to null afterwards, so a second call finds nothing left and does nothing.
	    /// </summary>
	    protected virtual void Dispose(bool disposing)
	    {
            if (_timerAlerte != null)
                _timerAlerte.Dispose();
            _timerAlerte = null;

            if (notify != null)
                notify.Dispose();
            notify = null;

            if (mobile != null)
                mobile.Dispose();
            mobile = null;
            
            if (worker != null)
            {
                worker.Dispose();
                worker = null;
            }
	    }
	    ~CDisques()
	    {
            Dispose(false);
	    }
        #endregion
        
        /// <summary>
        /// Opens the FTP settings dialog for the single selected FTP entry, passing its own config
        /// object. Settings are saved and the list is refreshed whatever result the dialog returns.
        /// </summary>
        private void mnuFtpEdit_Click(object sender, EventArgs e)
        {
            if (_lv.SelectedItems.Count == 1)
            {
                TDisques item = (TDisques)_lv.SelectedItems[0].Tag;
                if (item._type == (int)CDisques.TTypeDisques.Ftp)
                {
                    FFtpConfiguration f = new FFtpConfiguration(_param, item._ftp);
                    f.ShowDialog();
                    f.Dispose();
                    f = null;
                    _param.Save("");
                    ListAff(false);
                } 
            }
        }
        /// <summary>
        /// The network drive dialog is owned by the main window handle; the list is refreshed
        /// afterwards so that new or removed drive letters appear.
        /// </summary>
        private void mnuConnectLan_Click(object sender, EventArgs e)
        {
            _copy.ConnectNetworkDrive(_param.mainFormHandle);
            ListAff(false);
        }
        private void mnuDisconnectLan_Click(object sender, EventArgs e)
        {

            _copy.DisconnectNetworkDrive(_param.mainFormHandle);
            ListAff(false);
        }
        /// <summary>
        /// A null config makes the dialog create a new FTP entry. Settings are saved and the list
        /// refreshed even when the dialog is cancelled.
        /// </summary>
        private void mnuFtpAdd_Click(object sender, EventArgs e)
        {
            FFtpConfiguration f = new FFtpConfiguration(_param, null);
            f.ShowDialog();
            f.Dispose();
            f = null;
            _param.Save("");
            ListAff(false);
        }

        /// <summary>
        /// Removes the selected FTP config from the settings and saves them, so the entry is gone
        /// from the next refresh.
        /// </summary>
        private void mnuFtpDel_Click(object sender, EventArgs e)
        {
            if (_lv.SelectedItems.Count == 1)
            {
                TDisques item = (TDisques)_lv.SelectedItems[0].Tag;
                if (item._type == (int)CDisques.TTypeDisques.Ftp)
                {
                    _param.FtpDelete(item._ftp);
                    _param.Save("");
                    ListAff(false);
                } 
            }
            ListAff(false);
        }

        /// <summary>
        /// Opens the system format dialog for the drive of the selected Disque entry; any
        /// exception, such as one from an invalid path, is swallowed by the empty catch.
        /// </summary>
        private void mnuFormatter_Click(object sender, EventArgs e)
        {
            if (_lv.SelectedItems.Count == 1)
            {
                TDisques item = (TDisques)_lv.SelectedItems[0].Tag;
                if (item._type == (int)CDisques.TTypeDisques.Disque)
                {
                    // formatter
                    try
                    {
                        // The drive number is the letter's offset from 'A'. For example,
                        // "d:\Photos" gives root "d:\", then "D", then 'D' - 'A' = 3, which is the
                        // index passed to SHFormatDrive.
                        string lecteur = Path.GetPathRoot(item._path).Substring(0, 1).ToUpper(CultureInfo.CurrentCulture);
                        uint selLecteur = Convert.ToUInt32(lecteur[0]) - (uint)'A';
                        DravolixWinApi.SHFormatDrive(_param.mainFormHandle.ToInt32(), selLecteur, 0, 0);
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Refreshes with hidden volumes still masked.
        /// </summary>
        private void mnuActualise_Click(object sender, EventArgs e)
        {
            ListAff(false);
        }
        
        /// <summary>
        /// Refreshes with affAll true, so volumes listed in _lVolumeMasque are shown as well.
        /// </summary>
        private void mnuAfficheAll_Click(object sender, EventArgs e)
        {
            ListAff(true);
        }
        /// <summary>
        /// Lets the user choose a new folder for the selected bookmark; FavorisUpdate is keyed on
        /// the old path, and the list is refreshed only when the dialog returns OK.
        /// </summary>
        private void mnuFavorisReloc_Click(object sender, EventArgs e)
        {
            if (_lv.SelectedItems.Count == 1)
            {
                TDisques item = (TDisques)_lv.SelectedItems[0].Tag;
                if (item._type == (int)CDisques.TTypeDisques.Favoris)
                {

                    // selectionner le nouveau dossier
                    FolderBrowserDialog f = new FolderBrowserDialog();
                    if (f.ShowDialog(_param._mainFrm) == System.Windows.Forms.DialogResult.OK)
                    {

            
                        _param.FavorisUpdate(item._path, f.SelectedPath);
                        ListAff(false);
                    }
                    f.Dispose();
                    f = null;
                } 
            }
        }
        
        /// <summary>
        /// Also reached from the Delete key; the checks on selection count and type mean it only
        /// ever removes a bookmark, and it saves the settings before refreshing.
        /// </summary>
        private void mnuFavorisDel_Click(object sender, EventArgs e)
        {
            if (_lv.SelectedItems.Count == 1)
            {
                TDisques item = (TDisques)_lv.SelectedItems[0].Tag;
                if (item._type == (int)CDisques.TTypeDisques.Favoris)
                {
                    _param.FavorisDelete(item._path);
                    _param.Save("");
                    ListAff(false);
                } 
            }
        }

        /// <summary>
        /// The bookmark label is the last folder name, so "C:\Work\Projects" is added as "Projects"
        /// with the full path kept separately.
        /// </summary>
        private void mnuFavorisAdd_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog f = new FolderBrowserDialog();
            f.ShowNewFolderButton = true;
            if (f.ShowDialog() == DialogResult.OK)
            {
                // FavorisAdd returns a bool, used by the drop handler, but here the settings are
                // saved and the list is refreshed either way.
                _param.FavorisAdd(new DirectoryInfo(f.SelectedPath).Name, f.SelectedPath);
                _param.Save("");
                ListAff(false);
            }
        }
        
        /// <summary>
        /// Builds a new menu on each right-click. Entries for adding bookmarks, FTP entries and
        /// network drives always appear; entries for the selected item follow when exactly one is
        /// selected; Refresh comes last.
        /// </summary>
        private ContextMenu PopupDisqueBuild()
        {
            ContextMenu popupMenu = new ContextMenu();
            MenuItem mnuItem = null;

            // afficher les lecteurs inutiles
            mnuItem = new MenuItem(_param._trad.Get("mnuDisqueAfficherLecteurs"));
            mnuItem.Click += new EventHandler(mnuAfficheAll_Click);
            popupMenu.MenuItems.Add(mnuItem);

            // ajouter un favoris
            mnuItem = new MenuItem(_param._trad.Get("mnuDisqueAjouterFavoris"));
            mnuItem.Click += new EventHandler(mnuFavorisAdd_Click);
            popupMenu.MenuItems.Add(mnuItem);

            // ajouter un ftp
            mnuItem = new MenuItem(_param._trad.Get("mnuDisqueAjouterFtp"));
            mnuItem.Click += new EventHandler(mnuFtpAdd_Click);
            popupMenu.MenuItems.Add(mnuItem);

            // ajouter lan map drive
            mnuItem = new MenuItem(_param._trad.Get("mnuDisqueConnectDrive"));
            mnuItem.Click += new EventHandler(mnuConnectLan_Click);
            popupMenu.MenuItems.Add(mnuItem);
            // supprimer maps drive
            mnuItem = new MenuItem(_param._trad.Get("mnuDisqueDisconnectDrive"));
            mnuItem.Click += new EventHandler(mnuDisconnectLan_Click);
            popupMenu.MenuItems.Add(mnuItem);



            // Only a single selection gets its own entries: Format for Disque, Edit and Delete for
            // Ftp, Relocate and Delete for Favoris. Other types get just the separator.
            if (_lv.SelectedItems.Count == 1)
            {
                mnuItem = new MenuItem("-");
                popupMenu.MenuItems.Add(mnuItem);
                TDisques item = (TDisques)_lv.SelectedItems[0].Tag;
                if (item._type == (int)CDisques.TTypeDisques.Disque)
                {
                    // formatter
                    mnuItem = new MenuItem(_param._trad.Get("mnuDisqueFormat"));
                    mnuItem.Click += new EventHandler(mnuFormatter_Click);
                    popupMenu.MenuItems.Add(mnuItem);
                }
                else if (item._type == (int)CDisques.TTypeDisques.Ftp)
                {
                    // editer FTP
                    mnuItem = new MenuItem(_param._trad.Get("mnuDisqueEditFtp"));
                    mnuItem.Click += new EventHandler(mnuFtpEdit_Click);
                    popupMenu.MenuItems.Add(mnuItem);

                    // supprimer un ftp
                    mnuItem = new MenuItem(_param._trad.Get("mnuDisqueSupprimerFtp"));
                    mnuItem.Click += new EventHandler(mnuFtpDel_Click);
                    popupMenu.MenuItems.Add(mnuItem);

                }
                else if (item._type == (int)CDisques.TTypeDisques.Favoris)
                {
                    // redefinir le chemin d'un favoris
                    mnuItem = new MenuItem(_param._trad.Get("mnuDisqueRelocFavoris"));
                    mnuItem.Click += new EventHandler(mnuFavorisReloc_Click);
                    popupMenu.MenuItems.Add(mnuItem);
                    // supprimer un favoris
                    mnuItem = new MenuItem(_param._trad.Get("mnuDisqueSupprimerFavoris"));
                    mnuItem.Click += new EventHandler(mnuFavorisDel_Click);
                    popupMenu.MenuItems.Add(mnuItem);
                }
            }
            // actualiser
            mnuItem = new MenuItem("-");
            popupMenu.MenuItems.Add(mnuItem);
            mnuItem = new MenuItem(_param._trad.Get("mnuDisqueActualiser"));
            mnuItem.Click += new EventHandler(mnuActualise_Click);
            popupMenu.MenuItems.Add(mnuItem);

            return popupMenu;
        }
        /// <summary>
        /// pos is relative to _lv, since the menu is shown over the list control; a null menu is
        /// ignored.
        /// </summary>
        public void Popup(ContextMenu menu, Point pos)
        {
            if (menu == null)
                return;
            menu.Show(_lv, pos);
        }
        /// <summary>
        /// Delete goes through the bookmark-delete handler, which checks the type itself, so the
        /// key does nothing on other entries.
        /// </summary>
        void _lv_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == (int)Keys.Delete)
            {
                mnuFavorisDel_Click(sender, null);
            }
        }
        /// <summary>
        /// A right-click with Shift held on a single Disque or Favoris entry opens the shell's own
        /// context menu for that path; every other right-click opens the menu built by
        /// PopupDisqueBuild.
        /// </summary>
        void lv_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                var pos = new Point(e.X, e.Y);
                if (_lv.SelectedItems.Count == 1 && ((Control.ModifierKeys & Keys.Shift) != 0))
                {
                    TDisques item = (TDisques)_lv.SelectedItems[0].Tag;
                    if (item._type == (int)CDisques.TTypeDisques.Disque || item._type == (int)CDisques.TTypeDisques.Favoris)
                    {
                        // affichier directement le click droit du fichier
                        pos = _lv.PointToScreen(pos);
                        DravolixFileContextMenu.ShowContextMenu(_param.mainFormHandle, item._path, pos, ref FMain.icontextMenu);
                        return;
                    }
                }
                Popup(PopupDisqueBuild(), pos);
            }
        }
        /// <summary>
        /// e.X and e.Y are screen coordinates and are converted to client coordinates before the
        /// hit test. A drop on an empty area and a drop on an entry take different paths below.
        /// </summary>
        void lv_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] fileList = (string[])e.Data.GetData(DataFormats.FileDrop);

                ListViewItem item = null;

                Point p;
                p = _lv.PointToClient(new Point(e.X, e.Y));

                item = _lv.GetItemAt(p.X, p.Y);
                if (item == null)
                {
                    // drop sur la liste => ajoute aux favoris
                    foreach (string filename in fileList)
                    {
                        // ajoute aux favoris si dossier
                        if (System.IO.Directory.Exists(filename))
                        {
                            DirectoryInfo di = new DirectoryInfo(filename);
                            if (_param.FavorisAdd(di.Name, di.FullName))
                                ListAff(false);

                            di = null;
                        }
                    }
                }
                else
                {
                    // drop sur le dossier selectionne => copie
                    TDisques dest = (TDisques)item.Tag;
                    if (dest._type != (int)CDisques.TTypeDisques.Disque && dest._type != (int)CDisques.TTypeDisques.Favoris)
                        return;
                    // The shared queue is cleared first so that files from an earlier copy are not
                    // pasted again.
                    _copy.Clear();
                    foreach (string drop in fileList)
                    {
                        _copy.Add(drop);
                    }
                    // Shift held at drop time makes the paste a move; this matches the Move effect
                    // shown by DragOver and DragEnter.
                    _copy._cut = ((Control.ModifierKeys & Keys.Shift) != 0);

                    if (_copy.Count()>0)
                    {
                        _copy.Paste(dest._path, false);
                    }
                }
                fileList = null;
            }
        }
        /// <summary>
        /// Updates the cursor effect while dragging, so pressing or releasing Shift switches
        /// between move and copy.
        /// </summary>
        void lv_DragOver(object sender, DragEventArgs e)
        {
            if ((Control.ModifierKeys & Keys.Shift) != 0)
                e.Effect = DragDropEffects.Move;
            else
                e.Effect = DragDropEffects.Copy;
        }
        /// <summary>
        /// Only file-list data is accepted; anything else shows the no-drop cursor, and DragDrop
        /// checks the format again.
        /// </summary>
        void lv_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                if ((Control.ModifierKeys & Keys.Shift) != 0)
                    e.Effect = DragDropEffects.Move;
                else
                    e.Effect = DragDropEffects.Copy;

            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Synchronous variant of the refresh that runs entirely on the calling thread. It removes
        /// all groups and creates new ones, types the special folders as Disque rather than
        /// Favoris, and labels drives as letter plus volume name without FormatLabelVolume.
        /// </summary>
        public void ListAff2(bool affAll)
        {
            ListViewItem item = null;
            string path = "";
            double free = 0;
            double total = 0;
            string vol = "";
            double percent = 0;
            TDisques itemCDisques = null;
            Cursor.Current = Cursors.WaitCursor;

            _lv.Items.Clear();
            // Clearing the groups also detaches the groups created in the constructor from _lv.
            _lv.Groups.Clear();
            string[] listeLecteur = Directory.GetLogicalDrives();

            CWinApi.TVolInfo ldInfo;
            ldInfo= new CWinApi.TVolInfo();

            // disques lecteurs
            var grpLecteur = new ListViewGroup(_param._trad.Get("labFolderGroupDrive"));
            _lv.Groups.Add(grpLecteur);
            foreach (string lecteur in listeLecteur)
            {
                // A masked volume is skipped unless affAll is true; IndexOf compares the exact
                // root string, such as "C:\".
                if (_param._lVolumeMasque.IndexOf(lecteur) < 0 || affAll )
                {
                    // volume info

                    string volumename = "";
                    bool ret = false;
                    try
                    {
                        // A:\ and B:\ are never queried; they still get an entry, with an empty
                        // volume name.
                        if (lecteur != @"A:\" && lecteur != @"B:\")
                        {
                            ldInfo.lecteur = lecteur;
                            ret = CWinApi.GetDiskAllInfos(ref ldInfo);
                            if (ret)
                            {
                                volumename = ldInfo.volumeName;
                                free = ldInfo.lpFreeBytesAvailable;
                                total = ldInfo.lpTotalNumberOfBytes;
                                vol = ldInfo.format;
                            }
                        }
                    }
                    catch { }
                    try
                    {
                        item = new ListViewItem(lecteur + " " + volumename);
                        itemCDisques = new TDisques((int)CDisques.TTypeDisques.Disque, lecteur);

                        item.Tag = itemCDisques;
                        item.Group = grpLecteur;
                        if (_param.LvIconeAff)
                        {
                            item.ImageIndex = _iconeList.GetIcon(lecteur, DravolixFileInfoIcon.IconSize.Small, false, false, 0, 0,true) ;
                        }
                        _lv.Items.Add(item);
                        // CDFS and UDF volumes are not coloured. Because vol keeps its value from
                        // the last drive that answered, the ret check below is what stops an
                        // unqueried drive from being coloured.
                        if (vol != "CDFS" && vol != "UDF")
                        {
                            if (ret)
                            {
                                // Free space as a percentage of the total. For example, 20 GB free
                                // of 200 GB gives 10, which is under a threshold of 15 and turns
                                // the entry LightCoral. A total of 0 gives NaN or infinity, and
                                // the comparison is false.
                                percent = (free * 100) / total;
                                if (percent < _param.disqueAlertePercent)
                                {
                                    item.BackColor = Color.LightCoral;
                                }
                            }
                        }
                    }
                    catch
                        { }
                }
            }
            // Mobile device
            item = new ListViewItem(_param._trad.Get("mgAppareilMobile"));
            // The mobile entry's path is "\"; it is kept in itemMobile so that ActiveSync events
            // can change its icon.
            itemCDisques = new TDisques((int)CDisques.TTypeDisques.MobileDevice, @"\");
            item.Tag = itemCDisques;
            item.Group = grpLecteur;
            if (_param.LvIconeAff)
            {
                try { item.ImageIndex = _iconeList.GetIcon(":pda2:", DravolixFileInfoIcon.IconSize.Small, true); }
                catch { }
            }
            _lv.Items.Add(item);
            itemMobile = item;

            // Favoris
            var grpFav = new ListViewGroup(_param._trad.Get("labFolderGroupBookmark"));
            _lv.Groups.Add(grpFav);
            // ajout des raccourci perso
            if (_param._speFolderBureauAff)
            {
                // An empty path means the folder is not defined for this user, and no entry is
                // added for it.
                path = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                if (!string.IsNullOrEmpty(path))
                {
                    item = new ListViewItem(_param._trad.Get("labFolderGroupDesktop"));
                    itemCDisques = new TDisques((int)CDisques.TTypeDisques.Disque, path);
                    item.Tag = itemCDisques;
                    item.Group = grpFav;
                    item.ImageIndex = _iconeList.GetIcon(path, DravolixFileInfoIcon.IconSize.Small, false, false, 0, 0, true);
                    _lv.Items.Add(item);
                }
            }
            if (_param._speFolderDocumentAff)
            {
                path = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                if (!string.IsNullOrEmpty(path))
                {
                    item = new ListViewItem(_param._trad.Get("labFolderGroupMyDocuments"));
                    itemCDisques = new TDisques((int)CDisques.TTypeDisques.Disque, path);
                    item.Tag = itemCDisques;
                    item.Group = grpFav;
                    item.ImageIndex = _iconeList.GetIcon(path, DravolixFileInfoIcon.IconSize.Small, false, false, 0, 0, true);
                    _lv.Items.Add(item);
                }
            }
            if (_param._speFolderImageAff)
            {
                path = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
                if(!string.IsNullOrEmpty(path))
                {
                    item = new ListViewItem(_param._trad.Get("labFolderGroupMyPictures"));
                    itemCDisques = new TDisques((int)CDisques.TTypeDisques.Disque, path);
                    item.Tag = itemCDisques;
                    item.Group = grpFav;
                    item.ImageIndex =  _iconeList.GetIcon(path, DravolixFileInfoIcon.IconSize.Small,false,false,0,0,true);
                    _lv.Items.Add(item);
                }
            }
            if (_param._speFolderMusiqueAff)
            {
                path = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
                if( !string.IsNullOrEmpty(path))
                {
                    item = new ListViewItem(_param._trad.Get("labFolderGroupMyMusic"));
                    itemCDisques = new TDisques((int)CDisques.TTypeDisques.Disque, path);
                    item.Tag = itemCDisques;
                    item.Group = grpFav;
                    item.ImageIndex = _iconeList.GetIcon(path, DravolixFileInfoIcon.IconSize.Small, false, false, 0, 0, true);
                    _lv.Items.Add(item);
                }
            }
            // ajout des favoris
            int i = 0;
            string name;
            // _lFav holds the labels and _lFavPath the paths, matched by the same index, so both
            // lists must keep the same length and order.
            while (i < _param._lFav.Count)
            {
                name = _param._lFav[i].ToString();
                path = _param._lFavPath[i].ToString();
                item = new ListViewItem(name);
                itemCDisques = new TDisques((int)CDisques.TTypeDisques.Favoris, path);

                item.Tag = itemCDisques;
                item.Group = grpFav;
                if (_param.LvIconeAff)
                {
                    try { item.ImageIndex = _iconeList.GetIcon(path, DravolixFileInfoIcon.IconSize.Small, false, false, 0, 0, true); }
                    catch { }
                }
                _lv.Items.Add(item);

                i = i + 1;
            }

            var grpFtp = new ListViewGroup(_param._trad.Get("labFolderGroupFtp"));
            _lv.Groups.Add(grpFtp);
            // ajout des ftp
            foreach( CParamFtp ftp in _param._lftp)
            {
                item = new ListViewItem(ftp.nom);
                itemCDisques = new TDisques((int)CDisques.TTypeDisques.Ftp, ftp);

                item.Tag = itemCDisques;
                item.Group = grpFtp;
                if (_param.LvIconeAff)
                {
                    try { item.ImageIndex = _iconeList.GetIcon(":ftp:", DravolixFileInfoIcon.IconSize.Small, true);}
                    catch { }
                }
                _lv.Items.Add(item);
            }

            // ajout du parcouru reseau
            var grpRes = new ListViewGroup(_param._trad.Get("labFolderGroupReseau"));
            _lv.Groups.Add(grpRes);
            {
                // The network entry's label is a literal rather than a translation, and its path
                // is empty.
                item = new ListViewItem("Parcourir");
                itemCDisques = new TDisques((int)CDisques.TTypeDisques.Reseau, "");

                item.Tag = itemCDisques;
                item.Group = grpRes;
                if (_param.LvIconeAff)
                {
                    try { item.ImageIndex = _iconeList.GetIcon(":network:", DravolixFileInfoIcon.IconSize.Small, true); }
                    catch { }
                }
                _lv.Items.Add(item);
            }

            // ajout des plugins
            var grpPlu = new ListViewGroup(_param._trad.Get("labFolderGroupPlugin"));
            _lv.Groups.Add(grpPlu);
            foreach (IDravolixPluginDriveList iplugin in _param._lpluginsDrive)
            {
                item = new ListViewItem(iplugin.Name);
                itemCDisques = new TDisques((int)CDisques.TTypeDisques.Plugin, iplugin);

                item.Tag = itemCDisques;
                item.Group = grpPlu;
                if (_param.LvIconeAff)
                {
                    // Each plugin icon is registered under a key built from its name; for example,
                    // a plugin named "Foo" uses ":plugin_Foo:".
                    try { item.ImageIndex = _iconeList.AddIcon(iplugin.GetIcon(),":plugin_" + iplugin.Name + ":"); }
                    catch { }
                }
                _lv.Items.Add(item);

            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Called from the worker thread, it re-invokes itself on the UI thread. Only the items are
        /// removed; the groups stay attached.
        /// </summary>
        public void ClearList()
        {
            if (_lv.InvokeRequired)
            {
                ClearListCallback d = new ClearListCallback(ClearList);
                _lv.Invoke(d);
            }
            else
            {
                _lv.Items.Clear();
            }
        }
        /// <summary>
        /// Marshals to the UI thread when needed, then adds one entry. A negative iconIndex, or
        /// icons turned off, leaves the default image. Color.Transparent means the list's own
        /// background, so an entry coloured earlier goes back to normal.
        /// </summary>
        public void AddToList(string label, TDisques disque, Color backcolor, int iconIndex, ListViewGroup group)
        {

            if (_lv.InvokeRequired)
            {
                AddToListCallback d = new AddToListCallback(AddToList);
                _lv.Invoke(d, new object[] { label, disque, backcolor, iconIndex, group });
            }
            else
            {
                var item = new ListViewItem(group);
                item.Text = label;
                item.Tag = disque;
                item.Group = group;
                if (iconIndex >= 0 && _param.LvIconeAff)
                {
                    item.ImageIndex = iconIndex;
                }
                if (backcolor != Color.Transparent)
                {
                    item.BackColor = backcolor;
                }
                else
                {
                    item.BackColor = _lv.BackColor;
                }
                // Keeps a reference to the mobile entry so that later ActiveSync events can update
                // its icon.
                if (disque._type == (int)TTypeDisques.MobileDevice)
                {
                    itemMobile = item;
                }
                _lv.Items.Add(item);
            }
        }

        /// <summary>
        /// Builds a drive label from the settings. For example, letter "C:\" and volume "System"
        /// give "C:\ System" with LetterVolume and "System C:\" with VolumeLetter; an unknown
        /// setting falls back to the volume name alone.
        /// </summary>
        private string FormatLabelVolume(string volume, string letter)
        {
            string label="";
            switch (_param.formatVolume)
            {
                case CParam.EnumVolumeLabel.Letter:
                    label = letter;
                    break;
                case CParam.EnumVolumeLabel.LetterVolume:
                    label = letter + " " + volume;
                    break;
                case CParam.EnumVolumeLabel.Volume:
                    label = volume;
                    break;
                case CParam.EnumVolumeLabel.VolumeLetter:
                    label = volume + " " + letter;
                    break;
                default:
                    label = volume;
                    break;
            }
            return label;
        }


        /// <summary>
        /// Returns LightCoral when the free percentage is under the alert threshold, and otherwise
        /// Transparent, which AddToList turns into the list background. For example, 5 free of 100
        /// total gives 5, below a threshold of 10. A total of 0 gives NaN and so returns
        /// Transparent.
        /// </summary>
        public Color EspaceFaible(double free, double total)
        {
            Color bkColor = Color.Transparent;
            double percent = (free * 100) / total;
            if (percent < _param.disqueAlertePercent)
            {
                bkColor = Color.LightCoral;
            }
            else
            {
                bkColor = Color.Transparent;
            }
            return bkColor;
        }


        /// <summary>
        /// Turns the alert timer back on after a refresh ends, including one that ended with an
        /// exception.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _timerAlerte.Enabled = true;
        }
        
        /// <summary>
        /// The timer is disabled first so that DisqueAlerte does not walk the items while they are
        /// being rebuilt. A call made while a refresh is running is dropped, and the timer stays
        /// off until that refresh completes.
        /// </summary>
        public void ListAff(bool affAll)
        {
            // stoper le timer
            _timerAlerte.Enabled = false;
            if (!worker.IsBusy)
                worker.RunWorkerAsync(affAll); 

        }
        /// <summary>
        /// Runs on the worker thread, so every list change goes through ClearList and AddToList. A
        /// missing argument means affAll is true. Drive entries come first, then the mobile entry,
        /// special folders, bookmarks, FTP entries, network browsing and plugins.
        /// </summary>
        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            string path = "";
            double free = 0;
            double total = 0;
            string vol = "";
            int iconindex = -1;
            Color bkcolor = Color.Transparent;

            bool affAll;
            if (e == null || e.Argument == null)
                affAll = true;
            else affAll = (bool)e.Argument;

            ClearList();
            string[] listeLecteur = Directory.GetLogicalDrives();

            CWinApi.TVolInfo ldInfo;
            ldInfo = new CWinApi.TVolInfo();

            // disques lecteurs
            foreach (string lecteur in listeLecteur)
            {
                // Reset for each drive so that an alert colour from the previous drive does not
                // carry over to a drive that is not queried or does not answer.
                bkcolor = Color.Transparent;
                if (_param._lVolumeMasque.IndexOf(lecteur) < 0 || affAll)
                {
                    // volume info

                    string volumename = "";
                    bool ret = false;
                    // Each drive has its own try block, so a drive that fails to answer or to give
                    // an icon is left out while the other drives are still listed.
                    try
                    {
                        // A:\ and B:\ are not queried, so their volume name stays empty and the
                        // label depends on the chosen format alone.
                        if (lecteur != @"A:\" && lecteur != @"B:\")
                        {
                            ldInfo.lecteur = lecteur;
                            ret = CWinApi.GetDiskAllInfos(ref ldInfo);
                            if (ret)
                            {
                                volumename = ldInfo.volumeName;
                                free = ldInfo.lpFreeBytesAvailable;
                                total = ldInfo.lpTotalNumberOfBytes;
                                vol = ldInfo.format;
                                if (vol != "CDFS" && vol != "UDF")
                                {
                                    bkcolor = EspaceFaible(free, total);
                                }
                            }

                        }
                        iconindex = _iconeList.GetIcon(lecteur, DravolixFileInfoIcon.IconSize.Small, false, false, 0, 0, true);

                        // Drive entries always go into the constructor's drive group, and the
                        // label follows the user's chosen volume format.
                        AddToList(FormatLabelVolume(volumename, lecteur), new TDisques((int)CDisques.TTypeDisques.Disque, lecteur), bkcolor, iconindex, groupDisques);

                    }
                    catch
                    { }
                }
            }
            // Mobile device
            AddToList(_param._trad.Get("mgAppareilMobile"), new TDisques((int)CDisques.TTypeDisques.MobileDevice, @"\"), Color.Transparent, _iconeList.GetIcon(":pda2:", DravolixFileInfoIcon.IconSize.Small, true), groupDisques);

            // Favoris
            // ajout des raccourci perso
            if (_param._speFolderBureauAff)
            {
                // The special folders are added as Favoris here, so Shift-right-click and drops
                // work on them, but the bookmark menu entries do not find them in the settings
                // lists.
                path = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                AddToList(_param._trad.Get("labFolderGroupDesktop"), new TDisques((int)CDisques.TTypeDisques.Favoris, path), Color.Transparent, _iconeList.GetIcon(path, DravolixFileInfoIcon.IconSize.Small, false, false, 0, 0, true), groupFavoris);
            }
            if (_param._speFolderDocumentAff)
            {
                path = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                AddToList(_param._trad.Get("labFolderGroupMyDocuments"), new TDisques((int)CDisques.TTypeDisques.Favoris, path), Color.Transparent, _iconeList.GetIcon(path, DravolixFileInfoIcon.IconSize.Small, false, false, 0, 0, true), groupFavoris);
            }
            if (_param._speFolderImageAff)
            {
                path = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
                AddToList(_param._trad.Get("labFolderGroupMyPictures"), new TDisques((int)CDisques.TTypeDisques.Favoris, path), Color.Transparent, _iconeList.GetIcon(path, DravolixFileInfoIcon.IconSize.Small, false, false, 0, 0, true), groupFavoris);
            }
            if (_param._speFolderMusiqueAff)
            {
                path = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
                AddToList(_param._trad.Get("labFolderGroupMyMusic"), new TDisques((int)CDisques.TTypeDisques.Favoris, path), Color.Transparent, _iconeList.GetIcon(path, DravolixFileInfoIcon.IconSize.Small, false, false, 0, 0, true), groupFavoris);
            }
            // ajout des favoris
            int i = 0;
            string name;
            while (i < _param._lFav.Count)
            {
                name = _param._lFav[i].ToString();
                path = _param._lFavPath[i].ToString();
                AddToList(name, new TDisques((int)CDisques.TTypeDisques.Favoris, path), Color.Transparent, _iconeList.GetIcon(path, DravolixFileInfoIcon.IconSize.Small, false, false, 0, 0, true), groupFavoris);
                if (e.Cancel)
                {
                    return;
                }
                i = i + 1;
            }

            // ajout des ftp
            foreach (CParamFtp ftp in _param._lftp)
            {
                AddToList(ftp.nom, new TDisques((int)CDisques.TTypeDisques.Ftp, ftp), Color.Transparent, _iconeList.GetIcon(":ftp:", DravolixFileInfoIcon.IconSize.Small, true), groupFtp);
                if (e.Cancel)
                {
                    return;
                }
            }

            // ajout du parcouru reseau
            AddToList("Parcourir", new TDisques((int)CDisques.TTypeDisques.Reseau, ""), Color.Transparent, _iconeList.GetIcon(":network:", DravolixFileInfoIcon.IconSize.Small, true), groupReseau);

            // ajout des plugins
            foreach (IDravolixPluginDriveList iplugin in _param._lpluginsDrive)
            {
                // The plugin icon is added to the cache on every refresh, under a key built from
                // the plugin's name.
                int icon = _iconeList.AddIcon(iplugin.GetIcon(), ":plugin_" + iplugin.Name + ":");
                AddToList(iplugin.Name, new TDisques((int)CDisques.TTypeDisques.Plugin, iplugin), Color.Transparent, icon, groupPlugin);

            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Recolours the existing Disque entries, other than A:\ and B:\ in any case, by querying
        /// the root of each entry's path. Entries under the threshold turn LightCoral and others go
        /// back to the list background. CDFS and UDF volumes, and drives whose query fails, keep
        /// their current colour.
        /// </summary>
        public void DisqueAlerte()
        {
            double free = 0;
            double total = 0;
            double percent = 0;
            string vol = "";

            bool ret;
            CWinApi.TVolInfo ldInfo;
            ldInfo = new CWinApi.TVolInfo();
            TDisques itemCDisques;
            foreach (ListViewItem item in _lv.Items)
            {
                itemCDisques = (TDisques)item.Tag;
                if (itemCDisques._type == (int)CDisques.TTypeDisques.Disque && (string.Compare(itemCDisques._path, @"A:\", true) != 0 && string.Compare(itemCDisques._path, @"B:\", true) != 0))
                {
                    // Using the path root lets a special folder typed Disque, as ListAff2 adds
                    // them, be checked against the drive that holds it.
                    ldInfo.lecteur = Path.GetPathRoot(itemCDisques._path);
                    try
                    {
                        ret = CWinApi.GetDiskAllInfos(ref ldInfo);
                        if (ret)
                        {
                            free = ldInfo.lpFreeBytesAvailable;
                            total = ldInfo.lpTotalNumberOfBytes;
                            vol = ldInfo.format;
                            if (vol != "CDFS" && vol != "UDF")
                            {
                                percent = (free * 100) / total;
                                if (percent < _param.disqueAlertePercent)
                                {
                                    item.BackColor = Color.LightCoral;
                                }
                                else
                                {
                                    // The colour is only written when it differs, so items that
                                    // are already normal are not assigned again on each tick.
                                    if (item.BackColor != _lv.BackColor)
                                    {
                                        item.BackColor = _lv.BackColor;
                                    }
                                }
                            }
                        }
                    }
                    catch { }
                }
            }
        }
        /// <summary>
        /// A threshold of 0 or less turns the periodic check off while the timer keeps ticking.
        /// </summary>
        void _timerAlerte_Tick(object sender, EventArgs e)
        {
            if (_param.disqueAlertePercent > 0)
            {
                DisqueAlerte();
            }
        }
        /// <summary>
        /// Device removal rebuilds the whole list, so a removed drive letter disappears.
        /// </summary>
        void notify_DeviceRemoveComplete(object sender, DeviceNotifyEventArgs e)
        {
            ListAff(false);
        }
        /// <summary>
        /// Device arrival rebuilds the whole list, so a new drive letter appears.
        /// </summary>
        void notify_DeviceArrival(object sender, DeviceNotifyEventArgs e)
        {
            ListAff(false);
        }
        /// <summary>
        /// Marshals to the UI thread when needed, then selects and focuses every entry whose path
        /// matches, ignoring case, so "c:\" matches "C:\". Other selections are not cleared.
        /// </summary>
        public void SelectItem(string lecteur)
        {
            if (_lv.InvokeRequired)
            {
                GetSelectItemCallback d = new GetSelectItemCallback(SelectItem);
                _lv.Invoke(d, new object[] { lecteur });
            }
            else
            {

                TDisques item;
                foreach (ListViewItem ifi in _lv.Items)
                {
                    item = (TDisques)ifi.Tag;
                    if (string.Compare(item._path, lecteur, true) == 0)
                    {
                        ifi.Focused = ifi.Selected = true;
                    }
                }
            }
        }
        /// <summary>
        /// Alert check period in milliseconds, applied to the running timer.
        /// </summary>
        public int TimerInterval
        {
            get
            {
                return _timerAlerte.Interval;
            }
            set
            {
                // The Windows Forms Timer rejects intervals under 1, so a zero or negative value
                // is replaced with 10 ms.
                if (value <= 0) value = 10;
                _timerAlerte.Interval = value;
            }
        }

        /// <summary>
        /// Marshals to the UI thread when needed and sets the mobile entry's icon from the given
        /// cache key; it needs itemMobile to have been set by a refresh.
        /// </summary>
        private void UpdateMobileImageIndex(string icon)
        {
            if (_lv.InvokeRequired)
            {
                UpdateMobileImageIndexCallback d = new UpdateMobileImageIndexCallback(UpdateMobileImageIndex);
                _lv.Invoke(d, new object[] { icon } );
            }
            else
            {
                itemMobile.ImageIndex = _iconeList.GetIcon(icon , DravolixFileInfoIcon.IconSize.Small, true);
            }
        }

        /// <summary>
        /// On disconnect, switches the mobile entry to the disconnected icon key; any failure, such
        /// as no mobile entry yet, is swallowed.
        /// </summary>
        void mobile_OnActivesyncDisconnect()
        {
            if (_param.LvIconeAff)
            {
                try { UpdateMobileImageIndex(":pdaRouge:"); }
                catch { }
            }
        }

        /// <summary>
        /// On connect, restores the icon key that the refresh uses for the mobile entry.
        /// </summary>
        void mobile_OnActivesyncConnect()
        {
            if (_param.LvIconeAff)
            {
                try { UpdateMobileImageIndex(":pda2:"); }
                catch { }
            }
        }

        /// <summary>
        /// Delegate types that let the methods above call themselves again on the UI thread through
        /// Control.Invoke.
        /// </summary>
        private delegate void AddToListCallback(string label, TDisques disque, Color backcolor, int iconIndex, ListViewGroup group);
        private delegate void ClearListCallback();
        private delegate void GetSelectItemCallback(string drive);
        private delegate void UpdateMobileImageIndexCallback(string icon);
    }
}
