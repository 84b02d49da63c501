/*
 * Implements a file search window: the user checks root folders or drives in a list, fills in
 * optional name, content, size, date and shell-property criteria, and one BackgroundWorker per
 * checked root walks the tree. btnRechercher_Click copies the criterion values into the cr* fields
 * before starting the workers. Recherche then tests each file with the Crit* methods, which read
 * those fields but read the check boxes directly. Matches go back through UpdateList, which moves
 * onto the UI thread and calls AddItemInLv to append a row and update the count label. A new
 * search, the cancel button and closing the form all go through btnAnnuler_Click, which flags
 * every worker; Recherche polls that flag between files and directories.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Microsoft.Win32;

using System.Resources;

// pour les methodes en multi thread :
// pour les classes utf8 et autres.
using System.Text;

using IxlaTra.Fichier;

using Shell32;


namespace MyFinder
{
    /// <summary>
    /// Description résumée de Form.
    /// </summary>
    public partial class FRecherche : System.Windows.Forms.Form
    {
		#region property and variables declaration

		/// <summary>
		/// Workers of the current search, one per checked root; btnAnnuler_Click cancels, disposes
		/// and empties it, so it only ever holds the latest search.
		/// </summary>
		List<BackgroundWorker> lWorker;
		/// <summary>
		/// Shared settings that supply the translation table (_trad), the skin and the main window
		/// handle used by the shell context menu.
		/// </summary>
		private CParam param;
		private DravolixFileInfoIcon icon;
		/// <summary>
		/// Picker values taken when the search starts; DateTimePicker.Value includes the time of
		/// day.
		/// </summary>
		private DateTime crdtCreer;
		private DateTime crdtModifie;

		/// <summary>
		/// Criterion values copied from the controls in btnRechercher_Click, which the Crit*
		/// methods read from the worker threads. crtaille holds the size already converted to
		/// bytes, stored as text.
		/// </summary>
		string crcbnom="";
		string crnom="";
		string crcbCreer="";
		string crcbModifie="";
		string crcontient="";
		string crtaille="";
		string crcbtaille="";

        /// <summary>
        /// Shell column indices chosen in the three criterion combos, each paired with the text
        /// that property must contain.
        /// </summary>
        int crcbcritere1 = 0;
        int crcbcritere2 = 0;
        int crcbcritere3 = 0;
        string crcritere1 = "";
        string crcritere2 = "";
        string crcritere3 = "";

        /// <summary>
        /// Shell automation object used by LoadCombo to list property column names and by
        /// CritCritere to read each file's properties. Only LoadCombo sets the shellFolder and
        /// shellItem fields; CritCritere declares locals with the same names.
        /// </summary>
        ShellClass shell;
        Folder shellFolder;
        FolderItem shellItem;


        #endregion

        #region control declaration
        public System.Windows.Forms.TabControl tabControl1;
		public System.Windows.Forms.TabPage page_recherche;
        public System.Windows.Forms.ComboBox cb_nom;
        public System.Windows.Forms.TextBox tbNom;
        public System.Windows.Forms.CheckBox chkNom;
        public System.Windows.Forms.CheckBox chkContient;
        public System.Windows.Forms.TextBox tbContient;
        public System.Windows.Forms.CheckBox chkTaille;
        public System.Windows.Forms.ComboBox cbTaille;
        public System.Windows.Forms.TextBox tbTaille;
        public System.Windows.Forms.ComboBox cbUnite;
        public System.Windows.Forms.CheckBox chkCreer;
        public System.Windows.Forms.CheckBox chkModifie;
        public System.Windows.Forms.ComboBox cbCreer;
        public System.Windows.Forms.ComboBox cbModifie;
        public System.Windows.Forms.StatusBar sbResultat;
        public System.Windows.Forms.Button btnRecRechercher;
        public System.Windows.Forms.Button btnRecAnnuler;
        public System.Windows.Forms.Panel panel1;
        public System.Windows.Forms.ListView lvResultat;
        public System.Windows.Forms.ColumnHeader colNom;
        public System.Windows.Forms.ColumnHeader colChemin;
        public System.Windows.Forms.Button btnParcourir;
        public System.Windows.Forms.CheckBox chkRecur;
        public System.Windows.Forms.Label labRecResultat;
        public System.Windows.Forms.DateTimePicker dtCreer;
        public System.Windows.Forms.DateTimePicker dtModifie;
        public System.Windows.Forms.Label labRecChemin;
        public System.Windows.Forms.Label labRecModifie;
        public System.Windows.Forms.Label labRecCreer;
        public System.Windows.Forms.Label labRecTaille;
        public System.Windows.Forms.Label labRecContient;
        public System.Windows.Forms.Label labRecNom;
        public System.Windows.Forms.Label labRecSubRep;
        private ContextMenuStrip contextMenuStrip1;
        /// <summary>
        /// Checked list of search roots; each item's Tag holds the path handed to a worker, while
        /// its Text may also carry a volume label for display.
        /// </summary>
        private ListView lvDisques;
        private ColumnHeader columnHeader1;
        private ColumnHeader colTaille;
        private ImageList imIcon;
        private ColumnHeader colDateModification;
        public ComboBox cbRecCritere3;
        public TextBox tbRecParam3;
        public Label lbRecParam3;
        public CheckBox ckRecCritere3;
        public ComboBox cbRecCritere2;
        public TextBox tbRecParam2;
        public Label lbRecParam2;
        public CheckBox ckRecCritere2;
        public ComboBox cbRecCritere1;
        public TextBox tbRecParam1;
        public Label lbRecParam1;
        public CheckBox ckRecCritere1;
        #endregion

		#region code un peu modifié en mode multithread
		/// <summary>
		/// Delegates that UpdateForm and UpdateList use to call themselves again on the UI thread.
		/// </summary>
		public delegate void UpdateFormDelegate(String titre);
		public delegate void UpdateListDelegate(String fic);
		#endregion

        #region livrables from public class

        /// <summary> 
        /// Constructeur par défaut        
        /// </summary>      
        /// <example>
        ///  Recherche de fichiers
        /// </example>

        public FRecherche(string path, CParam param)
		{
			// Must run first, because LoadDriveList, LoadCombo and the icon helper's ImageList all
			// use controls created here.
			InitializeComponent();

            shell = new ShellClass();

            LoadDriveList(path);

            LoadCombo();

			// The icon helper fills imIcon, which lvResultat uses as its SmallImageList, so
			// AddItemInLv can set each row's ImageIndex.
			icon = new DravolixFileInfoIcon(imIcon);

			this.param = param;
			lWorker    = new List<BackgroundWorker>();

			// Skin and translation are applied once the controls exist; the four result column
			// headers then get their own translation keys.
			param.skin.SkinApply(this);
			param._trad.TraducApply(this);

            this.colChemin.Text = param._trad.Get("colRecChemin");
		    this.colNom.Text = param._trad.Get("colRecNom");
            this.colTaille.Text = param._trad.Get("colRecTaille");
            this.colDateModification.Text = param._trad.Get("colRecDateModification");

			tbNom.Focus();
		}

        private void LoadCombo()
        {
            // Builds the property list offered by the three criterion combos. It asks the Shell
            // folder containing the application directory for the detail name at each index from 0
            // to 49 and skips empty names. Each kept row stores the index as id and the name as
            // display text, so the id is the column number CritCritere later passes to
            // GetDetailsOf.
            string colonne;
            int nb;
            DataTable dataTable = new DataTable("colonne");

            dataTable.Columns.Add("id");
            dataTable.Columns.Add("nom");

            shellFolder = shell.NameSpace(Path.GetDirectoryName(Application.StartupPath));
            shellItem = shellFolder.ParseName(Path.GetFileName(Application.StartupPath));

            for (nb = 0; nb < 50; ++nb)
            {
                colonne = shellFolder.GetDetailsOf(shellFolder, nb);
                if (!string.IsNullOrEmpty(colonne))
                {
                    DataRow row = dataTable.NewRow();
                    row[0] = nb;
                    row[1] = colonne;
                    dataTable.Rows.Add(row);
                }
               
            }

            // All three combos are bound to the same DataTable with id as the value member, which
            // btnRechercher_Click reads through SelectedValue.
            this.cbRecCritere1.DataSource = dataTable;
            this.cbRecCritere1.ValueMember = "id";
            this.cbRecCritere1.DisplayMember = "nom";
            this.cbRecCritere2.DataSource = dataTable;
            this.cbRecCritere2.ValueMember = "id";
            this.cbRecCritere2.DisplayMember = "nom";
            this.cbRecCritere3.DataSource = dataTable;
            this.cbRecCritere3.ValueMember = "id";
            this.cbRecCritere3.DisplayMember = "nom";

            return;
        }

        /// <summary>
        /// Load the drives names into ListView.
        /// </summary>
        private void LoadDriveList(string pathParcourir)
        {
            // Rebuilds the root list. The caller's path, if not empty, comes first and already
            // checked; every logical drive follows, unchecked.
            this.lvDisques.Items.Clear();

            if (pathParcourir.Length > 0)
            {
                ListViewItem liparcourir = new ListViewItem(pathParcourir);
                liparcourir.Checked = true;
                liparcourir.Tag = pathParcourir;
                this.lvDisques.Items.Add(liparcourir);
            }

            // Each drive's label comes from CWinApi.GetDiskAllInfos. If that throws, the error is
            // swallowed and the item shows the bare root. For example, C:\ with volume name DATA
            // displays as "C:\  (DATA)" while its Tag stays "C:\".
            string[] disks = Directory.GetLogicalDrives();
            CWinApi.TVolInfo volInfo = new CWinApi.TVolInfo();

            foreach (string item in disks)
            {

                string s = item;
                try
                {
                    volInfo.lecteur = item;
                    CWinApi.GetDiskAllInfos(ref volInfo);

                    if (volInfo.volumeName.Length>0)
                        s = s + "  (" + volInfo.volumeName + ")";
                }
                catch
                { }

                var lviDrive = new ListViewItem(s);
                lviDrive.Tag = item;

                this.lvDisques.Items.Add(lviDrive);
            }
        }

		private void Traduction(CParam param)
        {
        }

		/// <summary>
		/// Action à faire lors du cancel        
		/// </summary>      
		/// <example>
		///  
		/// </example>
		private void btnAnnuler_Click(object sender, System.EventArgs e)
		{
            // CancelAsync only raises CancellationPending; each worker actually stops at its next
            // check in Recherche.
            foreach (var item in lWorker)
            {
                item.CancelAsync();
                item.Dispose();
            }

            lWorker.Clear();

            // worker_RunWorkerCompleted does not overwrite this stop message, because it checks
            // CancellationPending first.
            this.sbResultat.Text= param._trad.Get("mgRechercheStop");
		}
		#endregion

		#region Fonction de reference

		#region get/set

		#endregion

		#region code un peu modifié en mode multithread
		/// <summary>
		/// Status-bar setter callable from any thread. On a worker thread it re-invokes itself
		/// through Invoke on the UI thread, which is synchronous, so the worker waits until the
		/// text is set.
		/// </summary>
		public  void UpdateForm( String titre )
		{	
			 if (this.lvResultat.InvokeRequired)
			{
				UpdateFormDelegate ufd = new UpdateFormDelegate(UpdateForm);
				this.lvResultat.Invoke(ufd, new Object[] {titre});
			}
			else
			{
				this.sbResultat.Text=titre;
			}
		}

		/// <summary>
		/// Same pattern for results: AddItemInLv always runs on the UI thread, and the worker waits
		/// for the row to be added before it tests the next file.
		/// </summary>
		public  void UpdateList( String fichier)
		{	
			 if (this.lvResultat.InvokeRequired)
			{
				UpdateListDelegate ufd = new UpdateListDelegate(UpdateList);
				this.lvResultat.Invoke(ufd, new Object[] {fichier});
			}
			else
			{
				AddItemInLv(fichier);
			}
		}

		private void worker_DoWork(object sender, DoWorkEventArgs e)
		{
            // The argument is the root path given to RunWorkerAsync; the time and path are written
            // to the console before the recursive walk begins.
            var path = Convert.ToString(e.Argument);
            Console.WriteLine(DateTime.Now + " - " + path);

            Recherche(path, (BackgroundWorker)sender);
		}

		private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread. A cancelled worker still completes, so the
            // CancellationPending check keeps the stop message in place.
            var worker = (BackgroundWorker)sender;

            if (!worker.CancellationPending)
                this.sbResultat.Text = param._trad.Get("mgRechercheTermine");

		}

		
		/// <summary>
		/// Fonction de recherche
		/// </summary>      
		/// <example>
		///  
		/// </example>
		public  void Recherche( string path, BackgroundWorker worker)
		{
            // Criteria are combined with OR: each later test runs only while bresultat is still
            // false, so a file is listed as soon as one checked criterion matches. For example,
            // with Nom set to Contient "rapport" and Taille set to > 1000000, a 10-byte file
            // rapport.txt is listed by the name test alone.
            bool bresultat = false;

            // An exception from GetFiles or GetDirectories, such as access denied, reaches the
            // catch below and ends the walk of this directory. A failing subdirectory only ends
            // its own recursive call, and the loop goes on with the next one.
            try{

                UpdateForm(param._trad.Get("mgRechercheEnCours").Replace("%s", path));

                // Cancellation is polled before the listing, before each file and after each
                // subdirectory.
                if (worker.CancellationPending)
                    return;

                string[] fichiers = Directory.GetFiles(path);
                foreach (string fic in fichiers)
                {
                    if (worker.CancellationPending)
                        return;

                    // Reset for each file so the previous file's result does not carry over.
                    bresultat = false;

                    // The check boxes are read live from the worker thread, while the criterion
                    // values come from the cr* fields.
                    if (chkNom.Checked)
                        bresultat = CritNom(fic);

                    if (chkContient.Checked && bresultat == false)
                        bresultat = CritContient(fic);

                    if (chkTaille.Checked && bresultat == false)
                        bresultat = CritTaille(fic);

                    if (chkCreer.Checked && bresultat == false)
                        bresultat = CritDate("creer", fic);

                    if (chkModifie.Checked && bresultat == false)
                        bresultat = CritDate("modifier", fic);

                    // The three shell criteria are tested as one group by CritCritere, which
                    // requires all checked ones to match; as a group they are still ORed with the
                    // tests above.
                    if ((ckRecCritere1.Checked ||
                         ckRecCritere2.Checked ||
                         ckRecCritere3.Checked) && bresultat == false)
                        bresultat = CritCritere( fic);

                    if (bresultat)
                        UpdateList(fic);
                }

                if (chkRecur.Checked)
                {
                    string[] sousrep = Directory.GetDirectories(path);

                    foreach (string srep in sousrep)
                    {
                        Recherche(srep, worker);
                        if (worker.CancellationPending)
                            return;
                    }
                }

            }
            catch{}
        }

	
		#endregion

		#region methodes local

        /// <summary>
        /// Compares the file length in bytes with crtaille, which is already scaled from the chosen
        /// unit. If crtaille does not parse, the file never matches; an unknown operator or a
        /// FileInfo failure also gives false. "=" needs the exact byte count, so 2 Ko (2000)
        /// matches only a 2000-byte file.
        /// </summary>
        private bool CritTaille(string fic)
        {
            bool bresultat = false;
            double tailleRechercher = 0;
            FileInfo f;

            try
            {
                // Parsed again for each file; the ToString that built the text and this conversion
                // both use the current culture.
                tailleRechercher = Convert.ToDouble(crtaille);
            }
            catch
            {
                return false;
            }

			try
			{
                long taille;
                f = new FileInfo(fic);
                taille = f.Length;
                f = null;

                switch (crcbtaille)
				{
					case "<":
						if (taille<tailleRechercher)
							bresultat = true;
						break;
					case "=":
						if (taille==tailleRechercher)
							bresultat = true;
						break;
					case ">":
						if (taille>tailleRechercher)
							bresultat = true;
						break;
				}
			}
			catch{}

			return bresultat;
        }

        /// <summary>
        /// Compares the name without extension, upper-cased on both sides, so "Rapport_final.txt"
        /// matches Commence par "rap". Any operator text other than the three listed entries
        /// matches nothing. An empty crnom matches every file, since StartsWith, EndsWith and
        /// IndexOf all accept the empty string.
        /// </summary>
        private bool CritNom(string fic)
        {
	        bool bresultat = false;
            string nomFichier = Path.GetFileNameWithoutExtension(fic).ToUpper();

            switch (crcbnom)
            {
                case "Commence par":
                    if (nomFichier.StartsWith(crnom.ToUpper()))
                        bresultat = true;
                    break;
                case "Se termine par":
                    if (nomFichier.EndsWith(crnom.ToUpper()))
                        bresultat = true;
                    break;
                case "Contient":
                    if (nomFichier.IndexOf(crnom.ToUpper()) >= 0)
                        bresultat = true;
                    break;
            }

            return bresultat;
        }

        private bool CritDate(string typeDate, string fic)
        {
				bool bresultat = false;
                DateTime dateFic=new DateTime();
                DateTime dateRecherche = new DateTime();
				string choixutilisateur="";

				// "creer" selects the creation time and "modifier" the last write time, both as
				// local time. Any other typeDate leaves the operator empty, and the result stays
				// false.
				switch (typeDate)
				{
					case "creer":
						dateFic=File.GetCreationTime(fic);
						choixutilisateur=crcbCreer;
						dateRecherche = crdtCreer;
						break;
					case "modifier":
						dateFic=File.GetLastWriteTime(fic);
						choixutilisateur=crcbModifie;
						dateRecherche = crdtModifie;
						break;
				}

				switch (choixutilisateur)
				{
					case "<":
						if (DateTime.Compare(dateFic,dateRecherche)<0)
							bresultat = true;
						break;
					case "=":
						// Equals compares the full DateTime down to the tick, so "=" matches only
						// a file time identical to the picker value, time of day included.
						if (dateFic.Equals(dateRecherche))
							bresultat = true;
						break;
					case ">":
						if (DateTime.Compare(dateFic,dateRecherche)>0)
							bresultat = true;
						break;
				}
				return bresultat;
        }

        private bool CritCritere(string fic)
        {
            // Starts at true and turns false when a checked criterion's property text does not
            // contain its search text, ignoring case in the current culture; after the first
            // failure the later criteria are skipped. An empty search text matches any value,
            // because IndexOf returns 0 for the empty string.
            bool bresultat = true;
            // The Shell folder of the file's directory is bound on every call, and the file is
            // parsed within it so GetDetailsOf can read the chosen column index.
            Folder shellFolder = shell.NameSpace(Path.GetDirectoryName(fic));
            FolderItem shellItem = shellFolder.ParseName(Path.GetFileName(fic));
            string valeur = "";

            if (ckRecCritere1.Checked)
            {
                valeur = shellFolder.GetDetailsOf(shellItem, crcbcritere1);
                if (valeur.IndexOf(crcritere1, StringComparison.CurrentCultureIgnoreCase) < 0) bresultat = false;
            }

            if (bresultat && ckRecCritere2.Checked)
            {
                valeur = shellFolder.GetDetailsOf(shellItem, crcbcritere2);
                if (valeur.IndexOf(crcritere2, StringComparison.CurrentCultureIgnoreCase) < 0) bresultat = false;
            }

            if (bresultat && ckRecCritere3.Checked)
            {
                valeur = shellFolder.GetDetailsOf(shellItem, crcbcritere3);
                if (valeur.IndexOf(crcritere3, StringComparison.CurrentCultureIgnoreCase) < 0) bresultat = false;
            }

            return bresultat;
        }

        /// <summary>
        /// Bytes are decoded one at a time as ASCII and lower-cased, so letters compare
        /// case-insensitively only within the ASCII range. Bytes above 127 decode as '?'. A file
        /// that cannot be opened or read, such as one another program holds locked, does not match.
        /// </summary>
        private bool CritContient(string fic)
        {
            // Scans one byte at a time for the first character of tbContient.Text. On a hit it
            // reads the next taille-1 bytes in one block and compares them with the rest of the
            // text. On a mismatch it seeks back by the count just read, so scanning resumes at the
            // byte after the hit. Example: for "abc" in "xabd abc", the 'a' at offset 1 reads
            // "bd", fails, rewinds 2 and goes on; the 'a' at offset 5 reads "bc" and matches.
            bool bresultat = false;
            int nb=0;
            // The length comes from the crcontient copy, while the compared characters come from
            // tbContient.Text. With an empty text the second buffer's length would be -1; that
            // allocation throws, and the catch leaves the result false.
            int taille=crcontient.Length;

            // Obtain file stream
            FileStream stream = null;
		
			try
			{
                // open a stream on the file
                stream = File.OpenRead(fic);
                byte[] byteArray = new byte[1];
                byte[] byteArray2 = new byte[taille - 1];
                string collect;
                string collect2;

                while (stream.Read(byteArray, 0, 1) > 0)
                {
                    collect = ASCIIEncoding.ASCII.GetString(byteArray).ToLower();

                    if (collect.Equals(tbContient.Text.Substring(0, 1).ToLower()))
                    {
                        if (taille == 1)
                        {
                            bresultat = true;
                        }
                        else
                        {
                            int lus = stream.Read(byteArray2, 0, taille - 1);
                            collect2 = ASCIIEncoding.ASCII.GetString(byteArray2).ToLower();

                            if (collect2.Equals(tbContient.Text.Substring(1).ToLower()))
                            {
                                bresultat = true;
                            }
                            else
                            {
                                stream.Seek(-lus, SeekOrigin.Current);
                            }
                        }
                    }
                   
                    if (bresultat) break;
                    nb++;
                }
			}
			catch{}
			finally
			{
				// The stream is closed whether the scan matched, reached the end or threw.
				if( stream != null )
				{
					stream.Close();
					stream = null;
				}
			}

            return bresultat;
        }

		/// <summary>
		/// Ajoute un fichier trouvé dans la liste des résultats
		/// </summary>
		private void AddItemInLv(string fic)
		{
			// The row holds the name, the size formatted with group separators by "N", the
			// modification date and the full path. Its Tag is a TFIC carrying the path, which
			// GetArrayListOfItemSel reads back.
			DravolixFileInfo info = new DravolixFileInfo();
			info.PopulateInfo(fic);

			ListViewItem li = new ListViewItem(Path.GetFileName(fic));
			li.SubItems.Add(info.GetInfoDouble(DravolixFileInfo.InfoFic.Size).ToString("N"));
			li.SubItems.Add(info.GetInfo(DravolixFileInfo.InfoFic.DateModified));
			li.SubItems.Add(Path.GetFullPath(fic));
			li.ImageIndex = icon.GetIcon(fic, DravolixFileInfoIcon.IconSize.Small, false, false, 16, 16, true);

			TFIC tfic = new TFIC();
			tfic.path = fic;
			li.Tag = tfic;

			this.lvResultat.Items.Add(li);

			// %n becomes the row count and %s becomes "s" only for more than one row: with 3 rows,
			// %n gives "3" and %s gives "s"; with 1 row, %s is removed.
			this.labRecResultat.Text = param._trad.Get("mgRechercheResultat").Replace("%n", this.lvResultat.Items.Count.ToString());
			if (this.lvResultat.Items.Count > 1)
				this.labRecResultat.Text = this.labRecResultat.Text.Replace("%s", "s");
			else
				this.labRecResultat.Text = this.labRecResultat.Text.Replace("%s", "");

			this.lvResultat.Refresh();
		}
        

		/// <summary>
		/// Action à faire lors du clic sur Recherche
		/// </summary>      
		/// <example>
		///  
		/// </example>
		private void btnRechercher_Click(object sender, System.EventArgs e)
		{
            // Flags any running workers to stop, then clears the results and resets the count
            // label before the new search starts.
            this.btnAnnuler_Click(null, null);

            this.lvResultat.Items.Clear();
            this.labRecResultat.Text = param._trad.Get("labRecResultat");

            // These copies are what CritNom, CritTaille, CritDate and CritCritere compare against
            // on the worker threads.
            this.crcbnom = this.cb_nom.Text;
            this.crnom = this.tbNom.Text;
            this.crcbCreer = this.cbCreer.Text;
            this.crdtCreer = this.dtCreer.Value;
            this.crcbModifie = this.cbModifie.Text;
            this.crdtModifie = this.dtModifie.Value;
            this.crcontient = this.tbContient.Text;
            this.crcbtaille = this.cbTaille.Text;

            // SelectedValue is the id column of the bound DataTable, which is the shell column
            // index.
            this.crcbcritere1 = Convert.ToInt32(this.cbRecCritere1.SelectedValue);
            this.crcbcritere2 = Convert.ToInt32(this.cbRecCritere2.SelectedValue);
            this.crcbcritere3 = Convert.ToInt32(this.cbRecCritere3.SelectedValue);
            crcritere1 = tbRecParam1.Text;
            crcritere2 = tbRecParam2.Text;
            crcritere3 = tbRecParam3.Text;

            double taille;

            try
            {
                // Converts to bytes with decimal factors of 1000; for example, 3 with Mo gives
                // 3000000. Octets or any other unit text keeps the number as typed, and text that
                // does not parse sets crtaille to "0".
                taille = Convert.ToDouble(this.tbTaille.Text);
                switch (this.cbUnite.Text)
                {
                    case "Ko":
                        taille = taille * 1000;
                        break;
                    case "Mo":
                        taille = taille * 1000000;
                        break;
                    case "Go":
                        taille = taille * 1000000000;
                        break;
                }

                crtaille = taille.ToString();
            }
            catch
            {
                crtaille = "0";
            }

            this.lWorker.Clear();

            // One worker per checked root, each started with that item's Tag path. The workers run
            // in parallel and all add their results to lvResultat through UpdateList.
            foreach (ListViewItem li in lvDisques.CheckedItems)
            {
                var worker = new BackgroundWorker();
                worker.WorkerSupportsCancellation = true;
                worker.DoWork += new DoWorkEventHandler(this.worker_DoWork);
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.worker_RunWorkerCompleted);
                lWorker.Add(worker);

                var path = Convert.ToString(li.Tag);

                worker.RunWorkerAsync(path);
            }
		}

		private void labNom_Click(object sender, System.EventArgs e)
        {
            // Clicking a criterion label toggles its check box; the other label handlers below
            // follow the same pattern.
            this.chkNom.Checked = !this.chkNom.Checked;
		}

		private void labContient_Click(object sender, System.EventArgs e)
        {
            this.chkContient.Checked = !this.chkContient.Checked;
		}

		private void labTaille_Click(object sender, System.EventArgs e)
        {
            this.chkTaille.Checked = !this.chkTaille.Checked;
		}

		private void labCreer_Click(object sender, System.EventArgs e)
        {
            this.chkCreer.Checked = !this.chkCreer.Checked;
		}

		private void labModifie_Click(object sender, System.EventArgs e)
        {
            this.chkModifie.Checked = !this.chkModifie.Checked;
        }

		private void labSubRep_Click(object sender, System.EventArgs e)
        {
            this.chkRecur.Checked = !this.chkRecur.Checked;
		}

		/// <summary>
		/// L’événement MouseDown se produit uniquement lorsqu'un bouton de la souris est enfoncé alors que le pointeur est sur le contrôle
		/// </summary>      
		/// <example>
		///  
		/// </example>
		private void lvResultat_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Only the right button opens the shell menu; the coordinates are relative to
			// lvResultat.
			if(e.Button == System.Windows.Forms.MouseButtons.Right)
			{
				MenuShowExplorateur(e.X,e.Y);
			}
		}

		private void tbNom_TextChanged(object sender, System.EventArgs e)
        {
            // Typing text checks the criterion, and emptying the box unchecks it; the other text
            // boxes, including the three custom criteria, follow the same rule.
            this.chkNom.Checked = (this.tbNom.Text.Length > 0);
		}

		private void tbContient_TextChanged(object sender, System.EventArgs e)
        {
            this.chkContient.Checked = (this.tbContient.Text.Length > 0);
		}

		private void tbTaille_TextChanged(object sender, System.EventArgs e)
        {
            this.chkTaille.Checked = (this.tbTaille.Text.Length > 0);
		}

		private void FRecherche_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
			// Flags all running workers to stop when the window closes.
			btnAnnuler_Click(null,null);
		}
		#endregion

		#region methodes pour le menu et liste
		/// <summary>
		/// Affiche le menu d'action sur la liste listeFic
		/// </summary>   
		/// <example>
		///  
		/// </example>
		private void MenuShowExplorateur(int x,int y)
		{
			//Liste de fichiers
			Point Position = new Point(x,y);
			// The shell menu needs screen coordinates.
			Position = lvResultat.PointToScreen(Position);

			ArrayList alItemSelect = this.GetArrayListOfItemSel(true);
			int nbItem = alItemSelect.Count;

			// With exactly one selected row a single path is passed; any other count, zero
			// included, passes the array built by Array2String.
			if (nbItem == 1)
			{
				DravolixFileContextMenu.ShowContextMenu(param.mainFormHandle, alItemSelect[0].ToString(),Position,ref FMain.icontextMenu);
			}
			else{
				DravolixFileContextMenu.ShowContextMenu(param.mainFormHandle, this.Array2String(alItemSelect),Position, ref FMain.icontextMenu);
			}
		}

		public String[] Array2String( ArrayList l )
		{
			// Copies the list into a string array in the same order, casting each element to
			// String.
			System.String[]  fic =   new String[l.Count];
			int i=0;
			foreach (System.String s in l)
			{
				fic.SetValue(s,i);
				i++;
			}

			return fic;
		}



		/// <summary>
		/// Retourne une ArrayList des items ListView lvResultat séléctionner
		/// </summary>   
		/// <example>
		///  
		/// </example>
		public ArrayList GetArrayListOfItemSel(bool dossier)
		{
			ArrayList alFic = new ArrayList();
			// Collects the path stored in each selected row's TFIC tag, in SelectedItems order.
			foreach (ListViewItem li in lvResultat.SelectedItems )
			{
                var info = (TFIC)li.Tag;
                alFic.Add(info.path);
            }

			return alFic;	
		}
		#endregion

		#endregion

		#region Fonction evenementielle selection

		private void btnParcourir_Click(object sender, System.EventArgs e)
		{
			FolderBrowserDialog frmFolder = new FolderBrowserDialog();

			// A chosen folder is inserted at the top of the root list, already checked, just as
			// LoadDriveList adds the constructor's path; cancelling the dialog changes nothing.
			if (frmFolder.ShowDialog() == DialogResult.OK)
			{
                var liparcourir = new ListViewItem(frmFolder.SelectedPath);
                liparcourir.Checked = true;
                liparcourir.Tag = frmFolder.SelectedPath;
                this.lvDisques.Items.Insert(0, liparcourir);
            }
		}

        #endregion
        private void cbRecCritere1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void tbRecParam1_TextChanged(object sender, EventArgs e)
        {
            ckRecCritere1.Checked = tbRecParam1.Text.Length>0;
        }

        private void tbRecParam2_TextChanged(object sender, EventArgs e)
        {
            ckRecCritere2.Checked = tbRecParam2.Text.Length>0;
        }

        private void tbRecParam3_TextChanged(object sender, EventArgs e)
        {
            ckRecCritere3.Checked = tbRecParam3.Text.Length>0;
        }
    }
}
