/*
 * Shows the computer's network neighbourhood in the shared list view, one row per network disk
 * resource. SetPath stops any earlier run and hands a NETRESOURCE to a BackgroundWorker, with null
 * meaning the network root. The worker calls GetItemInDirectory, which enumerates the child
 * resources off the UI thread and then passes them to ShowItems on the list view's thread through
 * Invoke. ShowItems adds a ".." row, then one row per resource through FileAdd, and each row is
 * tagged with a TFIC that carries its NETRESOURCE. Remonte reads the ".." row's tag to go back up,
 * while GetParent, GetRootPath, Rename and Sort return fixed values.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.IO;
using IxlaTra.Fichier;


namespace MyFinder
{
    /// <summary>
    /// Class in charge to display own pc network
    /// Hérite de la classe FileSystem
    /// </summary>
    public class CComputerLan : interfaces.CFilesystem
    {
        /// <summary>
        /// The resource shown last. ShowItems builds the ".." row from it before replacing it, so
        /// ".." leads to the previously displayed resource and not to a computed parent; it is null
        /// only before the first display.
        /// </summary>
        ServerEnum.NETRESOURCE netressouceActu = null;
        
        /// <summary>
        /// Lets resources read on the worker thread be shown on the list view's thread.
        /// </summary>
        private delegate void ShowItemsCallback(ServerEnum.NETRESOURCE ressource, ArrayList items);

        public enum SHCONTF
        {
            SHCONTF_FOLDERS = 32,
            SHCONTF_NONFOLDERS = 64,
            SHCONTF_INCLUDEHIDDEN = 128,
            SHCONTF_INIT_ON_FIRST_NEXT = 256,
            SHCONTF_NETPRINTERSRCH = 512,
            SHCONTF_SHAREABLE = 1024,
            SHCONTF_STORAGE = 2048
        }

        DravolixFileInfo finfo = new DravolixFileInfo();

        #region "déclarations event"
        public override event interfaces.DelegateListviewUpdated ListviewUpdated;
        public override event interfaces.DelegateSetPath EventSetPath;
        protected System.IO.FileSystemWatcher _spy;
        #endregion

        /// <summary>
        /// One worker per instance. SetPath calls Stop first because RunWorkerAsync throws
        /// InvalidOperationException while a previous run is still busy.
        /// </summary>
        BackgroundWorker worker = new BackgroundWorker();

        public CComputerLan()
        {
        }

        /// <summary>
        /// Stores the shared collaborators and wires worker_DoWork once; the parameterless
        /// constructor does not wire it, and SetPath depends on this handler to fill the list.
        /// </summary>
        public CComputerLan( CContentType contentType, CStat stat, DravolixFileInfoIcon iconListSmall, DravolixFileInfoIcon iconListLarge,
                          CListCol lcol, CParam param, CFileCopy copy, CList  clist, CApercuEx apercu)
        {
            _clist = clist;
            _param = param;
            _iconListSmall = iconListSmall;
            _iconListLarge = iconListLarge;
            _stat = stat;
            _histoPath = new ArrayList();
            _contentType = new CContentType();
            _lcol = lcol;
            _apercu = apercu;
            _copy = copy;
            worker.WorkerSupportsCancellation = true;
            worker.DoWork += new DoWorkEventHandler(worker_DoWork);

        }

        public override string GetParent(string path)
        {
            return "";
        }

        public override string GetRootPath()
        {
            return "";
        }

        public override bool Rename(string oldPath, string newPath)
        {
            return false;
        }

        public override string SetOngletName(string libelle)
        {
            return "Réseau";
        }

        /// <summary>
        /// The path text is ignored: every call restarts at the network root by passing a null
        /// resource.
        /// </summary>
        public override bool SetPath(string path)
        {

            this.SetPath((ServerEnum.NETRESOURCE)null);
            return true;

        }

        /// <summary>
        /// RunWorkerAsync returns at once, so ListviewUpdated and SortStart run before any row
        /// exists; the rows arrive later when the worker invokes ShowItems.
        /// </summary>
        public bool SetPath(ServerEnum.NETRESOURCE netressource)
        {
            Stop();
            worker.RunWorkerAsync(netressource);
            ListviewUpdated(_clist.Listview);
            _clist.SortStart();
            return true;
        }

        /// <summary>
        /// Works only when row 0 is the ".." row. If its tag carries a resource, the list is
        /// cleared and that resource reloaded; otherwise the tag was built for global-net scope and
        /// "**" makes the list leave the network view. The path argument is not read.
        /// </summary>
        public override void Remonte(string path)
        {
            if (_clist.Listview.Items.Count > 0 && _clist.Listview.Items[0].Text == "..")
            {
                TFIC fic = (TFIC)_clist.Listview.Items[0].Tag;
                if (fic.netressource != null)
                {
                    _clist.ClearListView();
                    SetPath(fic.netressource);
                    return;
                }
                _clist.SetPath("**", true);
            }
        }

        public override void ShowPopup(object sender, Point pos)
        {
            Popup(PopupDisqueBuild(), pos);
        }

        /// <summary>
        /// Affiche le contextmenu
        /// </summary>
        /// <param name="menu"></param>
        /// <param name="pos"></param>
        public void Popup(ContextMenuStrip menu, Point pos)
        {
            if (menu != null)
                menu.Show(_clist.Listview, pos);
        }

        /// <summary>
        /// Adds nothing when _showFolderUp is off or ressource is null. A RESOURCE_GLOBALNET scope
        /// gives a tag with path "**" and no resource, so Remonte leaves the network; any other
        /// scope keeps the resource in the tag so Remonte can reload it.
        /// </summary>
        private void CreateUpItem(ServerEnum.NETRESOURCE ressource)
        {
            if (_param._showFolderUp)
                if (ressource != null)
                {
                    ListViewItem li = new ListViewItem("..");
                    _clist.SubitemCreate(li);
                    if (ressource.dwScope == ResourceScope.RESOURCE_GLOBALNET)
                    {
                        if (_param.LvIconeAff == true)
                        {
                            if (_clist.GetApercuMode())
                                li.ImageIndex = _iconListLarge.GetIcon("**MYCOMPUTER**", DravolixFileInfoIcon.IconSize.User, false, false, 0, 0, true);
                            else
                                li.ImageIndex = _iconListSmall.GetIcon("**MYCOMPUTER**", DravolixFileInfoIcon.IconSize.Small, true);
                        }
                        TFIC fic = new TFIC();
                        fic.dossier = true;
                        fic.ext = "";
                        fic.path = "**";
                        li.Tag = fic;
                    }
                   
                    else
                    {
                       
                        if (_param.LvIconeAff == true)
                        {
                            if (ressource.lpRemoteName != null)
                                li.ImageIndex = _iconListSmall.GetIcon(ressource.lpRemoteName, DravolixFileInfoIcon.IconSize.Small, false, false, 0, 0, true);
                            else
                                li.ImageIndex = _iconListSmall.GetIcon("**MYCOMPUTER**", DravolixFileInfoIcon.IconSize.Small, true);
                        }
                        TFIC fic = new TFIC();
                        fic.dossier = true;
                        fic.ext = "";
                        fic.path = "";
                        fic.netressource = ressource;
                        li.Tag = fic;

                    }
                    _clist.Listview.Items.Add(li);
                }

        }

        /// <summary>
        /// Adds a new row when item is null, otherwise rewrites the given row and reuses its tag.
        /// The list view stays locked through Monitor for the whole fill. The result is always 0.
        /// </summary>
        private long FileAdd(ServerEnum.NETRESOURCE server, ListViewItem item)
        {
            #region Rajout d'une nouvelle ligne

            int sub = 0;
            bool bAdd = false;

            TFIC fic = new TFIC();
            fic.taille = 0;

            // bPrint starts true, so the block always runs; it turns false only when a column
            // fails while the row text is still empty, and then the row is neither tagged nor
            // added.
            bool bPrint = true;
            if (bPrint)
            {
                System.Threading.Monitor.Enter(_clist.Listview);

                if (item == null)
                {
                    item = new ListViewItem("");
                    _clist.SubitemCreate(item);
                    bAdd = true;
                }
                else
                {
                    bAdd = false;
                    fic = (TFIC)item.Tag;
                }

                for (int i = 0; i < _clist.Listview.Columns.Count; i++)
                {
                    try
                    {
                        string col = _clist.Listview.Columns[i].Tag.ToString();
                        // A tag such as "NAME$2" keeps only the text before "$", so it matches
                        // "NAME".
                        if (col.IndexOf("$") >= 0) col = col.Substring(0, col.IndexOf("$"));

                        switch (col)
                        {
                            case "NAME":
                                // Path.GetFileName keeps the part after the last separator, e.g.
                                // "\\\\srv\\share" gives "share".
                                item.SubItems[sub].Text = Path.GetFileName(server.lpRemoteName);
                                break;
                            case "COMMENT":
                                item.SubItems[sub].Text = server.lpComment;
                                break;
                            default:
                                break;
                        }
                    }
                    catch
                    {
                        // A column whose tag or subitem throws gets a blank cell instead of
                        // stopping the loop.
                        if (item.Text.Length == 0) bPrint = false;
                        item.SubItems[sub].Text = "";
                    }
                    sub++;
                }


                if (bPrint == true)
                {
                    try
                    {
                        if (_param.LvIconeAff == true)
                            item.ImageIndex = _iconListSmall.GetIcon(server.lpRemoteName, DravolixFileInfoIcon.IconSize.Small, false, false, 0, 0, true);
                    }
                    catch
                    { }


                    //Ajout des mêmes info que dans le virtual list
                    if (bAdd) fic = new TFIC();
                    // Every network entry is tagged as a folder with no size and DateTime.MinValue
                    // dates, so ListViewVirtualSort places it with the folders and its dates all
                    // compare equal.
                    fic.dossier = true;
                    fic.path = server.lpRemoteName;
                    fic.taille = 0;
                    fic.ext = "";
                    fic.daccess = DateTime.MinValue;
                    fic.dmodif = DateTime.MinValue;
                    fic.dcreat = DateTime.MinValue;
                    fic.compresse = false;
                    fic.ftpobject = null;
                    fic.ftpParam = null;
                    fic.netressource = server;

                    item.Tag = fic;
                    if (bAdd)
                        _clist.Listview.Items.Add(item);
                }
                System.Threading.Monitor.Exit(_clist.Listview);
            }
            #endregion
            return  0;

        }

        /// <summary>
        /// Affiche les dossiers dans la vue
        /// </summary>
        /// <param name="ressource">Le dossier à afficher</param>
        public void GetItemInDirectory(ServerEnum.NETRESOURCE ressource)
        {
            // Called from the worker thread. The network is read here, and only the display runs
            // on the UI thread through Invoke.
            // An empty resource stands for the network root, on the first call and when null is
            // passed.
            if (ressource == null) ressource = new ServerEnum.NETRESOURCE();
            ArrayList items = new ArrayList();
            // The enumeration finishes on the calling thread before anything is shown, so a slow
            // network delays only the worker.
            ServerEnum serverEnum = new ServerEnum(ressource, ResourceScope.RESOURCE_GLOBALNET, ResourceType.RESOURCETYPE_DISK, ResourceUsage.RESOURCEUSAGE_ALL, ResourceDisplayType.RESOURCEDISPLAYTYPE_DOMAIN);
            foreach (ServerEnum.NETRESOURCE i in serverEnum)
            {
                items.Add(i);
            }
            // Invoke blocks until ShowItems has finished on the UI thread, so the worker stays
            // busy until the rows are displayed, and Stop waits for that too.
            if (_clist.Listview.InvokeRequired)
            {
                ShowItemsCallback d = new ShowItemsCallback(this.ShowItems);
                _clist.Listview.Invoke(d, new object[] { ressource, items });
            }
            else
            {
                ShowItems(ressource, items);
            }

        }

        /// <summary>
        /// Shows, on the list view's thread, the resources already read for ressource.
        /// </summary>
        private void ShowItems(ServerEnum.NETRESOURCE ressource, ArrayList items)
        {
            try
            {
                _clist.Listview.BeginUpdate();
                // The old netressouceActu feeds the ".." row before it is overwritten with
                // ressource; swapping these two steps would make ".." point to the folder now
                // being shown.
                if (netressouceActu == null) netressouceActu = new ServerEnum.NETRESOURCE();
                CreateUpItem(netressouceActu);
                netressouceActu = ressource;
                foreach (ServerEnum.NETRESOURCE i in items)
                {
                    FileAdd(i, null);
                }
            }
            finally
            {
                // In finally, so an error does not leave the list view stuck in BeginUpdate.
                _clist.Listview.EndUpdate();
            }
            // Refreshes the status text once, after all rows are in.
            _stat.TexteGet();
        }

        /// <summary>
        /// Any exception from enumeration or display is swallowed, so a failed read leaves the list
        /// as it was and shows no error. CancellationPending is never checked, so a run always goes
        /// to its end.
        /// </summary>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            ServerEnum.NETRESOURCE netressource = null;
            try
            {
                netressource = (ServerEnum.NETRESOURCE)e.Argument;

                GetItemInDirectory(netressource);

            }
            catch
            {
            }
        }

        /// <summary>
        /// CancelAsync only raises a flag here, so Stop in effect waits for the run to end.
        /// DoEvents keeps the UI thread pumping messages, which the worker's Invoke needs; a plain
        /// blocking wait would deadlock. Other UI events can run during the wait.
        /// </summary>
        public void Stop()
        {
            worker.CancelAsync();
            while (worker.IsBusy)
            {
                System.Windows.Forms.Application.DoEvents();
            }
        }

        /// <summary>
        /// Uses fi.Name as a search pattern in the parent folder. Exactly one match returns that
        /// match's full path as the file system reports it, e.g. "docs" in C:\ gives "C:\Docs"; no
        /// match or several matches return only the name. fi must have a parent, which a root does
        /// not.
        /// </summary>
        public string CorrectDirectoryInfoName(DirectoryInfo fi)
        {
            string path = "";
            String[] fdf = Directory.GetDirectories(fi.Parent.FullName, fi.Name);
            if (fdf.Length == 1) path = fdf[0];
            else path = fi.Name;
            return path;
        }

        /// <summary>
        /// Same lookup for files: one match in DirectoryName returns its full path as stored,
        /// anything else returns only fi.Name.
        /// </summary>
        public string CorrectFileInfoName(FileInfo fi)
        {
            string path = "";
            String[] fdf = Directory.GetFiles(fi.DirectoryName, fi.Name);
            if (fdf.Length == 1) path = fdf[0];
            else path = fi.Name;
            return path;
        }

        /// <summary>
        /// Returns false and does not reorder the list.
        /// </summary>
        public override bool Sort(int colonne, SortOrder sens)
        {
            return false;
        }

    }
}
