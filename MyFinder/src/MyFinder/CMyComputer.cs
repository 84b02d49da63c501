/*
 * Builds the root "computer" view of the file list: logical drives with their size and free space,
 * a mobile-device entry, favourite folders, saved FTP sites and a network-browse entry, each in
 * its own list group. A request for the path "**" starts the background worker, whose DoWork calls
 * GetItemInDirectory, which hands itself over to the list view's thread before it creates any
 * items. Each item carries a TFIC tag whose fields (ftpParam, netressource, networkCrawl, and
 * whether the path is a drive root) tell PopupDisqueBuild which menu entries to offer and let the
 * favourite and FTP actions check the selection. Menu clicks are passed back through the list as
 * ActionMenu values, and DoAction then runs the matching dialog or shell call, usually followed by
 * saving settings and refreshing the list.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using IxlaTra.Win32;
using IxlaTra.Fichier;
using MyFinder.interfaces;
using Shell32;

using System.ComponentModel;


namespace MyFinder
{
	/// <summary>
	/// Description résumée de CMyComputer.
	/// </summary>
	public class CMyComputer : CFilesystem
	{
		public override event DelegateListviewUpdated ListviewUpdated;
		public override event DelegateSetPath EventSetPath;
		/// <summary>
		/// Created with the object and set to null in Dispose, which is why Stop tests it for null
		/// before use.
		/// </summary>
		private BackgroundWorker worker = new BackgroundWorker();
    private Shell32.ShellClass _shell;

    /// <summary>
    /// The groups are created once in the constructor and reused. ColumnInit re-adds them to the
    /// list view after clearing it, and GetItemInDirectory assigns items to them, so both places
    /// must use these same instances.
    /// </summary>
    private ListViewGroup groupDisques;
    private ListViewGroup groupFavoris;
    private ListViewGroup groupFtp;
    private ListViewGroup groupReseau;

		public CMyComputer ()
		{
		}

		/// <summary>
		/// Keeps the shared list, settings, icon caches, status bar, preview and copy helpers
		/// supplied by the caller, builds the group titles from translated labels, and hooks the
		/// worker to GetItemInDirectory. SetPath and ColumnInit depend on these fields, so this
		/// constructor must be used rather than the parameterless one.
		/// </summary>
		public CMyComputer(CStat stat, DravolixFileInfoIcon iconListSmall, DravolixFileInfoIcon iconListLarge, CListCol lcol, CParam param,
      CFileCopy copy, CList clist, CApercuEx apercu)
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

      groupDisques = new ListViewGroup(_param._trad.Get("labFolderGroupDrive"));
      groupFavoris = new ListViewGroup(_param._trad.Get("labFolderGroupBookmark"));
      groupFtp = new ListViewGroup(_param._trad.Get("labFolderGroupFtp"));
      groupReseau = new ListViewGroup("Réseau");

      _shell = new ShellClass();

      // Cancellation support must be enabled or the CancelAsync calls in Stop would throw an
      // InvalidOperationException.
      worker.WorkerSupportsCancellation = true;
      worker.DoWork += new DoWorkEventHandler(worker_DoWork);
		}

    /// <summary>
    /// Libère les ressources
    /// </summary>
    public override void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Gère la libération des objets si appel depuis Tfrm
    /// </summary>
    /// <param name="disposing">true si la ressource est libérée par l'appel de Dispose, false si GC fait le boulot</param>
    protected override void Dispose(bool disposing)
    {
      // Only an explicit Dispose stops and releases the worker. The finalizer passes false and
      // touches nothing, since the worker may already have been collected.
      if (disposing == true)
      {
        // Waits for any running listing to finish before the worker is disposed.
        Stop();

        if (worker != null)
          worker.Dispose();
        worker = null;
        // Libérer les ressources managées
      }
    }


		#region Destructor
		~CMyComputer()
		{
			Dispose(false);
		}
		#endregion

    /// <summary>
    /// Mise en forme des colonnes de la liste.
    /// On crée les colonnes nécessaires pour la vue
    /// </summary>
    /// <param name="typefs">dit si ftp:: ou file::</param>
    /// <returns>true ou false si typefs not match</returns>
    public override bool ColumnInit(string typefs)
    {
      // Groups are cleared along with the columns so that groups left by another view are removed.
      // The four groups are added back below so that items created later can be placed in them.
      // The typefs argument is not consulted, and the method always returns true.
      _clist.Listview.Columns.Clear();
      _clist.Listview.Groups.Clear();
      _clist.Listview.Columns.Add(_param._trad.Get("labFolderGroupDrive"), 160);
      // The three size columns and the percentage column match SubItems[1] to SubItems[4], which
      // GetItemInDirectory fills. If their order changes here, those indexes must change too.
      _clist.Listview.Columns.Add(_param._trad.Get("colTotal"), 70, HorizontalAlignment.Right);
      _clist.Listview.Columns.Add(_param._trad.Get("colOccupe"), 70, HorizontalAlignment.Right);
      _clist.Listview.Columns.Add(_param._trad.Get("colLibre"), 70, HorizontalAlignment.Right);
      ColumnHeader mycol = _clist.Listview.Columns.Add(_param._trad.Get("colLibrePercent"));
      mycol.TextAlign = HorizontalAlignment.Right;

      _clist.Listview.Groups.Add(groupDisques);
      _clist.Listview.Groups.Add(groupFavoris);
      _clist.Listview.Groups.Add(groupFtp);
      _clist.Listview.Groups.Add(groupReseau);
      return true;
    }

		/// <summary>
    /// Réception d'une demande d'affichage ou de naviguation dans un path
		/// </summary>
		/// <param name="path"></param>
    public override bool SetPath(string path)
    {
      //
      // Xoeuvre dans un thread
      //
      if (path == "**")
      {
        // Only the root marker "**" reaches this call, so any other path is accepted with no
        // effect and true is still returned.
        worker.RunWorkerAsync();
      }
      return true;
    }

		/// <summary>
    /// L'utilisateur a choisi une action dans les menus.
		/// Cette action est executé si pas traité dans la derivée 
		/// </summary>
		/// <param name="action"></param>
		public override void DoAction(ActionMenu action)
		{
			// Handles the actions that belong to the computer view. Any other action, such as
			// Propriétés or Actualiser offered in the menu, falls through to the base class.
			switch(action)
      {
        case ActionMenu.FavorisAjouter:
          this.FavorisAdd();
          break;

        case ActionMenu.FtpAdd:
          this.FtpAdd();
          break;

        case ActionMenu.ConnecterLecteur:
          this.ConnectLan();
          break;

        case ActionMenu.DeconnecterLecteur:
          this.DisconnectLan();
          break;

        case ActionMenu.UsbDisconnect:
          this.UsbUnplug();
          break;

        case ActionMenu.Format:
          this.FormatDrive();
          break;

        case ActionMenu.FtpEdit:
          this.FtpEdit();
          break;

        case ActionMenu.FtpDel:
          this.FtpDel();
          break;

        case ActionMenu.FavorisRelocate:
          this.FavorisReloc();
          break;

        case ActionMenu.FavorisDel:
          this.FavorisDel();
          break;

        default:
          base.DoAction(action);
          break;
      }
		}

    /// <summary>
    /// Demande à l'objet de communiquer le nom de l'onglet
    /// </summary>
    /// <param name="libelle">libelle du point d'entrée de path</param>
    /// <returns></returns>
    public override string SetOngletName(string libelle)
    {
      string sz = "";
      // The root marker "**" becomes the translated "my computer" label, and any other entry label
      // is used as the tab name unchanged.
      if (libelle == "**")
        sz = _param._trad.Get("colMyComputer");
      else
        sz = libelle;
      return sz;
    }

    /// <summary>
    /// Affiche la popup sur l'entête de colonne, juste en dessous
    /// </summary>
    /// <param name="colonneIndex">index de colonne <0 pour popup sur les colonnes</param>
    /// <param name="position"></param>
    public override void ShowPopupColumn(int colonneIndex, Point position)
    {
    }

		/// <summary>
    /// Enregistre l'ordre des colonnes et leur largeur dans la configuration
		/// </summary>
		public override void ColumnSaveToParam(string typefs)
		{
    }

		/// <summary>
		/// The computer view has no file-system root of its own, so an empty string is returned.
		/// </summary>
		public override string GetRootPath()
		{
			return "";
		}

    /// <summary>
    /// Appelé lorsqu'une touche est pressée
    /// </summary>
    public override void KeyDown(object sender, KeyEventArgs e)
    {
		}

    /// <summary>
    /// Le dblClick est transformé en touche <enter>
    /// </summary>
    /// <param name="sender"></param>
    public override void DoubleClic(object sender, ListViewItem item)
    {
    }

    /// <summary>
    /// Popup sur les boutons de la barre du haut
    /// </summary>
    /// <returns></returns>
    public override ContextMenuStrip PopupDisqueBuild()
    {
      // Builds a new menu on each call. It first adds fixed entries for adding favourites and FTP
      // sites and for network and USB drives, then entries chosen from the first selected item,
      // then Refresh. Each item's Tag holds the ActionMenu value that mnu_Click forwards.
      ContextMenuStrip context = new ContextMenuStrip();
      ToolStripMenuItem mi = null;
      mi = new ToolStripMenuItem(_param._trad.Get("mnuDisqueAjouterFavoris"));
      mi.Tag = ActionMenu.FavorisAjouter;
      mi.Click += new EventHandler(this.mnu_Click);
      context.Items.Add(mi);
      
      mi = new ToolStripMenuItem(_param._trad.Get("mnuDisqueAjouterFtp"));
      mi.Tag = ActionMenu.FtpAdd;
      mi.Click += new EventHandler(this.mnu_Click);
      context.Items.Add(mi);

      context.Items.Add(new ToolStripSeparator());
      
      context.Items.Add(mi);
      
      mi = new ToolStripMenuItem(_param._trad.Get("mnuDisqueConnectDrive"));
      mi.Tag = ActionMenu.ConnecterLecteur;
      mi.Click += new EventHandler(this.mnu_Click);
      context.Items.Add(mi);
      
      mi = new ToolStripMenuItem(_param._trad.Get("mnuDisqueDisconnectDrive"));
      mi.Tag = ActionMenu.DeconnecterLecteur;
      mi.Click += new EventHandler(this.mnu_Click);
      context.Items.Add(mi);

      mi = new ToolStripMenuItem(_param._trad.Get("mnuUsbDisconnectDrive"));
      mi.Tag = ActionMenu.UsbDisconnect;
      mi.Click += new EventHandler(this.mnu_Click);
      context.Items.Add(mi);

      // The selected item's TFIC tag, set in GetItemInDirectory, decides which extra entries
      // appear. When nothing is selected, only the fixed entries and Refresh are shown.
      TFIC tfic = this._clist.GetTagOfFirstElementSel;
      if (tfic != null)
      {
        bool isRacine = false;
        // A local path that equals its own root is a drive. For example, "C:\" has root "C:\", so
        // isRacine is true, while a favourite such as "C:\Data" has root "C:\" and gives false.
        // FTP and network entries skip the test and stay false.
        if (tfic.ftpParam == null && tfic.netressource == null && !tfic.networkCrawl)
          isRacine = System.IO.Path.GetPathRoot(tfic.path) == tfic.path;

        context.Items.Add(new ToolStripSeparator());

        // Drive roots get Properties and Format.
        if (isRacine && tfic.ftpParam == null && tfic.netressource == null)
        {
          mi = new ToolStripMenuItem(_param._trad.Get("miProprietes"));
          mi.Tag = ActionMenu.Propriétés;
          mi.Click += new EventHandler(this.mnu_Click);
          context.Items.Add(mi);

          mi = new ToolStripMenuItem(_param._trad.Get("mnuDisqueFormat"));
          mi.Tag = ActionMenu.Format;
          mi.Click += new EventHandler(this.mnu_Click);
          context.Items.Add(mi);
        }
        else if (tfic.ftpParam != null)
        {
          // FTP sites get Edit and Delete, both of which act on the tag's ftpParam.
          mi = new ToolStripMenuItem(_param._trad.Get("mnuDisqueEditFtp"));
          mi.Tag = ActionMenu.FtpEdit;
          mi.Click += new EventHandler(this.mnu_Click);
          context.Items.Add(mi);

          mi = new ToolStripMenuItem(_param._trad.Get("mnuDisqueSupprimerFtp"));
          mi.Tag = ActionMenu.FtpDel;
          mi.Click += new EventHandler(this.mnu_Click);
          context.Items.Add(mi);
        }
        else if (!isRacine && tfic.ftpParam == null && tfic.netressource == null && !tfic.networkCrawl)
        {
          // Local entries that are not roots are treated as favourites and get Relocate, Delete
          // and Properties. The network-browse entry, with networkCrawl set, matches none of these
          // branches.
          mi = new ToolStripMenuItem(_param._trad.Get("mnuDisqueRelocFavoris"));
          mi.Tag = ActionMenu.FavorisRelocate;
          mi.Click += new EventHandler(this.mnu_Click);
          context.Items.Add(mi);

          mi = new ToolStripMenuItem(_param._trad.Get("mnuDisqueSupprimerFavoris"));
          mi.Tag = ActionMenu.FavorisDel;
          mi.Click += new EventHandler(this.mnu_Click);
          context.Items.Add(mi);

          mi = new ToolStripMenuItem(_param._trad.Get("miProprietes"));
          mi.Tag = ActionMenu.Propriétés;
          mi.Click += new EventHandler(this.mnu_Click);
          context.Items.Add(mi);
        }
      }

      context.Items.Add(new ToolStripSeparator());

      mi = new ToolStripMenuItem(_param._trad.Get("mnuDisqueActualiser"));
      mi.Tag = ActionMenu.Actualiser;
      mi.Click += new EventHandler(this.mnu_Click);
      context.Items.Add(mi);

      return context;
    }

    /// <summary>
    /// Envoi la notification de la demande d'execution de tag (Type ActionMenu)
    /// </summary>
    /// <param name="sender">ToolStripMenuItem</param>
    /// <param name="e"></param>
    private void mnu_Click(object sender, EventArgs e)
    {
      // The cast relies on every menu item built in PopupDisqueBuild having an ActionMenu Tag. The
      // action is not run here; it is passed to the list with this view as the sender.
      ToolStripMenuItem item = sender as ToolStripMenuItem;
      if (item != null)
      {
        ActionMenu action = (ActionMenu)item.Tag;
        _clist.Send_EventDoAction(this, action);
      }
    }

    /// <summary>
    /// Returning the path unchanged means there is no parent level above the computer view.
    /// </summary>
    public override string GetParent(string path)
    {
      return path;
    }

    /// <summary>
    /// Formatage de lecteur
    /// </summary>
    private void FormatDrive()
    {
      TFIC tfic = this._clist.GetTagOfFirstElementSel;
      // Only local entries are formatted; FTP and network items are ignored.
      if (tfic != null && tfic.ftpParam == null && tfic.netressource == null)
      {
        // The drive letter becomes a zero-based index for SHFormatDrive. For example, "d:\" gives
        // "D", and 'D' minus 'A' is 3.
        string car = Path.GetPathRoot(tfic.path).Substring(0, 1).ToUpper(System.Globalization.CultureInfo.CurrentCulture);
        uint num = Convert.ToUInt32(car[0]) - Convert.ToUInt32('A');
        int res = (int)DravolixWinApi.SHFormatDrive(_param.mainFormHandle.ToInt32(), num, 0, 0);
      }
    }

    private void UsbUnplug()
    {
      try
      {
        // Opens the Windows Safely Remove Hardware dialog through the hotplug control panel
        // applet. Any failure to start the process is swallowed, so the menu item then does
        // nothing.
        ProcessStartInfo ps = new ProcessStartInfo("RunDll32.exe");
        ps.Arguments = "shell32.dll,Control_RunDLL hotplug.dll"; // <-- C'EST CA LA PARTIE MAGIQUE LOL
        ps.UseShellExecute = true;
        ps.WindowStyle = ProcessWindowStyle.Normal;
        Process p = Process.Start(ps);
      }
      catch { }
    }

    /// <summary>
    /// Modif path d'un fafori
    /// </summary>
    private void FavorisReloc()
    {
      TFIC tfic = this._clist.GetTagOfFirstElementSel;
      // Acts only on a local folder entry. The old and new paths are passed to FavorisUpdate, and
      // the list is then rebuilt.
      if (tfic != null && tfic.ftpParam == null && tfic.dossier && tfic.netressource == null)
      {
        FolderBrowserDialog frm = null;
        using (frm = new FolderBrowserDialog())
        {
          frm.ShowNewFolderButton = true;
          if (frm.ShowDialog(_param._mainFrm) == DialogResult.OK)
          {
            this._param.FavorisUpdate(tfic.path, frm.SelectedPath);
            this._clist.RefreshList();
          }
        }
      }
    }

    /// <summary>
    /// Supprime un des favoris
    /// </summary>
    private void FavorisDel()
    {
      // The favourite to remove is identified by the path stored in the selected item's tag, so
      // that path must match the stored favourite path.
      TFIC tfic = this._clist.GetTagOfFirstElementSel;
      if (tfic != null && tfic.ftpParam == null && tfic.dossier && tfic.netressource == null)
      {
        this._param.FavorisDelete(tfic.path);
        this._param.Save("");
        this._clist.RefreshList();
      }
    }

    /// <summary>
    /// Ajoute un dossier à la liste de favoris
    /// </summary>
    private void FavorisAdd()
    {
      FolderBrowserDialog frm = null;
      // Unlike the dialog in FavorisReloc, this one is shown without an owner window.
      using (frm = new FolderBrowserDialog())
      {
        frm.ShowNewFolderButton = true;
        if (frm.ShowDialog() == DialogResult.OK)
        {
          // The first argument is the name of the chosen folder, e.g. "Photos" for
          // "C:\Data\Photos". A drive root has no name, so FavorisAdd names it by its path.
          this._param.FavorisAdd(System.IO.Path.GetFileName(frm.SelectedPath), frm.SelectedPath);
          this._param.Save("");
          this._clist.RefreshList();
        }
      }
    }

    /// <summary>
    /// Ajoute un site FTP à la liste 
    /// </summary>
    private void FtpAdd()
    {
      FFtpConfiguration frm = null;
      // Passing null instead of an existing site, as FtpEdit does, opens the configuration form
      // empty. Settings are saved and the list refreshed whatever the dialog result.
      using (frm = new FFtpConfiguration(_param, null))
      {
        frm.ShowDialog();
        this._param.Save("");
        this._clist.RefreshList();
      }
    }

    /// <summary>
    /// Supprime une entrée de la liste ftp
    /// </summary>
    private void FtpDel()
    {
      TFIC tfic = this._clist.GetTagOfFirstElementSel;
      // Requires an FTP entry; the CParamFtp object from the tag identifies which site to remove.
      if (tfic != null && tfic.ftpParam != null)
      {
        this._param.FtpDelete(tfic.ftpParam);
        this._param.Save("");
        this._clist.RefreshList();
      }
    }

    /// <summary>
    /// Modif d'un site ftp
    /// </summary>
    private void FtpEdit()
    {
      TFIC tfic = this._clist.GetTagOfFirstElementSel;
      if (tfic != null && tfic.ftpParam != null)
      {
        FFtpConfiguration frm = null;
        // The selected site's CParamFtp is handed to the form. Settings are saved and the list
        // rebuilt even if the dialog was cancelled.
        using (frm = new FFtpConfiguration(_param, tfic.ftpParam))
        {
          frm.ShowDialog();
          this._param.Save("");
          this._clist.RefreshList();
        }
      }
    }

    /// <summary>
    /// Connecte un lecteur réseau
    /// </summary>
    private void ConnectLan()
    {
      // The copy helper shows the connection dialog, owned by the main window. The list is then
      // rebuilt so a newly mapped drive appears among the drives.
      this._copy.ConnectNetworkDrive(_param.mainFormHandle);
      this._clist.RefreshList();
    }

    /// <summary>
    /// Déconnecte un lecteur réseau
    /// </summary>
    private void DisconnectLan()
    {
      // The list is rebuilt afterwards so a disconnected drive leaves the drives group.
      this._copy.DisconnectNetworkDrive(_param.mainFormHandle);
      this._clist.RefreshList();
    }

    /// <summary>
    /// Récupère les dossiers.
    /// </summary>
    /// <returns></returns>
    private delegate void GetDirectoriesCallback();
    /// <summary>
    /// Fills the list in a fixed order: drives, the mobile entry, favourites, FTP sites, then the
    /// network entry. When called from the worker thread, it re-invokes itself on the list view's
    /// thread and returns, so all items are created on the UI thread, and Invoke blocks the worker
    /// until that run ends.
    /// </summary>
    public void GetItemInDirectory()
    {
      if (_clist.Listview.InvokeRequired)
      {
        GetDirectoriesCallback directoriesCallback = new GetDirectoriesCallback(GetItemInDirectory);
        _clist.Listview.Invoke(directoriesCallback);
        return;
      }

      // One TVolInfo is reused for every drive; only its lecteur field is set before each query.
      CWinApi.TVolInfo vInfo = new CWinApi.TVolInfo();
      string[] d = System.IO.Directory.GetLogicalDrives();
      foreach (string lect in d)
      {
        try
        {
          // These defaults keep a drive whose information cannot be read in the list, labelled
          // with its root only and showing zero sizes.
          string volName = lect;
          double volumeFree = 0;
          double volumeSize = 0;
          vInfo.lecteur = lect;
          if (CWinApi.GetDiskAllInfos(ref vInfo))
          {
            volName = vInfo.volumeName;
            volumeFree = vInfo.lpFreeBytesAvailable;
            volumeSize = vInfo.lpTotalNumberOfBytes;
          }

          // Free space as a whole percentage, with a guard against a zero size. For example, 125
          // GB free of 500 GB gives 12500 / 500 = 25, shown as "25 %"; an unknown size gives 0.
          int valeur = (int)(volumeSize > 0 ? (volumeFree * 100) / volumeSize : 0);
          // The label is the drive root followed by the volume name when there is one, e.g. "C:\
          // System".
          ListViewItem li = new ListViewItem(lect + (volName.Length > 0 ? " " + volName : ""));
          li.Group = groupDisques;
          _clist.SubitemCreate(li);
          li.SubItems[1].Text = CConversion.TailleFormat(volumeSize, "taille dynamique").ToString();
          li.SubItems[2].Text = CConversion.TailleFormat((volumeSize - volumeFree), "taille dynamique").ToString();
          li.SubItems[3].Text = CConversion.TailleFormat(volumeFree, "taille dynamique").ToString();
          li.SubItems[4].Text = valeur + " %";
          if (_param.LvIconeAff == true)
          {
            // Icons are fetched only when the setting asks for them, from the large cache in
            // preview mode and from the small cache otherwise.
            if (_clist.GetApercuMode())
              li.ImageIndex = _iconListLarge.GetIcon(lect, IxlaTra.Fichier.DravolixFileInfoIcon.IconSize.User, false, false, 0, 0, true);
            else
             li.ImageIndex = _iconListSmall.GetIcon(lect, IxlaTra.Fichier.DravolixFileInfoIcon.IconSize.Small, true);
          }
          // A drive's tag holds only its root path as a folder, which is how PopupDisqueBuild
          // recognises it as a root.
          TFIC tfic = new TFIC();
          tfic.dossier = true;
          tfic.ext = "";
          tfic.path = lect;
          li.Tag = tfic;
          _clist.Listview.Items.Add(li);
          // The first drive added is selected and focused when nothing is selected yet.
          if (_clist.Listview.SelectedItems.Count == 0)
            li.Selected = li.Focused = true;
        }
        catch { }
      }

      // .. mobile
      ListViewItem li2 = new ListViewItem(_param._trad.Get("mgAppareilMobile"));
      li2.Group = groupDisques;
      _clist.SubitemCreate(li2);
      if (_param.LvIconeAff == true)
      {
        if (_clist.GetApercuMode())
          li2.ImageIndex = _iconListLarge.GetIcon(":pda2:", IxlaTra.Fichier.DravolixFileInfoIcon.IconSize.Large, true);
        else
         li2.ImageIndex = _iconListSmall.GetIcon(":pda2:", IxlaTra.Fichier.DravolixFileInfoIcon.IconSize.Small, true);
      }
      TFIC tfic2 = new TFIC();
      tfic2.dossier = true;
      tfic2.ext = "";
      // A marker path rather than a real folder; no sizes are filled for this entry.
      tfic2.path = "**mobile**";
      li2.Tag = tfic2;
      _clist.Listview.Items.Add(li2);

      // .. favoris
      for (int i = 0; i < _param._lFav.Count; i++)
      {
        // _lFav holds the display names and _lFavPath the matching paths at the same index, so the
        // two lists must stay the same length.
        string lFav = _param._lFav[i].ToString();
        string lFavPath = _param._lFavPath[i].ToString();
        ListViewItem li = new ListViewItem(lFav);
        li.Group = groupFavoris;
        _clist.SubitemCreate(li);
        if (_param.LvIconeAff == true)
        {
          // If fetching the icon throws, the favourite is still listed without an icon.
          try
          {
            if (_clist.GetApercuMode())
              li.ImageIndex = _iconListLarge.GetIcon(lFavPath, IxlaTra.Fichier.DravolixFileInfoIcon.IconSize.User, false, false, 0, 0, true);
            else
             li.ImageIndex = _iconListSmall.GetIcon(lFavPath, IxlaTra.Fichier.DravolixFileInfoIcon.IconSize.Small, true);
          }
          catch { }
        }
        TFIC tfic = new TFIC();
        tfic.dossier = true;
        tfic.ext = "";
        tfic.path = lFavPath;
        li.Tag = tfic;
        _clist.Listview.Items.Add(li);
      }

      // .. ftp
      for (int i = 0; i < _param._lftp.Count; i++)
      {
        // FTP entries have an empty path. The CParamFtp object stored in ftpParam is what
        // identifies the site for the menu and for FtpEdit and FtpDel.
        CParamFtp ftp = (CParamFtp)_param._lftp[i];
        ListViewItem li = new ListViewItem(ftp.nom);
        li.Group = groupFtp;
        _clist.SubitemCreate(li);
        if (_param.LvIconeAff == true)
        {
          try
          {
            if (_clist.GetApercuMode())
              li.ImageIndex = _iconListLarge.GetIcon(":ftp:", IxlaTra.Fichier.DravolixFileInfoIcon.IconSize.Large, true);
            else
             li.ImageIndex = _iconListSmall.GetIcon(":ftp:", IxlaTra.Fichier.DravolixFileInfoIcon.IconSize.Small, true);
          }
          catch { }
        }
        TFIC tfic = new TFIC();
        tfic.dossier = true;
        tfic.ext = "";
        tfic.path = "";
        tfic.ftpParam = ftp;
        li.Tag = tfic;
        _clist.Listview.Items.Add(li);
      }

      // .. lecteur réseau
      ListViewItem li3 = new ListViewItem("Parcourir");
      li3.Group = groupReseau;
      _clist.SubitemCreate(li3);
      if (_param.LvIconeAff == true)
      {
        try
        {
          if (_clist.GetApercuMode())
            li3.ImageIndex = _iconListLarge.GetIcon(":network:", IxlaTra.Fichier.DravolixFileInfoIcon.IconSize.Large, true);
          else
           li3.ImageIndex = _iconListSmall.GetIcon(":network:", IxlaTra.Fichier.DravolixFileInfoIcon.IconSize.Small, true);
        }
        catch { }
      }
      // networkCrawl set with no netressource marks the top network-browse entry, for which
      // PopupDisqueBuild offers no item-specific actions.
      TFIC tfic3 = new TFIC();
      tfic3.dossier = true;
      tfic3.ext = "";
      tfic3.path = "";
      tfic3.netressource = null;
      tfic3.networkCrawl = true;
      li3.Tag = tfic3;
      _clist.Listview.Items.Add(li3);
      // Clears the status text once all entries are added.
      _stat.TexteSet("");
    }

    /// <summary>
    /// Travaille dans un thread
    /// </summary>
    private void worker_DoWork(object sender, DoWorkEventArgs e)
    {
      // The worker only starts the listing; GetItemInDirectory moves the actual work onto the list
      // view's thread.
      GetItemInDirectory();
    }

    /// <summary>
    /// Demande au thread de s'arrêter
    /// </summary>
    public void Stop()
    {
      // Cancellation is requested, then Windows messages are pumped until the worker finishes.
      // When this runs on the UI thread, the pumping lets a pending Invoke from GetItemInDirectory
      // complete; a plain wait would leave the two threads waiting on each other.
      if (worker != null)
      {
        worker.CancelAsync();
        worker.CancelAsync();
        while (worker != null && worker.IsBusy == true)
        {
          Application.DoEvents();
        }
      }
    }

		/// <summary>
		/// Lance le sort de la listview
		/// </summary>
		/// <param name="colonne"></param>
    /// <param name="sens"></param>
		/// <returns></returns>
		public override bool Sort(int colonne, System.Windows.Forms.SortOrder sens)
		{
			// The computer view does no sorting of its own and reports false.
			return false;
		}
  }
}
