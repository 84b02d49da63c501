/*
 * Builds and drives a Windows Forms tree of drives, bookmarks, FTP connections, network resources
 * and plugin drives, and loads child folders only when a node is expanded or first selected.
 * ListAff calls BeginUpdate and starts a BackgroundWorker. Worker_DoWork creates the five group
 * roots and their entries through AddToList, ClearList and AddIcon, which use Invoke to do their
 * work on the tree's thread. The completion handler expands two groups and calls EndUpdate. Each
 * folder node gets a "*" placeholder child so it shows an expand glyph; LoadNode or LoadFtpNode
 * replaces it with the real subfolders. Drops either add bookmarks or paste through the shared
 * CFileCopy, and selection and clicks are reported through OnMouseClick.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using IxlaTra.Fichier;
using IxlaTra.Ftp;
using IxlaTra.Toolbox;
using DravolixPluginInterface;
using System.ComponentModel;
using System.Threading;


namespace MyFinder
{
    /// <summary>
    /// Implements the CDisquesAbstract drive-panel contract on a TreeView passed in by the caller.
    /// Disposing it releases only the BackgroundWorker.
    /// </summary>
    public class CDisquesTreeview : CDisquesAbstract, IDisposable
    {
        #region "Properties"

        /// <summary>
        /// Backing delegate for OnSelectedItem; the accessors below combine and remove handlers on
        /// it.
        /// </summary>
        private CDisquesAbstract.DelegateSelectedItem selectedItemHandler;

        public override event CDisquesAbstract.DelegateSelectedItem OnSelectedItem
        {
            // Synchronized on an instance accessor locks on this instance, so concurrent add and
            // remove calls cannot lose a handler during the non-atomic delegate combine.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                selectedItemHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                selectedItemHandler -= value;
            }
        }

        /// <summary>
        /// Backing delegate for OnMouseClick. The mouse-down, after-select and double-click
        /// handlers invoke it with the tree as sender and a final flag that is true only for double
        /// clicks.
        /// </summary>
        private CDisquesAbstract.DelegateMouseClick mouseClickHandler;
        public override event CDisquesAbstract.DelegateMouseClick OnMouseClick
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                mouseClickHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                mouseClickHandler -= value;
            }
        }

        #endregion

        private TreeView tv;
        private CParam _param;
        private DravolixFileInfoIcon _iconeList;
        private CFileCopy _copy;

        /// <summary>
        /// Cleared by SetPath while it selects a node in code, so tv_AfterSelect neither reloads
        /// that node nor reports a click back to the caller.
        /// </summary>
        private bool canSelectItem = true;
        /// <summary>
        /// Last node created with the MobileDevice type. tv_AfterSelect never loads children for
        /// it, and UpdateMobileImageIndex changes its icon.
        /// </summary>
        private TreeNode itemMobile;
        

        /// <summary>
        /// One FTP session shared by every FTP node; a new login replaces it.
        /// </summary>
        private DravolixFtp ftp;
        /// <summary>
        /// The CParamFtp the current session logged in with. ConnectFtp compares it by reference to
        /// decide whether the session can be reused.
        /// </summary>
        private CParamFtp lastFtpConnection;
        private BackgroundWorker worker;
        /// <summary>
        /// Group roots recreated by each Worker_DoWork run; their Tag is null, which makes LoadNode
        /// and the drop handler treat them as non-folders.
        /// </summary>
        private TreeNode nodePosteTravail;
        private TreeNode nodeFtp;
        private TreeNode nodeFavoris;
        private TreeNode nodePlugin;
        private TreeNode nodeReseau;

        //##################################################################
        //                         CONSTRUCTEUR
        //##################################################################

        public CDisquesTreeview(TreeView tv, CParam param, DravolixFileInfoIcon iconeList, CFileCopy copy)
        {
            this.tv = tv;
            _param = param;
            _iconeList = iconeList;
            _copy = copy;
            DravolixToolBox.SetWindowTheme(this.tv.Handle);

            // Thread des operations

            this.worker = new BackgroundWorker();
            // DoWork builds the tree. RunWorkerCompleted then expands the groups and ends the
            // update begun in ListAff, so the two handlers must stay paired.
            this.worker.DoWork += new DoWorkEventHandler(Worker_DoWork);
            this.worker.WorkerSupportsCancellation = false;
            this.worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);

            if (iconeList != null)
            {
                // One image list serves as both normal and state images, so the indexes returned
                // by the icon list are valid for every node.
                this.tv.ImageList = this.tv.StateImageList = iconeList.imageList;
            }

            this.tv.AllowDrop = true;
            this.tv.DragDrop += new DragEventHandler(lv_DragDrop);
            this.tv.DragEnter += new DragEventHandler(lv_DragEnter);
            this.tv.DragOver += new DragEventHandler(lv_DragOver);

            // Right clicks, selection changes, double clicks and expansions are all routed to the
            // handlers below.
            this.tv.MouseDown += new MouseEventHandler(tv_MouseDown);
            this.tv.AfterSelect += new TreeViewEventHandler(tv_AfterSelect);
            this.tv.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(tv_NodeMouseDoubleClick);
            this.tv.BeforeExpand += new TreeViewCancelEventHandler(tv_BeforeExpand);

            // vue 
            this.tv.Scrollable = true;
            this.tv.ShowLines = false;
            this.tv.FullRowSelect = false;
            // Keeps the current drive highlighted after focus leaves the tree.
            this.tv.HideSelection = false;
            
        }


        //##################################################################
        //                          Dispose
        //##################################################################

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the worker is released; nulling it makes a second call a no-op. The tree and the
        /// other injected objects are left to their owners.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (this.worker != null)
            {
                
                this.worker.Dispose();
                this.worker = null;
            }
        }

        ~CDisquesTreeview()
        {
            Dispose(false);
        }

        //##################################################################
        //                          Events
        //##################################################################

        #region "Les Events"

        private void tv_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the right button is forwarded, with the raw event and the double-click flag
            // false.
            if (e.Button == MouseButtons.Right)
            {
                mouseClickHandler.Invoke(this.tv, e, false);
            }
        }

        private void tv_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // When the tree is driven from SetPath this is false, and the whole handler is
            // skipped.
            if (canSelectItem)
            {
                // A node without children is loaded on selection. This is how bookmark and FTP
                // entries, which are created without a placeholder, get their subfolders. Group
                // roots have a null Tag, so the cast yields null and LoadNode returns at once.
                if ((e.Node != itemMobile) && (e.Node.Nodes.Count == 0))
                {
                    LoadNode(e.Node, (TDisques)e.Node.Tag);
                }
                if (mouseClickHandler != null)
                {
                    // Selection is reported as a synthetic single left click at (0,0).
                    mouseClickHandler.Invoke(this.tv, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0), false);
                }
            }

        }

        private void tv_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (mouseClickHandler != null)
            {
                // Double clicks are forwarded with their real button, position and count, and the
                // flag set to true.
                mouseClickHandler.Invoke(this.tv, new MouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta), true);
            }
        } 

        private void tv_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            // Each expansion reloads the node's children, so a folder's contents are read again
            // every time it is opened. Group roots have no TDisques tag and are skipped.
            if (e.Action == TreeViewAction.Expand)
            {
                TDisques d = e.Node.Tag as TDisques;
                if (d != null)
                {
                    LoadNode(e.Node, d);
                }
            }
        }        

        #endregion

        //##################################################################
        //                          Drag n drop
        //##################################################################

        private void lv_MouseDown(object sender, MouseEventArgs e)
        {
            if (mouseClickHandler != null)
            {
                mouseClickHandler.Invoke(this.tv, e, false);
            }
        }

        private void lv_DragDrop(object sender, DragEventArgs e)
        {
            // Only file-drop payloads are handled; other formats are ignored here.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] drops = ((string[])e.Data.GetData(DataFormats.FileDrop));

                TreeNode item = null;
                // Drop coordinates are screen-based; converting them to client coordinates finds
                // the node under the cursor.
                Point cp = this.tv.PointToClient(new Point(e.X, e.Y));
                item = this.tv.GetNodeAt(cp.X, cp.Y);

                // Dropping on empty space or on a group root adds each dropped directory as a
                // bookmark; dropped files are ignored. The whole tree is rebuilt with masked
                // volumes hidden, but only when FavorisAdd returns true.
                if (item == null || item.Tag == null)
                {
                    // c est une forme de drag on sortant d un groupe
                    foreach (string d in drops)
                    {
                        if (Directory.Exists(d))
                        {
                            DirectoryInfo di = new DirectoryInfo(d);
                            if (_param.FavorisAdd(di.Name, di.FullName))
                            {
                                ListAff(false);
                            }
                            di = null;
                        }
                    }
                }
                else
                {
                    TDisques disque = (TDisques)item.Tag;
                    // Only drive and bookmark nodes accept a paste. Subfolders created by LoadNode
                    // are typed Disque, so dropping on one pastes into that folder.
                    if (disque._type != (int)CDisques.TTypeDisques.Disque && disque._type != (int)CDisques.TTypeDisques.Favoris)
                    {
                        return;
                    }
                    // The shared copy list is emptied first, so any earlier copy or cut content is
                    // discarded by a drop.
                    _copy.Clear();
                    foreach (string d in drops)
                    {
                        _copy.Add(d);
                    }
                    // Shift held at drop time turns the operation into a move, which matches the
                    // Move effect shown during the drag.
                    _copy._cut = (Control.ModifierKeys & Keys.Shift) == 0 ? false : true;
                    if (_copy.Count() > 0)
                    {
                        _copy.Paste(disque._path, false);
                    }

                }

                drops = null;
            }
        }

        private void lv_DragOver(object sender, DragEventArgs e)
        {
            // Re-evaluated on every drag movement, so pressing or releasing Shift mid-drag
            // switches between Copy and Move.
            if ((Control.ModifierKeys & Keys.Shift) != 0)
            {
                e.Effect = DragDropEffects.Move;
            }
            else
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        private void lv_DragEnter(object sender, DragEventArgs e)
        {
            // Entering with a non-file payload shows the no-drop cursor.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                if ((Control.ModifierKeys & Keys.Shift) != 0)
                {
                    e.Effect = DragDropEffects.Move;
                }
                else
                {
                    e.Effect = DragDropEffects.Copy;
                }
            }
            else
            { e.Effect = DragDropEffects.None; }

        }


        //##################################################################
        //                          Listing
        //##################################################################               

        private void LoadNode(TreeNode node, TDisques disque)
        {
            // Placeholders and group roots carry no TDisques, so their children are left
            // untouched.
            if (disque == null)
            {
                return;
            }

            // Clearing first removes the "*" placeholder or any stale children, so the node always
            // reflects the current disk state.
            node.Nodes.Clear();

            if (disque._type == (int)CDisques.TTypeDisques.Ftp)
            {
                this.LoadFtpNode(node, disque);
                return;
            }
            else
            {
                // An empty path, such as the "Parcourir" network entry, leaves the node empty.
                if (disque._path.Length == 0)
                    return;
            }

            try
            {
                // One file-info object is reused for every subfolder.
                DravolixFileInfo fi = new DravolixFileInfo();
                Color color = Color.Black;
                bool aff = true;
                int nb = 0;
                // Only directories are listed, in the order GetDirectories returns them. Files
                // never appear in this tree.
                foreach (string d in Directory.GetDirectories(disque._path))
                {
                    fi.PopulateInfo(d);
                    string attrib = fi.GetInfo(DravolixFileInfo.InfoFic.Attributs);
                    // The attribute string decides through the ref arguments whether the folder is
                    // shown and in which text color.
                    _param.GetColorFromAttributes(attrib, true, ref color, ref aff);
                    if (aff)
                    {
                        // Subfolders are typed Disque with their full path. Drops, expansion and
                        // SetPath matching all rely on that path. The -9 icon gives every
                        // subfolder the icon of the application's startup folder.
                        TDisques sd = new TDisques((int)CDisques.TTypeDisques.Disque, d);
                        TreeNode n1 = this.AddToList(Path.GetFileName(d), sd, Color.Transparent, -9, node);
                        n1.ForeColor = color;
                        // The "*" child has no tag and icon -1, so no icon branch applies. It only
                        // makes the expand glyph appear until the folder is actually read.
                        this.AddToList("*", null, Color.Transparent, -1, n1);
                        nb++;
                    }
                }
            }
            catch (Exception e)
            {
                // Errors such as access denied are shown in a message box. Subfolders added before
                // the failure remain in the tree.
                MessageBox.Show(e.Message, "MyFinder", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

        }

        private void LoadFtpNode(TreeNode node, TDisques disque)
        {
            if (disque == null)
            {
                return;
            }

            node.Nodes.Clear();

            try
            {
                // ConnectFtp may prompt for a password. If it fails, the node stays empty because
                // its placeholder was already cleared.
                if (this.ConnectFtp(node))
                {
                    foreach (FtpFileInfo d in this.ftp.ftpGetList2(disque._path))
                    {
                        if (d.isDir)
                        {
                            string nom = d.nom;
                            // Each remote subfolder shares its parent's CParamFtp reference, so
                            // ConnectFtp sees the same connection and reuses the logged-in
                            // session.
                            TDisques sd = new TDisques((int)CDisques.TTypeDisques.Ftp, disque._ftp);
                            sd._path = d.cheminComplet;
                            TreeNode n1 = this.AddToList(nom, sd, Color.Transparent, -9, node);
                            this.AddToList("*", null, Color.Transparent, -1, n1);
                        }
                    }
                }
            }
            catch { }
        }


        /// <summary>
        /// Matches AddToList's signature so the method can re-invoke itself on the tree's thread.
        /// </summary>
        public delegate TreeNode AddToListCallback(string label, TDisques disque, Color backcolor, int iconIndex, TreeNode node);

        public TreeNode AddToList(string label, TDisques disque, Color backcolor, int iconIndex, TreeNode parent)
        {
            // A call from the worker thread re-enters this method synchronously on the UI thread
            // and returns the created node, so the caller can add children to it at once.
            if (this.tv.InvokeRequired)
            {
                AddToListCallback d = new AddToListCallback(AddToList);
                return (TreeNode)this.tv.Invoke(d, new object[] { label, disque, backcolor, iconIndex, parent });
            }

            // -999 means the icon comes from the entry's own path, e.g. the shell icon of "C:\".
            // This case needs a non-null disque, and the lookup happens even when icons are turned
            // off.
            if (iconIndex == -999)
            {
                iconIndex = this._iconeList.GetIcon(disque._path, DravolixFileInfoIcon.IconSize.Small, false, false, 0, 0, true);
            }

            TreeNode item = new TreeNode();
            item.Text = label;
            item.Tag = disque;
            // When icons are turned off, no image index is set at all.
            if (this._param.LvIconeAff)
            {
                // Negative sentinels: -1 uses the entry's path, or nothing when there is no
                // disque. -2 to -6 use the named group icons, and -9 uses the startup-folder icon.
                // Any other negative value keeps the default.
                if (iconIndex >= 0)
                {
                    item.ImageIndex = iconIndex;
                }
                else if (iconIndex == -1 && disque != null)
                {
                    item.ImageIndex = this._iconeList.GetIcon(disque._path, DravolixFileInfoIcon.IconSize.Small, false, false, 0, 0, true);
                }
                else if (iconIndex == -2)
                {
                    item.ImageIndex = this._iconeList.GetIcon("**MYCOMPUTER**", DravolixFileInfoIcon.IconSize.Small, true);
                }
                else if (iconIndex == -3)
                {
                    item.ImageIndex = this._iconeList.GetIcon(":ftp:", DravolixFileInfoIcon.IconSize.Small, true);
                }
                else if (iconIndex == -4)
                {
                    item.ImageIndex = this._iconeList.GetIcon(":bookmark:", DravolixFileInfoIcon.IconSize.Small, true);
                }
                else if (iconIndex == -5)
                {
                    item.ImageIndex = this._iconeList.GetIcon(":plugin:", DravolixFileInfoIcon.IconSize.Small, true);
                }
                else if (iconIndex == -6)
                {
                    item.ImageIndex = this._iconeList.GetIcon(":network:", DravolixFileInfoIcon.IconSize.Small, true);
                }
                else if (iconIndex == -9)
                {
                    item.ImageIndex = this._iconeList.GetIcon(Application.StartupPath, DravolixFileInfoIcon.IconSize.Small, true);
                }

                // The selected image equals the normal one, so a node's icon does not change when
                // it is selected.
                item.SelectedImageIndex = item.ImageIndex;
            }
            // Transparent means inherit the tree's background. Drive nodes may pass the color
            // chosen by EspaceFaible instead.
            if (backcolor != Color.Transparent)
            {
                item.BackColor = backcolor;
            }
            else
            {
                item.BackColor = tv.BackColor;
            }
            if (disque != null)
            {
                // Each MobileDevice entry overwrites this field, so only the most recent one is
                // tracked.
                if (disque._type == (int)CDisques.TTypeDisques.MobileDevice)
                {
                    this.itemMobile = item;
                }
            }
            // A null parent creates a root, which is how the five groups are added.
            if (parent == null)
            {
                this.tv.Nodes.Add(item);
            }
            else
            {
                parent.Nodes.Add(item);
            }
            return item;
        }

        /// <summary>
        /// Runs after DoWork even when it returned early or swallowed an exception, so EndUpdate
        /// always balances the BeginUpdate in ListAff. Only the drive and bookmark groups are
        /// expanded; the FTP, plugin and network groups start collapsed.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (nodePosteTravail != null)
            {
                nodePosteTravail.Expand();
            }

            if ( nodeFavoris != null)
            {
                nodeFavoris.Expand();
            }

            this.tv.EndUpdate();
            
        }

        /// <summary>
        /// Runs on a pool thread. All tree changes go through the Invoke-marshalling helpers, and
        /// GetSmallIcon uses SurLeFilDe.
        /// </summary>
        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                double totalFreeSpaceSeuil = 0.0;
                double totalFreeSpace = 0.0;
                string format = "";

                bool showAll;
                // The argument comes from ListAff; without one, every volume is shown, including
                // masked ones.
                if (e != null && e.Argument != null)
                {
                    showAll = (bool)e.Argument;
                }
                else
                {
                    showAll = true;
                }

                // The tree is emptied and the five roots are recreated in display order. The
                // fields then point at the new roots.
                ClearList();
                nodePosteTravail = AddToList(_param._trad.Get("labFolderGroupDrive"), null, Color.Transparent, -2, null );
                nodeFavoris = AddToList(_param._trad.Get("labFolderGroupBookmark"), null, Color.Transparent, -4, null);
                nodeFtp = AddToList(_param._trad.Get("labFolderGroupFtp"), null, Color.Transparent, -3, null);
                nodePlugin = AddToList(_param._trad.Get("labFolderGroupPlugin"), null, Color.Transparent, -5, null);
                nodeReseau = AddToList(_param._trad.Get("labFolderGroupReseau"), null, Color.Transparent, -6, null);


                int id2;
                Color backcolor;

                // Roots come back in the form "C:\", which is also the path stored in each drive's
                // TDisques.
                string[] aDrive = System.IO.Directory.GetLogicalDrives();

                CWinApi.TVolInfo lpMyInfo = new CWinApi.TVolInfo();

                foreach (string l in aDrive)
                {
                    backcolor = Color.Transparent;

                    // Volumes listed in _lVolumeMasque are skipped unless showAll is set.
                    if (_param._lVolumeMasque.IndexOf(l) < 0 || showAll)
                    {
                        string volumelabel = "";
                        bool nv = false;
                        try
                        {
                            // The A and B drive letters skip the volume query, so they get no
                            // label and no space colour, but they still get a node.
                            if (l != "A:\\" && l != "B:\\")
                            {
                                lpMyInfo.lecteur = l;
                                nv = CWinApi.GetDiskAllInfos(ref lpMyInfo);
                                if (nv)
                                {
                                    volumelabel = lpMyInfo.volumeName;
                                    // Available bytes and total size are passed with the alert
                                    // percentage to EspaceFaible, which picks the background
                                    // color.
                                    totalFreeSpace = lpMyInfo.lpFreeBytesAvailable;
                                    totalFreeSpaceSeuil = lpMyInfo.lpTotalNumberOfBytes;
                                    format = lpMyInfo.format;

                                    // si mode cd ou dvd, pas d alerte
                                    if (format != "CDFS" && format != "UDF") 
                                    {
                                        backcolor = this.EspaceFaible(this._param.disqueAlertePercent, totalFreeSpace, totalFreeSpaceSeuil);
                                    }
                                }
                            }

                            // -999 makes the node's icon come from the drive path itself.
                            id2 = -999;
                            // FormatLabelVolume combines the user's label format, the volume name
                            // and the letter. The volume name is empty when the query was skipped
                            // or failed.
                            TreeNode n1 = this.AddToList(CDisquesAbstract.FormatLabelVolume(_param.formatVolume, volumelabel, l), new TDisques((int)CDisques.TTypeDisques.Disque, l), 
                                backcolor, id2, nodePosteTravail);
                            AddToList("*", null, Color.Transparent, -1, n1);
                        }
                        catch { }
                    }
                }

                // The mobile device icon is looked up through GetSmallIcon.
                id2 = GetSmallIcon(":pda2:");
                // The mobile entry has no placeholder, and tv_AfterSelect never loads it, so it
                // never shows children.
                this.AddToList(_param._trad.Get("mgAppareilMobile"), new TDisques((int)CDisques.TTypeDisques.MobileDevice, @"\"), Color.Transparent, id2, nodePosteTravail);
                string disqueTemp;
                string disquePathTemp;
                int id;

                // bookmark
                for (int i = 0; i < _param._lFav.Count; i++)
                {
                    disqueTemp = _param._lFav[i].ToString();
                    disquePathTemp = _param._lFavPath[i].ToString();
                    this.AddToList(disqueTemp, new TDisques((int)CDisques.TTypeDisques.Favoris, disquePathTemp), Color.Transparent, -999, nodeFavoris);
                    if (e.Cancel)
                    { return; }
                }

                // ftp
                foreach (CParamFtp ftpItem in _param._lftp)
                {
                    // FTP entries carry their CParamFtp and no placeholder; they are loaded when
                    // first selected.
                    this.AddToList(ftpItem.nom, new TDisques((int)CDisques.TTypeDisques.Ftp, ftpItem), Color.Transparent, -3, nodeFtp);
                    if (e.Cancel)
                    { return; }
                }

                // Network browse entry with an empty path, which LoadNode leaves empty.
                this.AddToList("Parcourir", new TDisques((int)CDisques.TTypeDisques.Reseau, ""), Color.Transparent, -6, nodeReseau);
                if (this._param.loadFavoritesAtStartup)
                {
                    // When loadFavoritesAtStartup is set, domain-level disk resources are
                    // enumerated and each named one gets an entry. Backslashes are stripped from
                    // the label only, so "\\SERVER" is shown as "SERVER".
                    ServerEnum fir = new ServerEnum(null, (ResourceScope.RESOURCE_CONTEXT), (ResourceType.RESOURCETYPE_DISK), (ResourceUsage.RESOURCEUSAGE_ALL), ResourceDisplayType.RESOURCEDISPLAYTYPE_DOMAIN);
                    foreach (ServerEnum.NETRESOURCE it in fir)
                    {
                        if (!string.IsNullOrEmpty(it.lpRemoteName))
                        {
                            this.AddToList(it.lpRemoteName.Replace(@"\", ""), new TDisques((int)CDisques.TTypeDisques.Reseau, it), Color.Transparent, -6, nodeReseau);
                        }
                    }
                }

                for (int i = 0; i < _param._lpluginsDrive.Count; i++)
                {
                    IDravolixPluginDriveList pl = (IDravolixPluginDriveList)_param._lpluginsDrive[i];
                    // Each plugin's icon is registered under ":plugin_" + Name + ":" and the
                    // returned index is used directly for its node.
                    id = this.AddIcon(":plugin_" + pl.Name + ":", pl.GetIcon());
                    this.AddToList(pl.Name, new TDisques((int)CDisques.TTypeDisques.Plugin, pl), Color.Transparent, id, nodePlugin);
                }

                Cursor.Current = Cursors.Default;
            }
            catch { }
        }

        private int GetSmallIcon(string name)
        {
            // The icon lookup is wrapped in a delegate and passed with the tree to SurLeFilDe.
            return SurLeFilDe(this.tv, delegate { return this._iconeList.GetIcon(name, DravolixFileInfoIcon.IconSize.Small, true); });
        }

        public delegate int AddIconCallback(string name, Image icon);

        /// <summary>
        /// Adds an image to the shared icon list on the tree's thread and returns its index.
        /// </summary>
        private int AddIcon(string name, Image icon)
        {
            if (this.tv.InvokeRequired)
            {
                AddIconCallback d = new AddIconCallback(AddIcon);
                return (int)this.tv.Invoke(d, new object[] { name, icon });
            }
            return this._iconeList.AddIcon(icon, name);
        }

        /// <summary>
        /// Selects the node for a path. It builds the path and all its ancestors, then walks from
        /// the root downward. Example: "C:\Data\Docs" gives ["C:\Data\Docs", "C:\Data", "C:\"],
        /// because GetDirectoryName("C:\") returns null. The walk starts from "C:\" among the
        /// drives.
        /// </summary>
        private void SetPath(string path)
        {
            List<string> aPath = new List<string>();
            string d = path;
            bool posteAnimation = false;
            
            aPath.Add(d);

            while ((d = Path.GetDirectoryName(d)) != null)
            {
                aPath.Add(d);
            }

            TreeNode n = null;
            // Before the first build the tree is empty and nothing happens.
            if (tv.Nodes.Count > 0)
            {
                for (int i = aPath.Count - 1; i >= 0; i--)
                {
                    if (i == (aPath.Count - 1))
                    {
                        // The root is matched against drive nodes only. Each match below is
                        // searched among the children that the previous Expand just loaded.
                        n = SearchNode(aPath[i].ToString());
                    }
                    else
                    {
                        n = SearchNode(n, aPath[i].ToString());
                    }
                    if (n != null)
                    {
                        if (n.Tag != null)
                        {
                            if (posteAnimation)
                            {
                                nodePosteTravail.Collapse(false);
                                posteAnimation = false;
                            }
                            // Expand fires BeforeExpand, which reloads the node's children from
                            // disk so the next level can be found. After a miss, n stays null for
                            // every deeper level.
                            n.Expand();
                        }
                    }
                }

                if (n != null)
                {
                    n.Expand();
                    n.EnsureVisible();
                    // Setting SelectedNode raises AfterSelect synchronously. The flag stops that
                    // handler from reloading the node or reporting a click back to the caller.
                    this.canSelectItem = false;
                    this.tv.SelectedNode = n;
                    this.canSelectItem = true;
                }
            }
        }

        /// <summary>
        /// Looks only at the direct children of the drive group. The comparison is an exact string
        /// match, so a missing trailing separator or a different letter case finds nothing.
        /// </summary>
        private TreeNode SearchNode(string path)
        {
            foreach (TreeNode n in this.nodePosteTravail.Nodes)
            {
                if (n.Tag != null)
                {
                    TDisques d = (TDisques)n.Tag;
                    if (d._path == path)
                    {
                        return n;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Exact path match among a node's direct children. A null parent returns null, so one miss
        /// carries down through the remaining levels.
        /// </summary>
        private TreeNode SearchNode(TreeNode nodeParent, string path)
        {
            TreeNode n = null;
            if (nodeParent == null)
            {
                return null;
            }

            foreach (TreeNode n2 in nodeParent.Nodes)
            {
                if (n2.Tag != null)
                {
                    TDisques d = (TDisques)n2.Tag;
                    if (d._path == path)
                    {
                        return n2;
                    }
                }
            }
            return n;
        }

        /// <summary>
        /// Reuses the open session when the node's CParamFtp is the one last logged in; otherwise
        /// it logs in again. Exceptions yield false.
        /// </summary>
        private bool ConnectFtp(TreeNode node)
        {
            bool connected = false;
            TDisques d = node.Tag as TDisques;
            if (d != null && d._type == (int)CDisques.TTypeDisques.Ftp)
            {
                if (this.lastFtpConnection == d._ftp)
                {
                    connected = true;
                }
                else
                {
                    // Cleared before the attempt, so a failed login forces a new attempt next
                    // time.
                    this.lastFtpConnection = null;
                    try
                    {
                        // With no stored password the user is asked for one. If the dialog is
                        // cancelled, motdepassetemp keeps its previous value and the login is
                        // still attempted.
                        if (string.IsNullOrEmpty(d._ftp.motdepasse))
                        {
                            FInputDialog f = new FInputDialog(this._param._trad.Get("password"), this._param._trad.Get("labFolderGroupFtp"), "");
                            if (f.ShowDialog() == DialogResult.OK)
                            {
                                d._ftp.motdepassetemp = f._text;
                            }
                        }
                        else
                        {
                            d._ftp.motdepassetemp = d._ftp.motdepasse;
                        }
                        // A new session object replaces the previous one whether or not the login
                        // succeeds.
                        this.ftp = new DravolixFtp(d._ftp.serveur, d._ftp.login, d._ftp.motdepassetemp, d._ftp.enableSSL, d._ftp.modePassif);
                        if (this.ftp.ftpLogin())
                        {
                            this.lastFtpConnection = d._ftp;
                            connected = true;
                        }
                    }
                    catch { }
                }
            }
            return connected;
        }

        /// <summary>
        /// Rebuilds only the bookmark group from _lFav and _lFavPath. It needs a completed build,
        /// since nodeFavoris is created by Worker_DoWork.
        /// </summary>
        public override void RefreshBookmark()
        {
            nodeFavoris.Nodes.Clear();
            for (int i = 0; i < this._param._lFav.Count; i++)
            {
                string disqueTemp = this._param._lFav[i].ToString();
                string disquePathTemp = this._param._lFavPath[i].ToString();
                AddToList(disqueTemp, new TDisques((int)CDisques.TTypeDisques.Favoris, disquePathTemp), Color.Transparent, -999, nodeFavoris);
            }
        }

        /// <summary>
        /// Retorune le device suivant
        /// </summary>
        /// <returns></returns>
        public override TDisques GetNextDrive()
        {
            // Climbs from the selection to its level-1 ancestor, then takes the next sibling.
            // Example: with "C:\Data" selected, it climbs to "C:\". If "D:\" follows, that node is
            // selected and null is returned. A non-drive sibling such as the mobile entry is
            // returned without being selected.
            TDisques t = null;

            if (this.tv.SelectedNode != null)
            {
                TreeNode n = this.tv.SelectedNode;
                while (n.Level != 1 && n.Parent != null)
                {
                    n = n.Parent;
                }
                n = n.NextNode;
                if (n != null && n.Tag != null)
                {
                    t = (TDisques)n.Tag;
                    if (t._type == (int)CDisques.TTypeDisques.Disque)
                    {
                        this.tv.SelectedNode = n;
                        return null;
                    }
                }
            }
            return t;
        }
        /// <summary>
        /// Retourne le device précédent
        /// </summary>
        /// <returns></returns>
        public override TDisques GetPreviousDrive()
        {
            // Mirrors GetNextDrive with the previous sibling. A drive sibling is selected and also
            // returned. A group root, or a sibling with no tag, gives null.
            TDisques t = null;
            if (this.tv.SelectedNode != null)
            {
                TreeNode n = this.tv.SelectedNode;
                while (n.Level != 1 && n.Parent != null)
                {
                    n = n.Parent;
                }
                n = n.PrevNode;
                if (n != null && n.Tag != null)
                {
                    t = (TDisques)n.Tag;
                    if (t._type == (int)CDisques.TTypeDisques.Disque)
                    {
                        this.tv.SelectedNode = n;
                    }
                }
            }
            return t;
        }

        /// <summary>
        /// Retourne l'element bookmark en fonction de son index
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public override TDisques GetBookmarkByIndex(int index)
        {
            // Zero-based position among the bookmark group's direct children; every child is
            // counted. A negative or too-large index returns null.
            int nb = 0;
            foreach (TreeNode n in this.nodeFavoris.Nodes)
            {
                TDisques sd = (TDisques)n.Tag;
                if (sd._type == (int)CDisques.TTypeDisques.Favoris)
                {
                    if (nb == index)
                    {
                        return sd;
                    }
                }
                nb++;
            }
            return null;
        }


        /// <summary>
        /// Evenement de changement de volume
        /// </summary>
        /// <param name="drive"></param>
        /// <param name="add"></param>
        public override void UpdateList(List<string> drive, bool add)
        {
            // Does nothing before the first build, when the drive group does not exist yet.
            if (this.nodePosteTravail != null)
            {
                if (!add)
                {

                    // Removal compares each drive node's path with the given strings exactly, e.g.
                    // "E:\". The i-- after Remove keeps the node that moves into the freed index
                    // from being skipped.
                    for (int i = 0; i < this.nodePosteTravail.Nodes.Count; i++)
                    {
                        TDisques disque = this.nodePosteTravail.Nodes[i].Tag as TDisques;
                        if (disque != null && drive.Contains(disque._path))
                        {
                            nodePosteTravail.Nodes[i].Remove();
                            i--;
                        }
                    }
                    return;
                }

                // sinon nv volume
                CWinApi.TVolInfo lpMyInfo = new CWinApi.TVolInfo();

                // New drives are appended after the existing entries, including the mobile device.
                // Masking is not applied and no low-space color is computed.
                foreach (string d in drive)
                {
                    int id = this._iconeList.GetIcon(d, DravolixFileInfoIcon.IconSize.Small, false, false, 0, 0, true);
                    string volumelabel = "";
                    bool nv = false;
                    try
                    {
                        if (d != "A:\\" && d != "B:\\")
                        {
                            lpMyInfo.lecteur = d;
                            nv = CWinApi.GetDiskAllInfos(ref lpMyInfo);
                            if (nv)
                            {
                                volumelabel = lpMyInfo.volumeName;
                            }
                        }
                    }
                    catch { }

                    TreeNode n1 = this.AddToList(CDisquesAbstract.FormatLabelVolume(_param.formatVolume, volumelabel, d), new TDisques((int)CDisques.TTypeDisques.Disque, d), Color.Transparent, id, nodePosteTravail);
                    AddToList("*", null, Color.Transparent, -1, n1);
                }
            }
        }


        /// <summary>
        /// Affichage de la liste (poste ; fav ; ftp)
        /// </summary>
        ///  <param name="showAll">Affiche les disques qui ont ete masqués</param>
        public override void ListAff(bool showAll)
        {
            // While a build is running, the request is dropped, not queued. BeginUpdate here is
            // ended by the completion handler.
            if (!worker.IsBusy)
            {
                this.tv.BeginUpdate();
                this.worker.RunWorkerAsync(showAll);
            }
        }

        /// <summary>
        /// Vide la liste
        /// </summary>
        public override void ClearList()
        {
            // Called from the worker, so it re-enters itself on the UI thread.
            if (tv.InvokeRequired)
            {
                CDisquesList.ClearListCallback d = new CDisquesList.ClearListCallback(ClearList);
                tv.Invoke(d);
            }
            else
            {
                tv.Nodes.Clear();
            }
        }


        /// <summary>
        /// Renvoi les disques selectionnes
        /// </summary>
        /// <returns></returns>
        public override List<TDisques> GetItemSelected()
        {
            // The list holds at most one entry. For a group root the entry is null, because the
            // `as` cast yields null.
            List<TDisques> l = new List<TDisques>();

            if (this.tv.SelectedNode != null)
            {
                l.Add(this.tv.SelectedNode.Tag as TDisques);
            }
            return l;

        }

        public override int CountItemSelected()
        {
            if (this.tv.SelectedNode != null)
            {
                return 1;
            }

            return 0;
            
        }

        /// <summary>
        /// met à jour l'icone de l'item mobile
        /// </summary>
        public override void UpdateMobileImageIndex(string icon)
        {
            // Needs a completed build that created the mobile entry; the icon is looked up by name
            // and used for both normal and selected images.
            if (this.tv.InvokeRequired)
            {
                CDisquesList.UpdateMobileImageIndexCallback d = new CDisquesList.UpdateMobileImageIndexCallback(UpdateMobileImageIndex);
                this.tv.Invoke(d, new object[] { icon });
            }
            else
            {
                itemMobile.ImageIndex = itemMobile.SelectedImageIndex = this._iconeList.GetIcon(icon, DravolixFileInfoIcon.IconSize.Small, true);
            }
        }
        /// <summary>
        /// Met à jour le disque en cours dans l'objet treeview
        /// </summary>
        /// <param name="lecteur"></param>
        public override void SelectItem(string lecteur)        
        {
            // Null or empty paths are ignored. Otherwise SetPath runs on the tree's thread.
            if (string.IsNullOrEmpty(lecteur))
            {
                return;
            }

            if (this.tv.InvokeRequired)
            {
                CDisquesList.GetSelectItemCallback d = new CDisquesList.GetSelectItemCallback(SelectItem);
                this.tv.Invoke(d, new object[] { lecteur });
            }
            else
            {
                this.SetPath(lecteur);
            }
        }

        public override Control GetControl()
        {
            return this.tv;
        }

    }
}
