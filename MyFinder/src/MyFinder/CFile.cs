using IxlaTra.Fichier;
using MyFinder.interfaces;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace MyFinder
{
    /// <summary>
    /// Backend of the disk tabs: one folder shown through a virtual ListView, as CFileAplat does
    /// for a flattened tree. fileCache holds one entry per row in display order, fileItemCache the
    /// ListViewItem built for each path, and the watcher keeps both in step with the folder.
    /// </summary>
    public class CFile : CFilesystem
    {
        private DelegateListviewUpdated evntListviewUpdated;
        private DelegateSetPath evntSetPath;
        protected FileSystemWatcher _spy;

        public override event DelegateListviewUpdated ListviewUpdated
        {
            add { evntListviewUpdated += value; }
            remove { evntListviewUpdated -= value; }
        }
        public override event DelegateSetPath EventSetPath
        {
            add { evntSetPath += value; }
            remove { evntSetPath -= value; }
        }
        private DravolixFileInfo finfo = new DravolixFileInfo();
        private List<TFIC> fileCache = new List<TFIC>();
        private Hashtable fileItemCache = new Hashtable();

        /// <summary>
        /// Constructeur avec param
        /// </summary>
        public CFile(CStat stat, DravolixFileInfoIcon iconListSmall, DravolixFileInfoIcon iconListLarge
            , CListCol lcol, CParam param, CFileCopy copy, CList clist, CApercuEx apercu)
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
            // Rows come only from Listview_RetrieveVirtualItem, so VirtualListSize must always
            // equal fileCache.Count.
            _clist.Listview.VirtualMode = true;
            SpyInit();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _spy != null)
            {
                _spy.Dispose();
                _spy = null;
            }
        }

        /// <summary>
        /// Lit le dossier "path" : le ".." puis les dossiers et les fichiers qui passent les
        /// attributs et le filtre. Only names and FileInfo data are read here; the other columns
        /// are filled when a row is first drawn.
        /// </summary>
        public override bool SetPath(string path)
        {
            bool ok = true;
            _clist.Listview.BeginUpdate();
            try
            {
                _clist.SortStop();
                // The size goes to 0 before the caches are cleared so the list never asks for an
                // index the empty cache cannot serve. Mono keeps the selected indices through it,
                // so the selection is cleared first, while the cache still serves them.
                _clist.Listview.SelectedIndices.Clear();
                _clist.Listview.VirtualListSize = 0;
                fileCache.Clear();
                fileItemCache.Clear();
                CreateUpItem(path);
                foreach (string s in Directory.GetDirectories(path))
                    FileAdd(s, true);
                foreach (string s in Directory.GetFiles(path))
                    FileAdd(s, false);
                SpySet(path);
            }
            catch (Exception ex)
            {
                ok = false;
                FMessageBox.Show(_param._trad.Get("ErrorUnknown") + " " + ex.Message, _param.delayMessage, MessageBoxIcon.Error);
            }
            finally
            {
                _clist.SortStart();
                _clist.Listview.VirtualListSize = fileCache.Count;
                _clist.Listview.EndUpdate();
            }
            _clist.RestoreSelection(path);
            if (evntListviewUpdated != null) evntListviewUpdated(_clist.Listview);
            if (evntSetPath != null) evntSetPath(path, false);
            return ok;
        }

        /// <summary>
        /// Ajoute l'élément ".." en tête : il mène au dossier parent, ou au poste de travail
        /// ("**") depuis la racine d'un lecteur.
        /// </summary>
        private void CreateUpItem(string path)
        {
            if (_param._showFolderUp == false) return;
            DirectoryInfo di = new DirectoryInfo(path);
            TFIC up = new TFIC();
            up.dossier = true;
            up.upItem = true;
            up.path = (di.Parent == null) ? "**" : di.Parent.FullName;
            fileCache.Add(up);
        }

        /// <summary>
        /// Adds one entry of the folder at the end of fileCache and counts it. Hidden and system
        /// entries follow CParam's attribute rule; a file, or a folder when the filter also applies
        /// to folders, that fails the filter is left out when hideFilter is set and drawn in
        /// filterColor otherwise. Returns the index, or -1 when the entry is not shown.
        /// </summary>
        private int FileAdd(string path, bool dossier)
        {
            finfo.PopulateInfo(path);
            Color c = Color.Black;
            bool aff = true;
            _param.GetColorFromAttributes(finfo.GetInfo(DravolixFileInfo.InfoFic.Attributs), dossier, ref c, ref aff);
            if (!aff || (_param.hideFilter && IsFiltered(path, dossier)))
                return -1;
            TFIC fic = new TFIC(new FileInfo(path));
            if (dossier)
            {
                if (_param.userFolderSizeCache)
                    fic.taille = Math.Max(0, FMain.folderSizeCache.Get(path));
                _stat.StatDirAdd(fic.taille);
            }
            else
                _stat.StatFicAdd(fic.taille);
            fileCache.Add(fic);
            return fileCache.Count - 1;
        }

        private bool IsFiltered(string path, bool dossier)
        {
            return (!dossier || _clist.GetFiltreDossier()) && !_clist.TestFilter(Path.GetFileName(path));
        }

        #region evenement

        /// <summary>
        /// Typing a name searches from StartIndex to the end, then once more from the top; the ".."
        /// row is never matched and e.Index stays -1 when no name starts with the text.
        /// </summary>
        public void Listview_SearchForVirtualItem(object sender, SearchForVirtualItemEventArgs e)
        {
            int index0 = (e.StartIndex >= fileCache.Count || e.StartIndex < 0) ? 0 : e.StartIndex;
            for (int n = 0; n < fileCache.Count; n++)
            {
                TFIC fic = fileCache[(index0 + n) % fileCache.Count];
                if (!fic.upItem && Path.GetFileName(fic.path).StartsWith(e.Text, StringComparison.CurrentCultureIgnoreCase))
                {
                    e.Index = (index0 + n) % fileCache.Count;
                    return;
                }
            }
        }

        public void Listview_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            if (e.ItemIndex >= 0 && e.ItemIndex < fileCache.Count)
            {
                TFIC fic = fileCache[e.ItemIndex];
                // Items are built on first request and then served from the cache until the
                // watcher or a new listing drops them.
                if (!fileItemCache.ContainsKey(fic.path))
                    fileItemCache.Add(fic.path, GetUpdateListViewItem(fic));
                e.Item = fileItemCache[fic.path] as ListViewItem;
            }
        }

        private ListViewItem GetUpdateListViewItem(TFIC fic)
        {
            ListViewItem liItem = new ListViewItem();
            _clist.SubitemCreate(liItem);
            liItem.Tag = fic;
            if (fic.upItem)
            {
                liItem.Text = "..";
                SetIcon(liItem, Application.StartupPath);
                return liItem;
            }
            finfo.PopulateInfo(fic.path);
            string attrs = finfo.GetInfo(DravolixFileInfo.InfoFic.Attributs);
            Color c = Color.Black;
            bool aff = true;
            _param.GetColorFromAttributes(attrs, fic.dossier, ref c, ref aff);
            liItem.ForeColor = IsFiltered(fic.path, fic.dossier) ? _param.filterColor : c;
            // fic.ext keeps the dot in upper case; this lower-case copy drives the colour and the
            // type.
            string ext = fic.ext.ToLower(CultureInfo.CurrentCulture);
            if (ext.Length > 0)
                liItem.BackColor = _param.ExtColorGetFromExt(ext);

            // Icon choice as in the flat list: read-only entries, EXE, ICO, preview mode and
            // pictures get an icon per path, other folders share one, other files one per
            // extension.
            if (attrs.IndexOf("R") >= 0 || fic.ext == ".EXE" || fic.ext == ".ICO" || _clist.GetApercuMode()
                || (!fic.dossier && _param._iconeImage && _param.extPicture.Contains(fic.ext)))
                SetIcon(liItem, fic.path);
            else if (fic.dossier)
                SetIcon(liItem, Application.StartupPath);
            else
                SetIcon(liItem, "*" + ext);

            for (int i = 0; i < _clist.Listview.Columns.Count; i++)
            {
                try
                {
                    // A column tag may carry a format after "$", e.g. "MODIFDATE$x".
                    string v = _clist.Listview.Columns[i].Tag.ToString();
                    string suite = "";
                    if (v.IndexOf("$") >= 0)
                    {
                        suite = v.Substring(v.IndexOf("$") + 1);
                        v = v.Substring(0, v.IndexOf("$"));
                    }
                    string s;
                    int iColPerso;
                    switch (v)
                    {
                        case "NAME":
                            s = Path.GetFileName(fic.path);
                            break;
                        case "TAILLE":
                            s = (fic.taille == 0 && fic.dossier) ? "" : CConversion.TailleFormat(fic.taille, suite);
                            break;
                        case "TYPE":
                            s = _contentType.GetMIMEType(ext);
                            if (s.Length == 0 && ext.Length > 0)
                                s = _param._trad.Get(fic.dossier ? "mgDossier" : "mgDocument") + " " + ext.Substring(1).ToUpper(CultureInfo.CurrentCulture);
                            break;
                        case "LASTACCESS":
                            s = CConversion.GetDateRelative(fic.daccess, suite, _param);
                            break;
                        case "CREATEDATE":
                            s = CConversion.GetDateRelative(fic.dcreat, suite, _param);
                            break;
                        case "MODIFDATE":
                            s = CConversion.GetDateRelative(fic.dmodif, suite, _param);
                            break;
                        case "ATTRIBS":
                            s = attrs;
                            break;
                        default:
                            // A numeric tag selects a detail column of the shell by index.
                            if (!int.TryParse(v, out iColPerso)) continue;
                            s = finfo.GetInfo(iColPerso);
                            break;
                    }
                    liItem.SubItems[i].Text = s;
                }
                catch { }
            }
            return liItem;
        }

        /// <summary>
        /// valeur is the icon lookup key: a path for an icon of its own, or "*" plus the
        /// extension for a shared one. Preview mode uses the large list at 120 by 120.
        /// </summary>
        private void SetIcon(ListViewItem item, string valeur)
        {
            if (!_param.LvIconeAff) return;
            if (_clist.GetApercuMode())
                item.ImageIndex = _iconListLarge.GetIcon(valeur, DravolixFileInfoIcon.IconSize.User, false, false, 120, 120, true);
            else
                item.ImageIndex = _iconListSmall.GetIcon(valeur, DravolixFileInfoIcon.IconSize.Small, false, false, 0, 0, true);
        }

        #endregion

        #region watch directory
        private void SpyInit()
        {
            _spy = new FileSystemWatcher();
            _spy.Changed += new FileSystemEventHandler(Fct_FileEventChanged);
            _spy.Created += new FileSystemEventHandler(Fct_FileEventChanged);
            _spy.Deleted += new FileSystemEventHandler(Fct_FileEventChanged);
            _spy.Renamed += new RenamedEventHandler(Fct_FileEventRenamed);
        }

        /// <summary>
        /// Only the folder itself is watched. Events are raised on the list view's thread, the
        /// one that edits fileCache.
        /// </summary>
        public void SpySet(string path)
        {
            _spy.EnableRaisingEvents = false;
            _spy.Path = path;
            _spy.IncludeSubdirectories = false;
            _spy.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.Attributes
                | NotifyFilters.Size | NotifyFilters.LastWrite | NotifyFilters.CreationTime;
            _spy.SynchronizingObject = _clist.Listview;
            _spy.EnableRaisingEvents = true;
        }

        private void Fct_FileEventChanged(object sender, FileSystemEventArgs e)
        {
            try
            {
                int i = FindByName(e.FullPath);
                switch (e.ChangeType)
                {
                    case WatcherChangeTypes.Created:
                        // New entries are appended unsorted, as in the flat list.
                        if (i < 0 && FileAdd(e.FullPath, Directory.Exists(e.FullPath)) >= 0)
                            _clist.Listview.VirtualListSize = fileCache.Count;
                        break;
                    case WatcherChangeTypes.Changed:
                        if (i >= 0 && !fileCache[i].dossier)
                        {
                            TFIC fic = new TFIC(new FileInfo(e.FullPath));
                            _stat.StatFicAdd(fic.taille, fileCache[i].taille);
                            fileCache[i] = fic;
                            fileItemCache.Remove(e.FullPath);
                            _clist.Listview.Refresh();
                        }
                        break;
                    case WatcherChangeTypes.Deleted:
                        if (i >= 0)
                            RemoveAt(i);
                        break;
                }
                _stat.TexteGet();
            }
            catch { }
        }

        private void Fct_FileEventRenamed(object sender, RenamedEventArgs e)
        {
            try
            {
                int i = FindByName(e.OldFullPath);
                if (i >= 0)
                {
                    TFIC fic = fileCache[i];
                    fic.ItemPath = e.FullPath;
                    if (!fic.dossier)
                        fic.ext = Path.GetExtension(e.FullPath).ToUpper();
                    fileItemCache.Remove(e.OldFullPath);
                    _clist.Listview.Refresh();
                }
            }
            catch { }
        }

        /// <summary>
        /// Linear, case-insensitive scan; returns the first match or -1.
        /// </summary>
        private int FindByName(string path)
        {
            for (int i = 0; i < fileCache.Count; i++)
            {
                if (!fileCache[i].upItem && string.Compare(fileCache[i].path, path, true) == 0)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Removes row i from the view and from the counts; a selected row also leaves the
        /// selection totals and the selection is cleared.
        /// </summary>
        private void RemoveAt(int i)
        {
            TFIC fic = fileCache[i];
            if (fic.dossier)
                _stat.StatDirDel(fic.taille);
            else
                _stat.StatFicDel(fic.taille);
            if (_clist.Listview.SelectedIndices.Contains(i))
            {
                if (fic.dossier)
                    _stat.StatSelDirDel(fic.taille);
                else
                    _stat.StatSelFicDel(fic.taille);
                _clist.LvSelectNone();
            }
            fileItemCache.Remove(fic.path);
            fileCache.RemoveAt(i);
            // The cache and the virtual size shrink together so row indexes stay valid.
            _clist.Listview.VirtualListSize = fileCache.Count;
            _clist.Listview.Refresh();
        }
        #endregion

        /// <summary>
        /// Pièce jointe glissée depuis un client mail : elle n'a pas de chemin sur le disque, le
        /// nom vient de "FileGroupDescriptor" et le contenu de "FileContents" ; elle est écrite
        /// dans le dossier courant. Only the first file of the drop is read, the one FileContents
        /// gives.
        /// </summary>
        public void CopyFromOutlook(DragEventArgs e)
        {
            try
            {
                // FILEGROUPDESCRIPTORA: a 4-byte count, then 332-byte FILEDESCRIPTORA records whose
                // ANSI cFileName starts at byte 72, so at byte 76 for the first record.
                Stream st = (Stream)e.Data.GetData("FileGroupDescriptor");
                byte[] fgd = new byte[st.Length];
                st.Read(fgd, 0, fgd.Length);
                st.Close();
                int fin = 76;
                while (fin < fgd.Length && fgd[fin] != 0)
                    fin++;
                string nom = Encoding.Default.GetString(fgd, 76, fin - 76);
                MemoryStream ms = (MemoryStream)e.Data.GetData("FileContents", true);
                File.WriteAllBytes(Path.Combine(_clist.GetPathActu(), nom), ms.ToArray());
            }
            catch (Exception ex)
            {
                FMessageBox.Show(_param._trad.Get("ErrorUnknown") + " " + ex.Message, _param.delayMessage, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Removes the row from the view only (filter on the selection); the disk is not touched.
        /// </summary>
        public override void RemoveItem(ListViewItem item)
        {
            int i = fileCache.IndexOf((TFIC)item.Tag);
            if (i >= 0)
                RemoveAt(i);
        }

        public override bool Sort(int colonne, SortOrder sens)
        {
            ListViewVirtualSort sorter = new ListViewVirtualSort(colonne, sens, _param.LvDossierTriIndep, _clist.Listview, _param);
            // Rows are reordered in place; built items are keyed by path, so they stay valid.
            fileCache.Sort(sorter.Sort);
            _clist.Listview.Refresh();
            return true;
        }
    }
}
