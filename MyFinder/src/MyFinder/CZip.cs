/*
 * Shows the entries of a zip archive as a browsable folder in a shared list view, as one tab type
 * built on CFilesystem. SetZipFile opens the archive handle fpczip, and listing, preview, parent
 * lookup, delete and copy all read through it. SetPath stops any running listing and starts a
 * BackgroundWorker, whose DoWork marshals GetItemInDirectory onto the list view's UI thread. That
 * method clears the view, adds a ".." row and one row per entry, and FileAdd fills each column
 * according to the column's Tag and updates the selection statistics. When the worker completes,
 * ListviewUpdated listeners are raised and sorting starts.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Shell32;
using System.Threading;
using MyFinder;
using MyFinder.interfaces;
using IxlaTra.Fichier;

namespace MyFinder
{
    /// <summary>
    /// Disposing releases the background worker, and also the archive handle unless a pending copy
    /// still reads from it.
    /// </summary>
    public class CZip :CFilesystem, IDisposable
    {
        /// <summary>
        /// Backing delegate for ListviewUpdated; worker_RunWorkerCompleted copies it to a local
        /// before the null check so an unsubscribe in between cannot cause a null call.
        /// </summary>
        private interfaces.DelegateListviewUpdated evntListviewUpdated;
        private interfaces.DelegateSetPath evntSetPath;
        /// <summary>
        /// The explicit accessors lock on this instance because delegate combine and remove are not
        /// atomic, and two concurrent subscriptions could otherwise lose one handler.
        /// </summary>
        public override event interfaces.DelegateListviewUpdated ListviewUpdated
        {
             add
            {
                lock (this)
                {
                    evntListviewUpdated += value;
                }
            }
             remove
            {
                lock (this)
                {
                    evntListviewUpdated -= value;
                }
            }
        }
        /// <summary>
        /// Same locking pattern as ListviewUpdated, applied to the EventSetPath backing field.
        /// </summary>
        public override event interfaces.DelegateSetPath EventSetPath
        {
             add
            {
                lock (this)
                {
                    evntSetPath += value;
                }
            }
             remove
            {
                lock (this)
                {
                    evntSetPath -= value;
                }
            }
        }
        #region enumaration
        public enum SHCONTF //This enum is for the enumeration flags. Values are taken from the Platform SDK file Shlobj.h
        {
            SHCONTF_FOLDERS = 32,
            SHCONTF_NONFOLDERS = 64,
            SHCONTF_INCLUDEHIDDEN = 128,
            SHCONTF_INIT_ON_FIRST_NEXT = 256,
            SHCONTF_NETPRINTERSRCH = 512,
            SHCONTF_SHAREABLE = 1024,
            SHCONTF_STORAGE = 2048
        }
        #endregion

        /// <summary>
        /// Matches the signature of GetItemInDirectory so that method can re-invoke itself through
        /// Control.Invoke.
        /// </summary>
        private delegate void GetDirectoriesCallback(string path);
     
        /// <summary>
        /// One worker serves every listing of this instance, so a new listing can only start after
        /// Stop has let the previous one end.
        /// </summary>
        BackgroundWorker worker = new BackgroundWorker();
        /// <summary>
        /// Empty until SetZipFile; it is returned by GetRootPath and is also the prefix that
        /// GetItemInDirectory strips from navigation paths.
        /// </summary>
        string zipFile = "";
        /// <summary>
        /// Leaves the collaborator fields and the worker's handlers unset; only the other
        /// constructor prepares the instance for listing.
        /// </summary>
        public CZip()  {

        }
        /// <summary>
        /// Keeps the shared collaborators and wires the worker's DoWork and RunWorkerCompleted
        /// handlers; _contentType gets a fresh CContentType rather than the contentType argument.
        /// </summary>
        public CZip(CContentType contentType, CStat stat, DravolixFileInfoIcon iconListSmall, DravolixFileInfoIcon iconListLarge, CListCol lcol, CParam param, CFileCopy copy,CList clist, CApercuEx apercu)
        {
            _clist = clist;
            _param = param;
            _iconListSmall = iconListSmall;
            _iconListLarge= iconListLarge;
            _stat = stat;
            _histoPath = new ArrayList();
            _contentType = new CContentType();
            _lcol = lcol;
            _apercu = apercu;
            _copy = copy;
            // Must be true before Stop calls CancelAsync, which otherwise throws
            // InvalidOperationException.
            worker.WorkerSupportsCancellation = true;
            worker.DoWork += new System.ComponentModel.DoWorkEventHandler(worker_DoWork);
            worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);

        }

        /// <summary>
        /// Must be called before SetPath, Preview, Supprime, Copy or GetParent, since each of them
        /// uses fpczip.
        /// </summary>
        public void SetZipFile(string zipFile)
        {
            this.zipFile = zipFile;
            // The previous archive handle is released before a new one is opened for the new file,
            // unless the copy source still reads from it for a paste to come.
            if (fpczip != null && fpczip != _param.copySource.zipFichier)
                fpczip.Dispose();
            fpczip = new DravolixZip(this.zipFile);
        }
        #region IDisposable Membres



        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            
            if (fpczip != null && fpczip != _param.copySource.zipFichier)
                fpczip.Dispose();
            if (worker != null)
                worker.Dispose();
        }
        /// <summary>
        /// Runs only when Dispose was not called, because Dispose suppresses finalization.
        /// </summary>
        ~CZip()
        {
            Dispose(false);
        }
        #endregion

        /// <summary>
        /// The archive path serves as this tab's root.
        /// </summary>
        public override string GetRootPath()
        {
            return zipFile;
        }
        /// <summary>
        /// Archive entries cannot be renamed through this tab; false reports the refusal.
        /// </summary>
        public override bool Rename(string oldPath, string newPath)
        {
            return false;
        }
        /// <summary>
        /// Builds the tab caption from the last path segment, adding the drive letter when drive
        /// tabs are on and the path is not itself a root. Example: "C:\data\a.zip" gives "a.zip
        /// (C)", while "C:\" stays "C:\" because its Name equals Root.Name.
        /// </summary>
        public override String SetOngletName(string libelle)
        {
            String extendedComment = "";
            DirectoryInfo info = new DirectoryInfo(libelle);
                extendedComment = info.Name;

            if (_param.showDriveTab)
                if (extendedComment != info.Root.Name)
                    if (info.Root.Name.Length >= 1)
                        extendedComment = extendedComment + " (" + info.Root.Name.Substring(0, 1).ToUpper() + ")";
            return extendedComment;
        }
        public override void Copy(ArrayList lfic, bool deplacement)
        {
            // A null list means the tags of the currently selected list view items.
            if (lfic == null)
                lfic = _clist.GetArrayListOfTagItemSel;
            // The copy source keeps the open archive handle, so this list leaves it open until the
            // paste happens. The system clipboard is emptied and does not hold the selection.
            _param.copySource = new FCopy.TCopyInfoSource(CFileList.TOnglet.Zip,deplacement, lfic, fpczip, null);
            Clipboard.Clear();
        }

        /// <summary>
        /// Returns true at once; the rows arrive later, once the background listing has run.
        /// </summary>
        public override bool SetPath(string path)
        {
            Stop();
            // RunWorkerAsync throws if the worker is still busy, so the Stop above must come
            // first. The listeners are notified and the sort starts once the listing completes.
            worker.RunWorkerAsync(path);
            return true;
        }
        /// <summary>
        /// Extracts each selected file, skipping folders, into the temp folder under its bare file
        /// name and passes the extracted path to _copy.Execute. Two selected entries with the same
        /// name in different archive folders land on the same temp path. A failing extraction is
        /// swallowed so the remaining files are still handled.
        /// </summary>
        void mnuVisualiser_Click(object sender, EventArgs e)
        {
            string tempPath;
            tempPath = CParam.TempFolderGet();
            // Extraction writes into this folder, so it is created on first use.
            if (!Directory.Exists(tempPath))
                Directory.CreateDirectory(tempPath);
            ArrayList al = _clist.GetArrayListOfTagItemSel;
            foreach(TFIC fic in al)
            {
                if (!fic.dossier)
                {
                    string fileName = Path.GetFileName(fic.path);
                    string newFilePath = Path.Combine(tempPath, fileName);
                    try
                    {
                        if (fpczip.ExtractItemTo(fic.path,newFilePath))
                            _copy.Execute(newFilePath);
                    }
                    catch { }
                }
            }

        }
        /// <summary>
        /// Hands the selected items from GetArrayListOfItemSel(true) to Supprime, which removes
        /// them from the archive rather than sending them to a recycle bin.
        /// </summary>
        void mnuSupprimer_Click(object sender, EventArgs e)
        {
            //Supprimer les items sélectionnés
            ArrayList al = null;
            al = _clist.GetArrayListOfItemSel(true);
            Supprime(al, false);
            al.Clear();
            al = null;
        }
        private void mnuSelAll_Click(object sender, EventArgs e)
        {
            _clist.LvSelectAll();
        }

        void mnuSelInverse_Click(object sender, EventArgs e)
        {
            _clist.LvSelectInvert();
        }
        void mnuSelExtIdentique_Click(object sender, EventArgs e)
        {
            _clist.LvSelectExt(true);
        }

        /// <summary>
        /// Builds the context menu from the current selection counts: the view and delete items
        /// appear only when something is selected, select-all and invert always appear, and
        /// select-by-extension appears only when at least one file is selected.
        /// </summary>
        public override ContextMenuStrip PopupDisqueBuild()
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            ToolStripMenuItem mnu=null;
            ToolStripSeparator mnuS=null; ;
            menu.ShowImageMargin = false;
            if (_stat.nbFichierSel + _stat.nbDossierSel > 0)
            {
                mnu = new ToolStripMenuItem("Visualiser");
                mnu.Click += new System.EventHandler(this.mnuVisualiser_Click);
                // This is display text only; ShortcutKeyDisplayString binds no key to the item.
                mnu.ShortcutKeyDisplayString = "Entrée";
                menu.Items.Add(mnu);
            }
            if (_stat.nbFichierSel + _stat.nbDossierSel > 0)
            {
                mnuS = new ToolStripSeparator();
                 menu.Items.Add(mnuS);

                mnu = new ToolStripMenuItem(_param._trad.Get("miSupprimer"));
                mnu.ShortcutKeys = Keys.RButton | Keys.MButton |
                Keys.Back | Keys.Space | Keys.Shift;
                mnu.Click += new System.EventHandler(this.mnuSupprimer_Click);
                menu.Items.Add(mnu);
            }
            mnuS = new ToolStripSeparator();
            menu.Items.Add(mnuS);
            mnu = new ToolStripMenuItem(_param._trad.Get("miToutSelectionner"));
            mnu.ShortcutKeys = Keys.A | Keys.Control;
            mnu.Click += new System.EventHandler(this.mnuSelAll_Click);
            menu.Items.Add(mnu);

            mnu = new ToolStripMenuItem(_param._trad.Get("miSelectionInverse"));
            mnu.ShortcutKeys = Keys.I | Keys.Control;
            mnu.Click += new System.EventHandler(this.mnuSelInverse_Click);
            menu.Items.Add(mnu);

            if (_stat.nbFichierSel > 0)
            {
                mnu = new ToolStripMenuItem(_param._trad.Get("miSelectionExtension"));
                mnu.ShortcutKeys = Keys.E | Keys.Control;
                mnu.Click += new System.EventHandler(this.mnuSelExtIdentique_Click);
                menu.Items.Add(mnu);
            }


            return menu;
        }
        /// <summary>
        /// Shows the menu at a position relative to the list view; a null menu is ignored.
        /// </summary>
        public void Popup(ContextMenuStrip menu,Point pos)
        {
            if (menu != null)
            {
                menu.Show(_clist.Listview,pos);
            }
        }
        /// <summary>
        /// Extracts a whole archive into rep through FCompress, independently of the archive open
        /// in this tab.
        /// </summary>
        public void UnzipFiles(string zip_file, string rep)
        {
            FCompress fc = new FCompress(_param);

            fc.Uncompress(zip_file, rep);

        }
        /// <summary>
        /// The open archive resolves the parent, since entry paths are relative to the archive and
        /// not to the disk.
        /// </summary>
        public override string GetParent(string path)
        {
            return fpczip.GetParentFolder(path);
        }

        /// <summary>
        /// An entry with an empty path gets no preview; otherwise the preview reads through the
        /// same archive handle.
        /// </summary>
        public override void Preview(TFIC fic)
        {
            if (fic.path.Length > 0)
            {
                _apercu.Apercu(fic,fpczip);
            }
        }

        /// <summary>
        /// Deletes the entries one by one, then refreshes the list once at the end; it returns true
        /// in every case and does not use the poubelle flag.
        /// </summary>
        public override bool Supprime(ArrayList lfic, bool poubelle)
        {
            // The foreach casts each element to string, so lfic must hold entry path strings; a
            // TFIC element would throw InvalidCastException.
            foreach (string f in lfic)
            {
                fpczip.DeleteFile(f);
            }
            _clist.RefreshList();
            return true;
        }

        /// <summary>
        /// Fills a new row when item is null, or refreshes an existing row and its TFIC tag. Every
        /// call runs the counting step once, so it returns 1.
        /// </summary>
        private long FileAdd(DravolixZip.FileZipInfo entry,ListViewItem item,bool shortView,bool filtered)
        {
            int i = 0;
            bool add=false;
            TFIC fic=new TFIC();
            fic.taille= 0;

            bool validShortView=true;
            long regCpt = 0;
            long size = 0;
            if (validShortView)
            {
                // The list view object serves as the lock, held until Monitor.Exit below, so
                // FileAdd calls from different threads take turns on the view.
                Monitor.Enter(_clist.Listview);
 
                if (item == null)
                {

                    item = new ListViewItem("");
                    _clist.SubitemCreate(item);

                    add = true;
                }
                else
                {
                    add = false;
                    fic = (TFIC)item.Tag;
                }
                if (filtered)
                    item.ForeColor = _param.filterColor;
                size = 0;
                    size = entry.Size;

                for (i = 0; i < _clist.Listview.Columns.Count; i++)
                {
                    try
                    {
                            // A column Tag holds a key, optionally followed by "$" and a format
                            // parameter for the size and date formatters. Example: the tag
                            // "TAILLE$k" yields the key "TAILLE" and the parameter "k".
                            string colStrParam=_clist.Listview.Columns[i].Tag.ToString();
                            string paramDate="";
                            if (colStrParam.IndexOf("$") >= 0)
                            {
                                paramDate = colStrParam.Substring(colStrParam.IndexOf("$")+1);
                                colStrParam = colStrParam.Substring(0, colStrParam.IndexOf("$"));
                            }
                        switch (colStrParam.ToUpper())
                        {
                            case "NAME":
                                item.SubItems[i].Text = entry.Name;
                                break;
                            case "TAILLE":
                                // A directory of size zero gets an empty cell rather than a
                                // formatted zero.
                                item.SubItems[i].Text = ((size == 0 && entry.IsDirectory) ? "" : CConversion.TailleFormat(size,paramDate));
                                break;
                            case "TAILLECOMPRESSE":
                                item.SubItems[i].Text = ((size == 0 && entry.IsDirectory) ? "" : CConversion.TailleFormat(entry.CompressedSize,paramDate));
                                break;
                            case "RATIO":
                                item.SubItems[i].Text = ((entry.IsDirectory) ? "" : entry.Ratio);
                                break;
                            case "TYPE":
                                item.SubItems[i].Text = System.IO.Path.GetExtension(entry.Name);
                                break;
                            // All three date columns show the entry's single timestamp, converted
                            // with Convert.ToDateTime; in short view these cells are left as they
                            // are.
                            case "LASTACCESS":
                                if (!shortView)
                                {
                                    item.SubItems[i].Text = CConversion.GetDateRelative(Convert.ToDateTime(entry.Datetime),paramDate, _param);
                                }
                                break;

                            case "CREATEDATE":
                                if (!shortView)
                                {
                                    item.SubItems[i].Text = CConversion.GetDateRelative(Convert.ToDateTime(entry.Datetime), paramDate, _param);
                                }
                                break;
                            case "MODIFDATE":
                                if (!shortView)
                                {
                                    item.SubItems[i].Text = CConversion.GetDateRelative(Convert.ToDateTime(entry.Datetime), paramDate, _param);
                                }
                                break;
                            case "ATTRIBS":
                                break;
                            default:
                                break;

                        }

                    }
                    catch
                    {
                        // A failing column on a row whose first cell is still empty marks the row
                        // invalid, which skips the icon, the tag and the insertion below.
                        // Otherwise only the failing cell is blanked.
                        if (item.Text.Length == 0)
                        {
                            validShortView = false;
                        }
                        item.SubItems[i].Text = "";
                    }
                }
                regCpt = regCpt + 1;
                if (validShortView)
                {
                    try
                    {
                        // Icons are set only when enabled, in full view and outside preview mode;
                        // if the lookup fails, the row keeps its default image.
                        if (_param.LvIconeAff && !shortView && !_clist.GetApercuMode())
                        {
                            if (entry.IsDirectory)
                                item.ImageIndex = _iconListSmall.GetIcon(entry.Name, DravolixFileInfoIcon.IconSize.Small, true);
                            else
                                item.ImageIndex = _iconListSmall.GetIcon("*" + Path.GetExtension(entry.Name), DravolixFileInfoIcon.IconSize.Small, true);
                        }
                    }
                    catch  { }
                    //Sinon GDI appelé avec un handle null --> crash GDI
                    if (!shortView)
                    {
                        // The background colour is looked up by the lower-cased extension.
                        item.BackColor = _param.ExtColorGetFromExt(Path.GetExtension(entry.Name).ToLower());
                    }

                    if (add==true)
                    {
                        fic = new TFIC();
                    }
                    else
                    {
                        // For an existing row, the statistics receive the new size together with
                        // the size previously stored in the row's TFIC.
                        if (entry.IsDirectory)
                        {
                            _stat.StatDirAdd(size, fic.taille);
                        }
                        else
                        {
                            _stat.StatFicAdd(size, fic.taille);
                        }
                    }

                    fic.dossier = entry.IsDirectory;
                    fic.path = entry.Path;
                    fic.taille = size;
                    fic.ext = Path.GetExtension(entry.Name).ToUpper();
                    // The tag keeps no dates and clears the FTP and network fields, so only the
                    // column text shows the entry's date.
                    fic.daccess = DateTime.MinValue;
                    fic.dmodif = DateTime.MinValue;
                    fic.dcreat = DateTime.MinValue;
                    fic.compresse= false;
                    fic.ftpobject = null;
                    fic.ftpParam = null;
                    fic.netressource = null;
                    item.Tag = fic;
                    // Only newly created rows are added to the view and counted in the statistics
                    // here.
                    if (add)
                    {
                        _clist.Listview.Items.Add(item);
                        if (entry.IsDirectory)
                        {
                            _stat.StatDirAdd(entry.Size);
                        }
                        else
                        {
                            _stat.StatFicAdd(size);
                        }
                    }


                }

                Monitor.Exit(_clist.Listview);
            }
            return regCpt;
        }
        /// <summary>
        /// Adds the ".." row when the setting is on and the parent path is not empty; its tag
        /// points at that parent as a folder.
        /// </summary>
        private void CreateUpItem(string path)
        {
            if (_param._showFolderUp && path.Length>0)
            {
                ListViewItem item = new ListViewItem("..");
                _clist.SubitemCreate(item);

                 if (_param.LvIconeAff)
                    item.ImageIndex = _iconListSmall.GetIcon(path, DravolixFileInfoIcon.IconSize.Small, true);

                 TFIC fic = new TFIC();
                 fic.dossier = true;
                 fic.ext = "";
                 fic.path = path;
                 item.Tag = fic;
                _clist.Listview.Items.Add(item);

            }
        }
        /// <summary>
        /// When called off the UI thread, it re-invokes itself through Control.Invoke. That call is
        /// synchronous, so the worker thread waits while the listing runs on the list view's
        /// thread.
        /// </summary>
        public void GetItemInDirectory(string path)
        {
            if (_clist.Listview.InvokeRequired)
            {
                GetDirectoriesCallback d = new GetDirectoriesCallback(GetItemInDirectory);
                _clist.Listview.Invoke(d, new object[] { path });
            }
            else
            {
                try
                {

                    _clist.ClearListView();
                    _clist.Listview.BeginUpdate();
                    // Turns the navigation path into an archive-relative one. Example: with
                    // zipFile "C:\a.zip", the path "C:\a.zip\docs" becomes "\docs", then "docs"
                    // once the leading backslash is removed.
                    path = path.Replace(zipFile, "");
                    if (path.StartsWith("\\"))
                        path = path.Substring(1);
                    CreateUpItem(fpczip.GetParentFolder(path));
                    ArrayList entries=fpczip.GetDirectories(path);
                    foreach (DravolixZip.FileZipInfo f in entries)
                    {
                        // Directories are always listed. Files are listed unless hideFilter is set
                        // and the file fails the filter; a file that fails the filter but is still
                        // shown is drawn in the filter colour.
                        if (f.IsDirectory)
                        {
                            FileAdd(f, null, false, false);
                        }
                        else
                        {
                            bool filtered = _clist.TestFilter(f.Name);
                            if (!_param.hideFilter || filtered)
                                FileAdd(f, null, false, !filtered);
                        }
                    }


                }
                finally
                {
                    // EndUpdate sits in finally so the view resumes painting even if the listing
                    // throws.
                    _clist.Listview.EndUpdate();
                }
                // The status text and the selection restore run only when the listing did not
                // throw.
                _stat.TexteGet();
                _clist.RestoreSelection(path);
            }
        }
        /// <summary>
        /// Runs through the worker's synchronization context, on the UI thread for a form. It tells
        /// listeners the view changed, then starts the sort.
        /// </summary>
        void worker_RunWorkerCompleted(Object sender, RunWorkerCompletedEventArgs e)
        {
            interfaces.DelegateListviewUpdated handler = evntListviewUpdated;
            if (handler != null)
                handler(_clist.Listview);
            _clist.SortStart();
        }
        /// <summary>
        /// Exceptions from the listing are swallowed, so RunWorkerCompleted still fires with
        /// whatever rows were added before the failure.
        /// </summary>
        void worker_DoWork(Object sender, DoWorkEventArgs e)
        {
            //threaded process to find ITEM to add in the listview control
            string rootFile = e.Argument.ToString();
            try
            {
                GetItemInDirectory(rootFile);
            }
            catch { }
        }



       
        #region GetFileDetails
        /// <summary>
        /// Reads 30 detail columns of a Shell32 folder item. A column that throws gets
        /// DateTime.MinValue at indices 3 to 5 and an empty string elsewhere, so the list always
        /// has 30 entries.
        /// </summary>
        public ArrayList GetFileDetail(Folder folder, FolderItem folderitem)
        {
            ArrayList arrList = new ArrayList();
            for (int i =0; i < 30; i ++)
            {
                try
                {
                    arrList.Add(folder.GetDetailsOf(folderitem,i));
                }
                catch
                {
                    if (i==5 || i==4 || i ==3)
                    {
                        arrList.Add(DateTime.MinValue);
                    }
                    else
                    {
                        arrList.Add("");
                    }
                }
            }

            return arrList;
        }
        #endregion

        /// <summary>
        /// DoWork never reads CancellationPending, so in effect this waits for the current listing
        /// to end.
        /// </summary>
        public void Stop()
        {
            worker.CancelAsync();
            // The loop must pump messages: DoWork blocks in Control.Invoke on the UI thread, and
            // IsBusy clears only after the completion is processed there, so a plain wait would
            // never end.
            while (worker.IsBusy == true)
            {
                Application.DoEvents();
            }
        }
        /// <summary>
        /// Returns the path as spelled on disk by matching the name in the parent directory; with
        /// zero or several matches it returns the bare name instead of a full path. A root
        /// directory has no Parent, so it throws.
        /// </summary>
        public string CorrectDirectoryInfoName(DirectoryInfo fi)
        {
            string oldRep = "";
            string[] repNames = null;
            repNames = Directory.GetDirectories(fi.Parent.FullName, fi.Name);
            if (repNames.Length == 1)
            {
                oldRep = repNames[0];
            }
            else
            {
                oldRep = fi.Name;
            }
            return oldRep;
        }
        /// <summary>
        /// Same lookup for a file, through Directory.GetFiles on its containing directory;
        /// wildcards in the name can produce several matches and so fall back to the bare name.
        /// </summary>
        public string CorrectFileInfoName(FileInfo fi)
        {
            string oldRep = "";
            string[] repNames = null;
            repNames = Directory.GetFiles(fi.DirectoryName, fi.Name);
            if (repNames.Length == 1)
            {
                oldRep = repNames[0];
            }
            else
            {
                oldRep = fi.Name;
            }
            return oldRep;
        }
        /// <summary>
        /// Returns false for every column and order; rows are ordered through _clist.SortStart
        /// after each listing.
        /// </summary>
        public override bool Sort(int colonne, SortOrder sens)
        {
            return false;
        }
    }
}
