/*
 * Lists a folder and all its subfolders as one flat list in a ListView that runs in virtual mode,
 * and keeps that list current while files change. SetPath stops any scan in progress and starts
 * the BackgroundWorker. Its DoWork handler calls GetItemInDirectory, which hands itself to the UI
 * thread with Invoke. There it empties the caches, fills fileCache with TFIC entries by recursion
 * and sets VirtualListSize to match. The ListView then asks for rows through RetrieveVirtualItem,
 * which builds each ListViewItem the first time it is needed and keeps it in fileItemCache under
 * its path. FileSystemWatcher events add, remove or drop entries in both caches, and Sort reorders
 * fileCache in place.
 */
using IxlaTra.Fichier;
using MyFinder.interfaces;
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Globalization;


namespace MyFinder
{
    public class CFileAplat : CFilesystem
    {
        /// <summary>
        /// Backing delegate for ListviewUpdated. SetPath raises it right after it starts the
        /// worker, so subscribers hear of it before the scan has finished.
        /// </summary>
        private DelegateListviewUpdated evntListviewUpdated;
        /// <summary>
        /// Backing delegate for EventSetPath. worker_DoWork raises it once the scan is over, with
        /// the path ending in a separator and false.
        /// </summary>
        private DelegateSetPath evntSetPath;
        /// <summary>
        /// Created and wired in SpyInit, aimed at the current folder by SpySet, and disposed and
        /// set to null in Dispose.
        /// </summary>
        protected FileSystemWatcher _spy;
        /// <summary>
        /// Created in the constructor; GetFolder creates it again if it is null.
        /// </summary>
        private Shell32.ShellClass _shell;
        public bool isCompressedFile;

        /// <summary>
        /// Synchronized add and remove lock on the instance, so two threads that subscribe at the
        /// same moment do not lose a handler.
        /// </summary>
        public override event DelegateListviewUpdated ListviewUpdated
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                evntListviewUpdated += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                evntListviewUpdated -= value;
            }
        }
        public override event DelegateSetPath EventSetPath
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                evntSetPath += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                evntSetPath -= value;
            }
        }
        /// <summary>
        /// One reader shared by every row build: PopulateInfo loads it with a single path, so each
        /// GetInfo call returns data for the item built last.
        /// </summary>
        private DravolixFileInfo finfo = new DravolixFileInfo();
        /// <summary>
        /// Cancellation is switched on in the constructor; ExploreDirectory polls
        /// CancellationPending between entries so that Stop can cut a scan short.
        /// </summary>
        private BackgroundWorker worker = new BackgroundWorker();
        private CFileUpdateInfo fileUpdateInfo = new CFileUpdateInfo();
        /// <summary>
        /// Row i of the virtual ListView is fileCache[i], so every Add or RemoveAt here must be
        /// matched by a change to VirtualListSize.
        /// </summary>
        private List<TFIC> fileCache = new List<TFIC>();
        /// <summary>
        /// Maps an entry's path to the ListViewItem built for it; removing a key makes the next
        /// RetrieveVirtualItem call rebuild that row from disk.
        /// </summary>
        private System.Collections.Hashtable fileItemCache = new Hashtable();
        
        /// <summary>
        /// Constructeur vide
        /// </summary>
        public CFileAplat()
        {
        }

        /// <summary>
        /// Constructeur avec param
        /// </summary>
        public CFileAplat(CContentType contentType, CStat stat, DravolixFileInfoIcon iconListSmall
            , DravolixFileInfoIcon iconListLarge, CListCol lcol, CParam param
            , CFileCopy copy, CList clist, CApercuEx apercu)
        {
            _clist = clist;
            _param = param;
            _iconListSmall = iconListSmall;
            _iconListLarge = iconListLarge;
            _stat = stat;
            _histoPath = new ArrayList();
            // A new CContentType is created here, so the contentType argument is not kept.
            _contentType = new CContentType();
            _lcol = lcol;
            _apercu = apercu;
            _copy = copy;
            _shell = new Shell32.ShellClass();
            worker.WorkerSupportsCancellation = true;
            // DoWork runs on a pool thread; its handler passes the real work back to the UI thread
            // through GetItemInDirectory.
            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
            // In virtual mode the ListView holds no items of its own and asks RetrieveVirtualItem
            // for each row it draws.
            _clist.Listview.VirtualMode = true;
            // The watcher is created and wired here, but it raises no events until SpySet gives it
            // a path and enables it.
            SpyInit();
        }

        void workerAssistant_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

        }

        void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Destructeur
        /// </summary>
        public override void Dispose()
        {
            // Dispose(true) releases the worker and the watcher, and SuppressFinalize then stops
            // the finalizer from running a second time.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // zone de dispose manuel (appel Dispose) 
                if (worker != null)
                {
                    // Stop waits until a running scan has ended, so the worker is never disposed
                    // while it is busy.
                    this.Stop();
                    worker.Dispose();
                    worker = null;
                }
                if (_spy != null)
                {
                    _spy.Dispose();
                    _spy = null;
                }
            }
        }

        ~CFileAplat()
        {
            // With false, Dispose touches no managed object, because those may already have been
            // finalized.
            Dispose(false);
        }

        /// <summary>
        /// Definit le chemin courant
        /// </summary>
        /// <param name="path">chemin "physique"</param>
        /// <returns>succčs ou echec</returns>
        public override bool SetPath(String path)
        {
            try
            {
                // RunWorkerAsync throws InvalidOperationException while the worker is busy, so the
                // previous scan must end first; Stop waits for it.
                this.Stop();
                worker.RunWorkerAsync(path);
                evntListviewUpdated((Control)_clist.Listview);
            }
            catch
            { }
            // Returns true whether or not the scan could be started.
            return true;
        }

        /// <summary>
        /// Affiche le popup
        /// </summary>
        /// <param name="menu">menu</param>
        /// <param name="pos">position du menu</param>
        public void Popup(ContextMenuStrip menu, Point pos)
        {
            // A null menu is ignored.
            if (menu != null)
            {
                menu.Show(_clist.Listview, pos);
            }
        }

        /// <summary>
        /// Ajoute l'élément /.. en première position dans la liste
        /// </summary>
        /// <param name="path"></param>
        private void CreateUpItem(String path)
        {
            // The ".." row is added only when the option to show it is on.
            if (_param._showFolderUp == false) return;

            DirectoryInfo di = null;
            TFIC upItemDir;

            try
            {
                di = new DirectoryInfo(path);
                if (di != null)
                {
                    //Le repertoire actuel
                    upItemDir = new TFIC();
                    upItemDir.dossier = true;
                    upItemDir.ext = "";
                    upItemDir.upItem = true;
                    // A drive root has no parent; "**" then stands in as the path of the up row.
                    if(di.Parent == null)
                        upItemDir.path = "**";
                    else
                    {
                        String s = di.Parent.FullName;
                        // If the parent's full path is the same as the path itself, the row gets
                        // "**" as well.
                        if (s != path)
                            upItemDir.path = s;
                        else
                            upItemDir.path = "**";
                    }
                    // The caches were just cleared, so the up row becomes row 0.
                    fileCache.Add(upItemDir);
                }
            }
            catch (Exception)
            {
            }
        }

        private void ExploreDirectory(String path, int profondeur)
        {
            if (worker.CancellationPending) return;
            bool bOk = true;
            // Each folder lists its own files first, then each subfolder followed by everything
            // inside it, so the list comes out depth-first.
            foreach (String fi in Directory.GetFiles(path))
            {
                if (worker.CancellationPending) break;
                // Only the file name is tested against the list's filter.
                bOk = _clist.TestFilter(Path.GetFileName(fi));
                if ((_param.hideFilter == false) || bOk)
                {
                    //il s'agit d'un fichier
                    FileInfo fic = new FileInfo(fi);
                    // attrSystem and attrHidden set to true mean that entries with that attribute
                    // are left out.
                    if (((fic.Attributes & FileAttributes.System) > 0) && _param.attrSystem) bOk = false;
                    if (((fic.Attributes & FileAttributes.Hidden) > 0) && _param.attrHidden) bOk = false;
                    // By this point a file is added only if it passed the filter and no excluded
                    // attribute applies.
                    if (bOk)
                    {
                        fileCache.Add(new TFIC(fic));
                        // Each file's size is added to the running statistics as it is listed.
                        _stat.StatFicAdd(fic.Length);
                    }
                }
            }
            foreach (String di in Directory.GetDirectories(path))
            {
                if (worker.CancellationPending) return;
                bOk = true;
                // A FileInfo built on a folder path is used only to read that folder's attributes.
                FileInfo fic = new FileInfo(di);
                if (((fic.Attributes & FileAttributes.System) > 0) && _param.attrSystem) bOk = false;
                if (((fic.Attributes & FileAttributes.Hidden) > 0) && _param.attrHidden) bOk = false;
                if (bOk)
                {
                    fileCache.Add(new TFIC(fic));
                    // Folders are counted, but their size is not added here.
                    _stat.nbDossier++;
                }
                // Depth starts at 0 for the root and a folder is entered while its depth is at
                // most the limit, so a limit of 1 lists entries down to three levels below the
                // root; 0 means no limit. Nothing is listed below a folder that cannot be read, and
                // the scan goes on with the next folder.
                if ((profondeur <= _param.aplatProfondeurMaxi) || (_param.aplatProfondeurMaxi == 0))
                {
                    try
                    {
                        ExploreDirectory(di, profondeur +1);
                    }
                    catch (UnauthorizedAccessException) { }
                }
            }
        }
     
        public void GetItemInDirectory(string path)
        {
            // The worker calls this from its own thread; Invoke runs the whole scan on the UI
            // thread and keeps the worker blocked until it returns.
            if (_clist.Listview.InvokeRequired)
                _clist.Listview.Invoke(new GetDirectoriesCallback(this.GetItemInDirectory),
                    path);
            else
            {
                try
                {
                    _stat.TexteSet(_param._trad.Get("mgWorkingInProgress"));
                    fileUpdateInfo.Clear();
                    // The list is emptied and its size set to 0 before the caches are cleared, so
                    // it never asks for a row that no longer exists.
                    _clist.ClearListView();
                    _clist.Listview.BeginUpdate();
                    // Sorting is paused while the list fills and resumed in the finally block.
                    _clist.SortStop();
                    _clist.Listview.VirtualListSize = 0;
                    fileCache.Clear();
                    fileItemCache.Clear();
                    CreateUpItem(path);
                    // The scan starts at depth 0, the depth that the depth limit in
                    // ExploreDirectory counts from.
                    ExploreDirectory(path, 0);
                }
                finally
                {
                    // The finally block sets the list size to whatever was collected, even when
                    // the scan throws, for example on an unreadable root.
                    _clist.SortStart();
                    _clist.Listview.VirtualListSize = fileCache.Count;
                    _clist.Listview.EndUpdate();
                }
                _stat.TexteGet();

                try
                {
                    // If the watcher cannot be set on this path, the list is still shown but is
                    // not updated live.
                    SpySet(path);
                }
                catch { } ;
                userStop = false;
                _clist.RestoreSelection(path);
            }
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // A missing separator is added, so "C:\Data" becomes "C:\Data\" before the scan and
            // before EventSetPath is raised.
            String path = e.Argument.ToString();
            if (!path.EndsWith(Path.DirectorySeparatorChar.ToString())) 
                path = path + Path.DirectorySeparatorChar;
            try
            {
                GetItemInDirectory(path);
            }
            catch
            { }
            // EventSetPath is raised even if the scan threw, since that exception is caught above.
            if (evntSetPath != null)
            {
                evntSetPath(path, false);
            }
        }

        #region evenement

        public void Listview_SearchForVirtualItem(object sender, SearchForVirtualItemEventArgs e)
        {
            // The search starts at StartIndex and goes back to 0 when StartIndex is past the end
            // of the list.
            int index0 = e.StartIndex;
            if (e.StartIndex >= fileCache.Count)
            {
                index0 = 0;
            }
            for (int i = index0; i < fileCache.Count; i++)
            {
                TFIC fic = fileCache[i];
                // The up row is never a match.
                if (!fic.upItem)
                {
                    string name = Path.GetFileName(fic.path);
                    // A match is a case-insensitive prefix of the file name only, not of the
                    // folder part of its path.
                    if (name.StartsWith(e.Text, StringComparison.CurrentCultureIgnoreCase))
                    {
                        e.Index = i;
                        break;
                    }
                }
            }
            //si ca n'a pas marché, on reprend
            if (e.Index == -1)
            {
                index0 = 0;
                for (int i = index0; i < fileCache.Count; i++)
                {
                    TFIC fic = fileCache[i];
                    if (!fic.upItem)
                    {
                        string name = Path.GetFileName(fic.path);
                        if (name.StartsWith(e.Text, StringComparison.CurrentCultureIgnoreCase))
                        {
                            e.Index = i;
                            break;
                        }
                    }
                }
            }
        }

        public void Listview_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            // For an index out of range, e.Item stays unset.
            if (e.ItemIndex >= 0 && e.ItemIndex < fileCache.Count)
            {
                TFIC fic = fileCache[e.ItemIndex];
                String key = fic.path;                
                // A cached item is returned as it is; it is rebuilt only after a watcher event
                // removes its key.
                if (fileItemCache.ContainsKey(key))
                {
                    e.Item = fileItemCache[key] as ListViewItem;
                }
                else
                {
                    e.Item = GetUpdateListViewItem(fic);
                    if (e.Item != null)
                    {
                        if (fic.upItem)
                        {
                            // The up row is shown as ".." whatever its stored path is.
                            e.Item.Text = "..";
                        }
                        // Hashtable.Add throws when the key already exists, so the key is checked
                        // first.
                        if (!fileItemCache.ContainsKey(key))
                        {
                            fileItemCache.Add(key, e.Item);
                        }
                    }
                }
            }
        }

        private void UpdateListViewItem(int colonneIndex, String valeur, ListViewItem item)
        {

            // Item updates are passed to the UI thread, which owns the ListView.
            if (_clist.Listview.InvokeRequired)
            {
                _clist.Listview.Invoke(new UpdateListViewItemCallback(this.UpdateListViewItem), new object[] { colonneIndex, valeur, item } );
            }
            else
            {
                // Column index -1 means "set the icon"; valeur is then either a path or a "*.ext"
                // pattern given to the icon list.
                if (colonneIndex == -1 && item != null)
                {
                    if (_clist.GetApercuMode() == true)
                    {
                        // Preview mode asks the large list for a 120 by 120 icon; the normal view
                        // uses the small list.
                        item.ImageIndex = _iconListLarge.GetIcon(valeur, DravolixFileInfoIcon.IconSize.User, false, false, 120, 120, true);
                    }
                    else
                    {
                        item.ImageIndex = _iconListSmall.GetIcon(valeur, DravolixFileInfoIcon.IconSize.Small, false, false, 0, 0, true);
                    }
                }
                else if (item != null && item.SubItems.Count >= colonneIndex)
                {
                    try
                    {
                        item.SubItems[colonneIndex].Text = valeur;
                    }
                    catch { }
                }
            }
        }

        private ListViewItem GetUpdateListViewItem(TFIC fic)
        {
            // The up row keeps a size of 0.
            double taille = 0;
            ListViewItem liItem = new ListViewItem();
            _clist.SubitemCreate(liItem);
            // Every later finfo.GetInfo call in this method reads the data for this path.
            finfo.PopulateInfo(fic.path);
            if (fic.upItem == false)
            {
                if ((fic.dossier == true) && (_param.userFolderSizeCache == true))
                {
                    // Folder sizes come from the shared folder size cache when that option is on;
                    // a negative value from the cache is shown as 0.
                    taille = FMain.folderSizeCache.Get(fic.path);
                    if(taille < 0)
                    {
                        taille = 0;
                    }
                }
                else
                {
                    taille = finfo.GetInfoDouble(DravolixFileInfo.InfoFic.Size);
                }
            }
            fic.taille = taille;
            if (fic.dossier == false)
                fic.ext = Path.GetExtension(fic.path).ToUpper(System.Globalization.CultureInfo.CurrentCulture);
            fic.daccess = CFilesystem.ConvertStringToDateTime(finfo.GetInfo(DravolixFileInfo.InfoFic.DateAccessed));
            fic.dmodif = CFilesystem.ConvertStringToDateTime(finfo.GetInfo(DravolixFileInfo.InfoFic.DateModified));
            fic.dcreat = CFilesystem.ConvertStringToDateTime(finfo.GetInfo(DravolixFileInfo.InfoFic.DateCreated));
            liItem.Tag = fic;
            // The lower-case copy is used for the colour lookup, the MIME lookup and the "*.ext"
            // icon pattern.
            string ext = fic.ext.ToLower(System.Globalization.CultureInfo.CurrentCulture);
            if (ext.Length > 0)
            {
                liItem.BackColor = _param.ExtColorGetFromExt(ext);
            }


            try
            {
                // Icons are chosen in this order: a read-only item or an .EXE or .ICO file gets
                // its own icon, and so does any item in preview mode; a folder gets the icon of
                // the application's folder; a picture gets its own icon when that option is on;
                // any other file gets the generic icon for its extension.
                if (_param.LvIconeAff == true)
                {
                    if (finfo.GetInfo(DravolixFileInfo.InfoFic.Attributs).IndexOf("R")>=0)
                        UpdateListViewItem(-1, fic.path, liItem);
                    else if (fic.dossier == true)
                        UpdateListViewItem(-1, Application.StartupPath, liItem);
                    else if ((fic.ext == ".EXE") || (fic.ext == ".ICO") || _clist.GetApercuMode() == true)
                        UpdateListViewItem(-1, fic.path, liItem);
                    else if ((_param._iconeImage == true) && (_param.extPicture.Contains(fic.ext)))
                        UpdateListViewItem(-1, fic.path, liItem);
                    else
                        UpdateListViewItem(-1, "*" + ext, liItem);
                }
            }
            catch { }

            for (int i = 0; i < _clist.Listview.Columns.Count; i++)
            {
                try
                {
                    int iColPerso = -1;
                    // A column Tag may carry a suffix after "$". For example "TAILLE$abc" becomes
                    // the key "TAILLE" and the format argument "abc".
                    string v = _clist.Listview.Columns[i].Tag.ToString();
                    string suite = "";
                    if (v.IndexOf("$") >= 0)
                    {
                        suite = v.Substring(v.IndexOf("$") + 1);
                        v = v.Substring(0, v.IndexOf("$"));
                    }
                    switch (v)
                    {
                        case "NAME":
                            UpdateListViewItem(i, finfo.GetInfo(DravolixFileInfo.InfoFic.Name), liItem);
                            break;
                        case "TAILLE":
                            // A folder whose size is 0 shows an empty cell rather than a formatted
                            // zero.
                            UpdateListViewItem(i, (taille == 0) && (fic.dossier == true) ? "" : CConversion.TailleFormat(taille, suite), liItem);
                            break;
                        case "TYPE":
                            string s = _contentType.GetMIMEType(ext);
                            // With no known MIME type, the cell shows a translated word followed
                            // by the extension without its dot, so ".pdf" gives the word and then
                            // "PDF".
                            if (s.Length == 0 && ext.Length > 0)
                            {
                                if (fic.dossier == false)
                                    s = _param._trad.Get("mgDocument") + " " + ext.Substring(1).ToUpper(System.Globalization.CultureInfo.CurrentCulture);
                                else
                                    s = _param._trad.Get("mgDossier") + " " + ext.Substring(1).ToUpper(System.Globalization.CultureInfo.CurrentCulture);
                            }
                            UpdateListViewItem(i, s, liItem);
                            break;
                        case "LASTACCESS":
                            UpdateListViewItem(i, CConversion.GetDateRelative(finfo.GetInfo(DravolixFileInfo.InfoFic.DateAccessed), suite, _param), liItem);
                            break;
                        case "CREATEDATE":
                            UpdateListViewItem(i, CConversion.GetDateRelative(finfo.GetInfo(DravolixFileInfo.InfoFic.DateCreated), suite, _param), liItem);
                            break;
                        case "MODIFDATE":
                            UpdateListViewItem(i, CConversion.GetDateRelative(finfo.GetInfo(DravolixFileInfo.InfoFic.DateModified), suite, _param), liItem);
                            break;
                        case "ATTRIBS":
                            string attrs= finfo.GetInfo(DravolixFileInfo.InfoFic.Attributs);
                            // The value "$*" is shown as an empty cell.
                            if (attrs == "$*")
                            {
                                attrs = "";
                            }
                            UpdateListViewItem(i, attrs, liItem);
                            break;
                        default:
                            // A tag that is a number is read as the index of an extra file
                            // property.
                            if (int.TryParse(v, out iColPerso) == true)
                            {
                                string st2 = finfo.GetInfo(iColPerso);
                                UpdateListViewItem(i, st2, liItem);
                            }
                            break;
                    }
                }
                catch
                {
                }
            }            
            liItem.Tag = fic;
            return liItem;
        }

        #endregion

        #region watch directory
        private void SpyInit()
        {
            _spy = new FileSystemWatcher();
            // Created and Deleted share this handler with Changed, which tells them apart by
            // ChangeType.
            _spy.Changed += new FileSystemEventHandler(Fct_FileEventChanged);
            _spy.Renamed += new RenamedEventHandler(Fct_FileEventRenamed);
            _spy.Deleted += new FileSystemEventHandler(Fct_FileEventChanged);
            _spy.Created += new FileSystemEventHandler(Fct_FileEventChanged);
        }

        /// <summary>
        /// SpySet sets SynchronizingObject to the top-level form, so this handler runs on the UI
        /// thread and may change fileCache and the ListView directly.
        /// </summary>
        private void Fct_FileEventChanged(object sender, System.IO.FileSystemEventArgs e)
        {
            int i = 0;
            if (e == null) return;
            try
            {
                switch (e.ChangeType)
                {
                    case WatcherChangeTypes.Created:
                        FileInfo fic = new FileInfo(e.FullPath);
                        bool bOk = _clist.TestFilter(e.Name);
                        // A new entry is added at the end of the list, whatever the current sort,
                        // and the list size grows by one to match.
                        if ((_param.hideFilter == false) || (bOk))
                        {
                            try
                            {
                                TFIC fic2 = new TFIC(fic);
                                fileCache.Add(fic2);
                                _clist.Listview.VirtualListSize += 1;
                            }
                            catch { }
                        }
                        break;
                    case WatcherChangeTypes.Changed:
                        // The watcher also covers subfolders, so any path already in the flat list
                        // can match here.
                        i = FindByName(e.FullPath);                        
                        if (i >= 0)
                        {
                            TFIC ItemFic = fileCache[i];
                            // The cached item is dropped so that the next call to
                            // RetrieveVirtualItem reads fresh size and dates.
                            ItemFic.ItemPath = e.FullPath;
                            fileCache[i] = ItemFic;
                            if (fileItemCache.ContainsKey(e.FullPath))
                            {
                                fileItemCache.Remove(e.FullPath);
                                _clist.Listview.Refresh();
                            }
                        }
                        break;
                    case WatcherChangeTypes.Deleted:

                        i = FindByName(e.FullPath);
                        if (i >= 0)
                        {
                            TFIC ItemFic = fileCache[i];
                            if (ItemFic.dossier)
                            {
                                _stat.StatDirDel(ItemFic.taille);
                            }
                            else
                            {
                                _stat.StatFicDel(ItemFic.taille);
                            }                        
                            // Selection statistics are taken off before the selection is cleared,
                            // because the row is about to vanish.
                            if (_clist.Listview.SelectedIndices.Contains(i))
                            {
                                if (ItemFic.dossier)
                                    _stat.StatSelDirDel(ItemFic.taille);
                                else
                                    _stat.StatSelFicDel(ItemFic.taille);
                                _clist.LvSelectNone();
                            }
                            if (fileItemCache.ContainsKey(e.FullPath))
                            {
                                fileItemCache.Remove(e.FullPath);
                            }
                            // RemoveAt moves every later row up by one, so the list size goes down
                            // by one and the list is redrawn.
                            fileCache.RemoveAt(i);
                            _clist.Listview.VirtualListSize -= 1;
                            _clist.Listview.Refresh();
                        }
                        break;
                    case WatcherChangeTypes.Created | WatcherChangeTypes.Deleted:
                        break;
                    case WatcherChangeTypes.Renamed:
                        break;
                }
            }
            catch { }
        }

        /// <summary>
        /// A linear search in list order that ignores case; it returns the first match, or -1 if
        /// there is none.
        /// </summary>
        private int FindByName(String path)
        {
            int idx =-1;
            for (int i = 0; i < fileCache.Count; i++)
            {
                TFIC itemFic = fileCache[i];
                if (string.Compare(itemFic.path, path, true) == 0)
                {
                    return i;
                }
            }
            return idx;
        }

        /// <summary>
        /// Renamed has its own event arguments, which carry both the old and the new full path.
        /// </summary>
        private void Fct_FileEventRenamed(object sender, RenamedEventArgs e)
        {
            try
            {
                // The entry is looked up by its old path.
                int i = FindByName(e.OldFullPath);
                if (i >= 0 )
                {
                    TFIC fic = fileCache[i];
                    // The new path is written back into the list, and the item cached under the
                    // old key is dropped so that its row is rebuilt.
                    fic.ItemPath = e.FullPath;
                    fileCache[i] = fic;
                    if (fileItemCache.ContainsKey(e.OldFullPath))
                    {
                        {
                            fileItemCache.Remove(e.OldFullPath);
                            _clist.Listview.Refresh();
                        }
                    }
                }
            }
            catch { }
        }

        private static void Fct_FileWatchStop(FileSystemWatcher fileWatch)
        {
            fileWatch.EnableRaisingEvents = false;
        }
        public void SpySet(string path)
        {
            // Events are switched off while the watcher is set up again, so none arrive for the
            // old path.
            Fct_FileWatchStop(_spy);
            _spy.Path = path;
            // Subfolders are watched because the list shows the whole tree.
            _spy.IncludeSubdirectories = true;
            _spy.Filter = "*.*";
            _spy.NotifyFilter = NotifyFilters.FileName 
                | NotifyFilters.DirectoryName 
                | NotifyFilters.Attributes
                | NotifyFilters.Size
                | NotifyFilters.LastWrite
                | NotifyFilters.CreationTime;
            _spy.EnableRaisingEvents = true;
            // Events are raised on the thread of the form that owns the list.
            _spy.SynchronizingObject = _clist.Listview.TopLevelControl;
        }
        #endregion

        #region propriété of fichier
        public ArrayList GetFileDetail(Shell32.Folder folder, Shell32.FolderItem folderitem)
        {
            ArrayList a = new ArrayList();
            // Reads the first 30 detail columns. When a read fails, columns 3, 4 and 5 get
            // DateTime.MinValue and the others get "", so the list always has 30 entries of mixed
            // types.
            for (int i = 0; i < 30; i++)
            {
                try
                {
                    a.Add(folder.GetDetailsOf(folderitem, i));
                }
                catch
                {
                    if (i == 5 || i == 4 || i == 3)
                        a.Add(DateTime.MinValue);
                    else
                        a.Add("");
                }
            }
            return a;
        }

        public Shell32.Folder GetFolder(String path)
        {
            // The shell object is created again if it is missing, so GetFolder can be called after
            // _shell has been cleared.
            if (_shell == null)
                _shell = new Shell32.ShellClass();
            return _shell.NameSpace(path);
        }

        public Shell32.FolderItem GetFolderItem(String path)
        {
            // The path is split into its folder and name, and the shell then looks up the name
            // inside that folder.
            Shell32.Folder folder = GetFolder(Path.GetDirectoryName(path));
            Shell32.FolderItem folderitem = folder.ParseName(Path.GetFileName(path));
            return folderitem;
        }
        #endregion

        /// <summary>
        /// Arrete le thread de lecture d'un répertoire
        /// </summary>
        public  void Stop()
        {
            // userStop stays true only while the worker is cancelled and waited for.
            userStop = true;
            worker.CancelAsync();
            // The worker may be blocked inside Invoke, waiting for the UI thread; DoEvents pumps
            // messages so that the call can run, see CancellationPending and return. A plain wait
            // here would never end.
            while (worker.IsBusy)
                Application.DoEvents();
            fileUpdateInfo.Clear();
            userStop = false;
        }


        #region nom corrigé
        public string CorrectDirectoryInfoName(System.IO.DirectoryInfo fi)
        {
            //cette fonction ne doit s'appeler que pour des dossier

            string sRes = "";

            //recupere les fichiers du meme nom
            String[] st = Directory.GetDirectories(fi.Parent.FullName, fi.Name);
            // With the name as search pattern, exactly one hit gives the full path with the name
            // spelled as it is on disk, so "C:\Data\photos" can come back as "C:\Data\Photos". Any
            // other count returns only the bare name, with no folder part.
            if (st.Length == 1)
            {
                sRes = st[0];
            }
            else
            {
                sRes = fi.Name;
            }
            return sRes;
        }

        public string CorrectFileInfoName(System.IO.FileInfo fi)
        {
            string sRes = "";

            //recupere les fichiers du meme nom
            String[] st = Directory.GetFiles(fi.DirectoryName, fi.Name);
            // As for folders: one hit returns the full path with the name as stored on disk,
            // otherwise only the file name.
            if (st.Length == 1)
            {
                sRes = st[0];
            }
            else
            {
                sRes = fi.Name;
            }
            return sRes;
        }
        #endregion
        #region Sort
        public override bool Sort(int colonne, SortOrder sens)
        {
            // The sorter gets the ListView and the options, including LvDossierTriIndep, to
            // compare two entries.
            ListViewVirtualSort sorter = new ListViewVirtualSort(colonne, sens, _param.LvDossierTriIndep, _clist.Listview, _param);

            // Sorting reorders fileCache, and so the rows. Cached items are keyed by path, not by
            // row, so they stay valid after the sort.
            fileCache.Sort(sorter.Sort);
            _clist.Listview.Refresh();
            return true;
        }
        /// <summary>
        /// Lets GetItemInDirectory call itself on the UI thread through Invoke.
        /// </summary>
        private delegate void GetDirectoriesCallback(string path);

        /// <summary>
        /// The values are single bits, so they can be combined with |.
        /// </summary>
        public enum SHCONTF : int
        {
            SHCONTF_FOLDERS = 32,
            SHCONTF_NONFOLDERS = 64,
            SHCONTF_INCLUDEHIDDEN = 128,
            SHCONTF_INIT_ON_FIRST_NEXT = 256,
            SHCONTF_NETPRINTERSRCH = 512,
            SHCONTF_SHAREABLE = 1024,
            SHCONTF_STORAGE = 2048,
        }

        /// <summary>
        /// Lets UpdateListViewItem call itself on the UI thread through Invoke, with its three
        /// arguments packed in an object array.
        /// </summary>
        private delegate void UpdateListViewItemCallback(int colonneIndex, String valeur, ListViewItem item);

        #endregion
    }
}
