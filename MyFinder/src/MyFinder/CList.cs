/*
 * Drives one file-list tab. It owns a ListViewXP, builds a backend (_clist) for the tab type in
 * SetListType, and routes the list view's events either to its own handlers or to that backend.
 * Navigation goes through SetPath, which checks the lock flags, saves the old selection, clears
 * the view, updates history and hands the new path to the backend; RestoreSelection can later
 * reselect the saved names. Selection helpers read paths from each item's TFIC tag and skip the
 * ".." row. Copies and drags fill _param.copySource and copyDestination and start an FCopy, while
 * keys and menu actions act here, are raised through EventOnAction, or are passed to the backend.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;
using static ServerEnum;
using IxlaTra.Fichier;
using IxlaTra.Toolbox;
using IxlaTra.Mobile;
using MyFinder.interfaces;

namespace MyFinder
{
/// <summary>
/// Holds the state of one tab page. The constructor runs InitListView before SetListType because
/// SetListType configures that list view and builds its columns.
/// </summary>
public class CList : object, IDisposable
{
    public const int IconSortAsc = 0;
    public const int IconSortDesc = 1;
    public const int IconSortNone = -1;

    /// <summary>
    /// Created by InitListView and left null for a Plugin tab, which is why Dispose, Focus and
    /// SetListType test Listview for null.
    /// </summary>
    private ListViewXP lv;
    public StatusStrip _sb;
    /// <summary>
    /// Backend for the current tab type, replaced and disposed by SetListType; sorting, renaming,
    /// previews, popups and unhandled actions and keys are delegated to it.
    /// </summary>
    public CFilesystem _clist;
    public CFileList _filelist;
    /// <summary>
    /// Set during bulk selection changes so that lv_SelectedIndexChanged skips its per-item work;
    /// the bulk methods clear it and then call that handler once themselves.
    /// </summary>
    public bool _isListBusy;
    /// <summary>
    /// Navigation locks read by TestVerrou; their property setters also choose the tab icon from
    /// both flags.
    /// </summary>
    public bool _verrouDescendant;
    public bool _verrouAscendant;
    /// <summary>
    /// Maps a folder path to the names selected there, stored as ";a.txt;b.txt;" by SaveSelection
    /// and consumed once by RestoreSelection.
    /// </summary>
    private Hashtable lmemSelectionPath;
    /// <summary>
    /// Index of the column last sorted, set by Sort and reused by SortStart.
    /// </summary>
    private int colonneTrie;
    public TabPage _page;
    protected CListCol _lcol;
    /// <summary>
    /// Visited paths with the newest at index 0, capped at _histoMax entries by HistorAdd.
    /// </summary>
    protected ArrayList _histoPath;
    /// <summary>
    /// Position in _histoPath for back and forward: HistoPrec increases it toward older entries,
    /// HistoNext decreases it toward newer ones.
    /// </summary>
    protected int _histoPos;
    protected ComboBox _cbHisto;
    protected CStat _stat;
    protected CParam _param;
    protected CFileCopy _copy;
    protected CContentType _contentType;
    /// <summary>
    /// Armed by a left press on a list that has a selection; lv_MouseMove starts the drag only once
    /// the pointer leaves _dragRect, and a button release disarms it.
    /// </summary>
    protected bool _isDrag;
    /// <summary>
    /// Preview panel handed to every backend; the digit keys, clicks and the selection handler
    /// drive it.
    /// </summary>
    public CApercuEx apercu;
    protected CParamFtp _paramftp;
    protected bool _filtreDossier;
    /// <summary>
    /// A 20 by 20 square centred on the press point, so small movements while clicking do not start
    /// a drag.
    /// </summary>
    protected Rectangle _dragRect;
    protected ImageList _smallImageList;
    protected ImageList _largeImageList;
    /// <summary>
    /// Wrap the small and large image lists and are handed to every backend; the small one also
    /// supplies the fixed icons added in InitListView.
    /// </summary>
    protected DravolixFileInfoIcon _iconListSmall;
    protected DravolixFileInfoIcon _iconListLarge;
    /// <summary>
    /// Kind flags recomputed from the current selection by lv_SelectedIndexChanged.
    /// </summary>
    public bool isMp3Selected;
    public bool isPictureSelected;
    public bool isArchiveSelected;
    /// <summary>
    /// Set by every SetPath call; once true, the PathStarting setter ignores new values.
    /// </summary>
    public bool hasBeenLoaded;
    /// <summary>
    /// True while a name given through SetOngletNameCustomize overrides the path-derived tab text.
    /// </summary>
    public bool tabRenamed;
    public CFileList.TOnglet _type;
    protected string _path;
    /// <summary>
    /// Defaults to 50; HistorAdd drops the oldest entries beyond it.
    /// </summary>
    protected int _histoMax;
    /// <summary>
    /// Name filter read by TestFilter; "*.*" or an empty filter lets every name through.
    /// </summary>
    protected string _filtres;
    public int widthImage;
    public int heightImage;
    public string pathStarting;

    public delegate void DelegateSetPath(string path);

    /// <summary>
    /// Raised with the current path when the tab gets focus and whenever the backend reports a path
    /// change.
    /// </summary>
    public event CList.DelegateSetPath EventSetPath;

    /// <summary>
    /// Carries menu actions chosen by keys or by the backend, through Send_EventDoAction, to the
    /// handlers outside this tab.
    /// </summary>
    public event DelegateAction EventOnAction;

    // Methods
    public CList(TabPage page, CParam param, CFileCopy copy, ComboBox cb, CFileList.TOnglet type, int tabIndex, CApercuEx apercu , StatusStrip sb, CFileList fl, CParamFtp paramftp)
    {
        this._type = CFileList.TOnglet.Disque;
        this._path = "";
        this._histoMax = 50;
        this._filtres = "*.*";
        this.widthImage = 100;
        this.heightImage = 100;
        this.pathStarting = "";
        this._param = param;
        this._page = page;
        this.apercu = apercu;
        this._cbHisto = cb;
        // CStat holds the counts and sizes shown in the status bar; SetPath and the selection
        // handler feed it.
        this._stat = new CStat(sb, this._param);
        this._histoPath = new ArrayList();
        this._contentType = new CContentType();
        this._type = type;
        this._filelist = fl;
        this._copy = copy;
        this.lmemSelectionPath = new Hashtable();
        // A Plugin tab gets no image lists, no list view and no column list, so Listview stays
        // null for it.
        if (type != CFileList.TOnglet.Plugin)
        {
            this._smallImageList = new ImageList();
            this._largeImageList = new ImageList();
            this._smallImageList.ColorDepth = ColorDepth.Depth32Bit;
            this._largeImageList.ColorDepth = ColorDepth.Depth32Bit;
            // 16-pixel icons serve the details view and 160-pixel images the preview mode, where
            // lv_DrawItem centres them in each cell.
            this._smallImageList.ImageSize = new Size(0x10, 0x10);
            this._largeImageList.ImageSize = new Size(160, 160);
            this._iconListSmall = new DravolixFileInfoIcon(this._smallImageList);
            this._iconListLarge = new DravolixFileInfoIcon(this._largeImageList);
            // InitListView hands the icon holders above to the list view, so it must follow their
            // creation.
            this.InitListView(tabIndex);
            this._lcol = this._param._listCol;
        }
        // Builds the backend for the tab type; it reads apercu and the list view, so it comes
        // last.
        this.SetListType(type, paramftp);
    }
	
    /// <summary>
    /// Path changes reported by the backend are forwarded to this tab's listeners; the historise
    /// flag is not passed on.
    /// </summary>
    protected void _clist_EventSetPath(string path, bool historise)
    {
        if (this.EventSetPath != null)
        {
            this.EventSetPath(path);
        }
    }

    protected void _clist_ListviewUpdated(object sender)
    {
    }

    /// <summary>
    /// Reapplies the display options, empties the columns, then lets the backend add the columns it
    /// keeps for this tab type, keyed by the type's enum name.
    /// </summary>
    public void InitColonne(ListViewXP listview)
    {
        this.LvParamMaj();
        this.Listview.Columns.Clear();
        this._clist.ColumnInit(this._type.ToString());
    }

    /// <summary>
    /// Reapplies the stored column and order without toggling, treating None as Ascending. If the
    /// backend sorts itself (Sort returns true) nothing more happens; otherwise a
    /// ListViewItemComparer is installed and the list view sorts its own items.
    /// </summary>
    public void SortStart()
    {
        SortOrder sorting = (this.Listview.Sorting == SortOrder.None) ? SortOrder.Ascending : this.Listview.Sorting;
        if (!this._clist.Sort(this.colonneTrie, sorting))
        {
            this.Listview.ListViewItemSorter = new ListViewItemComparer(this.colonneTrie, sorting, this._param.LvDossierTriIndep, this.Listview, this._param);
            this.Listview.Sort();
        }
    }

    /// <summary>
    /// Copies the check-box, grid-line, full-row and name-only selection options from _param onto
    /// the list view, so option changes take effect without rebuilding it.
    /// </summary>
    public virtual void LvParamMaj()
    {
        this.Listview.CheckBoxes = this._param.LvSelectionCase;
        this.Listview.GridLines = this._param.LvLigneAffiche;
        this.Listview.FullRowSelect = this._param.LvSelectionLigne;
        this.Listview.SelectOnlyNameFile = this._param.selectOnlyName;
    }

    /// <summary>
    /// Only disk and flat-list backends serve virtual items; for every other tab type these
    /// requests are left untouched.
    /// </summary>
    private void lv_SearchForVirtualItem(object sender, SearchForVirtualItemEventArgs e)
    {
        if (this._type == CFileList.TOnglet.Disque)
        {
            ((CFile) this._clist).Listview_SearchForVirtualItem(sender, e);
        }
        else if (this._type == CFileList.TOnglet.Aplat)
        {
            ((CFileAplat) this._clist).Listview_SearchForVirtualItem(sender, e);
        }
    }

    private void lv_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
    {
        if (this._type == CFileList.TOnglet.Disque)
        {
            ((CFile) this._clist).Listview_RetrieveVirtualItem(sender, e);
        }
        else if (this._type == CFileList.TOnglet.Aplat)
        {
            ((CFileAplat) this._clist).Listview_RetrieveVirtualItem(sender, e);
        }
    }

    /// <summary>
    /// Builds the hover tooltip for disk and flat-list items from the field ids listed in
    /// _param.ltooltips, one line per field that yields a non-empty value.
    /// </summary>
    protected void _lv_ItemMouseHover(object sender, ListViewItemMouseHoverEventArgs e)
    {
        if ((this._type == CFileList.TOnglet.Disque) || (this._type == CFileList.TOnglet.Aplat))
        {
            string path = ((TFIC) e.Item.Tag).path;
            // Drive roots, whose path equals its own root such as "C:\", get no tooltip.
            if (Path.GetPathRoot(path) == path)
            {
                return;
            }
            // The "**" entry is the computer view (SetPath switches to MyComputer on it) and shows
            // a translated label instead.
            if (path == "**")
            {
                e.Item.ToolTipText = this._param._trad.Get("colMyComputer");
                return;
            }
            DravolixFileInfo info = new DravolixFileInfo();
            info.PopulateInfo(path);
            info.folderItemMethod = true;
            string str2 = "";
            for (int i = 0; i < this._param.ltooltips.Count; i++)
            {
                int num2 = this._param.ltooltips[i];
                string infoWithPurge = "";
                // Field id 1 is the size, read as a number and formatted by
                // CConversion.TailleFormat2; every other id is read as text from DravolixFileInfo.
                if (num2 == 1)
                {
                    infoWithPurge = CConversion.TailleFormat2(info.GetInfoDouble(DravolixFileInfo.InfoFic.Size), "DYNAMIQUE");
                }
                else
                {
                    infoWithPurge = info.GetInfo(num2);
                }
                if (!string.IsNullOrEmpty(infoWithPurge))
                {
                    if (str2.Length > 0)
                    {
                        str2 = str2 + "\n";
                    }
                    // An empty label shows the value alone, a label holding %v gets the value in
                    // its place, and any other label is followed by a space and the value; label
                    // "Taille" with value "3" gives "Taille 3".
                    if (this._param.ltooltipsLabel[i].Length == 0)
                    {
                        str2 = str2 + infoWithPurge;
                    }
                    else if (this._param.ltooltipsLabel[i].IndexOf("%v") >= 0)
                    {
                        str2 = str2 + this._param.ltooltipsLabel[i].Replace("%v", infoWithPurge);
                    }
                    else
                    {
                        str2 = str2 + this._param.ltooltipsLabel[i] + " " + infoWithPurge;
                    }
                }
            }
            // The text is assigned only when it differs, ignoring case, from the current tooltip,
            // so hovering over an unchanged item leaves it untouched.
            if (string.Compare(e.Item.ToolTipText, str2, true) != 0)
            {
                e.Item.ToolTipText = str2;
            }
        }
    }

    /// <summary>
    /// A right-click on a column header is ignored while a rename box is open; otherwise the
    /// backend shows its column menu.
    /// </summary>
    protected void _lv_OnColumnContextMenu(int colonneIndex, Point position)
    {
        if (!this.lv.IsEditing)
        {
            this._clist.ShowPopupColumn(colonneIndex, position);
        }
    }

    public void ClearListView()
    {
        // Holds the list view's monitor while clearing, so other code locking on the same list
        // view never sees a half-cleared list; status counters are reset after the lock is
        // released.
        Monitor.Enter(this.Listview);
        // A virtual list is emptied by its backend through VirtualListSize; Mono throws on
        // Items.Clear in virtual mode, where Windows does nothing.
        if (!this.Listview.VirtualMode)
        {
            this.Listview.Items.Clear();
            this.Listview.Groups.Clear();
        }
        Monitor.Exit(this.Listview);
        this._stat.StatClear();
    }

    public void ColumnDelete(int position)
    {
        this.Listview.Columns.RemoveAt(position);
    }

    public void ColumnInsert(int position, string type, string libelle, int largeur, bool refresh)
    {
        // Size and date columns are right-aligned: a type starting with SIZE or TAILLE, or
        // containing DATE anywhere, gets Right and every other type Left.
        if ((type.StartsWith("SIZE") || type.StartsWith("TAILLE")) || (type.IndexOf("DATE") >= 0))
        {
            this.ColumnInsert(position, type, libelle, largeur, refresh, HorizontalAlignment.Right);
        }
        else
        {
            this.ColumnInsert(position, type, libelle, largeur, refresh, HorizontalAlignment.Left);
        }
    }

    public void ColumnInsert(int position, string type, string libelle, int largeur, bool refresh, HorizontalAlignment halign)
    {
        ColumnHeader value = new ColumnHeader();
        value.Text = libelle;
        value.Tag = type;
        value.Width = largeur;
        value.TextAlign = halign;
        // A negative position appends after the last column; with refresh set, RefreshList then
        // reloads the current folder.
        if (position < 0)
        {
            position = this.Listview.Columns.Count;
        }
        this.Listview.Columns.Insert(position, value);
        if (refresh)
        {
            this.RefreshList();
        }
    }
    // destructor
    ~CList()
    {
        // Dispose(false) releases nothing, and Dispose() calls GC.SuppressFinalize so this
        // finalizer does not run after an explicit Dispose.
        this.Dispose(false);
    }
    
    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// With disposing true it releases the list view, both image lists, both icon holders and the
    /// backend, and clears the backend reference so later checks see null.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        // Controls belong to the UI thread: the finalizer (disposing false) leaves them alone.
        if (!disposing)
        {
            return;
        }
        if (this.Listview != null)
        {
            this.Listview.Dispose();
        }
        DravolixToolBox.DisposeImageList(this._smallImageList);
        DravolixToolBox.DisposeImageList(this._largeImageList);
        if (this._iconListSmall != null)
        {
            this._iconListSmall.Dispose();
        }
        if (this._iconListLarge != null)
        {
            this._iconListLarge.Dispose();
        }
        if (this._clist != null)
        {
            // A Zip backend is disposed through its CZip type, every other one through the common
            // backend type.
            if (this._type == CFileList.TOnglet.Zip)
            {
                ((CZip) this._clist).Dispose();
                this._clist = null;
            }
            else
            {
                this._clist.Dispose();
                this._clist = null;
            }
        }
    }

    /// <summary>
    /// A filter starting with "^" is a case-insensitive regular expression. Otherwise ';' separates
    /// wildcard parts, and a part containing '&gt;' excludes. Trace "*.txt;&gt;*.log": "a.txt"
    /// matches the first part and passes; "a.log" fails the first part, matches the exclusion and
    /// the loop ends with false; "a.doc" fails the first part and fails the exclusion, which
    /// returns true.
    /// </summary>
    public bool TestFilter(string nom)
    {
        string filtre = this.GetFiltre();
        if ((filtre.Length == 0) || (filtre == "*.*"))
        {
            return true;
        }
        RegexOptions options = RegexOptions.IgnoreCase;
        if (filtre.StartsWith("^"))
        {
            Regex regex = new Regex(filtre, options);
            if (regex.IsMatch(nom))
            {
                return true;
            }
            return false;
        }
        bool flag = false;
        foreach (string filtrePart in filtre.Split(new char[] { ';' }))
        {
            string str3 = filtrePart;
            // The '>' marker is noted and then removed before the pattern is built from the rest
            // of the part.
            bool flag2 = str3.IndexOf(">") >= 0;
            str3 = str3.Replace(">", "");
            // Regex.Escape turns * and ? into \* and \?, which are swapped for .* and .; the
            // anchors demand a whole-name match, so "*.txt" becomes ^.*\.txt$.
            string pattern = "^" + Regex.Escape(str3).Replace(@"\*", ".*").Replace(@"\?", ".") + "$";
            Regex regex2 = new Regex(pattern, options);
            bool flag3 = regex2.IsMatch(nom);
            if (flag3)
            {
                if (flag2)
                {
                    flag = false;
                    continue;
                }
                return true;
            }
            if (flag2)
            {
                return true;
            }
            flag = false;
        }
        return flag;
    }

    public void SetFiltreDossier(bool filtreDossier)
    {
        this._filtreDossier = filtreDossier;
    }

    public void SetFiltre(string filtre)
    {
        this._filtres = filtre;
    }

    /// <summary>
    /// Writes the name part of each selected path, folders included, one per line into a text file
    /// the user chooses; with an empty selection no dialog opens.
    /// </summary>
    public void EnregistrerSelection()
    {
        ArrayList list = this.GetArrayListOfItemSel(true);
        if (list.Count > 0)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.CheckFileExists = false;
            dialog.DefaultExt = "txt";
            dialog.InitialDirectory = this._path;
            dialog.AddExtension = true;
            dialog.Filter = "Fichiers textes (*.txt)|*.txt|Tous (*.*)|*.*";
            dialog.FilterIndex = 0;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                string fileName = dialog.FileName;
                StreamWriter writer = null;
                try
                {
                    writer = new StreamWriter(fileName, false);
                    foreach (string str2 in list)
                    {
                        writer.WriteLine(Path.GetFileName(str2));
                    }
                    writer.Flush();
                }
                catch (Exception exception)
                {
                    // A failure while opening or writing is shown in a message box with the
                    // exception text, and the finally block disposes the writer in every case.
                    FMessageBox.Show(this._param._trad.Get("ErrorUnknown") + " " + exception.Message, this._param.delayMessage, MessageBoxIcon.Error);
                }
                finally
                {
                    if (writer != null)
                    {
                        writer.Dispose();
                        writer = null;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reads one name per line and selects the items with those exact names; a file written by
    /// EnregistrerSelection holds names in that form, so it restores a saved selection in the same
    /// folder.
    /// </summary>
    public void RestoreSelectionFromFile()
    {
        OpenFileDialog dialog = new OpenFileDialog();
        dialog.CheckFileExists = true;
        dialog.DefaultExt = "txt";
        dialog.InitialDirectory = this._path;
        dialog.AddExtension = true;
        dialog.Filter = "Fichiers textes (*.txt)|*.txt|Tous (*.*)|*.*";
        dialog.FilterIndex = 0;
        if (dialog.ShowDialog() == DialogResult.OK)
        {
            List<string> names = new List<string>();
            using (StreamReader reader = new StreamReader(dialog.FileName))
            {
                // Peek returns -1 at end of file, which ends the loop; blank lines are added as
                // empty names and match nothing.
                while (reader.Peek() >= 0)
                {
                    names.Add(reader.ReadLine());
                }
            }
            this.LvSelectNames(names);
        }
    }

    /// <summary>
    /// Selects exactly the items whose displayed name is in names (case-sensitive), then raises
    /// the selection change that ListViewXP suppresses in virtual mode.
    /// </summary>
    private void LvSelectNames(List<string> names)
    {
        this.LvSelectNone();
        for (int i = 0; i < this.Listview.Items.Count; i++)
        {
            ListViewItem item = this.Listview.Items[i];
            if (names.IndexOf(item.Text) >= 0)
            {
                item.Selected = true;
                item.Focused = true;
            }
        }
        this.lv_SelectedIndexChanged(this.Listview, null);
    }

    public void Focus()
    {
        if (this.Listview != null)
        {
            this.Listview.Focus();
        }
    }

    /// <summary>
    /// Linear scan returning the first item whose displayed text equals nom ignoring case, or null;
    /// in virtual mode each Items[i] read asks the backend for that item.
    /// </summary>
    public ListViewItem FindByName(string nom)
    {
        for (int i = 0; i < this.Listview.Items.Count; i++)
        {
            ListViewItem item = this.Listview.Items[i];
            if (string.Compare(item.Text, nom, true) == 0)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// Compares each tag's full path with nom ignoring case and returns the first hit or null;
    /// every item needs a TFIC tag for the cast and the path read.
    /// </summary>
    public ListViewItem FindByPath(string nom)
    {
        nom = nom.ToLower();
        for (int i = 0; i < this.Listview.Items.Count; i++)
        {
            ListViewItem item = this.Listview.Items[i];
            TFIC tag = (TFIC) item.Tag;
            if (string.Compare(tag.path, nom, true) == 0)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// Keeps only the ".." row and items that are selected or checked, asking the backend to remove
    /// the rest; walking from the last index down means each removal only shifts items already
    /// visited.
    /// </summary>
    public void FiltreWithSelected()
    {
        if (this.Listview.SelectedCount > 0)
        {
            this._isListBusy = true;
            for (int i = this.Listview.Items.Count - 1; i >= 0; i--)
            {
                ListViewItem item = this.Listview.Items[i];
                if ((item.Text != "..") && (!item.Selected && !item.Checked))
                {
                    this._clist.RemoveItem(item);
                }
            }
            this.Listview.Refresh();
            this._isListBusy = false;
        }
    }

    /// <summary>
    /// Returns the extension of the selected items, folders included, or "" as soon as two differ;
    /// the comparison is case-sensitive, so ".JPG" next to ".jpg" gives "".
    /// </summary>
    public string GetExtensionSelWhenSame()
    {
        string extensionWhenSame = "";
        ArrayList arrayListOfItemSel = this.GetArrayListOfItemSel(true);
        foreach (string str2 in arrayListOfItemSel)
        {
            if (extensionWhenSame.Length == 0)
            {
                extensionWhenSame = Path.GetExtension(str2);
            }
            else if (!extensionWhenSame.Equals(Path.GetExtension(str2)))
            {
                return "";
            }
        }
        return extensionWhenSame;
    }

    /// <summary>
    /// Paths of the selected folders, ".." excluded; enumerating selectedItems yields indexes,
    /// which are looked up in Items.
    /// </summary>
    public ArrayList GetArrayListOfFolderSel()
    {
        ArrayList list = new ArrayList();
        foreach (int num in this.Listview.selectedItems)
        {
            ListViewItem item = this.Listview.Items[num];
            if (item.Text != "..")
            {
                TFIC tag = (TFIC) item.Tag;
                if (tag.dossier)
                {
                    list.Add(tag.path);
                }
            }
        }
        return list;
    }

    /// <summary>
    /// A selected folder contributes its own path and a selected file its parent folder; duplicates
    /// are not removed, so two files in one folder add that folder twice.
    /// </summary>
    public ArrayList GetArrayListOfFolderSelWithFile()
    {
        ArrayList list = new ArrayList();
        foreach (int num in this.Listview.selectedItems)
        {
            ListViewItem item = this.Listview.Items[num];
            if (item.Text != "..")
            {
                TFIC tag = (TFIC) item.Tag;
                if (tag.dossier)
                {
                    list.Add(tag.path);
                    continue;
                }
                list.Add(Path.GetDirectoryName(tag.path));
            }
        }
        return list;
    }

    /// <summary>
    /// Paths of every folder in the list, selected or not, with ".." skipped.
    /// </summary>
    public ArrayList GetArrayListOfFolder
    {
        get
        {
            ArrayList list = new ArrayList();
            for (int i = 0; i < this.Listview.Items.Count; i++)
            {
                ListViewItem item = this.Listview.Items[i];
                if (item.Text != "..")
                {
                    TFIC tag = (TFIC) item.Tag;
                    if (tag.dossier)
                    {
                        list.Add(tag.path);
                    }
                }
            }
            return list;
        }
    }

    /// <summary>
    /// Distinct extensions of the selected items, ".." excluded, kept in first-seen order and
    /// compared case-sensitively.
    /// </summary>
    public List<string> GetListOfExtensionSel
    {
        get
        {
            List<string> list = new List<string>();
            foreach (int num in this.Listview.selectedItems)
            {
                ListViewItem item = this.Listview.Items[num];
                if (item.Text != "..")
                {
                    TFIC tag = (TFIC) item.Tag;
                    if (list.IndexOf(tag.ext) < 0)
                    {
                        list.Add(tag.ext);
                    }
                }
            }
            return list;
        }
    }

    /// <summary>
    /// Paths of every item in the list: files always, folders only when dossier is true, ".."
    /// never.
    /// </summary>
    public ArrayList GetArrayListOfItem(bool dossier)
    {
        ArrayList list = new ArrayList();
        for (int i = 0; i < this.Listview.Items.Count; i++)
        {
            ListViewItem item = this.Listview.Items[i];
            if (item.Text != "..")
            {
                TFIC tag = (TFIC) item.Tag;
                if (tag.dossier && (dossier != false))
                {
                    list.Add(tag.path);
                    continue;
                }
                if (!tag.dossier)
                {
                    list.Add(tag.path);
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Displayed names of the selected items with ".." excluded; LvSelectLikeOtherPanel reads this
    /// list from the other panel.
    /// </summary>
    public List<string> GetArrayListOfNameItemSel(bool dossier)
    {
        List<string> list = new List<string>();
        foreach (int num in this.Listview.selectedItems)
        {
            ListViewItem item = this.Listview.Items[num];
            if (item.Text != "..")
            {
                list.Add(item.Text);
            }
        }
        return list;
    }

    /// <summary>
    /// Paths of the selected items: files always, folders only when dossier is true.
    /// EnregistrerSelection, GetExtensionSelWhenSame and the disk drag source use this list.
    /// </summary>
    public ArrayList GetArrayListOfItemSel(bool dossier)
    {
        ArrayList list = new ArrayList();
        foreach (int num in this.Listview.selectedItems)
        {
            ListViewItem item = this.Listview.Items[num];
            if (item.Text != "..")
            {
                TFIC tag = (TFIC) item.Tag;
                if (tag.dossier && (dossier != false))
                {
                    list.Add(tag.path);
                    continue;
                }
                if (!tag.dossier)
                {
                    list.Add(tag.path);
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Same selection rule as GetArrayListOfItemSel, returned as a typed list.
    /// </summary>
    public List<string> GetListOfItemSel(bool dossier)
    {
        List<string> list = new List<string>();
        foreach (int num in this.Listview.selectedItems)
        {
            ListViewItem item = this.Listview.Items[num];
            if (item.Text != "..")
            {
                TFIC tag = (TFIC) item.Tag;
                if (tag.dossier && (dossier != false))
                {
                    list.Add(tag.path);
                    continue;
                }
                if (!tag.dossier)
                {
                    list.Add(tag.path);
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Same selection rule, but each entry is the FTP object's cheminComplet, so every selected tag
    /// must carry an ftpobject.
    /// </summary>
    public ArrayList GetArrayListOfItemSel2(bool dossier)
    {
        ArrayList list = new ArrayList();
        foreach (int num in this.Listview.selectedItems)
        {
            ListViewItem item = this.Listview.Items[num];
            if (item.Text != "..")
            {
                TFIC tag = (TFIC) item.Tag;
                if (tag.dossier && (dossier != false))
                {
                    list.Add(tag.ftpobject.cheminComplet);
                    continue;
                }
                if (!tag.dossier)
                {
                    list.Add(tag.ftpobject.cheminComplet);
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Tags of the selected items, ".." excluded; drags and panel-to-panel copies pass this list as
    /// their copy source.
    /// </summary>
    public ArrayList GetArrayListOfTagItemSel
    {
        get
        {
            ArrayList list = new ArrayList();
            foreach (int num in this.Listview.selectedItems)
            {
                ListViewItem item = this.Listview.Items[num];
                if (item.Text != "..")
                {
                    list.Add(item.Tag);
                }
            }
            return list;
        }
    }

    public string GetFiltre()
    {
        return this._filtres;
    }

    public bool GetFiltreDossier()
    {
        return this._filtreDossier;
    }

    /// <summary>
    /// Path of the first selected item, or "" when nothing is selected or its label is empty;
    /// unlike GetPathOfFirstElementSel it does not skip the ".." row.
    /// </summary>
    public string GetFirstItemSel()
    {
        string str = "";
        if ((this.Listview.SelectedCount > 0) && !string.IsNullOrEmpty(this.Listview.selectedItems[0].Text))
        {
            TFIC tag = (TFIC) this.Listview.selectedItems[0].Tag;
            str = tag.path;
        }
        return str;
    }

    public string GetPathActu()
    {
        return this._path;
    }

    /// <summary>
    /// Path of the first selected item that is not the ".." row, or "" when there is none.
    /// </summary>
    public string GetPathOfFirstElementSel()
    {
        if (this.Listview.SelectedCount > 0)
        {
            for (int i = 0; i < this.Listview.SelectedCount; i++)
            {
                if (this.Listview.selectedItems[i].Text != "..")
                {
                    TFIC tag = (TFIC) this.Listview.selectedItems[i].Tag;
                    return tag.path;
                }
            }
        }
        return "";
    }

    /// <summary>
    /// Returns the first selected non-".." item of an allowed kind; with both flags false neither
    /// return can be reached and the result is "".
    /// </summary>
    public string GetPathOfFirstElementSel(bool canBeAFolder, bool canBeAFile)
    {
        if (this.Listview.SelectedCount > 0)
        {
            for (int i = 0; i < this.Listview.SelectedCount; i++)
            {
                if (this.Listview.selectedItems[i].Text != "..")
                {
                    TFIC tag = (TFIC) this.Listview.selectedItems[i].Tag;
                    if (tag.dossier && canBeAFolder)
                    {
                        return tag.path;
                    }
                    if (!tag.dossier && canBeAFile)
                    {
                        return tag.path;
                    }
                }
            }
        }
        return "";
    }

    /// <summary>
    /// Tag of the first selected item that is not "..", or null when nothing else is selected.
    /// </summary>
    public TFIC GetTagOfFirstElementSel
    {
        get
        {
            if (this.Listview.SelectedCount > 0)
            {
                for (int i = 0; i < this.Listview.SelectedCount; i++)
                {
                    if (this.Listview.selectedItems[i].Text != "..")
                    {
                        return (TFIC) this.Listview.selectedItems[i].Tag;
                    }
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Index of the first item that is not a folder, or -1 when the list holds only folders; Home
    /// and End use it to jump between the folder and file blocks.
    /// </summary>
    private int FindFirstFile()
    {
        for (int i = 0; i < this.lv.Items.Count; i++)
        {
            TFIC tag = (TFIC) this.lv.Items[i].Tag;
            if (!tag.dossier)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Index of the last item that is not a folder, or -1 when there is none.
    /// </summary>
    private int FindLastFile()
    {
        for (int i = this.lv.Items.Count - 1; i >= 0; i--)
        {
            TFIC tag = (TFIC) this.lv.Items[i].Tag;
            if (!tag.dossier)
            {
                return i;
            }
        }
        return -1;
    }

    public void SortStop()
    {
        // Removes the comparer installed by Sort or SortStart; the Sorting property is left as it
        // is.
        this.Listview.ListViewItemSorter = null;
    }

    /// <summary>
    /// Puts path at the front unless it already heads the list, then trims to _histoMax, so with 50
    /// entries a new one drops the oldest. Repeats further back are kept, and _histoPos is not
    /// changed here.
    /// </summary>
    protected void HistorAdd(string path)
    {
        if (this._histoPath.Count > 0)
        {
            if (!this._histoPath[0].Equals(path))
            {
                this._histoPath.Insert(0, path);
            }
        }
        else
        {
            this._histoPath.Insert(0, path);
        }
        if (this._histoPath.Count > this._histoMax)
        {
            this._histoPath.RemoveRange(this._histoMax, this._histoPath.Count - this._histoMax);
        }
    }


    /// <summary>
    /// Shows pathActu, or the newest history entry when it is empty, in the main window's history
    /// box; the computer and mobile views show an empty path. The bookmark state follows whether
    /// that shown path is a favourite.
    /// </summary>
    protected  void Histo2Combo(string pathActu)
    {
        if (string.IsNullOrEmpty(pathActu) && (this._histoPath.Count > 0))
        {
            pathActu = this._histoPath[0].ToString();
        }
        if (this._type == CFileList.TOnglet.MyComputer)
        {
            this._param._mainFrm.History.PathFolder = "";
        }
        else if (this._type == CFileList.TOnglet.MobileDevice)
        {
            this._param._mainFrm.History.PathFolder = "";
        }
        else if (!string.IsNullOrEmpty(pathActu))
        {
            this._param._mainFrm.History.PathFolder = pathActu;
        }
        if (this._param.FavorisExist(this._param._mainFrm.History.PathFolder) >= 0)
        {
            this._param._mainFrm.History.BookmarkState = true;
        }
        else
        {
            this._param._mainFrm.History.BookmarkState = false;
        }
    }

    /// <summary>
    /// Handles the actions that work directly on this tab's list and its selection; every other
    /// action goes to the backend.
    /// </summary>
    public void DoAction(ActionMenu action)
    {
        switch (action)
        {
            case ActionMenu.FilterSelectionne:
                this.FiltreWithSelected();
                return;
            case ActionMenu.PosteDeTravail:
                this.SetPath("**", false);
                return;
            case ActionMenu.Renommer:
                // Renaming needs exactly one selected item; BeginEdit opens ListViewXP's own edit
                // box, whose events reach lv_BeforeLabelEdit and lv_AfterLabelEdit.
                if (this.Listview.SelectedCount == 1)
                {
                    this.Listview.BeginEdit(this.Listview.SelectedIndices[0]);
                }
                return;
            case ActionMenu.SelectionIdentique:
                this.LvSelectLikeOtherPanel();
                return;
            case ActionMenu.CopierChemin:
                this.CopyToClipBoardPathOfSelectedItem();
                return;
            case ActionMenu.CopierCheminNom:
                this.CopyToClipBoardSelectedItem();
                return;
            case ActionMenu.CopierNom:
                this.CopyToClipBoardNameOfSelectedItem();
                return;
            case ActionMenu.RestaureSelectionFichier:
                this.RestoreSelectionFromFile();
                return;
            case ActionMenu.OuvrirDansAutrePanneau:
                // The panel holding this tab is the tab page's grandparent, named "Gauche" or
                // "Droite"; the selection opens in the opposite panel, replacing its active tab
                // for the first item.
                if (this._page.Parent.Parent.Name.Equals("Droite"))
                {
                    this.OpenToOtherPanel("Droite", "Gauche", false);
                    return;
                }
                this.OpenToOtherPanel("Gauche", "Droite", false);
                return;
            default:
                this._clist.DoAction(action);
                return;
        }
    }


    public  void DeleteSelectedItem()
    {
        // Removes the selected items from the view only; each removal shrinks the selection, so
        // the loop keeps taking the first selected item until none is left.
        while (this.Listview.SelectedCount > 0)
        {
            this.Listview.Items.Remove(this.Listview.selectedItems[0]);
        }
    }

    /// <summary>
    /// Full paths of the selected items joined with CRLF and placed on the clipboard; when only
    /// ".." is selected the clipboard is left unchanged and "" is returned.
    /// </summary>
    public string CopyToClipBoardSelectedItem()
    {
        StringBuilder builder = new StringBuilder();
        foreach (int num in this.Listview.selectedItems)
        {
            ListViewItem item = this.Listview.Items[num];
            if (item.Text != "..")
            {
                TFIC tag = (TFIC) item.Tag;
                if (builder.Length > 0)
                {
                    builder.Append("\r\n");
                }
                builder.Append(tag.path);
            }
        }
        string text = builder.ToString();
        if (text.Length > 0)
        {
            Clipboard.SetText(text);
        }
        return text;
    }

    /// <summary>
    /// Same as CopyToClipBoardSelectedItem with each item's parent folder, so several items from
    /// one folder repeat that folder on every line.
    /// </summary>
    public string CopyToClipBoardPathOfSelectedItem()
    {
        StringBuilder builder = new StringBuilder();
        foreach (int num in this.Listview.selectedItems)
        {
            ListViewItem item = this.Listview.Items[num];
            if (item.Text != "..")
            {
                TFIC tag = (TFIC) item.Tag;
                if (builder.Length > 0)
                {
                    builder.Append("\r\n");
                }
                builder.Append(Path.GetDirectoryName(tag.path));
            }
        }
        string text = builder.ToString();
        if (text.Length > 0)
        {
            Clipboard.SetText(text);
        }
        return text;
    }

    /// <summary>
    /// Same as CopyToClipBoardSelectedItem with only the name part of each path.
    /// </summary>
    public string CopyToClipBoardNameOfSelectedItem()
    {
        StringBuilder builder = new StringBuilder();
        foreach (int num in this.Listview.selectedItems)
        {
            ListViewItem item = this.Listview.Items[num];
            if (item.Text != "..")
            {
                TFIC tag = (TFIC) item.Tag;
                if (builder.Length > 0)
                {
                    builder.Append("\r\n");
                }
                builder.Append(Path.GetFileName(tag.path));
            }
        }
        string text = builder.ToString();
        if (text.Length > 0)
        {
            Clipboard.SetText(text);
        }
        return text;
    }

    /// <summary>
    /// This returns true when navigation is blocked. An empty old path never blocks. With
    /// _verrouDescendant set, the new path must start with the old one. With _verrouAscendant set, it
    /// must start with it: for example, "C:\a\b" passes from "C:\a", while "D:\" is blocked.
    /// </summary>
    protected   bool TestVerrou(string nouvPath, string ancPath)
    {
        bool flag = false;
        if (string.IsNullOrEmpty(ancPath))
        {
            return false;
        }
        if (this._verrouDescendant)
        {
            flag = !nouvPath.StartsWith(ancPath);
        }
        if (this._verrouAscendant && !flag)
        {
            flag = !nouvPath.StartsWith(ancPath);
        }
        return flag;
    }

    /// <summary>
    /// Thin wrapper over Path.Combine: a rooted name replaces path entirely, and a name starting
    /// with a drive letter wins over path.
    /// </summary>
    public static string PathWithName(string path, string name)
    {
        return Path.Combine(path, name);
    }

    /// <summary>
    /// Selects every item but "..", or checks it in checkbox mode, with the per-item handler muted,
    /// then runs the selection handler once so the totals match.
    /// </summary>
    public  void LvSelectAll()
    {
        this._isListBusy = true;
        for (int i = 0; i < this.Listview.Items.Count; i++)
        {
            ListViewItem item = this.Listview.Items[i];
            if (item.Text != "..")
            {
                if (this._param.LvSelectionCase)
                {
                    item.Checked = true;
                }
                else
                {
                    item.Selected = true;
                }
            }
        }
        this._isListBusy = false;
        this.lv_SelectedIndexChanged(this.Listview, null);
    }

    /// <summary>
    /// Collects the lower-case extensions of the selected items. identique true (Ctrl+E) selects
    /// every item with one of those extensions and deselects the rest; false (Ctrl+Shift+E) clears
    /// the selection and selects the items with other extensions instead. Items with a null
    /// extension are left alone.
    /// </summary>
    public  void LvSelectExt(bool identique)
    {
        this._isListBusy = true;
        ArrayList list = new ArrayList();
        if (this._param.LvSelectionCase)
        {
            foreach (int num in this.Listview.selectedItems)
            {
                ListViewItem item = this.Listview.Items[num];
                if (item.Text != "..")
                {
                    TFIC tag = (TFIC) item.Tag;
                    string extension = tag.ext.ToLower(CultureInfo.CurrentCulture);
                    if (list.IndexOf(extension) < 0)
                    {
                        list.Add(extension);
                    }
                }
            }
        }
        else
        {
            foreach (int num2 in this.Listview.selectedItems)
            {
                ListViewItem item2 = this.Listview.Items[num2];
                if (item2.Text != "..")
                {
                    TFIC tag2 = (TFIC) item2.Tag;
                    string str = tag2.ext.ToLower(CultureInfo.CurrentCulture);
                    if (list.IndexOf(str) < 0)
                    {
                        list.Add(str);
                    }
                }
            }
        }
        // For the inverse choice the old selection is cleared first, so only the items with other
        // extensions end up selected.
        if (!identique)
        {
            this.LvSelectNone();
        }
        // Only selected items are deselected: Mono's virtual list throws for the others.
        for (int i = 0; i < this.Listview.Items.Count; i++)
        {
            ListViewItem item3 = this.Listview.Items[i];
            TFIC tag3 = (TFIC) item3.Tag;
            if (item3.Text != "..")
            {
                if (tag3.ext != null)
                {
                    // Lower-casing both sides treats ".JPG" and ".jpg" as one extension.
                    if (list.IndexOf(tag3.ext.ToLower()) < 0)
                    {
                        if (this._param.LvSelectionCase)
                        {
                            if (identique)
                            {
                                item3.Checked = false;
                            }
                            else
                            {
                                item3.Checked = true;
                            }
                        }
                        else if (identique)
                        {
                            if (item3.Selected)
                            {
                                item3.Selected = false;
                            }
                        }
                        else
                        {
                            item3.Selected = true;
                        }
                    }
                    else if (this._param.LvSelectionCase)
                    {
                        if (!identique)
                        {
                            if (item3.Selected)
                            {
                                item3.Selected = false;
                            }
                        }
                        else
                        {
                            item3.Selected = true;
                        }
                    }
                    else if (!identique)
                    {
                        if (item3.Selected)
                        {
                            item3.Selected = false;
                        }
                    }
                    else
                    {
                        item3.Selected = true;
                    }
                    // In checkbox mode the check mark of a matching item is made to mirror the
                    // selection; the other items were checked or unchecked above.
                    if (this._param.LvSelectionCase && list.IndexOf(tag3.ext.ToLower()) >= 0)
                    {
                        item3.Checked = item3.Selected;
                    }
                }
            }
        }
        list = null;
        this._isListBusy = false;
        this.lv_SelectedIndexChanged(this.Listview, null);
    }

    /// <summary>
    /// Flips the selection, or the check marks, of every item but ".."; with a and b selected among
    /// a, b and c, only c ends up selected.
    /// </summary>
    public   void LvSelectInvert()
    {
        this._isListBusy = true;
        for (int i = 0; i < this.Listview.Items.Count; i++)
        {
            ListViewItem item = this.Listview.Items[i];
            if (item.Text != "..")
            {
                if (this._param.LvSelectionCase)
                {
                    item.Checked = !item.Checked;
                }
                else
                {
                    item.Selected = !item.Selected;
                }
            }
        }
        this._isListBusy = false;
        this.lv_SelectedIndexChanged(this.Listview, null);
    }

    /// <summary>
    /// Takes the names selected in the other panel's active tab and selects the same names here,
    /// case-sensitively, clearing the current selection first.
    /// </summary>
    public  void LvSelectLikeOtherPanel()
    {
        CFileList otherPanel = this._filelist.GetOtherPanel();
        if (otherPanel != null)
        {
            CList listOngletActif = otherPanel.GetListOngletActif();
            if (listOngletActif != null)
            {
                List<string> arrayListOfNameItemSel = listOngletActif.GetArrayListOfNameItemSel(true);
                if (arrayListOfNameItemSel != null)
                {
                    this.LvSelectNames(arrayListOfNameItemSel);
                }
            }
        }
    }

    public   void LvSelectNone()
    {
        this._isListBusy = true;
        // Mono forbids changing the selection while its index collection is enumerated, so the
        // indexes are copied first.
        ArrayList sel = new ArrayList();
        foreach (int n in this.Listview.selectedItems)
            sel.Add(n);
        foreach (int num in sel)
        {
            ListViewItem item = this.Listview.Items[num];
            if (this._param.LvSelectionCase)
            {
                item.Checked = false;
            }
            else
            {
                item.Selected = false;
            }
        }
        this._isListBusy = false;
        this.lv_SelectedIndexChanged(this.Listview, null);
    }

    /// <summary>
    /// Selects every file and deselects every folder, or checks and unchecks them in checkbox mode;
    /// the ".." row is left as it is.
    /// </summary>
    public   void LvSelectOnlyFile()
    {
        this._isListBusy = true;
        for (int i = 0; i < this.Listview.Items.Count; i++)
        {
            ListViewItem item = this.Listview.Items[i];
            TFIC tag = (TFIC) item.Tag;
            if (item.Text != "..")
            {
                if (!tag.dossier)
                {
                    if (this._param.LvSelectionCase)
                    {
                        item.Checked = true;
                    }
                    else
                    {
                        item.Selected = true;
                    }
                }
                else if (this._param.LvSelectionCase)
                {
                    item.Checked = false;
                }
                else
                {
                    item.Selected = false;
                }
            }
        }
        this._isListBusy = false;
        this.lv_SelectedIndexChanged(this.Listview, null);
    }

    /// <summary>
    /// Joins the paths of the selected items with ';'. dossier true keeps folders only, false keeps
    /// everything, and ".." is not skipped. In checkbox mode selectedItems is indexed for items
    /// directly; otherwise its enumerated values serve as indexes into Items.
    /// </summary>
    public string LFileSelectedGet(bool dossier)
    {
        StringBuilder builder = new StringBuilder();
        if (this._param.LvSelectionCase)
        {
            for (int i = 0; i < this.Listview.selectedItems.Count; i++)
            {
                ListViewItem item = this.Listview.selectedItems[i];
                TFIC tag = (TFIC) item.Tag;
                if ((dossier && tag.dossier) || !dossier)
                {
                    if (builder.Length > 0)
                    {
                        builder.Append(";");
                    }
                    builder.Append(tag.path);
                }
            }
        }
        else
        {
            foreach (int num2 in this.Listview.selectedItems)
            {
                ListViewItem item2 = this.Listview.Items[num2];
                TFIC tag2 = (TFIC) item2.Tag;
                if ((dossier && tag2.dossier) || !dossier)
                {
                    if (builder.Length > 0)
                    {
                        builder.Append(";");
                    }
                    builder.Append(tag2.path);
                }
            }
        }
        return builder.ToString();
    }

    /// <summary>
    /// A single click on one item previews it right away when the preview is active, for disk,
    /// archive and mobile tabs only.
    /// </summary>
    protected void lv_Click(object sender, EventArgs e)
    {
        ListViewXP xp = (ListViewXP) sender;
        if ((xp != null) && (xp.SelectedCount == 1))
        {
            if ((this._type == CFileList.TOnglet.Disque) || (this._type == CFileList.TOnglet.Zip)|| (this._type == CFileList.TOnglet.MobileDevice))
            {
                TFIC tag = (TFIC) xp.selectedItems[0].Tag;
                if (this._param.apercuActif)
                {
                    this._clist.Preview(tag);
                }
            }
        }
    }

    /// <summary>
    /// Starts a drag once the pointer leaves the square armed by lv_MouseDown. The source goes into
    /// _param.copySource first, so a drop on another list of this program reads it; disk-like tabs
    /// also offer a FileDrop of the selected paths, while FTP, archive and mobile tabs offer an
    /// empty string.
    /// </summary>
    protected void lv_MouseMove(object sender, MouseEventArgs e)
    {
        if (e == null)
        {
            return;
        }
        if (!this._isDrag)
        {
            return;
        }
        if (((e.X >= this._dragRect.X) && (e.Y >= this._dragRect.Y)) && ((e.X <= (this._dragRect.X + this._dragRect.Width)) && (e.Y <= (this._dragRect.Y + this._dragRect.Height))))
        {
            return;
        }
        this._param.copySource = new FCopy.TCopyInfoSource(this._type, false, this.GetArrayListOfTagItemSel, this._clist.fpczip, this._paramftp);
        DataObject data = null;
        switch (this._type)
        {
            case CFileList.TOnglet.Disque:
            case CFileList.TOnglet.Aplat:
            case CFileList.TOnglet.Recherche:
            case CFileList.TOnglet.Panier:
                data = new DataObject(DataFormats.FileDrop, Array2String(this.GetArrayListOfItemSel(true)));
                break;
            case CFileList.TOnglet.Ftp:
                data = new DataObject(DataFormats.StringFormat, "");
                break;
            case CFileList.TOnglet.Zip:
                data = new DataObject(DataFormats.StringFormat, "");
                break;
            case CFileList.TOnglet.MobileDevice:
                data = new DataObject(DataFormats.StringFormat, "");
                break;
        }
        if (data != null)
        {
            this.Listview.DoDragDrop(data, DragDropEffects.Copy | DragDropEffects.Move);
        }
        // Disarmed after every pass through here, whether a drag was started or the tab type
        // offered no data.
        this._isDrag = false;
        this._dragRect = Rectangle.Empty;
    }

    protected void lv_ItemDrag(object sender, ItemDragEventArgs e)
    {
    }

    /// <summary>
    /// Drops on a tab type whose flags fall entirely inside Other are ignored. A basket tab adds
    /// dropped files as entries; other tabs copy or move into the folder item under the pointer, or
    /// into the current folder when there is none.
    /// </summary>
    protected  void lv_DragDrop(object sender, DragEventArgs e)
    {
        if (e == null)
        {
            return;
        }
        if ((this._type & CFileList.TOnglet.Other) == this._type)
        {
            return;
        }
        if ((this._type == CFileList.TOnglet.Panier) && e.Data.GetDataPresent(DataFormats.FileDrop))
        {
            string[] data = (string[]) e.Data.GetData(DataFormats.FileDrop);
            if (data.Length > 0)
            {
                string[] strArray2 = data;
                for (int i = 0; i < strArray2.Length; i++)
                {
                    string name = strArray2[i];
                    // Any dropped entry for which FileInfo or AddItem throws is skipped and the
                    // rest are still added.
                    try
                    {
                        FMain.panier.AddItem(new TFIC(new FileInfo(name)));
                    }
                    catch
                    {
                    }
                }
                this.RefreshList();
            }
        }
        else
        {
            string str = "";
            Point point = this.Listview.PointToClient(new Point(e.X, e.Y));
            ListViewItem itemAt = this.Listview.GetItemAt(point.X, point.Y);
            if (itemAt != null)
            {
                TFIC tag = (TFIC) itemAt.Tag;
                if (tag.dossier)
                {
                    str = tag.path;
                }
            }
            if (str.Length == 0)
            {
                str = this._path;
            }
            // A FileGroupDescriptor drop is handled only by a disk tab, through the backend's
            // CopyFromOutlook; other tab types ignore it.
            if (e.Data.GetDataPresent("FileGroupDescriptor"))
            {
                if (this._type == CFileList.TOnglet.Disque)
                {
                    ((CFile) this._clist).CopyFromOutlook(e);
                }
            }
            else if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] strArray3 = (string[]) e.Data.GetData(DataFormats.FileDrop);
                if (strArray3.Length > 0)
                {
                    ArrayList list = new ArrayList();
                    string[] strArray5 = strArray3;
                    for (int i = 0; i < strArray5.Length; i++)
                    {
                        string filePath = strArray5[i];
                        FileInfo info = new FileInfo(filePath);
                        // If any dropped file already lies in the target folder the whole drop is
                        // abandoned, so dropping files back onto their own folder does nothing.
                        if (info.DirectoryName == str)
                        {
                            return;
                        }
                        TFIC item = new TFIC(info);
                        info = null;
                        list.Add(item);
                    }
                    // A Move effect, set by lv_DragOver when Shift is not held, turns the copy
                    // into a move.
                    this._param.copySource = new FCopy.TCopyInfoSource(CFileList.TOnglet.Disque, e.Effect == DragDropEffects.Move, list, this._clist.fpczip, null);
                    this._param.copyDestination = new FCopy.TCopyInfoDestination(this._type, str, this._clist.fpczip, this._paramftp);
                    FCopy copy = new FCopy(this._param);
                    copy.StartCopy(this._param.copySource, this._param.copyDestination);
                }
            }
            else if (this._param.copySource.lContenu != null)
            {
                // Without FileDrop the data comes from another list of this program: lv_MouseMove
                // left its source in _param.copySource, so only the mode and the destination are
                // filled in here.
                this._param.copySource.modeDeplacement = e.Effect == DragDropEffects.Move;
                this._param.copyDestination = new FCopy.TCopyInfoDestination(this._type, str, this._clist.fpczip, null);
                FCopy copy2 = new FCopy(this._param);
                copy2.StartCopy(this._param.copySource,this._param.copyDestination);
            }
        }
    }
    
    /// <summary>
    /// Tab types inside Other refuse drops. Dropped files are moved unless Shift is held, which
    /// forces a copy; any other data is copied.
    /// </summary>
    protected void lv_DragOver(object sender, DragEventArgs e)
    {
        if (e == null)
        {
            return;
        }
        if ((this._type & CFileList.TOnglet.Other) == this._type)
        {
            e.Effect = DragDropEffects.None;
            return;
        }
        e.Effect  = DragDropEffects.Copy;
        if (e.Data.GetDataPresent(DataFormats.FileDrop))
        {
            if ((Control.ModifierKeys & Keys.Shift) != 0)
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.Move;
            }
        }
        else
        {
            e.Effect = DragDropEffects.Copy;
        }
    }

    public  void lv_Leave(object sender, EventArgs e)
    {
        // When focus has moved to another ListView not named "lv_gauche", the panel around this
        // list, its great-grandparent, loses its highlight colour.
        if ((this.Listview != null) && (this.Listview.TopLevelControl != null))
        {
            Form parent = (Form) this.Listview.TopLevelControl;
            if ((parent.ActiveControl is ListView) && !parent.ActiveControl.Name.Equals("lv_gauche") && (this.Listview.Parent.Parent.Parent != null))
            {
                Panel parent1 = (Panel) this.Listview.Parent.Parent.Parent;
                parent1.BackColor = Color.Transparent;
                parent1.Invalidate();
            }
        }
    }

    /// <summary>
    /// Makes this tab the active one in _param: the previous active panel loses its highlight, this
    /// panel gets gradientStartColor, and the status bar shows this tab's figures. Disk and
    /// computer tabs put the history box in smart mode. Listeners then get the current path, and
    /// the filter box and history box follow this tab.
    /// </summary>
    public void lv_Enter(object sender, EventArgs e)
    {
        Panel parent = null;
        if (((this._param.lvActif != null) && (this._param.lvActif != this)) && (this.Listview != null) && (this.Listview.Parent.Parent.Parent != null) && ((this._param.lvActif.Listview != null) && (this._param.lvActif.Listview.Parent != null)) && (this._param.lvActif.Listview.Parent.Parent != null))
        {
            this._param.lvActif.Listview.Parent.Parent.Parent.BackColor = Color.Transparent;
        }
        if (this.Listview != null)
        {
            this._param.lvActif = this;
            this._param.tabActif = (CFileList) this.Listview.Parent.Parent.Tag;
            this._param.lvActif._stat.RefreshText();
            parent = (Panel) this.Listview.Parent.Parent.Parent;
            parent.BackColor = this._param.gradientStartColor;
            parent.Invalidate();
            if ((this._type == CFileList.TOnglet.Disque) || (this._type == CFileList.TOnglet.MyComputer))
            {
                this._param._mainFrm.History.SmartMode=true;
            }
            else
            {
                this._param._mainFrm.History.SmartMode = false;
            }
        }
        if (this.EventSetPath != null)
        {
            this.EventSetPath(this._path);
        }
        this._filelist.SetTextboxFiltre(this._filtres);
        this.Histo2Combo("");
    }

    protected void lv_ColumnClick(object o, ColumnClickEventArgs e)
    {
        this.Sort(e.Column);
    }

    /// <summary>
    /// Toggles the order on every call, anything but Ascending becoming Ascending, so the first
    /// click sorts ascending and the next descending. Out-of-range columns are ignored. When the
    /// backend's Sort returns false, a comparer given LvDossierTriIndep sorts the items in place.
    /// </summary>
    private void Sort(int colonne)
    {
        if ((this.Listview != null) && ((colonne >= 0) && (colonne < this.Listview.Columns.Count)))
        {
            this.colonneTrie = colonne;
            if (this.Listview.Sorting == SortOrder.Ascending)
            {
                this.Listview.Sorting = SortOrder.Descending;
            }
            else
            {
                this.Listview.Sorting = SortOrder.Ascending;
            }
            if (!this._clist.Sort(colonne, this.Listview.Sorting))
            {
                this.Listview.ListViewItemSorter = new ListViewItemComparer(this.colonneTrie, this.Listview.Sorting, this._param.LvDossierTriIndep, this.Listview, this._param);
                this.Listview.Sort();
            }
        }
    }

    /// <summary>
    /// During a rename only Ctrl+C and Ctrl+X act here and every key returns early. Outside
    /// editing, keys become menu actions raised through Send_EventDoAction, call local helpers, or
    /// fall through to the backend's KeyDown.
    /// </summary>
    public  void lv_KeyDown(object sender, KeyEventArgs e)
    {
        if (this.Listview.IsEditing)
        {
            // These values are Keys.A, B, V and W; 67 and 88 below are Keys.C and Keys.X.
            switch (e.KeyValue)
            {
                case 65:
                case 66:
                case 86:
                case 87:
                    return;

                case 67:
                    if (e.Control)
                    {
                        // Ctrl+C copies the first selected item's text; Ctrl+X does the same and
                        // then empties that text.
                        Clipboard.SetDataObject(this.Listview.selectedItems[0].Text, true);
                    }
                    break;

                case 88:
                    if (e.Control)
                    {
                        Clipboard.SetDataObject(this.Listview.selectedItems[0].Text, true);
                        this.Listview.selectedItems[0].Text = "";
                        return;
                    }
                    break;

                default:
                    return;
            }
            return;
        }
        bool flag = false;
        switch (e.KeyCode)
        {
            // Ctrl+A selects everything and Ctrl+Shift+A inverts the selection, both through
            // actions raised to the outside handler.
            case Keys.A:
                if (e.Control)
                {
                    if (e.Shift)
                    {
                        this.Send_EventDoAction(this, ActionMenu.SelectionInverse);
                    }
                    else
                    {
                        this.Send_EventDoAction(this, ActionMenu.ToutSelectionner);
                    }
                }
                return;

            // Ctrl+E selects by the selected extensions and Ctrl+Shift+E by the other extensions;
            // any combination with Alt is ignored.
            case Keys.E:
                if (e.Control && !e.Alt)
                {
                    if (e.Shift)
                    {
                        this.LvSelectExt(false);
                    }
                    else
                    {
                        this.LvSelectExt(true);
                    }
                }
                return;

            case Keys.Escape:
                // Escape raises the backend's userStop flag and then hands the key to the backend.
                this._clist.userStop = true;
                this._clist.KeyDown(sender, e);
                return;

            case Keys.X:
                if (e.Control)
                {
                    this.Send_EventDoAction(this, ActionMenu.Couper);
                }
                return;

            case Keys.C:
                if (e.Control)
                {
                    this.Send_EventDoAction(this, ActionMenu.Copier);
                }
                return;

            case Keys.V:
                if (e.Control)
                {
                    this.Send_EventDoAction(this, ActionMenu.Coller);
                }
                return;

            case Keys.P:
                // Ctrl+P raises Prompt and Alt+P raises Propriétés; with both modifiers held
                // nothing happens.
                if (e.Control && (e.Alt == false))
                {
                    this.Send_EventDoAction(this, ActionMenu.Prompt);
                    return;
                }
                if ((e.Control == false) && e.Alt)
                {
                    this.Send_EventDoAction(this, ActionMenu.Propriétés);
                }
                return;

            case Keys.Back:
                this.Send_EventDoAction(this, ActionMenu.AllerDossierParent);
                return;

            case Keys.Delete:
                // Shift+Delete raises Supprimer, while plain Delete raises Poubelle.
                if (e.Shift)
                {
                    this.Send_EventDoAction(this, ActionMenu.Supprimer);
                    return;
                }
                this.Send_EventDoAction(this, ActionMenu.Poubelle);
                return;

            // Home jumps between the folder and file blocks: from a folder to the last file, from
            // a file to the first file, or to index 0 when already on the first file; with no
            // selection to the last file. The key press is suppressed so the list view's own Home
            // does not also run.
            case Keys.Home:
            {
                int num;
                if (this.lv.SelectedCount > 0)
                {
                    TFIC tag = (TFIC) this.lv.selectedItems[0].Tag;
                    if (tag.dossier)
                    {
                        num = this.FindLastFile();
                    }
                    else
                    {
                        num = this.FindFirstFile();
                        if (num == this.lv.selectedItems[0].Index)
                        {
                            num = 0;
                        }
                    }
                }
                else
                {
                    num = this.FindLastFile();
                }
                if (num >= 0)
                {
                    this.lv.SelectedIndices.Clear();
                    this.lv.Items[num].Selected = this.lv.Items[num].Focused = true;
                    this.lv.EnsureVisible(num);
                    e.SuppressKeyPress = true;
                }
                return;
            }
            // End goes from a folder to the first file and from a file to the last file; with no
            // selection it goes to the first file.
            case Keys.End:
            {
                int num2;
                if (this.lv.SelectedCount > 0)
                {
                    TFIC tfic3 = (TFIC) this.lv.selectedItems[0].Tag;
                    if (tfic3.dossier)
                    {
                        num2 = this.FindFirstFile();
                    }
                    else
                    {
                        num2 = this.FindLastFile();
                    }
                }
                else
                {
                    num2 = this.FindFirstFile();
                }
                if (num2 >= 0)
                {
                    this.lv.SelectedIndices.Clear();
                    this.lv.Items[num2].Selected = this.lv.Items[num2].Focused = true;
                    this.lv.EnsureVisible(num2);
                    e.SuppressKeyPress = true;
                }
                return;
            }
            // Plain 1 to 4 drive the preview card, image, text and hex modes: the mode already
            // shown toggles the preview, another mode turns it on; plain 5 turns it off. Alt with
            // a digit sorts a column, KeyValue minus 0x31 (the '1' key) giving 0 for Alt+1 up to 8
            // for Alt+9.
            case Keys.D1:
                if ((e.Control == false) && (e.Alt == false) && (e.Shift == false))
                {
                    if (this.apercu.Visible)
                    {
                        flag = (this.apercu.ApercuSelected == CApercuEx.TypeApercu.Fiche) ? !this._param.apercuActif : true;
                        this._clist._apercu.ApercuActif(flag, CApercuEx.TypeApercu.Fiche);
                    }
                    return;
                }
                if ((e.Control == false) && e.Alt && (e.Shift == false))
                {
                    this.Sort(e.KeyValue - 0x31);
                }
                return;

            case Keys.D2:
                if ((e.Control == false) && (e.Alt == false) && (e.Shift == false))
                {
                    if (this.apercu.Visible)
                    {
                        flag = (this.apercu.ApercuSelected == CApercuEx.TypeApercu.Image) ? !this._param.apercuActif : true;
                        this._clist._apercu.ApercuActif(flag, CApercuEx.TypeApercu.Image);
                    }
                    return;
                }
                if ((e.Control == false) && e.Alt && (e.Shift == false))
                {
                    this.Sort(e.KeyValue - 0x31);
                }
                return;

            case Keys.D3:
                if ((e.Control == false) && (e.Alt == false) && (e.Shift == false))
                {
                    if (this.apercu.Visible)
                    {
                        flag = (this.apercu.ApercuSelected == CApercuEx.TypeApercu.Texte) ? !this._param.apercuActif : true;
                        this._clist._apercu.ApercuActif(flag, CApercuEx.TypeApercu.Texte);
                    }
                    return;
                }
                if ((e.Control == false) && e.Alt && (e.Shift == false))
                {
                    this.Sort(e.KeyValue - 0x31);
                }
                return;

            case Keys.D4:
                if ((e.Control == false) && (e.Alt == false) && (e.Shift == false))
                {
                    if (this.apercu.Visible)
                    {
                        flag = (this.apercu.ApercuSelected == CApercuEx.TypeApercu.Hexa) ? !this._param.apercuActif : true;
                        this._clist._apercu.ApercuActif(flag, CApercuEx.TypeApercu.Hexa);
                    }
                    return;
                }
                if ((e.Control == false) && e.Alt && (e.Shift == false))
                {
                    this.Sort(e.KeyValue - 0x31);
                }
                return;

            case Keys.D5:
                if ((e.Control == false) && (e.Alt == false) && (e.Shift == false))
                {
                    if (this.apercu.Visible)
                    {
                        this._clist._apercu.ApercuActif(false, CApercuEx.TypeApercu.Desactive);
                    }
                    return;
                }
                if ((e.Control == false) && e.Alt && (e.Shift == false))
                {
                    this.Sort(e.KeyValue - 0x31);
                }
                return;

            case Keys.D6:
                if ((e.Control == false) && e.Alt && (e.Shift == false))
                {
                    this.Sort(e.KeyValue - 0x31);
                }
                return;

            case Keys.D7:
                if ((e.Control == false) && e.Alt && (e.Shift == false))
                {
                    this.Sort(e.KeyValue - 0x31);
                }
                return;

            case Keys.D8:
                if ((e.Control == false) && e.Alt && (e.Shift == false))
                {
                    this.Sort(e.KeyValue - 0x31);
                }
                return;

            case Keys.D9:
                if ((e.Control == false) && e.Alt && (e.Shift == false))
                {
                    this.Sort(e.KeyValue - 0x31);
                }
                return;

            case Keys.R:
                // Alt+R alone raises the folder tree action.
                if ((e.Alt & (e.Control == false)) && (e.Shift == false))
                {
                    this.Send_EventDoAction(this, ActionMenu.AfficherArborescence);
                }
                return;

            // Ctrl+Right copies the selection from the left panel to the right one,
            // Ctrl+Shift+Right moves it; Shift+Right opens it in the other panel; Alt+Right on a
            // left disk tab sends this folder to the right panel's active tab when that is a disk
            // tab.
            case Keys.Right:
                if (e.Control == true)
                {
                    this.CopyToOtherPanel("Gauche", "Droite", e.Shift);
                    return;
                }
                if ((e.Shift && (e.Control == false)) && (e.Alt == false))
                {
                    this.DoAction(ActionMenu.OuvrirDansAutrePanneau);
                    return;
                }
                if ((e.Alt && this._page.Parent.Parent.Name.Equals("Gauche")) && (this._filelist.GetTypeOngletActif() == CFileList.TOnglet.Disque))
                {
                    foreach (Panel panel in this._param._lPanel)
                    {
                        if (panel.Name.Equals("Droite"))
                        {
                            CFileList tag = (CFileList) panel.Tag;
                            if (tag.GetTypeOngletActif() == CFileList.TOnglet.Disque)
                            {
                                tag.GetListOngletActif().SetPath(this._path, true);
                            }
                            break;
                        }
                    }
                }
                return;

            // Left mirrors Right, going from the right panel to the left one.
            case Keys.Left:
                if (e.Control == true)
                {
                    this.CopyToOtherPanel("Droite", "Gauche", e.Shift);
                    return;
                }
                if ((e.Shift && (e.Control == false)) && (e.Alt == false))
                {
                    this.DoAction(ActionMenu.OuvrirDansAutrePanneau);
                    return;
                }
                if ((e.Alt && this._page.Parent.Parent.Name.Equals("Droite")) && (this._filelist.GetTypeOngletActif() == CFileList.TOnglet.Disque))
                {
                    foreach (Panel panel2 in this._param._lPanel)
                    {
                        if (panel2.Name.Equals("Gauche"))
                        {
                            CFileList list2 = (CFileList) panel2.Tag;
                            if (list2.GetTypeOngletActif() == CFileList.TOnglet.Disque)
                            {
                                list2.GetListOngletActif().SetPath(this._path, true);
                            }
                            break;
                        }
                    }
                }
                return;

            case Keys.F2:
                this.Send_EventDoAction(this, ActionMenu.Renommer);
                return;

            case Keys.F5:
                this.Send_EventDoAction(this, ActionMenu.Actualiser);
                return;

            case Keys.F9:
                this.Send_EventDoAction(this, ActionMenu.Compresser);
                return;

            case Keys.F11:
                this.Send_EventDoAction(this, ActionMenu.Editer);
                return;

            // Shift+Enter opens a file with a chosen program, or opens a single folder in a new
            // tab and goes there; Ctrl+Enter runs with parameters; plain Enter acts as a double
            // click; Alt+Enter computes folder size; other combinations go to the backend.
            case Keys.Return:
                if ((e.Shift && (e.Alt == false)) && (e.Control == false))
                {
                    if (this.Listview.SelectedCount == 1)
                    {
                        TFIC tagOfFirstElementSel = this.GetTagOfFirstElementSel;
                        if (!tagOfFirstElementSel.dossier)
                        {
                            this.DoAction(ActionMenu.OuvrirAvec);
                            return;
                        }
                        if (this._type == CFileList.TOnglet.Ftp)
                        {
                            // A new FTP tab reuses this tab's connection settings.
                            this._filelist.OngletFtpAdd(tagOfFirstElementSel.path, this._type, this._paramftp, true);
                        }
                        else
                        {
                            this._filelist.OngletAdd(tagOfFirstElementSel.path, this._type, true);
                        }
                        this._filelist.GetListOngletActif().SetPath(tagOfFirstElementSel.path, true);
                        return;
                    }
                    this.DoAction(ActionMenu.OuvrirAvec);
                    return;
                }
                if ((e.Control && (e.Alt == false)) && (e.Shift == false))
                {
                    this.Send_EventDoAction(this, ActionMenu.ExecuterAvecParametre);
                    return;
                }
                if (((e.Alt == false) && (e.Shift == false)) && (e.Control == false))
                {
                    this.lv_DoubleClick(sender, null);
                    return;
                }
                if (((e.Control == false) && (e.Alt == true)) && (e.Shift == false))
                {
                    this.Send_EventDoAction(this, ActionMenu.CalculerTailleDossier);
                    return;
                }
                this._clist.KeyDown(sender, e);
                return;

            case Keys.F3:
                this.Send_EventDoAction(this, ActionMenu.Decompresser);
                return;

            default:
                this._clist.KeyDown(sender, e);
                return;
        }
    }

    protected void lv_AfterLabelEdit(object sender, LabelEditEventArgs e)
    {
        // The edit is always cancelled so the list view keeps the old label; renaming is left to
        // the backend's Rename. A null label means the edit was abandoned, and an unchanged name
        // is not sent.
        e.CancelEdit = true;
        if (e.Label != null)
        {
            TFIC tag = (TFIC) this.Listview.Items[e.Item].Tag;
            if (Path.GetFileName(tag.path) != e.Label)
            {
                this._clist.Rename(tag.path, e.Label);
            }
        }
    }

    protected  void lv_BeforeLabelEdit(object sender, LabelEditEventArgs e)
    {
        if (e.Item > this.Listview.Items.Count)
        {
            e.CancelEdit = true;
        }
        else
        {
            // Renaming is refused on the computer view and on the ".." row.
            if (this._type == CFileList.TOnglet.MyComputer)
            {
                e.CancelEdit = true;
            }
            ListViewItem item = this.Listview.Items[e.Item];
            if (item.Text == "..")
            {
                e.CancelEdit = true;
            }
        }
    }

    protected void lv_MouseUp(object sender, MouseEventArgs e)
    {
        // Releasing the button disarms a drag that never left its square.
        this._isDrag = false;
        this._dragRect = Rectangle.Empty;
    }

    /// <summary>
    /// The back and forward mouse buttons walk the history. The middle button toggles the clicked
    /// item's selection, or, with mouseMiddleButtonSelectFile off, opens a clicked folder in a new
    /// tab. Right click opens the backend's menu unless a rename is open. Any other press with
    /// items selected arms the drag square.
    /// </summary>
    protected void lv_MouseDown(object sender, MouseEventArgs e)
    {
        this._isDrag = false;
        if (e.Button == MouseButtons.XButton1)
        {
            this.HistoPrec();
        }
        else
        {
            if (e.Button == MouseButtons.Middle)
            {
                if (this._param.mouseMiddleButtonSelectFile)
                {
                    ListViewItem itemAt = this.Listview.GetItemAt(e.X, e.Y);
                    if (itemAt != null)
                    {
                        itemAt.Selected = !itemAt.Selected;
                    }
                }
                else
                {
                    ListViewItem item2 = this.Listview.GetItemAt(e.X, e.Y);
                    if ((item2 != null) && (item2.Tag != null))
                    {
                        TFIC tag = (TFIC) item2.Tag;
                        if (tag.dossier)
                        {
                            if (this._type == CFileList.TOnglet.Ftp)
                            {
                                this._filelist.OngletFtpAdd(tag.path, this._type, this._paramftp, true);
                            }
                            else
                            {
                                this._filelist.OngletAdd(tag.path, this._type, true);
                            }
                            this._filelist.GetListOngletActif().SetPath(tag.path, true);
                        }
                    }
                }
            }
            else
            {
                if (e.Button == MouseButtons.XButton2)
                {
                    this.HistoNext();
                    return;
                }
                if (e.Button == MouseButtons.Right)
                {
                    this._isDrag = false;
                    if (!this.lv.IsEditing)
                    {
                        this._clist.ShowPopup(this.Listview, new Point(e.X, e.Y));
                    }
                    return;
                }
                if (this.Listview.Items.Count == 0)
                {
                    return;
                }
                if (this.Listview.SelectedIndices.Count == 0)
                {
                    return;
                }
                this._isDrag = true;
                // The square spans 10 pixels on each side of the press point; a press at (50, 40)
                // gives X from 40 to 60 and Y from 30 to 50.
                this._dragRect.X = e.X - 10;
                this._dragRect.Y = e.Y - 10;
                this._dragRect.Width = 20;
                this._dragRect.Height = 20;
            }
        }
    }

    /// <summary>
    /// Skipped while _isListBusy. Otherwise it rebuilds the totals and kind flags from the selected
    /// items, ".." excluded: .mp3 is compared ignoring case, pictures and archives by substring
    /// search in extPicture and extArchive. With exactly one selected item it previews it, or with
    /// the preview off only stores it in FicSelected. Any exception ends the update quietly.
    /// </summary>
    protected void lv_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (!this._isListBusy)
        {
            this.isMp3Selected = false;
            this.isArchiveSelected = false;
            this.isPictureSelected = false;
            string pictureExtension = this._param.extPicture;
            string archiveExtension = this._param.extArchive;
            try
            {
                this._stat.StatSelClear();
                // The computer view gets no totals, only the cleared counters.
                if (this._type != CFileList.TOnglet.MyComputer)
                {
                    ListViewXP xp = (ListViewXP) sender;
                    if (xp != null)
                    {
                        int selectedCount = xp.SelectedCount;
                        for (int i = 0; i < selectedCount; i++)
                        {
                            ListViewItem item = xp.selectedItems[i];
                            if (string.Compare(item.Text, "..") != 0)
                            {
                                TFIC tag = (TFIC) item.Tag;
                                if (string.Compare(tag.ext, ".mp3", true) == 0)
                                {
                                    this.isMp3Selected = true;
                                }
                                else if (pictureExtension.Contains(tag.ext))
                                {
                                    this.isPictureSelected = true;
                                }
                                else if (archiveExtension.Contains(tag.ext))
                                {
                                    this.isArchiveSelected = true;
                                }
                                if (tag.dossier)
                                {
                                    this._stat.StatDirSelAdd();
                                }
                                else
                                {
                                    this._stat.StatFicSelAdd(tag.taille);
                                }
                                if (selectedCount == 1)
                                {
                                    if (this.apercu.ApercuSelected != CApercuEx.TypeApercu.Desactive)
                                    {
                                        this._clist.Preview(tag);
                                    }
                                    else
                                    {
                                        this.apercu.FicSelected = tag;
                                    }
                                }
                            }
                        }
                        this._stat.TexteGet();
                    }
                }
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Moves toward newer entries, stopping at index 0; the path is set without history so walking
    /// does not reorder _histoPath.
    /// </summary>
    public  void HistoNext()
    {
        if (this._histoPos > 0)
        {
            this._histoPos--;
            this.SetPath((string) this._histoPath[this._histoPos], false);
        }
    }

    /// <summary>
    /// Moves toward older entries, stopping at the last one, also without recording the path again.
    /// </summary>
    public  void HistoPrec()
    {
        if (this._histoPos < (this._histoPath.Count - 1))
        {
            this._histoPos++;
            this.SetPath((string) this._histoPath[this._histoPos], false);
        }
    }

    /// <summary>
    /// Shows a path in the history box without recording it in any history list.
    /// </summary>
    protected   void HistorTxtAdd(string path)
    {
        this._param._mainFrm.History.PathFolder = path;
    }

    /// <summary>
    /// Adds a trailing backslash unless one is there: "C:\dir" becomes "C:\dir\", while "C:\" stays
    /// as it is.
    /// </summary>
    public  static string AddSlashes(string nom)
    {
        if (!nom.EndsWith(@"\"))
        {
            return (nom = nom + @"\");
        }
        return nom;
    }

    /// <summary>
    /// Runs only when this tab sits in the origine panel. For each selected item, the other panel's
    /// active tab is retyped for the first item and a new tab is added for each later one; the tab
    /// now active then navigates to the item. Network entries pass their NETRESOURCE, with "/" when
    /// the path is empty.
    /// </summary>
    public void OpenToOtherPanel(string origine, string destination, bool newTab)
    {
        if (this._page.Parent.Parent.Name.Equals(origine))
        {
            foreach (Panel panel in this._param._lPanel)
            {
                if (panel.Name.Equals(destination))
                {
                    CFileList tag = (CFileList) panel.Tag;
                    CFileList.TOnglet typeOngletActif = tag.GetTypeOngletActif();
                    CList listOtherOnglet = this._filelist.GetListOtherOnglet();
                    string path = "";
                    for (int i = 0; i < this.Listview.selectedItems.Count; i++)
                    {
                        ListViewItem item = this.Listview.selectedItems[i];
                        TFIC tag2 = item.Tag as TFIC;
                        if (tag2 != null)
                        {
                            if (this._type == CFileList.TOnglet.MobileDevice)
                            {
                                if (i == 0)
                                {
                                    listOtherOnglet.SetListType(CFileList.TOnglet.MobileDevice, null);
                                }
                                else
                                {
                                    listOtherOnglet._filelist.OngletAdd(tag2.path, CFileList.TOnglet.MobileDevice, true);
                                }
                                listOtherOnglet._filelist.GetListOngletActif().SetPath(tag2.path, true);
                            }
                            else
                            {
                                if (tag2.ftpParam != null)
                                {
                                    if (i == 0)
                                    {
                                        listOtherOnglet.SetListType(CFileList.TOnglet.Ftp, tag2.ftpParam);
                                    }
                                    else
                                    {
                                        listOtherOnglet._filelist.OngletFtpAdd(tag2.ftpParam.nom, CFileList.TOnglet.Ftp, tag2.ftpParam, true);
                                    }
                                    // An FTP entry with an empty path is a site, so its server and
                                    // start path are joined into the address.
                                    if (tag2.path.Length == 0)
                                    {
                                        path = tag2.ftpParam.serveur + tag2.ftpParam.path;
                                    }
                                    else
                                    {
                                        path = tag2.path;
                                    }
                                    listOtherOnglet._filelist.GetListOngletActif().SetPath(path, true);
                                }
                                else
                                {
                                    if (tag2.netressource != null)
                                    {
                                        if (i == 0)
                                        {
                                            listOtherOnglet.SetListType(CFileList.TOnglet.Reseau, null);
                                        }
                                        else
                                        {
                                            listOtherOnglet._filelist.OngletAdd(tag2.path, CFileList.TOnglet.Reseau, true);
                                        }
                                        if (!string.IsNullOrEmpty(tag2.path))
                                        {
                                            path = tag2.path;
                                        }
                                        else
                                        {
                                            path = "/";
                                        }
                                        listOtherOnglet._filelist.GetListOngletActif().SetPath(path, true, tag2.netressource);
                                        continue;
                                    }
                                    if (i == 0)
                                    {
                                        listOtherOnglet.SetListType(CFileList.TOnglet.Disque, null);
                                    }
                                    else
                                    {
                                        listOtherOnglet._filelist.OngletAdd(tag2.path, CFileList.TOnglet.Disque, true);
                                    }
                                    listOtherOnglet._filelist.GetListOngletActif().SetPath(tag2.path, true);
                                }
                            }
                        }
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Runs only from the origine panel. Disk, flat-list, search and basket tabs count as disk-like
    /// sources. Each supported pairing of source and target types fills _param.copySource and
    /// copyDestination and starts an FCopy, with cut making it a move; disk to disk goes through
    /// the backend's Copy and Paste. Other pairings do nothing.
    /// </summary>
    public  void CopyToOtherPanel(string origine, string destination, bool cut)
    {
        if (!this._page.Parent.Parent.Name.Equals(origine))
        {
            return;
        }
        bool flag = ((this._type == CFileList.TOnglet.Disque) || (this._type == CFileList.TOnglet.Aplat)) || ((this._type == CFileList.TOnglet.Recherche) || (this._type == CFileList.TOnglet.Panier));
        foreach (Panel local1 in this._param._lPanel)
        {
            if (local1.Name.Equals(destination))
            {
                CFileList tag = (CFileList) local1.Tag;
                CFileList.TOnglet typeOngletActif = tag.GetTypeOngletActif();
                CList listOtherOnglet = this._filelist.GetListOtherOnglet();
                if (((flag && (listOtherOnglet._type == CFileList.TOnglet.Disque))))
                {
                    this._clist.Copy(null, cut);
                    this._clist.Paste(listOtherOnglet._path, cut);
                }
                if ((flag && (listOtherOnglet._type == CFileList.TOnglet.Ftp)) && ((listOtherOnglet != null) && (listOtherOnglet._paramftp != null)))
                {
                    this._param.copySource = new FCopy.TCopyInfoSource(CFileList.TOnglet.Disque, false, this.GetArrayListOfTagItemSel, this._clist.fpczip, this._paramftp);
                    this._param.copySource.modeDeplacement = cut;
                    this._param.copyDestination = new FCopy.TCopyInfoDestination(typeOngletActif, listOtherOnglet._path, this._clist.fpczip, listOtherOnglet._paramftp);
                    FCopy copy = new FCopy(this._param);
                    copy.StartCopy(this._param.copySource,this._param.copyDestination);
                    // An FTP target is reloaded once StartCopy returns.
                    listOtherOnglet.RefreshList();
                }
                if ((((this._type == CFileList.TOnglet.Ftp) && (listOtherOnglet._type == CFileList.TOnglet.Disque)) && ((listOtherOnglet != null) && (this._paramftp != null))))
                {
                    this._param.copySource = new FCopy.TCopyInfoSource(this._type, false, this.GetArrayListOfTagItemSel, this._clist.fpczip, this._paramftp);
                    this._param.copySource.modeDeplacement = cut;
                    this._param.copyDestination = new FCopy.TCopyInfoDestination(typeOngletActif, listOtherOnglet._path, this._clist.fpczip, null);
                    FCopy copy2 = new FCopy(this._param);
                    copy2.StartCopy(this._param.copySource,this._param.copyDestination);
                }
                if ((((this._type == CFileList.TOnglet.Zip) && (listOtherOnglet._type == CFileList.TOnglet.Disque)) && ((listOtherOnglet != null) && (this._clist.fpczip != null))))
                {
                    this._param.copySource = new FCopy.TCopyInfoSource(this._type, false, this.GetArrayListOfTagItemSel, this._clist.fpczip, this._paramftp);
                    this._param.copySource.modeDeplacement = cut;
                    this._param.copyDestination = new FCopy.TCopyInfoDestination(typeOngletActif, listOtherOnglet._path, this._clist.fpczip, null);
                    FCopy copy3 = new FCopy(this._param);
                    copy3.StartCopy(this._param.copySource,this._param.copyDestination);
                }
                if ((((this._type == CFileList.TOnglet.MobileDevice) && (listOtherOnglet._type == CFileList.TOnglet.Disque)) && (listOtherOnglet != null)))
                {
                    this._param.copySource = new FCopy.TCopyInfoSource(this._type, false, this.GetArrayListOfTagItemSel, null, null, new DravolixPocketPc(true));
                    this._param.copySource.modeDeplacement = cut;
                    this._param.copyDestination = new FCopy.TCopyInfoDestination(typeOngletActif, listOtherOnglet._path, null, null);
                    FCopy copy4 = new FCopy(this._param);
                    copy4.StartCopy(this._param.copySource,this._param.copyDestination);
                }
                if ((((this._type == CFileList.TOnglet.MobileDevice) && (listOtherOnglet._type == CFileList.TOnglet.MobileDevice)) && (listOtherOnglet != null)))
                {
                    this._param.copySource = new FCopy.TCopyInfoSource(this._type, false, this.GetArrayListOfTagItemSel, null, null, new DravolixPocketPc(true));
                    this._param.copySource.modeDeplacement = cut;
                    this._param.copyDestination = new FCopy.TCopyInfoDestination(typeOngletActif, listOtherOnglet._path, null, null, new DravolixPocketPc(true));
                    FCopy copy5 = new FCopy(this._param);
                    copy5.StartCopy(this._param.copySource, this._param.copyDestination);
                }
                if ((((flag && (listOtherOnglet._type == CFileList.TOnglet.MobileDevice)) && (listOtherOnglet != null))))
                {
                    this._param.copySource = new FCopy.TCopyInfoSource(CFileList.TOnglet.Disque, false, this.GetArrayListOfTagItemSel, null, null, null);
                    this._param.copySource.modeDeplacement = cut;
                    this._param.copyDestination = new FCopy.TCopyInfoDestination(typeOngletActif, listOtherOnglet._path, null, null, new DravolixPocketPc(true));
                    FCopy copy6 = new FCopy(this._param);
                    copy6.StartCopy(this._param.copySource, this._param.copyDestination);
                }
                if ((((this._type == CFileList.TOnglet.Ftp) && (listOtherOnglet._type == CFileList.TOnglet.Ftp)) && ((listOtherOnglet != null) && (listOtherOnglet._paramftp != null))))
                {
                    this._param.copySource = new FCopy.TCopyInfoSource(this._type, false, this.GetArrayListOfTagItemSel, this._clist.fpczip, this._paramftp);
                    this._param.copySource.modeDeplacement = cut;
                    this._param.copyDestination = new FCopy.TCopyInfoDestination(typeOngletActif, listOtherOnglet._path, this._clist.fpczip, listOtherOnglet._paramftp);
                    FCopy copy7 = new FCopy(this._param);
                    copy7.StartCopy(this._param.copySource, this._param.copyDestination);
                    listOtherOnglet.RefreshList();
                }
                return;
            }
        }
    }

    /// <summary>
    /// The preview mode shows large icons, and applies only to tab types whose FileSystem bits
    /// equal Disque. The items are built again, with the icons of the new mode.
    /// </summary>
    public  void SetApercuMode(bool seton)
    {
        if ((this._type & CFileList.TOnglet.FileSystem) == CFileList.TOnglet.Disque)
        {
            // Mono sizes the labels of a virtual list from its first item (".."): the preview
            // draws its items itself, across their whole width.
            this.Listview.OwnerDraw = seton;
            if (seton)
            {
                this.Listview.View = View.LargeIcon;
            }
            else
            {
                this.Listview.View = View.Details;
            }
            this.RefreshList();
        }
    }

    /// <summary>
    /// Preview item: the thumbnail centred at the top, the name under it.
    /// </summary>
    private void lv_DrawItem(object sender, DrawListViewItemEventArgs e)
    {
        // The image is centred at x = left + (cell width - image width) / 2, so a 200-pixel cell
        // with the 160-pixel image leaves 20 pixels each side; the label fills the rest of the
        // cell below it.
        Size taille = this._largeImageList.ImageSize;
        Rectangle label = new Rectangle(e.Bounds.X, e.Bounds.Y + taille.Height, e.Bounds.Width, e.Bounds.Height - taille.Height);
        // An item without a valid image index gets no image but still gets its label.
        if (e.Item.ImageIndex >= 0 && e.Item.ImageIndex < this._largeImageList.Images.Count)
            this._largeImageList.Draw(e.Graphics, e.Bounds.X + (e.Bounds.Width - taille.Width) / 2, e.Bounds.Y, e.Item.ImageIndex);
        if (e.Item.Selected)
            e.Graphics.FillRectangle(SystemBrushes.Highlight, label);
        TextRenderer.DrawText(e.Graphics, e.Item.Text, this.lv.Font, label, e.Item.Selected ? SystemColors.HighlightText : e.Item.ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.EndEllipsis);
    }

    /// <summary>
    /// Each column takes the width of its widest text, its title included (the first one also
    /// holds the icon). Mono's AutoResizeColumns measures only the first item of a virtual list.
    /// </summary>
    public void RedimensionnerColonnes()
    {
        foreach (ColumnHeader colonne in this.Listview.Columns)
        {
            int largeur = TextRenderer.MeasureText(colonne.Text, this.Listview.Font).Width;
            for (int i = 0; i < this.Listview.Items.Count; i++)
            {
                ListViewItem item = this.Listview.Items[i];
                if (colonne.Index < item.SubItems.Count)
                    largeur = Math.Max(largeur, TextRenderer.MeasureText(item.SubItems[colonne.Index].Text, this.Listview.Font).Width);
            }
            // 12 pixels of padding are added, plus the 16-pixel small icon in column 0; a widest
            // text of 100 gives 128 for the first column and 112 for the others.
            colonne.Width = largeur + 12 + (colonne.Index == 0 ? this._smallImageList.ImageSize.Width : 0);
        }
    }
    /// <summary>
    /// True only on tabs whose FileSystem bits equal Disque and that show large icons, the state
    /// that SetApercuMode(true) sets.
    /// </summary>
    public bool GetApercuMode()
    {
        if ((this._type & CFileList.TOnglet.FileSystem) == CFileList.TOnglet.Disque)
        {
            if (this.Listview.View != View.LargeIcon)
            {
                return false;
            }
            return true;
        }
        return false;
    }
    /// <summary>
    /// Either setter recomputes the tab icon from both flags: an ascending lock shows image 1, a
    /// descending lock alone image 0, and no lock -1.
    /// </summary>
    public bool VerrouDescendant
    {
        get
        {
            return this._verrouDescendant;
        }
        set
        {
            this._verrouDescendant = value;
            if (this._verrouAscendant)
            {
                this._page.ImageIndex = 1;
            }
            else if (this._verrouDescendant)
            {
                this._page.ImageIndex = 0;
            }
            else
            {
                this._page.ImageIndex = -1;
            }
        }
    }

    public bool VerrouAscendant
    {
        get
        {
            return this._verrouAscendant;
        }
        set
        {
            this._verrouAscendant = value;
            if (this._verrouAscendant)
            {
                this._page.ImageIndex = 1;
            }
            else if (this._verrouDescendant)
            {
                this._page.ImageIndex = 0;
            }
            else
            {
                this._page.ImageIndex = -1;
            }
        }
    }

    /// <summary>
    /// Copies the strings into an array, the form DataFormats.FileDrop carries; an element that is
    /// not a string makes the foreach cast throw.
    /// </summary>
    public static string[] Array2String(ArrayList l)
    {
        string[] strArray = new string[l.Count];
        int index = 0;
        foreach (string str in l)
        {
            strArray.SetValue(str, index);
            index++;
        }
        return strArray;
    }

    /// <summary>
    /// Joins the strings with single spaces; a null list gives "".
    /// </summary>
    public static string Array2RealString(ArrayList l)
    {
        if (l == null)
        {
            return "";
        }
        StringBuilder builder = new StringBuilder();
        foreach (string str in l)
        {
            if (builder.Length > 0)
            {
                builder.Append(" ");
            }
            builder.Append(str);
        }
        return builder.ToString();
    }

    /// <summary>
    /// Builds a right click at the pointer's position in list coordinates and sends it to
    /// lv_MouseDown, which opens the backend's menu there.
    /// </summary>
    public void ContextMenuShow()
    {
        Point position = Cursor.Position;
        position = new Point(position.X, Cursor.Position.Y);
        position = this.Listview.PointToClient(position);
        MouseEventArgs e = new MouseEventArgs(MouseButtons.Right, 1, position.X, position.Y, 0);
        this.lv_MouseDown(null, e);
    }

    /// <summary>
    /// A non-empty label fixes the tab text and sets tabRenamed; an empty one only clears the flag,
    /// so the next SetOngletName takes over again.
    /// </summary>
    public void SetOngletNameCustomize(string libelle)
    {
        if (!string.IsNullOrEmpty(libelle))
        {
            this._page.Text = libelle;
            this.tabRenamed = true;
        }
        else
        {
            this.tabRenamed = false;
        }
    }

    /// <summary>
    /// The tooltip always gets the full path; the visible text comes from the backend's
    /// SetOngletName unless the tab was renamed.
    /// </summary>
    public void SetOngletName(string libelle)
    {
        this._page.ToolTipText = libelle;
        if (!this.tabRenamed)
        {
            libelle = this._clist.SetOngletName(libelle);
            this._page.Text = libelle;
        }
    }
    
    /// <summary>
    /// Reloads the current folder through SetPath without touching history; the current selection
    /// is saved and restorable like any other navigation.
    /// </summary>
    public void RefreshList()
    {
        this.SetPath(this._path, false);
    }

    public virtual void SetPath(string path, bool historise)
    {
        this.SetPath(path, historise, null);
    }
    
    /// <summary>
    /// Navigates unless TestVerrou blocks the move, in which case the path opens in a new tab of
    /// the same type. The old folder's selection is saved and the view cleared before the backend
    /// loads. Paths starting with "**" stay out of history; "**" switches to the computer view and
    /// "**mobile**" to the mobile view at "/". A NETRESOURCE goes to the network backend.
    /// </summary>
    public virtual void SetPath(string path, bool historise, NETRESOURCE netRessource)
    {
        this.hasBeenLoaded = true;
        // A basket tab passes the path to its backend first, even when it is empty or blocked.
        if (this._type == CFileList.TOnglet.Panier)
        {
            this._clist.SetPath(path);
        }
        if (!string.IsNullOrEmpty(path) || (netRessource != null))
        {
            if (!this.TestVerrou(path, this._path))
            {
                this.SaveSelection(this._path);
                this.ClearListView();
                if (!path.StartsWith("**"))
                {
                    // historise adds the path to the back and forward list, the history box and
                    // the global history; otherwise it is only shown in the history box.
                    if (historise)
                    {
                        this.HistorAdd(path);
                        this.Histo2Combo(path);
                        this._param.historique.Add(path);
                    }
                    else
                    {
                        this.HistorTxtAdd(path);
                    }
                }
                this._stat.StatSelClear();
                if (path == "**")
                {
                    this.SetListType(CFileList.TOnglet.MyComputer, null);
                }
                else if (path == "**mobile**")
                {
                    this.SetListType(CFileList.TOnglet.MobileDevice, null);
                    path = "/";
                }
                // _path is updated before the backend loads, so the tab name and GetPathActu
                // already report the new folder during the load.
                this._path = path;
                this.SetOngletName(this._path);
                if (netRessource != null)
                {
                    ((CComputerLan) this._clist).SetPath(netRessource);
                }
                else
                {
                    this._clist.SetPath(path);
                }
                this._stat.TexteGet();
            }
            else
            {
                if (this._type == CFileList.TOnglet.Ftp)
                {
                    this._filelist.OngletFtpAdd(path, this._type, this._paramftp, true);
                }
                else
                {
                    this._filelist.OngletAdd(path, this._type, true);
                }
                this._filelist.GetListOngletActif().SetPath(path, true);
            }
        }
    }
    
    /// <summary>
    /// Adds one empty subitem per column after the first, which holds the item text: 4 columns give
    /// 3 empty strings. With no column nothing is added.
    /// </summary>
    public  void SubitemCreate(ListViewItem item)
    {
        if (this.Listview.Columns.Count != 0)
        {
            string[] items = new string[this.Listview.Columns.Count - 1];
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = "";
            }
            item.SubItems.AddRange(items);
        }
    }

    public  void Traduction()
    {
        this._lcol.Traduction(this.Listview);
    }

    /// <summary>
    /// Stores the selected names as ";" plus each name and ";", such as ";a.txt;b.txt;", replacing
    /// any earlier entry for that folder; the leading separator lets RestoreSelection search for
    /// ";name;" without matching part of a longer name.
    /// </summary>
    public void SaveSelection(string path)
    {
        if (!string.IsNullOrEmpty(path))
        {
            this.ClearSelection(path);
            StringBuilder builder = new StringBuilder(";");
            foreach (int num in this.Listview.selectedItems)
            {
                ListViewItem item = this.Listview.Items[num];
                builder.Append(item.Text + ";");
            }
            if (!this.lmemSelectionPath.ContainsKey(path))
            {
                this.lmemSelectionPath.Add(path, builder.ToString());
            }
            else
            {
                this.lmemSelectionPath[path] = builder.ToString();
            }
        }
    }

    public void ClearSelection(string path)
    {
        // A null path is skipped because Hashtable.ContainsKey throws on a null key.
        if (path != null)
        {
            if (this.lmemSelectionPath.ContainsKey(path))
            {
                this.lmemSelectionPath.Remove(path);
            }
        }
    }

    /// <summary>
    /// Reselects the saved names and scrolls the first into view. With nothing saved it selects the
    /// second item, which passes over a leading ".." row, or the only item. The entry is removed
    /// afterwards, and in virtual mode the selection handler is called here directly.
    /// </summary>
    public void RestoreSelection(string path)
    {
        if (this.lmemSelectionPath.ContainsKey(path))
        {
            string str = Convert.ToString(this.lmemSelectionPath[path], CultureInfo.CurrentCulture);
            for (int i = 0; i < this.Listview.Items.Count; i++)
            {
                ListViewItem item = this.Listview.Items[i];
                if (str.IndexOf(";" + item.Text + ";") >= 0)
                {
                    item.Selected = true;
                    item.Focused = true;
                }
            }
            if (this.Listview.SelectedCount > 0)
            {
                this.Listview.selectedItems[0].EnsureVisible();
            }
        }
        else
        {
            if (this.Listview.Items.Count > 1)
            {
                this.Listview.Items[1].Selected = this.Listview.Items[1].Focused = true;
            }
            else if (this.Listview.Items.Count > 0)
            {
                this.Listview.Items[0].Selected = this.Listview.Items[0].Focused = true;
            }
        }
        this.ClearSelection(path);
        if (this.lv.VirtualMode)
        {
            this.lv_SelectedIndexChanged(this.lv, new EventArgs());
        }
    }

    /// <summary>
    /// Opens a folder tree dialog just under the tab strip, two thirds of the list's width wide,
    /// for disk and FTP tabs only; the FTP dialog reads folders through the backend's Ftp
    /// connection. A non-empty choice is navigated to with history.
    /// </summary>
    public void ShowArbo()
    {
        FArborescence arborescence = null;
        Point point;
        if (this._type == CFileList.TOnglet.Disque)
        {
            point = this._filelist.onglet.PointToScreen(new Point(this._filelist.onglet.Left, this._filelist.onglet.Top + this._filelist.onglet.ItemSize.Height));
            arborescence = new FArborescence(this._path, point.X + 1, point.Y + 1, (this.Listview.Width / 3) * 2, this.Listview.Height - 2, this._iconListSmall);
        }
        else if (this._type == CFileList.TOnglet.Ftp)
        {
            point = this._filelist.onglet.PointToScreen(new Point(this._filelist.onglet.Left, this._filelist.onglet.Top + this._filelist.onglet.ItemSize.Height));
            arborescence = new FArborescence(this._path, point.X + 1, point.Y + 1, (this.Listview.Width / 3) * 2, this.Listview.Height - 2, this._iconListSmall, ((CFtp) this._clist).Ftp);
        }
        if (arborescence != null)
        {
            arborescence.ShowDialog(this._param._mainFrm);
            if (arborescence.PathSel.Length > 0)
            {
                this.SetPath(arborescence.PathSel, true);
            }
            arborescence.Dispose();
            arborescence = null;
        }
    }

    /// <summary>
    /// This replaces the backend for the new tab type. Virtual mode is switched off and the list
    /// cleared before the old backend is disposed, so no virtual item request reaches a disposed
    /// backend. A Plugin tab has no list view.
    /// </summary>
    public void SetListType(CFileList.TOnglet typeListe, CParamFtp paramFtp)
    {
        this.apercu.TypeOnglet = typeListe;
        this._type = typeListe;
        this._paramftp = paramFtp;
        if (this.Listview != null)
        {
            this.Listview.VirtualListSize = 0;
            this.Listview.VirtualMode = false;
            this.Listview.Clear();
            // Clear keeps the groups (Poste de travail has some) and the comparer of a sorted listing
            // (FTP): Mono refuses both in the virtual list that may follow.
            this.Listview.Groups.Clear();
            this.Listview.ListViewItemSorter = null;
        }
        if (this._clist != null)
        {
            this._clist.Dispose();
        }
        // Each case sets the tab icon, builds the backend and sets the history box's smart mode;
        // the disk and flat-list cases leave VirtualMode to their backends, which serve
        // lv_RetrieveVirtualItem.
        switch (typeListe)
        {
            case CFileList.TOnglet.Disque:
                this._page.ImageIndex = -1;
                this._clist = new CFile(this._stat, this._iconListSmall, this._iconListLarge, this._lcol, this._param, this._copy, this, this.apercu);
                // A disk path starting with "/" turns smart mode off; any other disk path turns it
                // on.
                if (this._path.StartsWith("/"))
                {
                    this._param._mainFrm.History.SmartMode=false;
                }
                else
                {
                    this._param._mainFrm.History.SmartMode = true;
                }
                break;

            case CFileList.TOnglet.Panier:
                this._page.ImageIndex = -1;
                this._clist = new CPanierList(this._stat, this._iconListSmall, this._iconListLarge, this._lcol, this._param, this._copy, this, this.apercu);
                this.Listview.VirtualMode = false;
                this._param._mainFrm.History.SmartMode = false;
                break;

            case CFileList.TOnglet.Ftp:
                this._page.ImageIndex = 6;
                this._clist = new CFtp(this._contentType, this._stat, this._iconListSmall, this._iconListLarge, this._lcol, this._param, this._copy, this, this.apercu, paramFtp);
                this.Listview.VirtualMode = false;
                this._param._mainFrm.History.SmartMode = false;
                break;

            case CFileList.TOnglet.Zip:
                this._page.ImageIndex = 5;
                this._clist = new CZip(this._contentType, this._stat, this._iconListSmall, this._iconListLarge, this._lcol, this._param, this._copy, this, this.apercu);
                this.Listview.VirtualMode = false;
                this._param._mainFrm.History.SmartMode = false;
                break;

            case CFileList.TOnglet.Reseau:
                this._page.ImageIndex = 4;
                this._clist = new CComputerLan(this._contentType, this._stat, this._iconListSmall, this._iconListLarge, this._lcol, this._param, this._copy, this, this.apercu);
                this.Listview.VirtualMode = false;
                this._param._mainFrm.History.SmartMode = false;
                break;

            case CFileList.TOnglet.Aplat:
                this._page.ImageIndex = 3;
                this._clist = new CFileAplat(this._contentType, this._stat, this._iconListSmall, this._iconListLarge, this._lcol, this._param, this._copy, this, this.apercu);
                this._param._mainFrm.History.SmartMode = false;
                break;

            case CFileList.TOnglet.MobileDevice:
                this._page.ImageIndex = 2;
                this._clist = new CMobileDevice(this._contentType, this._stat, this._iconListSmall, this._iconListLarge, this._lcol, this._param, this._copy, this, this.apercu);
                this.Listview.VirtualMode = false;
                this._param._mainFrm.History.SmartMode = false;
                break;

            case CFileList.TOnglet.Recherche:
                this._page.ImageIndex = 7;
                this._clist = new CFinder(this._contentType, this._stat, this._iconListSmall, this._iconListLarge, this._lcol, this._param, this._copy, this, this.apercu);
                ((CFinder) this._clist).InitControl(this._page);
                this._param._mainFrm.History.SmartMode = false;
                break;

            case CFileList.TOnglet.DuplicateFinder:
                this._page.ImageIndex = 8;
                this._clist = new CDuplicate(this._contentType, this._stat, this._iconListSmall, this._iconListLarge, this._lcol, this._param, this._copy, this, this.apercu);
                ((CDuplicate) this._clist).InitControl(this._page);
                this._param._mainFrm.History.SmartMode = false;
                break;

            case CFileList.TOnglet.Plugin:
                this._clist = new CListPlugin();
                this._param._mainFrm.History.SmartMode = false;
                break;

            case CFileList.TOnglet.MyComputer:
                this._page.ImageIndex = -1;
                this._clist = new CMyComputer(this._stat, this._iconListSmall, this._iconListLarge, this._lcol, this._param, this._copy, this, this.apercu);
                this.Listview.VirtualMode = false;
                this._param._mainFrm.History.SmartMode = true;
                this._param._mainFrm.History.PathFolder = "";
                break;
        }
        // The new backend's events are hooked to this tab every time, so listeners keep receiving
        // paths and actions after a type change.
        this._clist.ListviewUpdated += new MyFinder.interfaces.DelegateListviewUpdated(this._clist_ListviewUpdated);
        this._clist.EventSetPath += new MyFinder.interfaces.DelegateSetPath(this._clist_EventSetPath);
        this._clist.EventDoAction += new DelegateAction(this.Send_EventDoAction);
        // Columns are rebuilt for the new type and the window theme reapplied; Plugin tabs and
        // tabs without a list view skip this.
        if ((typeListe != CFileList.TOnglet.Plugin) && (this.Listview != null))
        {
            this.InitColonne(this.Listview);
            DravolixToolBox.SetWindowTheme(this.Listview.Handle);
        }
    }

    /// <summary>
    /// Raises EventOnAction when someone listens; SetListType also hooks it to the backend's
    /// EventDoAction, so backend actions take the same path.
    /// </summary>
    public void Send_EventDoAction(object sender, ActionMenu action)
    {
        if (this.EventOnAction != null)
        {
            this.EventOnAction(sender, action);
        }
    }
    // Properties
    public int ColonneTrie
    {
        get
        {
            return this.colonneTrie;
        }
    }

    public CParamFtp Ftp
    {
        get
        {
            return this._paramftp;
        }
    }

    public ListViewXP Listview
    {
        get
        {
            return this.lv;
        }
    }

    /// <summary>
    /// Write-only; a value is accepted only before the first SetPath.
    /// </summary>
    public string PathStarting
    {
        set
        {
            if (!this.hasBeenLoaded)
            {
                this.pathStarting = value;
            }
        }
    }

    /// <summary>
    /// Creates the list view filling the tab page, applies the options and skin colours, registers
    /// the fixed icons and wires every event handler before the backend exists.
    /// </summary>
    protected virtual void InitListView(int tabindex)
    {
        this.lv = new ListViewXP();
        this.lv.Name = "fileList";
        this.lv.Parent = this._page;
        this.lv.Dock = DockStyle.Fill;
        this.lv.HideSelection = false;
        this.lv.MultiSelect = true;
        this.lv.Sorting = SortOrder.None;
        this.lv.CheckBoxes = this._param.LvSelectionCase;
        this.lv.FullRowSelect = this._param.LvSelectionLigne;
        this.lv.SelectOnlyNameFile = this._param.selectOnlyName;
        this.lv.GridLines = this._param.LvLigneAffiche;
        this.lv.View = View.Details;
        // Renaming goes through ListViewXP's own box (BeginEdit): the native label edit stays off,
        // because Mono's ListView breaks on a click on a selected row when it is on.
        this.lv.LabelEdit = false;
        this.lv.ShowItemToolTips = true;
        this.lv.TabStop = true;
        this.lv.TabIndex = tabindex;
        this.lv.BorderStyle = this._param.skin.filelist_borderstyle;
        this.lv.BackColor = this._param.skin.filelist_backcolor;
        DravolixToolBox.SetWindowTheme(this.lv.Handle);
        if (this._type == CFileList.TOnglet.Zip)
        {
            this.lv.SmallImageList = null;
            this.lv.LargeImageList = null;
            this.lv.SmallImageList = this._iconListSmall.imageList;
            this.lv.LargeImageList = this._iconListLarge.imageList;
        }
        else
        {
            this.lv.SmallImageList = this._iconListSmall.imageList;
            this.lv.LargeImageList = this._iconListLarge.imageList;
        }
        // The fixed icons are added under named keys; only the small list gets the sort arrows.
        this._iconListSmall.AddIcon(menuIcon.sortAsc, "SortAsc");
        this._iconListSmall.AddIcon(menuIcon.sortDesc, "SortDesc");
        this._iconListSmall.AddIcon(Properties.Resources.ftp.ToBitmap(), ":ftp:");
        this._iconListSmall.AddIcon(Properties.Resources.pdaRouge, ":pdaRouge:");
        this._iconListSmall.AddIcon(Properties.Resources.pda2, ":pda2:");
        this._iconListSmall.AddIcon(Properties.Resources.network, ":network:");
        this._iconListSmall.AddIcon(Properties.Resources.bookmark, ":bookmark:");
        this._iconListSmall.AddIcon(menuIcon.plugin, ":plugin:");
        this._iconListLarge.AddIcon(Properties.Resources.ftp.ToBitmap(), ":ftp:");
        this._iconListLarge.AddIcon(Properties.Resources.pdaRouge, ":pdaRouge:");
        this._iconListLarge.AddIcon(Properties.Resources.pda2, ":pda2:");
        this._iconListLarge.AddIcon(Properties.Resources.network, ":network:");
        this._iconListLarge.AddIcon(Properties.Resources.bookmark, ":bookmark:");
        this._iconListLarge.AddIcon(menuIcon.plugin, ":plugin:");
        this.lv.AllowDrop = true;
        this.lv.Click += new EventHandler(this.lv_Click);
        this.lv.DoubleClick += new EventHandler(this.lv_DoubleClick);
        this.lv.KeyDown += new KeyEventHandler(this.lv_KeyDown);
        this.lv.ColumnClick += new ColumnClickEventHandler(this.lv_ColumnClick);
        this.lv.ApresLabelEdit += new LabelEditEventHandler(this.lv_AfterLabelEdit);
        this.lv.AvantLabelEdit += new LabelEditEventHandler(this.lv_BeforeLabelEdit);
        this.lv.Enter += new EventHandler(this.lv_Enter);
        this.lv.Leave += new EventHandler(this.lv_Leave);
        this.lv.DragDrop += new DragEventHandler(this.lv_DragDrop);
        this.lv.DragOver += new DragEventHandler(this.lv_DragOver);
        this.lv.MouseDown += new MouseEventHandler(this.lv_MouseDown);
        this.lv.MouseUp += new MouseEventHandler(this.lv_MouseUp);
        this.lv.ItemDrag += new ItemDragEventHandler(this.lv_ItemDrag);
        this.lv.MouseMove += new MouseEventHandler(this.lv_MouseMove);
        this.lv.SelectedIndexChanged += new EventHandler(this.lv_SelectedIndexChanged);
        this.lv.OnColumnContextMenu += new ListViewXP.ColumnContextMenu(this._lv_OnColumnContextMenu);
        this.lv.ItemMouseHover += new ListViewItemMouseHoverEventHandler(this._lv_ItemMouseHover);
        this.lv.RetrieveVirtualItem += new RetrieveVirtualItemEventHandler(this.lv_RetrieveVirtualItem);
        this.lv.SearchForVirtualItem += new SearchForVirtualItemEventHandler(this.lv_SearchForVirtualItem);
        this.lv.DrawItem += new DrawListViewItemEventHandler(this.lv_DrawItem);
        ColumnClickEventArgs e = new ColumnClickEventArgs(0);
        this.lv_ColumnClick(this.Listview, e);
    }

    /// <summary>
    /// On disk and flat-list tabs, opening a folder adds it to the history. Archive, FTP and mobile
    /// folders are opened without history. Files are handed to the backend, and so is every item
    /// of a search, basket or duplicate tab.
    /// </summary>
    public virtual void lv_DoubleClick(object sender, EventArgs e)
    {
        string pathTmp = "";
        ListViewXP xp = this.Listview;
        if (xp.SelectedCount == 1)
        {
            TFIC tagOfFirstElementSel = (TFIC) xp.selectedItems[0].Tag;
            pathTmp = xp.selectedItems[0].Text;
            // Every branch takes the tag's path, so the ".." and "**" rows navigate to the folder
            // stored in their tag rather than to their label.
            if (pathTmp == "..")
            {
                pathTmp = tagOfFirstElementSel.path;
            }
            else if (pathTmp == "**")
            {
                pathTmp = tagOfFirstElementSel.path;
            }
            else
            {
                pathTmp = tagOfFirstElementSel.path;
            }
            // An item whose extension is exactly ".ZIP" goes to the backend whatever the tab type.
            if (tagOfFirstElementSel.ext.Equals(".ZIP"))
            {
                this._clist.DoubleClic(this.Listview, xp.selectedItems[0]);
            }
            else
            {
                switch (this._type)
                {
                    case CFileList.TOnglet.Disque:
                        if (tagOfFirstElementSel.dossier)
                        {
                            this.SetPath(pathTmp, true);
                            return;
                        }
                        this._clist.DoubleClic(this.Listview, xp.selectedItems[0]);
                        return;
                    case CFileList.TOnglet.Zip:
                        if (tagOfFirstElementSel.dossier)
                        {
                            this.SetPath(pathTmp, false);
                        }
                        return;
                    case (CFileList.TOnglet.Zip | CFileList.TOnglet.Disque):
                        return;
                    // In the computer view an FTP site entry switches the tab to FTP at server
                    // plus path, a network entry to the network view at "Réseau", and anything
                    // else to a disk tab at the item's path.
                    case CFileList.TOnglet.MyComputer:
                        if (tagOfFirstElementSel.ftpParam != null)
                        {
                            this.SetListType(CFileList.TOnglet.Ftp, tagOfFirstElementSel.ftpParam);
                            this.SetPath(tagOfFirstElementSel.ftpParam.serveur + tagOfFirstElementSel.ftpParam.path, false);
                            return;
                        }
                        if (tagOfFirstElementSel.networkCrawl)
                        {
                            this.SetListType(CFileList.TOnglet.Reseau, null);
                            this.SetPath("Réseau", false);
                            return;
                        }
                        this.SetListType(CFileList.TOnglet.Disque, null);
                        this.SetPath(pathTmp, false);
                        return;
                    case CFileList.TOnglet.Aplat:
                        if (tagOfFirstElementSel.dossier)
                        {
                            this.SetPath(pathTmp, true);
                            return;
                        }
                        this._clist.DoubleClic(this.Listview, xp.selectedItems[0]);
                        return;
                    case CFileList.TOnglet.Ftp:
                        if (tagOfFirstElementSel.dossier)
                        {
                            this.SetPath(pathTmp, false);
                            return;
                        }
                        this._clist.DoubleClic(this.Listview, xp.selectedItems[0]);
                        return;
                    case CFileList.TOnglet.MobileDevice:
                        if (tagOfFirstElementSel.dossier)
                        {
                            this.SetPath(pathTmp, false);
                            return;
                        }
                        this._clist.DoubleClic(this.Listview, xp.selectedItems[0]);
                        return;
                    case CFileList.TOnglet.Reseau:
                        if (!tagOfFirstElementSel.dossier)
                        {
                            break;
                        }
                        if (tagOfFirstElementSel.netressource == null)
                        {
                            this.SetPath(pathTmp, false);
                            return;
                        }
                        // A share opens as a disk folder at its remote name in the now-active tab;
                        // an empty path goes back to the computer view; other resources are listed
                        // by the network backend after the view is cleared.
                        if (tagOfFirstElementSel.netressource.dwDisplayType == ResourceDisplayType.RESOURCEDISPLAYTYPE_SHARE)
                        {
                            this.SetListType(CFileList.TOnglet.Disque, null);
                            this._filelist.GetListOngletActif().SetPath(tagOfFirstElementSel.netressource.lpRemoteName, true);
                            return;
                        }
                        if (pathTmp.Length == 0)
                        {
                            this.SetListType(CFileList.TOnglet.MyComputer, null);
                            this.SetPath("**", false);
                            return;
                        }
                        this.ClearListView();
                        ((CComputerLan) this._clist).SetPath(tagOfFirstElementSel.netressource);
                        return;
                    case CFileList.TOnglet.Recherche:
                    case CFileList.TOnglet.Panier:
                    case CFileList.TOnglet.DuplicateFinder:
                        this._clist.DoubleClic(this.Listview, xp.selectedItems[0]);
                        return;
                    default:
                        return;
                }
            }
        }
    }
}
}
