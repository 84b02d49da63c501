/*
 * Runs a duplicate-file search inside a tab page and shows its results in the shared results list
 * view. InitControl builds the panel: a checkable list of roots, a filename filter, a browse
 * button, and search and cancel buttons. On search, the Tags of the checked rows and the filter go
 * to a CDuplicateFinderMotor. Each group of files that engine reports becomes a ListViewGroup
 * titled by its hash, and every file in the group is added through FileAdd, which then fills the
 * columns through GetUpdateListViewItem and UpdateListViewItem. InitControl and the nine-argument
 * constructor must both run before a search, Stop or Dispose(true), because those use the controls
 * and engine they create.
 */
namespace MyFinder
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.IO;
	using System.Runtime.CompilerServices;
	using System.Threading;
	using System.Windows.Forms;
	using IxlaTra.Fichier;
	using MyFinder.interfaces;
	using Shell32;
	using System.ComponentModel;

	/// <summary>
	/// Recherche des fichiers en double.
	/// </summary>
	public class CDuplicate : CFilesystem
	{
		/// <summary>
		/// Same signature as GetItemInDirectory, so that method can pass itself to Invoke and
		/// re-run on the list view's UI thread.
		/// </summary>
		private delegate void GetDirectoriesCallback(string path, BackgroundWorker worker);

		/// <summary>
		/// Signature of the engine's progress notifications; duplicateFinder_OnProgress wraps
		/// itself in it to re-dispatch through Invoke.
		/// </summary>
		public delegate void ProgressCallback(object sender, string folder, int nbFile);

		/// <summary>
		/// Same signature as UpdateListViewItem, so cell and icon updates can be marshalled to the
		/// UI thread.
		/// </summary>
		private delegate void UpdateListViewItemCallback(int colonneIndex, string valeur, ListViewItem item);

		/// <summary>
		/// One reader reused for every file; FileAdd and GetUpdateListViewItem each call
		/// PopulateInfo before reading, so its values always belong to the most recently populated
		/// path.
		/// </summary>
		private readonly DravolixFileInfo finfo = new DravolixFileInfo();

		private readonly List<BackgroundWorker> lWorker = new List<BackgroundWorker>();

		/// <summary>
		/// Backing delegate for ListviewUpdated; only the synchronized add and remove accessors
		/// below change it.
		/// </summary>
		private DelegateListviewUpdated evntListviewUpdated;

		/// <summary>
		/// Backing delegate for EventSetPath, changed only through its synchronized accessors.
		/// </summary>
		private DelegateSetPath evntSetPath;

		/// <summary>
		/// Copy of the filter text taken when a search starts from the search button.
		/// </summary>
		private string filtres = string.Empty;

		private ShellClass shell;

		/// <summary>
		/// Container docked at the top of the page by InitControl; Dispose(true) disposes its
		/// children and then the panel itself.
		/// </summary>
		private Panel panel;

		private Label labelChemin;

		/// <summary>
		/// Checkable list of search roots; each row's Tag holds the raw path sent to the engine,
		/// while its text may also carry a volume label.
		/// </summary>
		private ListView lvDisques;

		/// <summary>
		/// Label showing the translated filter caption to the left of tbNom.
		/// </summary>
		private Label chkNom;

		private TextBox tbNom;

		private Button btValider;

		private Button btAnnuler;

		private Button btParcourir;

		/// <summary>
		/// Created only by the nine-argument constructor, which also wires its three events; the
		/// parameterless constructor leaves it null.
		/// </summary>
		private CDuplicateFinderMotor duplicateFinder;

        /// <summary>
        /// Événement levé après la mise à jour complète de la liste d'affichage.
        /// </summary>
        public override event DelegateListviewUpdated ListviewUpdated
        {
            // An instance method marked Synchronized locks on this instance, so concurrent
            // subscriptions and removals cannot lose each other's updates.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                evntListviewUpdated += value;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                evntListviewUpdated -= value;
            }
        }

        /// <summary>
        /// Événement levé après la mise à jour complète du chemin.
        /// </summary>
        public override event DelegateSetPath EventSetPath
        {
            // Same instance lock as the ListviewUpdated accessors.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                evntSetPath += value;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                evntSetPath -= value;
            }
        }

        /// <summary>
        /// Initialise une nouvelle instance de la classe CDuplicate.
        /// </summary>
        public CDuplicate()
        {
        }

        /// <summary>
        /// Initialise une nouvelle instance de la classe CDuplicate.
        /// </summary>
        /// <param name="contentType">Liste des mimes type.</param>
        /// <param name="stat">Évolution de la recherche.</param>
        /// <param name="iconListSmall">Icone des items en mode petits icones.</param>
        /// <param name="iconListLarge">Icone des items en mode grands icones.</param>
        /// <param name="lcol">Gestionnaire des squelette de colonnes.</param>
        /// <param name="param">Préférences de l'application.</param>
        /// <param name="copy">Copie de fichiers sur disque.</param>
        /// <param name="clist">Listview affichant les résultats.</param>
        /// <param name="apercu">Apercu des images.</param>
        public CDuplicate(CContentType contentType, CStat stat, DravolixFileInfoIcon iconListSmall, DravolixFileInfoIcon iconListLarge, CListCol lcol, CParam param, CFileCopy copy, CList clist, CApercuEx apercu)
        {
            // The underscore fields are not declared in this class; they are the shared
            // collaborators used by FileAdd, the statistics and the column filling.
            _clist = clist;
            _param = param;
            _iconListSmall = iconListSmall;
            _iconListLarge = iconListLarge;
            _stat = stat;
            _histoPath = new ArrayList();
            // A fresh CContentType is stored here rather than the contentType argument; the TYPE
            // column reads its MIME names from this instance.
            _contentType = new CContentType();
            _lcol = lcol;
            _apercu = apercu;
            _copy = copy;

            // The engine reports each duplicate group, progress per folder and the end of the run
            // through these three handlers.
            duplicateFinder = new CDuplicateFinderMotor();
            duplicateFinder.OnDuplicateFileFound += duplicateFinder_OnDuplicateFileFound;
            duplicateFinder.OnProgress += duplicateFinder_OnProgress;
            duplicateFinder.OnWorkCompleted += duplicateFinder_OnWorkCompleted;
        }

        /// <summary>
        /// Libère les ressources utilisées par l'instance.
        /// </summary>
        public override void Dispose()
        {
            // SuppressFinalize stops the finalizer from running Dispose(false) on an object that
            // is already cleaned up.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Libère les ressources utilisées par l'instance.
        /// </summary>
        /// <param name="disposing">Est-ce qu'il faut libérer aussi les ressources .Net.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the explicit Dispose path cleans up; the finalizer passes false and does
            // nothing.
            if (disposing)
            {
                if (this.panel != null && !this.panel.IsDisposed)
                {
                    // Child controls are disposed one by one before their panel.
                    foreach (Control item in this.panel.Controls)
                    {
                        item.Dispose();
                    }

                    this.panel.Dispose();
                }

                // Stop runs even when there was no panel, so it needs the engine and buttons
                // created earlier.
                this.Stop();
            }
        }

        /// <summary>
        /// Destructeur de l'instance.
        /// </summary>
        ~CDuplicate()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// Initialise les controles dans le panel de gauche.
        /// </summary>
        /// <param name="page">Panel dans lequel il faut créer les controles.</param>
        public void InitControl(TabPage page)
        {
            // Layout values in pixels: margin 4 and label column 84.
            int xmargin = 4;
            int labelW = 84;
            // Example with a page 400 wide: wbt = (400 - 8 - 84) / 3 = 102, and wlv = 400 - 102 -
            // 4 - 84 - 12 = 198.
            int wbt = (page.Width - (xmargin * 2) - labelW) / 3;
            int wlv = page.Width - wbt - xmargin - labelW - xmargin - xmargin - xmargin;
            int y = 4;
            int x = 0;

            this.panel = new Panel();
            this.panel.Dock = DockStyle.Top;
            // 150 pixels holds the 110-pixel root list at y = 4 and the filter and button row at y
            // = 118.
            this.panel.Height = 150;

            page.Controls.Add(this.panel);

            x = 4;
            this.labelChemin = new Label();
            this.labelChemin.Name = "labRecChemin";
            this.labelChemin.Size = new System.Drawing.Size(labelW, 16);
            this.labelChemin.Location = new System.Drawing.Point(x, y);
            this.labelChemin.Text = this._param._trad.Get("labRecChemin");
            this.panel.Controls.Add(this.labelChemin);

            x += labelW + xmargin;
            this.lvDisques = new ListView();
            this.lvDisques.Name = "lvDisques";
            // With the example widths the list is 102 + 198 - 31 = 269 wide, which leaves 31
            // pixels for the browse button.
            this.lvDisques.Size = new System.Drawing.Size(wbt + wlv - 31, 110);
            this.lvDisques.Location = new System.Drawing.Point(x, y);
            this.lvDisques.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lvDisques.CheckBoxes = true;
            this.lvDisques.Columns.Add(string.Empty);
            this.lvDisques.LabelEdit = false;
            this.lvDisques.FullRowSelect = true;
            this.lvDisques.HeaderStyle = ColumnHeaderStyle.None;
            this.lvDisques.View = View.Details;
            this.lvDisques.TabStop = false;
            this.panel.Controls.Add(this.lvDisques);
            // The single header-less column is made 15 pixels narrower than the list.
            this.lvDisques.Columns[0].Width = this.lvDisques.Width - 15;

            this.btParcourir = new Button();
            this.btParcourir.BackgroundImage = Properties.Resources.loupe;
            this.btParcourir.BackgroundImageLayout = ImageLayout.Center;
            // The browse button sits against the panel's right edge and is anchored there, so it
            // follows the panel when it is resized.
            this.btParcourir.Location = new System.Drawing.Point(this.panel.Width - 31 - xmargin, y);
            this.btParcourir.Name = "btnParcourir";
            this.btParcourir.Size = new System.Drawing.Size(31, 110);
            this.btParcourir.TabStop = false;
            this.btParcourir.Click += new EventHandler(this.btnParcourir_Click);
            this.btParcourir.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.panel.Controls.Add(this.btParcourir);

            // The next row starts at 4 + 110 + 4 = 118.
            y += 110 + xmargin;

            x = 4;
            this.chkNom = new Label();
            this.chkNom.Name = "chkNom";
            this.chkNom.Text = this._param._trad.Get("btFiltre");
            this.chkNom.TabStop = false;
            this.chkNom.Location = new System.Drawing.Point(x, y + 2);
            this.chkNom.Size = new System.Drawing.Size(labelW, 16);
            this.chkNom.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.panel.Controls.Add(this.chkNom);

            x += xmargin + labelW;
            this.tbNom = new TextBox();
            this.tbNom.Name = "tbNom";
            this.tbNom.TabStop = false;
            // The default filter "*.*" is what the engine receives as Filter unless the user
            // changes it.
            this.tbNom.Text = "*.*";
            this.tbNom.Location = new System.Drawing.Point(x, y + 2);
            this.tbNom.Size = new System.Drawing.Size(wbt, 16);
            this.tbNom.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.panel.Controls.Add(this.tbNom);

            // The search button moves past a second label width; in the example x goes from 92 to
            // 92 + 4 + 84 + 102 + 4 = 286.
            x += xmargin + labelW + wbt + xmargin;
            this.btValider = new Button();
            this.btValider.Name = "btnRecRechercher";
            this.btValider.Click += new EventHandler(this.btValider_Click);
            this.btValider.Text = this._param._trad.Get("btnRecRechercher");
            this.btValider.TabStop = false;
            this.btValider.Location = new System.Drawing.Point(x, y);
            this.btValider.Size = new System.Drawing.Size(80, 24);
            this.btValider.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.panel.Controls.Add(this.btValider);

            // The cancel button is placed 84 pixels to the left of search, at 202 in the example,
            // which puts it just after the text box that ends at 194.
            x = x - xmargin - 80;
            this.btAnnuler = new Button();
            this.btAnnuler.Click += new EventHandler(this.btAnnuler_Click);
            this.btAnnuler.Name = "btnRecAnnuler";
            this.btAnnuler.Text = this._param._trad.Get("btnRecAnnuler");
            this.btAnnuler.TabStop = false;
            this.btAnnuler.Location = new System.Drawing.Point(x, y);
            this.btAnnuler.Size = new System.Drawing.Size(80, 24);
            this.btAnnuler.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.panel.Controls.Add(this.btAnnuler);

            // The root list is loaded only once the controls exist, and the skin is applied to the
            // whole page last so it also reaches the new controls.
            this.shell = new ShellClass();
            this.LoadDriveList();
            this._param.skin.SkinApplyControl(page);
        }

        /// <summary>
        /// Charge la liste des lecteurs disponibles dans le listview.
        /// </summary>
        private void LoadDriveList()
        {
            // Tab paths are added first, unchecked, and the logical drives follow them.
            this.lvDisques.Items.Clear();

            List<string> paths = this._clist._filelist.GetAllPathAllTab();
            foreach (string item in paths)
            {
                ListViewItem item2 = new ListViewItem(item);
                item2.Checked = false;
                item2.Tag = item;
                this.lvDisques.Items.Add(item2);
            }

            // One volume info structure is reused for every drive.
            CWinApi.TVolInfo dlecteur = new CWinApi.TVolInfo();
            string path = string.Empty;
            ListViewItem item1;

            foreach (string s in Directory.GetLogicalDrives())
            {
                path = s;
                // Any exception while reading volume details is swallowed, so the drive is still
                // listed with its bare root text.
                try
                {
                    dlecteur.lecteur = s;
                    CWinApi.GetDiskAllInfos(ref dlecteur);
                    if (dlecteur.volumeName.Length > 0)
                    {
                        // Example: root "C:\" with label "DATA" is shown as "C:\  (DATA)", while
                        // the Tag keeps "C:\" for the engine.
                        path = path + "  (" + dlecteur.volumeName + ")";
                    }
                }
                catch
                {
                }

                item1 = new ListViewItem(path);
                item1.Tag = s;
                this.lvDisques.Items.Add(item1);
            }
        }

        /// <summary>
        /// Ajoute un dossier dans la liste des dossiers à parcourir
        /// </summary>
        /// <param name="sender">Paramètre non utilisé.</param>
        /// <param name="e">Paramètre non utilisé.</param>
        private void btnParcourir_Click(object sender, EventArgs e)
        {
            // A chosen folder is inserted at the top and pre-checked; cancelling the dialog adds
            // nothing, and the dialog is disposed in both cases.
            FolderBrowserDialog dialogue = new FolderBrowserDialog();
            if (dialogue.ShowDialog() == DialogResult.OK)
            {
                ListViewItem item = new ListViewItem(dialogue.SelectedPath);
                item.Checked = true;
                item.Tag = dialogue.SelectedPath;
                this.lvDisques.Items.Insert(0, item);
            }

            dialogue.Dispose();
        }

        /// <summary>
        /// Début du parcours.
        /// </summary>
        /// <param name="sender">Paramètre non utilisé.</param>
        /// <param name="e">Paramètre non utilisé.</param>
        private void btValider_Click(object sender, EventArgs e)
        {
            // The results are cleared and sorting is suspended before the run;
            // duplicateFinder_OnWorkCompleted resumes sorting.
            this._clist.ClearListView();
            this._clist.SortStop();
            this.filtres = this.tbNom.Text;
            // While the run lasts only cancel is enabled; OnWorkCompleted and Stop restore both
            // buttons.
            this.btValider.Enabled = false;
            this.btAnnuler.Enabled = true;
            List<string> items = new List<string>();

            // The engine gets Tags, not display text, so labelled drives are passed as bare roots;
            // if nothing is checked the list is empty.
            foreach (ListViewItem item in this.lvDisques.CheckedItems)
            {
                items.Add(Convert.ToString(item.Tag));
            }

            // Folders and Filter are set before Start, which reads them.
            duplicateFinder.Folders(items);
            duplicateFinder.Filter = this.tbNom.Text;
            duplicateFinder.Start();
        }

        void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        void duplicateFinder_OnProgress(object sender, string folder, int nbFile)
        {
            // When raised from another thread, the handler re-runs itself on lvDisques' UI thread
            // through Invoke, which makes the caller wait until the status text is set.
            if (this.lvDisques.InvokeRequired)
            {
                ProgressCallback d = new ProgressCallback(this.duplicateFinder_OnProgress);
                this.lvDisques.Invoke(d, new object[] { sender, folder, nbFile });
            }
            else
            {
                this._stat.TexteSet(folder);
            }
        }

        void duplicateFinder_OnDuplicateFileFound(object sender, string hash, List<string> duplicateFile)
        {
            bool coche = false;
            // Each duplicate group becomes one list view group whose key and header are both the
            // hash.
            ListViewGroup lvg = this._clist.Listview.Groups.Add(hash, hash);

            foreach (string item in duplicateFile)
            {
                // A null item makes FileAdd create a new row; every file is added unchecked, as a
                // file and not a folder, in the group just created.
                FileAdd(item, null, false, false, lvg, coche);
            }
            
        }

        void duplicateFinder_OnWorkCompleted(object sender)
        {
            // Undoes what the search button set up: sorting resumes, the buttons swap back and the
            // status text is refreshed.
            this._clist.SortStart();
            this.btValider.Enabled = true;
            this.btAnnuler.Enabled = false;
            this._stat.TexteGet();
        }

        /// <summary>
        /// Stop la recherche.
        /// </summary>
        /// <param name="sender">Paramètre non utilisé.</param>
        /// <param name="e">Paramètre non utilisé.</param>
        private void btAnnuler_Click(object sender, EventArgs e)
        {
            // Stops the engine and resets the buttons.
            this.Stop();
        }

        /// <summary>
        /// Retourne le lecteur auquel appartient le répertoire courant.
        /// </summary>
        /// <returns>String représentant le chemin du lecteur.</returns>
        public override string GetRootPath()
        {
            // This view has no current directory, so it reports no root.
            return string.Empty;
        }

        /// <summary>
        /// Change le nom de l'onglet correspondant à la recherche de doublons.
        /// </summary>
        /// <param name="libelle">Chaine représentant le chemin en cours.</param>
        /// <returns>Chaine formatée.</returns>
        public override string SetOngletName(string libelle)
        {
            // The tab is always titled "Doublons", whatever libelle holds.
            return "Doublons";
        }

        /// <summary>
        /// Met à jour le chemin courant lors d'un déplacement dans les répertoires.
        /// </summary>
        /// <param name="path">Chaine représentant le nouveau chemin courant.</param>
        /// <returns>True si le répertoire courant a changé, false sinon.</returns>
        public override bool SetPath(string path)
        {
            // Navigation does not apply to this view, so the path never changes.
            return false;
        }

        #region Ajout et récupération des données dans le listview.

        /// <summary>
        /// Ajoute un fichier dans le listview.
        /// </summary>
        /// <param name="path">Nom du fichier (+ chemin d'accès éventuel).</param>
        /// <param name="item">Sous-item du listview.A null s'il s'agit d'un nouvel item.</param>
        /// <param name="isFolder">Est-ce un répertoire ?.</param>
        /// <param name="shortView">Mode affichage des objets</param>
        /// <param name="group">Le groupe auquel le fichier appartient.</param>
        /// <param name="coche">Est-ce que l'item doit être coché.</param>
        /// <returns>Toujours 0.</returns>
        private long FileAdd(string path, ListViewItem item, bool isFolder, bool shortView, ListViewGroup group, bool coche)
        {
            bool bAjout = false;
            bool first = true;
            long taillefic = 0;
            long fileSize = 0;

            TFIC tagItem = new TFIC();
            tagItem.taille = 0;

            // The reader must be populated for this path before any attribute or size is read.
            finfo.PopulateInfo(path);

            System.Drawing.Color clRetour = System.Drawing.Color.Black;
            try
            {
                // Attribute letters are checked in a fixed order: the system, then the hidden
                // colour is set directly, so hidden wins over system. The read-only, archive,
                // compressed, encrypted and folder colours apply only while the colour is still
                // black. Example: "RHA" gives aHidden, and "RA" gives aReadOnly.
                string txt = finfo.GetInfo(DravolixFileInfo.InfoFic.Attributs);
                if (txt.IndexOf("S") >= 0)
                {
                    if (this._param.attrSystem)
                    {
                        first = false;
                    }

                    clRetour = this._param.attribColor.aSystem;
                }

                if (txt.IndexOf("H") >= 0)
                {
                    if (this._param.attrHidden)
                    {
                        first = false;
                    }

                    clRetour = this._param.attribColor.aHidden;
                }

                if (txt.IndexOf("R") >= 0)
                {
                    if (clRetour == System.Drawing.Color.Black)
                    {
                        clRetour = this._param.attribColor.aReadOnly;
                    }
                }

                if (txt.IndexOf("A") >= 0)
                {
                    if (clRetour == System.Drawing.Color.Black)
                    {
                        clRetour = this._param.attribColor.aArchive;
                    }
                }

                if (txt.IndexOf("C") >= 0)
                {
                    if (clRetour == System.Drawing.Color.Black)
                    {
                        clRetour = this._param.attribColor.aCompressed;
                    }
                }

                if (txt.IndexOf("E") >= 0)
                {
                    if (clRetour == System.Drawing.Color.Black)
                    {
                        clRetour = this._param.attribColor.aCrypted;
                    }
                }

                if (isFolder)
                {
                    if (clRetour == System.Drawing.Color.Black)
                    {
                        clRetour = this._param.attribColor.aFolder;
                    }
                }
            }
            catch
            {
            }

            // first is set back to true here, so the attribute preferences above change only the
            // colour and every file goes on to be added.
            first = true;
            // The lock on the list view object serialises item creation, insertion and column
            // filling among callers that lock the same object.
            Monitor.Enter(this._clist.Listview);
            try
            {

            if (first)
            {
                // A new row gets its subitems from SubitemCreate; an existing row keeps its TFIC
                // tag so its old size can be used in the statistics.
                if (item == null)
                {
                    item = new ListViewItem(string.Empty);
                    this._clist.SubitemCreate(item);
                    bAjout = true;
                }
                else
                {
                    bAjout = false;
                    tagItem = (TFIC)item.Tag;
                }

                item.ForeColor = clRetour;
                fileSize = finfo.GetInfoDouble(DravolixFileInfo.InfoFic.Size);

                item.SubItems[0].Text = finfo.GetInfo(DravolixFileInfo.InfoFic.Name);
                if (first)
                {
                    // The extension is lower-cased before the comparison, so "a.ZIP" gives ".zip"
                    // and always clears isFolder.
                    string ext = System.IO.Path.GetExtension(path).ToLower(System.Globalization.CultureInfo.CurrentCulture);
                    isFolder &= !(string.Compare(ext, ".zip", true, System.Globalization.CultureInfo.CurrentCulture) == 0);

                    // For an existing row the statistics get the new size together with the old
                    // size from the tag; new rows are counted once, after they are inserted.
                    if (bAjout)
                    {
                        tagItem = new TFIC();
                    }
                    else if (isFolder)
                    {
                        this._stat.StatDirAdd(fileSize, tagItem.taille);
                    }
                    else
                    {
                        this._stat.StatFicAdd(fileSize, tagItem.taille);
                    }

                    tagItem.dossier = isFolder;
                    tagItem.path = path;
                    tagItem.taille = fileSize;
                    tagItem.ext = ext;
                    // The dates start at MinValue; GetUpdateListViewItem fills them in from the
                    // file a few lines later.
                    tagItem.daccess = DateTime.MinValue;
                    tagItem.dmodif = DateTime.MinValue;
                    tagItem.dcreat = DateTime.MinValue;
                    tagItem.compresse = false;
                    tagItem.ftpobject = null;
                    tagItem.ftpParam = null;
                    tagItem.netressource = null;
                    item.Tag = tagItem;
                    item.Group = group;
                    item.Checked = coche;

                    if (bAjout)
                    {
                        // Inserting at Count appends the row at the end.
                        this._clist.Listview.Items.Insert(this._clist.Listview.Items.Count, item);
                        if (isFolder)
                        {
                            this._stat.StatDirAdd(fileSize);
                        }
                        else
                        {
                            this._stat.StatFicAdd(fileSize);
                        }
                    }
                    
                    // Column filling runs while the lock is still held.
                    GetUpdateListViewItem(path, item, finfo);
                }
            }

            }
            finally
            {
                // The lock is released in finally, so an exception in the column filling cannot
                // leave it held.
                Monitor.Exit(this._clist.Listview);
            }

            return taillefic;
        }

        /// <summary>
        /// Lance la recherche de doublons dans les répertoires séparés par '*'.
        /// </summary>
        /// <param name="path">Noms des répertoires a parcourir.</param>
        /// <param name="worker">BackgroundWorker dans lequel la fonction s'exécute.</param>
        public void GetItemInDirectory(string path, BackgroundWorker worker)
        {
            // The whole method is marshalled synchronously to the list view's thread, so the
            // engine's Start also runs on the UI thread.
            if (this._clist.Listview.InvokeRequired)
            {
                GetDirectoriesCallback d = new GetDirectoriesCallback(this.GetItemInDirectory);
                this._clist.Listview.Invoke(d, new object[] { path, worker });
            }
            else
            {
                try
                {
                    // A pending cancellation returns before anything else, and then the status
                    // text is not refreshed.
                    if (worker.CancellationPending)
                    {
                        return;
                    }

                    List<string> items = new List<string>();
                    // Roots are split on '*'. For example "C:\a*D:\b" gives "C:\a" and "D:\b";
                    // empty segments, such as one after a trailing '*', are kept.
                    foreach (string item in path.Split('*'))
                    {
                        items.Add(item);
                    }

                    this.duplicateFinder.Folders(items);
                    // The filter is read from the text box at call time, not from filtres.
                    this.duplicateFinder.Filter = this.tbNom.Text;
                    this.duplicateFinder.Start();

                    // DoEvents handles pending window messages before returning.
                    Application.DoEvents();
                }
                catch
                {
                }

                this._stat.TexteGet();
            }
        }

        /// <summary>
        /// Lance la recherche sur le path passé en argument.
        /// </summary>
        /// <param name="sender">BackgroundWorker dans lequel la fonction s'exécute.</param>
        /// <param name="e">Arguments contenant le path.</param>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The argument is turned into the '*'-separated root string, and sender must be the
            // BackgroundWorker that runs the search.
            string path = e.Argument.ToString();
            try
            {
                this.GetItemInDirectory(path, (BackgroundWorker)sender);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Met à jour un item du listview.
        /// </summary>
        /// <param name="colonneIndex">Entier représentant l'index de la colonne à mettre à jour.</param>
        /// <param name="valeur">Chaine représentant la valeur à mettre dans la cellule.</param>
        /// <param name="item">Item du listview à mettre à jour.</param>
        private void UpdateListViewItem(int colonneIndex, string valeur, ListViewItem item)
        {
            // InvokeRequired requis comme l'accès aux informations de la listview
            // peut se faire depuis un autre thread.
            if (this._clist.Listview.InvokeRequired)
            {
                UpdateListViewItemCallback d = new UpdateListViewItemCallback(this.UpdateListViewItem);
                this._clist.Listview.Invoke(d, new object[] { colonneIndex, valeur, item });
            }
            else
            {
                // Column index -1 means an icon update: valeur is then either a path or a "*.ext"
                // key to look up, not cell text.
                if (colonneIndex == -1 && item != null)
                {
                    if (this._clist.GetApercuMode())
                    {
                        // Preview mode takes 120 by 120 icons from the large list; otherwise small
                        // icons come from the small list.
                        item.ImageIndex = this._iconListLarge.GetIcon(valeur, DravolixFileInfoIcon.IconSize.User, false, false, 120, 120, true);
                    }
                    else
                    {
                        item.ImageIndex = this._iconListSmall.GetIcon(valeur, DravolixFileInfoIcon.IconSize.Small, false, false, 0, 0, true);
                    }
                }
                else
                {
                    if (item != null && colonneIndex >= 0 && item.SubItems.Count >= colonneIndex)
                    {
                        try
                        {
                            item.SubItems[colonneIndex].Text = valeur;
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Met à jour un item du listview avec les caractériques du fichier : taille, date, attributs, ...
        /// </summary>
        /// <param name="file">Nom du fichier (+ chemin d'accès éventuel).</param>
        /// <param name="item">Sous-item du listview.</param>
        /// <param name="finfo">Information du fichier.</param>
        private void GetUpdateListViewItem(string file, ListViewItem item, DravolixFileInfo finfo)
        {
            double sizeFile = 0;
            // The reader is populated again for this file; the date lookups below go through the
            // field, which is the same reader FileAdd passes in.
            finfo.PopulateInfo(file);
            TFIC tagItem = (TFIC)item.Tag;
            sizeFile = finfo.GetInfoDouble(DravolixFileInfo.InfoFic.Size);
            tagItem.taille = sizeFile;
            // The tag keeps the extension upper-cased, so ".Exe" becomes ".EXE" for the icon test,
            // while extlow is used for the colour, MIME and label lookups.
            tagItem.ext = System.IO.Path.GetExtension(file).ToUpper(System.Globalization.CultureInfo.CurrentCulture);
            tagItem.daccess = ConvertStringToDateTime(this.finfo.GetInfo(DravolixFileInfo.InfoFic.DateAccessed));
            tagItem.dmodif = ConvertStringToDateTime(this.finfo.GetInfo(DravolixFileInfo.InfoFic.DateModified));
            tagItem.dcreat = ConvertStringToDateTime(this.finfo.GetInfo(DravolixFileInfo.InfoFic.DateCreated));
            item.Tag = tagItem;

            string extlow = tagItem.ext.ToLower(System.Globalization.CultureInfo.CurrentCulture);
            // A file with no extension keeps the default background colour.
            if (extlow.Length > 0)
            {
                item.BackColor = this._param.ExtColorGetFromExt(extlow);
            }

            // remplissage des champs
            try
            {
                // Icons are set only when LvIconeAff is on. Read-only files are looked up by their
                // own path and folders by Application.StartupPath. EXE and ICO files, or any file
                // in preview mode, use the file itself; every other file uses a shared key such as
                // "*.txt".
                if (this._param.LvIconeAff)
                {
                    if (finfo.GetInfo(DravolixFileInfo.InfoFic.Attributs).IndexOf("R") >= 0)
                    {
                        this.UpdateListViewItem(-1, file, item);
                    }
                    else if (tagItem.dossier)
                    {
                        this.UpdateListViewItem(-1, Application.StartupPath, item);
                    }
                    else
                    {
                        if (tagItem.ext == ".EXE" || tagItem.ext == ".ICO" || this._clist.GetApercuMode())
                        {
                            this.UpdateListViewItem(-1, file, item);
                        }
                        else
                        {
                            this.UpdateListViewItem(-1, "*" + extlow, item);
                        }
                    }
                }
            }
            catch
            {
            }

            // Each column is filled according to its Tag; the try inside the loop makes a failing
            // column leave its cell unchanged without stopping the columns after it.
            for (int j = 0; j < this._clist.Listview.Columns.Count; j++)
            {
                try
                {
                    int iIndex = -1;
                    string param = this._clist.Listview.Columns[j].Tag.ToString();
                    string param2 = string.Empty;
                    // A column tag has the form "KEY" or "KEY$FORMAT" and is split at the first
                    // '$'. For example "TAILLE$x" gives param "TAILLE" and param2 "x". A tag without
                    // '$' leaves param2 empty.
                    if (param.IndexOf("$") >= 0)
                    {
                        param2 = param.Substring(param.IndexOf("$") + 1);
                        param = param.Substring(0, param.IndexOf("$"));
                    }

                    switch (param)
                    {
                        case "NAME":
                            this.UpdateListViewItem(j, finfo.GetInfo(DravolixFileInfo.InfoFic.Name), item);
                            break;
                        case "TAILLE":
                            // A folder whose size reads as zero gets an empty cell; everything
                            // else is formatted by CConversion.TailleFormat using the format part
                            // of the tag.
                            string valeurTaille = sizeFile == 0 && tagItem.dossier
                                ? string.Empty
                                : CConversion.TailleFormat(sizeFile, param2);
                            this.UpdateListViewItem(j, valeurTaille, item);
                            break;
                        case "TYPE":
                            string mimeType = this._contentType.GetMIMEType(extlow);
                            // With no MIME name, the label is the translated word plus the
                            // extension without its dot, upper-cased: ".xyz" gives the mgDocument
                            // text followed by " XYZ", or the mgDossier text for a folder.
                            if (mimeType.Length == 0 && extlow.Length > 0)
                            {
                                string libelleType = this._param._trad.Get("mgDocument") + " " + extlow.Substring(1).ToUpper(System.Globalization.CultureInfo.CurrentCulture);
                                if (tagItem.dossier)
                                {
                                    libelleType = this._param._trad.Get("mgDossier") + " " + extlow.Substring(1).ToUpper(System.Globalization.CultureInfo.CurrentCulture);
                                }

                                mimeType = libelleType;
                            }
                            
                            this.UpdateListViewItem(j, mimeType, item);
                            break;
                        case "LASTACCESS":
                            // The date text is parsed with the current culture and then formatted
                            // relative to now using the tag's format part; a parse failure leaves
                            // the cell as it was.
                            this.UpdateListViewItem(j, CConversion.GetDateRelative(Convert.ToDateTime(finfo.GetInfo(DravolixFileInfo.InfoFic.DateAccessed), System.Globalization.CultureInfo.CurrentCulture), param2, this._param), item);
                            break;
                        case "CREATEDATE":
                            this.UpdateListViewItem(j, CConversion.GetDateRelative(Convert.ToDateTime(finfo.GetInfo(DravolixFileInfo.InfoFic.DateCreated), System.Globalization.CultureInfo.CurrentCulture), param2, this._param), item);
                            break;
                        case "CHEMIN":
                            this.UpdateListViewItem(j, Path.GetDirectoryName(file), item);
                            break;
                        case "MODIFDATE":
                            this.UpdateListViewItem(j, CConversion.GetDateRelative(Convert.ToDateTime(finfo.GetInfo(DravolixFileInfo.InfoFic.DateModified), System.Globalization.CultureInfo.CurrentCulture), param2, this._param), item);
                            break;
                        case "ATTRIBS":
                            string attribSupp = finfo.GetInfo(DravolixFileInfo.InfoFic.Attributs);
                            // The exact attribute value "$*" is shown as an empty cell.
                            if (attribSupp == "$*")
                            {
                                attribSupp = string.Empty;
                            }

                            this.UpdateListViewItem(j, attribSupp, item);
                            break;
                        default:
                            try
                            {
                                // A numeric tag is used as a raw property index for the reader; a
                                // tag that is neither a known key nor a number leaves the cell
                                // unchanged.
                                iIndex = Int32.Parse(param);
                                string valeur = finfo.GetInfo(iIndex);
                                this.UpdateListViewItem(j, valeur, item);
                            }
                            catch
                            {
                            }

                            break;
                    }
                }
                catch
                {
                }
            }
        }

        #endregion

        #region Arrêt de la recherche

        /// <summary>
        /// Arrêt de la recherche.
        /// </summary>
        public void Stop()
        {
            // Used by the cancel button and by Dispose(true); it needs the engine and the buttons
            // to exist.
            this.duplicateFinder.Stop();
            this.btValider.Enabled = true;
            this.btAnnuler.Enabled = false;
        }

        /// <summary>
        /// Effectue le classement des items dans la listview.
        /// </summary>
        /// <param name="colonne">Entier représentant la colonne sur laquelle le tri doit se faire.</param>
        /// <param name="sens">Sens du classement alphabétique.</param>
        /// <returns>False si la liste est vide.</returns>
        public override bool Sort(int colonne, SortOrder sens)
        {
            // This view does no sorting of its own and always reports false.
            return false;
        }

        #endregion

    }
}
