/*
 * Previews and carries out batch renaming of a set of files in a Windows Forms dialog. The
 * constructor turns the given paths into Shell FolderItems held in fichiers, walking folders and,
 * if the user agrees once, their subfolders, and then runs a first preview. Each click reads the
 * controls into a fresh CRename, and RenommerStart passes every item to Renomme. Renomme joins up
 * to five name slots and five extension slots built by RenommeOneName, applies the chosen case,
 * and then either only lists the result or moves the file within its folder. The counter inside
 * CRename and the regex field are shared by all slots and files of one run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.IO;

namespace MyFinder
{
    /// <summary>
    /// Description résumée de FRenomme.
    /// </summary>
    public class FRenomme : System.Windows.Forms.Form
    {
        private System.Collections.ArrayList _lfic;
        private CParam param;
        /// <summary>
        /// Set at the start of each run in RenommerStart, and null when regex mode is off.
        /// RenommeOneName reads it only in regex mode.
        /// </summary>
        private Regex regex;
        /// <summary>
        /// The files to rename, in the order the counter numbers them. It is filled once by
        /// LFicBuild and walked again by every preview and rename.
        /// </summary>
        private List<Shell32.FolderItem> fichiers;
        /// <summary>
        /// Maps a Shell path string to its FolderItem for the life of the form, so each folder is
        /// enumerated through the Shell at most once per path spelling.
        /// </summary>
        private Hashtable folderItemCache;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.ListView lvResultats;
        private System.Windows.Forms.ColumnHeader colAncienNom;
        private System.Windows.Forms.ColumnHeader colNouveauNom;
        private System.Windows.Forms.ColumnHeader colChemin;
        private System.Windows.Forms.Label labRenNom;
        private System.Windows.Forms.ComboBox cbNom;
        private System.Windows.Forms.Label labRenDebut;
        private System.Windows.Forms.Label labRenPas;
        private System.Windows.Forms.Label labRenFormat;
        private System.Windows.Forms.NumericUpDown tbDebut;
        private System.Windows.Forms.NumericUpDown tbPas;
        private System.Windows.Forms.TextBox tbFormat;
        private System.Windows.Forms.Label labRenExtension;
        private System.Windows.Forms.ComboBox cbExtension;
        private System.Windows.Forms.GroupBox panelRenCompteur;
        private System.Windows.Forms.GroupBox panelRenCasse;
        private System.Windows.Forms.ComboBox cbCasse;
        private System.Windows.Forms.Button btnRenRenommer;
        private System.Windows.Forms.Button btnRenApercu;
        private System.Windows.Forms.ComboBox cbNom1;
        private System.Windows.Forms.ComboBox cbNom2;
        private System.Windows.Forms.ComboBox cbNom3;
        private System.Windows.Forms.ComboBox cbExtension1;
        private System.Windows.Forms.ComboBox cbExtension2;
        private System.Windows.Forms.ComboBox cbExtension3;
        private System.Windows.Forms.ComboBox cbNom4;
        private System.Windows.Forms.ComboBox cbExtension4;
        private System.Windows.Forms.GroupBox gbRenSearchReplace;
        private System.Windows.Forms.CheckBox ckRenRsExtension;
        private System.Windows.Forms.CheckBox ckRenRsNom;
        private System.Windows.Forms.Label lbRenRemplacer;
        private System.Windows.Forms.Label lbRenRechercher;
        private System.Windows.Forms.TextBox tbReplace;
        private System.Windows.Forms.TextBox tbSearch;
        private System.Windows.Forms.CheckBox ckRegex;
        private System.Windows.Forms.ComboBox cbCasseExt;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.ComponentModel.Container components;
        /// <summary>
        /// Opens folder namespaces for GetFolderItem. The Folder objects it returns also supply the
        /// music and document details in RenommeOneName.
        /// </summary>
        private Shell32.ShellClass shell = new Shell32.ShellClass();


		/// <summary>
		/// lfic is a list of file and folder paths, and every element must be a string. param
		/// supplies the skin and the translations.
		/// </summary>
		public FRenomme(CParam param, System.Collections.ArrayList lfic, String path)
		{
			//
			// Requis pour la prise en charge du Concepteur Windows Forms
			//
            InitializeComponent();
            this.param = param;
            _lfic = new ArrayList();
            fichiers = new List<Shell32.FolderItem>();
            folderItemCache = new Hashtable();

			// InitCombo replaces the designer items of cbNom as well, so every slot combo offers
			// the same list, starting with the empty entry.
			InitCombo(cbExtension);
            InitCombo(cbExtension1);
            InitCombo(cbExtension2);
            InitCombo(cbExtension3);
            InitCombo(cbExtension4);
			InitCombo(cbNom);
            InitCombo(cbNom1);
            InitCombo(cbNom2); 
            InitCombo(cbNom3);
            InitCombo(cbNom4);

			// This must run after InitCombo, which replaces the items. Index 1 is "Nom" and index
			// 2 is "Extension", so the first preview rebuilds the current names.
			cbNom.SelectedIndex = 1;
			cbExtension.SelectedIndex = 2;

			// Skin and translation run after InitializeComponent, since they work on controls that
			// must already exist.
			this.param.skin.SkinApply(this);
			this.param._trad.TraducApply(this);

			this.Text = this.param._trad.Get("FRenommage");

			colAncienNom.Text = this.param._trad.Get("colRenAncienNom");
			colNouveauNom.Text = this.param._trad.Get("colRenNouveauNom");
			colChemin.Text = this.param._trad.Get("colRenChemin");


            // A folder in the list can raise the subfolder question here, before the form is
            // shown.
            LFicBuild(lfic);
            // The file list must be built before the preview, which only walks fichiers.
            btnApercu_Click(this,null);
		}

		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void LFicBuild(ArrayList lfic)
		{
			// first makes sure the subfolder question is asked at most once. subFolder keeps the
			// answer for the rest of the loop.
			bool first = true;
			bool subFolder = false;
            fichiers.Clear();
			// A path that is neither an existing folder nor an existing file is passed over
			// silently. A file whose Shell item cannot be found is skipped as well.
			foreach (String name in lfic){
				if (Directory.Exists(name)){
					// The question is asked only for the first folder. Its answer applies to every
					// later folder in the list.
					if (first && MessageBox.Show(this,param._trad.Get("mgEditTagSousDossier"),"MyFinder",MessageBoxButtons.YesNo) == DialogResult.Yes)
					subFolder = true;
					first = false;
					ExploreDir(name,subFolder);
				}else{
					if (File.Exists(name)){
                        Shell32.FolderItem item = GetFolderItem(name);
                        if (item != null)
                        {
                            fichiers.Add(item);
                        }                    
                    }
				}
			}

		}
		/// <summary>
		/// Adds the files of dir first, then descends into its subfolders depth first. With a.jpg
		/// in dir and b.jpg in dir\sub, the counter gives a.jpg the first value and b.jpg the next.
		/// </summary>
		private void ExploreDir(String dir, bool subFolder){
			foreach (String fic in Directory.GetFiles(dir)){
				// Any file that throws is skipped without a message. Directory.GetFiles and
				// GetDirectories are outside this try.
				try{
                    Shell32.FolderItem item = GetFolderItem(fic);
                    if (item != null)
                    {
                        fichiers.Add(item);
                    }                    
				}catch{
				}
			}
			if (subFolder){
				foreach (String folder in Directory.GetDirectories(dir)){
					ExploreDir(folder,subFolder);
                }
			}
		}

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FRenomme));
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.lvResultats = new System.Windows.Forms.ListView();
            this.colAncienNom = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colNouveauNom = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colChemin = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnRenRenommer = new System.Windows.Forms.Button();
            this.btnRenApercu = new System.Windows.Forms.Button();
            this.gbRenSearchReplace = new System.Windows.Forms.GroupBox();
            this.ckRegex = new System.Windows.Forms.CheckBox();
            this.ckRenRsExtension = new System.Windows.Forms.CheckBox();
            this.ckRenRsNom = new System.Windows.Forms.CheckBox();
            this.lbRenRemplacer = new System.Windows.Forms.Label();
            this.lbRenRechercher = new System.Windows.Forms.Label();
            this.tbReplace = new System.Windows.Forms.TextBox();
            this.tbSearch = new System.Windows.Forms.TextBox();
            this.cbExtension4 = new System.Windows.Forms.ComboBox();
            this.cbNom4 = new System.Windows.Forms.ComboBox();
            this.cbExtension3 = new System.Windows.Forms.ComboBox();
            this.cbExtension2 = new System.Windows.Forms.ComboBox();
            this.cbExtension1 = new System.Windows.Forms.ComboBox();
            this.cbNom3 = new System.Windows.Forms.ComboBox();
            this.cbNom2 = new System.Windows.Forms.ComboBox();
            this.cbNom1 = new System.Windows.Forms.ComboBox();
            this.panelRenCasse = new System.Windows.Forms.GroupBox();
            this.cbCasse = new System.Windows.Forms.ComboBox();
            this.cbCasseExt = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panelRenCompteur = new System.Windows.Forms.GroupBox();
            this.tbFormat = new System.Windows.Forms.TextBox();
            this.labRenPas = new System.Windows.Forms.Label();
            this.tbDebut = new System.Windows.Forms.NumericUpDown();
            this.labRenDebut = new System.Windows.Forms.Label();
            this.labRenFormat = new System.Windows.Forms.Label();
            this.tbPas = new System.Windows.Forms.NumericUpDown();
            this.cbExtension = new System.Windows.Forms.ComboBox();
            this.labRenExtension = new System.Windows.Forms.Label();
            this.cbNom = new System.Windows.Forms.ComboBox();
            this.labRenNom = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.gbRenSearchReplace.SuspendLayout();
            this.panelRenCasse.SuspendLayout();
            this.panelRenCompteur.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbDebut)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbPas)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(5);
            this.panel1.Size = new System.Drawing.Size(584, 486);
            this.panel1.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.lvResultats);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(5, 188);
            this.panel3.Name = "panel3";
            this.panel3.Padding = new System.Windows.Forms.Padding(5);
            this.panel3.Size = new System.Drawing.Size(574, 293);
            this.panel3.TabIndex = 1;
            // 
            // lvResultats
            // 
            this.lvResultats.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colAncienNom,
            this.colNouveauNom,
            this.colChemin});
            this.lvResultats.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvResultats.FullRowSelect = true;
            this.lvResultats.GridLines = true;
            this.lvResultats.Location = new System.Drawing.Point(5, 5);
            this.lvResultats.MultiSelect = false;
            this.lvResultats.Name = "lvResultats";
            this.lvResultats.Size = new System.Drawing.Size(564, 283);
            this.lvResultats.TabIndex = 0;
            this.lvResultats.UseCompatibleStateImageBehavior = false;
            this.lvResultats.View = System.Windows.Forms.View.Details;
            // 
            // colAncienNom
            // 
            this.colAncienNom.Text = "Ancien nom";
            this.colAncienNom.Width = 159;
            // 
            // colNouveauNom
            // 
            this.colNouveauNom.Text = "Nouveau nom";
            this.colNouveauNom.Width = 148;
            // 
            // colChemin
            // 
            this.colChemin.Text = "Chemin";
            this.colChemin.Width = 244;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnRenRenommer);
            this.panel2.Controls.Add(this.btnRenApercu);
            this.panel2.Controls.Add(this.gbRenSearchReplace);
            this.panel2.Controls.Add(this.cbExtension4);
            this.panel2.Controls.Add(this.cbNom4);
            this.panel2.Controls.Add(this.cbExtension3);
            this.panel2.Controls.Add(this.cbExtension2);
            this.panel2.Controls.Add(this.cbExtension1);
            this.panel2.Controls.Add(this.cbNom3);
            this.panel2.Controls.Add(this.cbNom2);
            this.panel2.Controls.Add(this.cbNom1);
            this.panel2.Controls.Add(this.panelRenCasse);
            this.panel2.Controls.Add(this.panelRenCompteur);
            this.panel2.Controls.Add(this.cbExtension);
            this.panel2.Controls.Add(this.labRenExtension);
            this.panel2.Controls.Add(this.cbNom);
            this.panel2.Controls.Add(this.labRenNom);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(5, 5);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(574, 183);
            this.panel2.TabIndex = 0;
            // 
            // btnRenRenommer
            // 
            this.btnRenRenommer.Image = ((System.Drawing.Image)(resources.GetObject("btnRenRenommer.Image")));
            this.btnRenRenommer.Location = new System.Drawing.Point(478, 146);
            this.btnRenRenommer.Name = "btnRenRenommer";
            this.btnRenRenommer.Size = new System.Drawing.Size(90, 33);
            this.btnRenRenommer.TabIndex = 19;
            this.btnRenRenommer.Text = "Renommer";
            this.btnRenRenommer.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnRenRenommer.Click += new System.EventHandler(this.btnRenommer_Click);
            // 
            // btnRenApercu
            // 
            this.btnRenApercu.Image = global::MyFinder.Properties.Resources.ActualSizeHS;
            this.btnRenApercu.Location = new System.Drawing.Point(384, 146);
            this.btnRenApercu.Name = "btnRenApercu";
            this.btnRenApercu.Size = new System.Drawing.Size(90, 33);
            this.btnRenApercu.TabIndex = 23;
            this.btnRenApercu.Text = "Aperçu";
            this.btnRenApercu.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnRenApercu.Click += new System.EventHandler(this.btnApercu_Click);
            // 
            // gbRenSearchReplace
            // 
            this.gbRenSearchReplace.Controls.Add(this.ckRegex);
            this.gbRenSearchReplace.Controls.Add(this.ckRenRsExtension);
            this.gbRenSearchReplace.Controls.Add(this.ckRenRsNom);
            this.gbRenSearchReplace.Controls.Add(this.lbRenRemplacer);
            this.gbRenSearchReplace.Controls.Add(this.lbRenRechercher);
            this.gbRenSearchReplace.Controls.Add(this.tbReplace);
            this.gbRenSearchReplace.Controls.Add(this.tbSearch);
            this.gbRenSearchReplace.Location = new System.Drawing.Point(4, 52);
            this.gbRenSearchReplace.Name = "gbRenSearchReplace";
            this.gbRenSearchReplace.Size = new System.Drawing.Size(167, 125);
            this.gbRenSearchReplace.TabIndex = 36;
            this.gbRenSearchReplace.TabStop = false;
            this.gbRenSearchReplace.Text = "Rechercher / Remplacer";
            // 
            // ckRegex
            // 
            this.ckRegex.AutoSize = true;
            this.ckRegex.Location = new System.Drawing.Point(8, 92);
            this.ckRegex.Name = "ckRegex";
            this.ckRegex.Size = new System.Drawing.Size(120, 17);
            this.ckRegex.TabIndex = 8;
            this.ckRegex.Text = "Expression régulière";
            this.ckRegex.UseVisualStyleBackColor = true;
            // 
            // ckRenRsExtension
            // 
            this.ckRenRsExtension.AutoSize = true;
            this.ckRenRsExtension.Location = new System.Drawing.Point(76, 71);
            this.ckRenRsExtension.Name = "ckRenRsExtension";
            this.ckRenRsExtension.Size = new System.Drawing.Size(72, 17);
            this.ckRenRsExtension.TabIndex = 7;
            this.ckRenRsExtension.Text = "Extension";
            this.ckRenRsExtension.UseVisualStyleBackColor = true;
            // 
            // ckRenRsNom
            // 
            this.ckRenRsNom.AutoSize = true;
            this.ckRenRsNom.Checked = true;
            this.ckRenRsNom.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckRenRsNom.Location = new System.Drawing.Point(8, 71);
            this.ckRenRsNom.Name = "ckRenRsNom";
            this.ckRenRsNom.Size = new System.Drawing.Size(48, 17);
            this.ckRenRsNom.TabIndex = 6;
            this.ckRenRsNom.Text = "Nom";
            this.ckRenRsNom.UseVisualStyleBackColor = true;
            // 
            // lbRenRemplacer
            // 
            this.lbRenRemplacer.Location = new System.Drawing.Point(3, 47);
            this.lbRenRemplacer.Name = "lbRenRemplacer";
            this.lbRenRemplacer.Size = new System.Drawing.Size(64, 16);
            this.lbRenRemplacer.TabIndex = 5;
            this.lbRenRemplacer.Text = "Remplacer";
            // 
            // lbRenRechercher
            // 
            this.lbRenRechercher.Location = new System.Drawing.Point(1, 21);
            this.lbRenRechercher.Name = "lbRenRechercher";
            this.lbRenRechercher.Size = new System.Drawing.Size(64, 16);
            this.lbRenRechercher.TabIndex = 4;
            this.lbRenRechercher.Text = "Rechercher";
            // 
            // tbReplace
            // 
            this.tbReplace.Location = new System.Drawing.Point(76, 45);
            this.tbReplace.Name = "tbReplace";
            this.tbReplace.Size = new System.Drawing.Size(85, 20);
            this.tbReplace.TabIndex = 1;
            // 
            // tbSearch
            // 
            this.tbSearch.Location = new System.Drawing.Point(76, 19);
            this.tbSearch.Name = "tbSearch";
            this.tbSearch.Size = new System.Drawing.Size(85, 20);
            this.tbSearch.TabIndex = 0;
            // 
            // cbExtension4
            // 
            this.cbExtension4.Location = new System.Drawing.Point(479, 29);
            this.cbExtension4.Name = "cbExtension4";
            this.cbExtension4.Size = new System.Drawing.Size(88, 21);
            this.cbExtension4.TabIndex = 31;
            // 
            // cbNom4
            // 
            this.cbNom4.Location = new System.Drawing.Point(479, 5);
            this.cbNom4.Name = "cbNom4";
            this.cbNom4.Size = new System.Drawing.Size(89, 21);
            this.cbNom4.TabIndex = 30;
            // 
            // cbExtension3
            // 
            this.cbExtension3.Location = new System.Drawing.Point(384, 29);
            this.cbExtension3.Name = "cbExtension3";
            this.cbExtension3.Size = new System.Drawing.Size(88, 21);
            this.cbExtension3.TabIndex = 29;
            // 
            // cbExtension2
            // 
            this.cbExtension2.Location = new System.Drawing.Point(289, 29);
            this.cbExtension2.Name = "cbExtension2";
            this.cbExtension2.Size = new System.Drawing.Size(88, 21);
            this.cbExtension2.TabIndex = 28;
            // 
            // cbExtension1
            // 
            this.cbExtension1.Location = new System.Drawing.Point(196, 29);
            this.cbExtension1.Name = "cbExtension1";
            this.cbExtension1.Size = new System.Drawing.Size(88, 21);
            this.cbExtension1.TabIndex = 27;
            // 
            // cbNom3
            // 
            this.cbNom3.Location = new System.Drawing.Point(384, 5);
            this.cbNom3.Name = "cbNom3";
            this.cbNom3.Size = new System.Drawing.Size(89, 21);
            this.cbNom3.TabIndex = 26;
            // 
            // cbNom2
            // 
            this.cbNom2.Location = new System.Drawing.Point(289, 5);
            this.cbNom2.Name = "cbNom2";
            this.cbNom2.Size = new System.Drawing.Size(89, 21);
            this.cbNom2.TabIndex = 25;
            // 
            // cbNom1
            // 
            this.cbNom1.Location = new System.Drawing.Point(196, 5);
            this.cbNom1.Name = "cbNom1";
            this.cbNom1.Size = new System.Drawing.Size(89, 21);
            this.cbNom1.TabIndex = 24;
            // 
            // panelRenCasse
            // 
            this.panelRenCasse.Controls.Add(this.cbCasse);
            this.panelRenCasse.Controls.Add(this.cbCasseExt);
            this.panelRenCasse.Controls.Add(this.label2);
            this.panelRenCasse.Controls.Add(this.label1);
            this.panelRenCasse.Location = new System.Drawing.Point(380, 52);
            this.panelRenCasse.Name = "panelRenCasse";
            this.panelRenCasse.Size = new System.Drawing.Size(192, 92);
            this.panelRenCasse.TabIndex = 18;
            this.panelRenCasse.TabStop = false;
            this.panelRenCasse.Text = "Casse";
            // 
            // cbCasse
            // 
            this.cbCasse.Items.AddRange(new object[] {
            "Tout en minuscule",
            "Tout en majuscule",
            "Première lettre du nom en majuscule",
            "Première lettre de chaque mot en majuscule"});
            this.cbCasse.Location = new System.Drawing.Point(8, 31);
            this.cbCasse.Name = "cbCasse";
            this.cbCasse.Size = new System.Drawing.Size(176, 21);
            this.cbCasse.TabIndex = 11;
            // 
            // cbCasseExt
            // 
            this.cbCasseExt.Items.AddRange(new object[] {
            "Tout en minuscule",
            "Tout en majuscule",
            "Première lettre du nom en majuscule",
            "Première lettre de chaque mot en majuscule"});
            this.cbCasseExt.Location = new System.Drawing.Point(8, 65);
            this.cbCasseExt.Name = "cbCasseExt";
            this.cbCasseExt.Size = new System.Drawing.Size(176, 21);
            this.cbCasseExt.TabIndex = 12;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 52);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 16);
            this.label2.TabIndex = 14;
            this.label2.Text = "Extensions : ";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 16);
            this.label1.TabIndex = 13;
            this.label1.Text = "Nom de fichier :";
            // 
            // panelRenCompteur
            // 
            this.panelRenCompteur.Controls.Add(this.tbFormat);
            this.panelRenCompteur.Controls.Add(this.labRenPas);
            this.panelRenCompteur.Controls.Add(this.tbDebut);
            this.panelRenCompteur.Controls.Add(this.labRenDebut);
            this.panelRenCompteur.Controls.Add(this.labRenFormat);
            this.panelRenCompteur.Controls.Add(this.tbPas);
            this.panelRenCompteur.Location = new System.Drawing.Point(180, 52);
            this.panelRenCompteur.Name = "panelRenCompteur";
            this.panelRenCompteur.Size = new System.Drawing.Size(192, 92);
            this.panelRenCompteur.TabIndex = 17;
            this.panelRenCompteur.TabStop = false;
            this.panelRenCompteur.Text = "Compteur";
            // 
            // tbFormat
            // 
            this.tbFormat.Location = new System.Drawing.Point(80, 67);
            this.tbFormat.Name = "tbFormat";
            this.tbFormat.Size = new System.Drawing.Size(104, 20);
            this.tbFormat.TabIndex = 8;
            this.tbFormat.Text = "00000";
            // 
            // labRenPas
            // 
            this.labRenPas.Location = new System.Drawing.Point(16, 44);
            this.labRenPas.Name = "labRenPas";
            this.labRenPas.Size = new System.Drawing.Size(64, 16);
            this.labRenPas.TabIndex = 4;
            this.labRenPas.Text = "Pas";
            // 
            // tbDebut
            // 
            this.tbDebut.Location = new System.Drawing.Point(80, 20);
            this.tbDebut.Name = "tbDebut";
            this.tbDebut.Size = new System.Drawing.Size(104, 20);
            this.tbDebut.TabIndex = 6;
            // 
            // labRenDebut
            // 
            this.labRenDebut.Location = new System.Drawing.Point(16, 22);
            this.labRenDebut.Name = "labRenDebut";
            this.labRenDebut.Size = new System.Drawing.Size(64, 16);
            this.labRenDebut.TabIndex = 3;
            this.labRenDebut.Text = "Début";
            // 
            // labRenFormat
            // 
            this.labRenFormat.Location = new System.Drawing.Point(16, 69);
            this.labRenFormat.Name = "labRenFormat";
            this.labRenFormat.Size = new System.Drawing.Size(64, 16);
            this.labRenFormat.TabIndex = 5;
            this.labRenFormat.Text = "Format";
            // 
            // tbPas
            // 
            this.tbPas.Location = new System.Drawing.Point(80, 42);
            this.tbPas.Name = "tbPas";
            this.tbPas.Size = new System.Drawing.Size(104, 20);
            this.tbPas.TabIndex = 7;
            this.tbPas.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // cbExtension
            // 
            this.cbExtension.Location = new System.Drawing.Point(103, 29);
            this.cbExtension.Name = "cbExtension";
            this.cbExtension.Size = new System.Drawing.Size(88, 21);
            this.cbExtension.TabIndex = 10;
            // 
            // labRenExtension
            // 
            this.labRenExtension.Location = new System.Drawing.Point(8, 29);
            this.labRenExtension.Name = "labRenExtension";
            this.labRenExtension.Size = new System.Drawing.Size(80, 16);
            this.labRenExtension.TabIndex = 9;
            this.labRenExtension.Text = "Extensions : ";
            // 
            // cbNom
            // 
            this.cbNom.Items.AddRange(new object[] {
            "Nom",
            "Taille",
            "Compteur",
            "Date de modification",
            "Date de création",
            "Extension",
            "Dossier parent"});
            this.cbNom.Location = new System.Drawing.Point(103, 5);
            this.cbNom.Name = "cbNom";
            this.cbNom.Size = new System.Drawing.Size(89, 21);
            this.cbNom.TabIndex = 1;
            // 
            // labRenNom
            // 
            this.labRenNom.Location = new System.Drawing.Point(8, 5);
            this.labRenNom.Name = "labRenNom";
            this.labRenNom.Size = new System.Drawing.Size(88, 16);
            this.labRenNom.TabIndex = 0;
            this.labRenNom.Text = "Nom de fichier :";
            // 
            // FRenomme
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(584, 486);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FRenomme";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Renomage en masse";
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.gbRenSearchReplace.ResumeLayout(false);
            this.gbRenSearchReplace.PerformLayout();
            this.panelRenCasse.ResumeLayout(false);
            this.panelRenCompteur.ResumeLayout(false);
            this.panelRenCompteur.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbDebut)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbPas)).EndInit();
            this.ResumeLayout(false);

        }
        /// <summary>
        /// Index 0 is empty, so a slot left on it adds nothing to the name. The entries from
        /// Artiste to Piste are read from Shell detail columns in RenommeOneName.
        /// </summary>
        public void InitCombo(ComboBox cb){
			cb.Items.Clear();
			cb.Items.Add("");
			cb.Items.Add("Nom");
			cb.Items.Add("Extension");
			cb.Items.Add("Date de création");
			cb.Items.Add("Date de modification");
			cb.Items.Add("Dossier parent");
			cb.Items.Add("Compteur");
			cb.Items.Add("Artiste");
			cb.Items.Add("Album");
			cb.Items.Add("Titre");
			cb.Items.Add("Bitrate");
			cb.Items.Add("Genre");
			cb.Items.Add("Sujet");
			cb.Items.Add("Piste");
			cb.SelectedIndex = 0;
		}

		/// <summary>
		/// A fresh CRename restarts the counter at Début. Running a preview before this does not
		/// use up counter values.
		/// </summary>
		private void btnRenommer_Click(object sender, System.EventArgs e)
		{
			CRename ren = GetRenamme();	
			lvResultats.Items.Clear();
			RenommerStart(false,"",ren);
		}
		private CRename GetRenamme(){
			CRename ren = new CRename();
			// The combos are read through Text, so text the user typed rather than picked goes
			// through as well.
			ren._nom = cbNom.Text;
			ren._nom1 = cbNom1.Text;
			ren._nom2 = cbNom2.Text;
			ren._nom3 = cbNom3.Text;
			ren._nom4 = cbNom4.Text;
			ren._format = tbFormat.Text;
			ren._ext = cbExtension.Text;
			ren._ext1 = cbExtension1.Text;
			ren._ext2 = cbExtension2.Text;
			ren._ext3 = cbExtension3.Text;
			ren._ext4 = cbExtension4.Text;
			// A new CRename is made on every click, so preview and rename both start the counter
			// at Début. _cptActu is the running value, and _cptDebut keeps the start.
			ren._cptActu = Convert.ToInt32(tbDebut.Value);
			ren._cptDebut = Convert.ToInt32(tbDebut.Value);
			ren._cptPas = Convert.ToInt32(tbPas.Value);
			ren.search = tbSearch.Text;
			ren.replace = tbReplace.Text;
            ren.searchreplaceOnExt= ckRenRsExtension.Checked;
            ren.searchreplaceOnName = ckRenRsNom.Checked;
            ren.searchreplaceRegEx = ckRegex.Checked;
			return ren;
		}

		/// <summary>
		/// Also called by the constructor with a null EventArgs, which this handler never reads.
		/// </summary>
		private void btnApercu_Click(object sender, System.EventArgs e)
		{
			CRename ren = GetRenamme();
			lvResultats.Items.Clear();
			RenommerStart(true,"",ren);
		}

		private void RenommerStart(bool apercu,string path,CRename ren)
		{
            // An invalid pattern makes the Regex constructor throw here, before any file is
            // touched. The pattern is built from the same text that GetRenamme put into
            // ren.search.
            regex = ren.searchreplaceRegEx ? new Regex(tbSearch.Text) : null;
            foreach (Shell32.FolderItem f in fichiers)
            {
                // The parent Folder is passed on for the GetDetailsOf calls on music tags.
                Renomme(apercu, f.Path , ren, (Shell32.Folder)f.Parent, f);
            }
		}
        /// <summary>
        /// Renomme une fois le fichier
        /// </summary>
        /// <param name="fic">nom du fichier</param>
        /// <param name="param">paramètre de renomage ex Nom,Taille,Compteur,Date de modification,Date de création,Extension,Dossier parent</param>
        public string RenommeOneName(string fic, string param, CRename ren, Shell32.Folder folder, Shell32.FolderItem folderitem)
        {
            // The lookup is case-insensitive only through ToUpper. "Date de création" must become
            // "DATE DE CRÉATION" to match its case label, so a rename of a combo entry must also
            // change the label here.
            string parametre_renommage = param.ToUpper();
            string s = "";
            string cpt = "";
            // Both parts come from the original path on every call. For "a.b.txt", nom_noext is
            // "a.b" and ext is ".txt", dot included.
            string nom_noext = System.IO.Path.GetFileNameWithoutExtension(fic);
            string ext = System.IO.Path.GetExtension(fic);

            FileInfo infos_fichier = null;

            // Search and replace runs before the switch. Only the NOM and EXTENSION parts see the
            // replaced text, while dates and the parent folder come from the original path. It
            // runs again on every slot call.
            if (ren.search.Length > 0)
            {
                // Nothing is replaced when the search box is empty, even when regex mode is on.
                if (ren.searchreplaceRegEx)
                {
                    if (ren.searchreplaceOnName)
                    {
                        // The regex is built once per run in RenommerStart from the search box.
                        // The replacement may use group references such as $1.
                        nom_noext = regex.Replace(nom_noext, ren.replace);
                    }
                    if (ren.searchreplaceOnExt)
                    {
                        // ext still holds its leading dot here, so a pattern can match or remove
                        // it. The EXTENSION case strips the dot only if it is still there.
                        ext = regex.Replace(ext, ren.replace);
                    }

                }
                else
                {
                    if (ren.searchreplaceOnName)
                    {
                        // string.Replace is case-sensitive and replaces every occurrence.
                        // Searching "IMG" in "IMG_IMG" with an empty replacement gives "_".
                        nom_noext = nom_noext.Replace(ren.search, ren.replace);
                    }

                    if (ren.searchreplaceOnExt)
                    {
                        // For ".JPG", searching "JPG" and replacing it with "jpg" gives ".jpg",
                        // which the EXTENSION case then turns into "jpg".
                        ext = ext.Replace(ren.search, ren.replace);
                    }

                }
            }

            switch (parametre_renommage)
            {
                case "NOM":
                    s += nom_noext;
                    break;
                case "EXTENSION":
                    // Path.GetExtension keeps the leading dot. It is removed here so the part
                    // holds only the letters.
                    string ex2 = ext;
                    if (ex2.StartsWith("."))
                    {
                        ex2 = ex2.Substring(1);
                    }
                    s += ex2;
                    break;
                // An empty Format box gives the plain number, so 7 becomes "7".
                case "COMPTEUR":
                    cpt = "";
                    // _format is a .NET numeric format string. With the default "00000", the value
                    // 7 becomes "00007".
                    cpt = ren._cptActu.ToString(ren._format);
                    s += cpt;
                    // The counter state lives in ren and moves on every time a COMPTEUR slot is
                    // built, across name slots, extension slots and files alike. With Début 1 and
                    // Pas 2, the first file gets 1 and the second gets 3. Two counter slots in one
                    // name use up two values.
                    ren._cptActu = ren._cptActu + ren._cptPas;
                    break;
                case "DOSSIER PARENT":
                    // The name of the folder that holds the file: for "C:\Photos\a.jpg" the part
                    // is "Photos".
                    System.IO.DirectoryInfo d = new System.IO.DirectoryInfo(System.IO.Path.GetDirectoryName(fic));
                    s += d.Name;
                    break;
                case "DATE DE CRÉATION":
                    infos_fichier = new System.IO.FileInfo(fic);
                    // Eight digits, year then month then day, so that names sort by date.
                    s += infos_fichier.CreationTime.ToString("yyyyMMdd");
                    break;
                case "DATE DE MODIFICATION":
                    infos_fichier = new System.IO.FileInfo(fic);
                    s += infos_fichier.LastWriteTime.ToString("yyyyMMdd");
                    break;
                case "AUTEUR":
                    // Each number selects a detail column of the Shell folder for this item.
                    s += folder.GetDetailsOf(folderitem, 9);//Auteur
                    break;
                case "ARTISTE":
                    s += folder.GetDetailsOf(folderitem, 16);//Auteur asso
                    break;
                case "ALBUM":
                    s += folder.GetDetailsOf(folderitem, 17);//Album
                    break;
                case "BITRATE":
                    s += folder.GetDetailsOf(folderitem, 22);//BitRate
                    break;
                case "DATE DE PRISE":
                    s += folder.GetDetailsOf(folderitem, 25);//Date de prise
                    break;
                case "GENRE":
                    s += folder.GetDetailsOf(folderitem, 20);//Genre
                    break;
                case "TITRE":
                    s += folder.GetDetailsOf(folderitem, 10);//Nom
                    break;
                case "PISTE":
                    s += folder.GetDetailsOf(folderitem, 19);//Piste
                    break;
                case "SUJET":
                    s += folder.GetDetailsOf(folderitem, 11);//Sujet
                    break;
                default:
                    // Any text that matches no case is inserted as typed, because the combos are
                    // editable. The empty first entry therefore adds nothing. AUTEUR and DATE DE
                    // PRISE can only be reached by typing them.
                    s = param;
                    break;
            }

            return s;
        }
                    
		private void Renomme(bool apercu,string fic,CRename ren,Shell32.Folder folder,Shell32.FolderItem folderitem)
		{
			// Kept apart from the built name so the first list column can show the file's original
			// name.
			string nom_noext = System.IO.Path.GetFileNameWithoutExtension(fic);
			string ext = System.IO.Path.GetExtension(fic);

			string s = "";
			string ext2 = "";


            // The slots are joined in order with no separator. With slots Nom, "_" typed,
            // Compteur, Début 1 and Format "000", "holiday.JPG" gives "holiday_001".
            s += RenommeOneName(fic, ren._nom, ren, folder, folderitem); ;
            s += RenommeOneName(fic, ren._nom1, ren, folder, folderitem);
            s += RenommeOneName(fic, ren._nom2, ren, folder, folderitem);
            s += RenommeOneName(fic, ren._nom3, ren, folder, folderitem);
            s += RenommeOneName(fic, ren._nom4, ren, folder, folderitem);

            // The extension slots run after the name slots for the same file, so a Compteur in an
            // extension slot takes the value after the one used in the name.
            ext2 += RenommeOneName(fic, ren._ext, ren, folder, folderitem);
            ext2 += RenommeOneName(fic, ren._ext1, ren, folder, folderitem);
            ext2 += RenommeOneName(fic, ren._ext2, ren, folder, folderitem);
            ext2 += RenommeOneName(fic, ren._ext3, ren, folder, folderitem);
            ext2 += RenommeOneName(fic, ren._ext4, ren, folder, folderitem);

			// Case is applied to the whole built name, including counter digits and literal text.
			// It compares against the display strings of cbCasse. An empty selection leaves the
			// text unchanged.
			if (cbCasse.Text == "Tout en minuscule")s = s.ToLower();
			if (cbCasse.Text == "Tout en majuscule")s = s.ToUpper();
			// The length check keeps Substring from failing on an empty result.
			if (cbCasse.Text == "Première lettre du nom en majuscule" && s.Length > 0)s = s.Substring(0,1).ToUpper() + s.Substring(1).ToLower();			
			if (cbCasse.Text == "Première lettre de chaque mot en majuscule")
            {
                // ToTitleCase leaves words that are all upper case as they are, so "MY photo"
                // becomes "MY Photo".
                s = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(s);				
			}

			// The extension part takes its case from the same cbCasse choice as the name. With
			// Tout en minuscule and an Extension slot, ".JPG" ends up as ".jpg".
			if (cbCasse.Text == "Tout en minuscule")ext2 = ext2.ToLower();
			if (cbCasse.Text == "Tout en majuscule")ext2 = ext2.ToUpper();
			if (cbCasse.Text == "Première lettre du nom en majuscule" && ext2.Length > 0)ext2 = ext2.Substring(0,1).ToUpper() + ext2.Substring(1).ToLower();			
			if (cbCasse.Text == "Première lettre de chaque mot en majuscule")
            {
                ext2 = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(ext2);				
			}
			// The extension slots hold only the letters: the dot is put back before joining.
			if (ext2.Length > 0) ext2 = "." + ext2;

			// Stays true in preview mode, since nothing is moved and the new name is shown as it
			// would be.
			bool ok = true;
			if (!apercu)
            {
				string path = System.IO.Path.GetDirectoryName(fic);
				try{
					// The target stays in the source folder. A failed move marks only this row,
					// and the loop goes on with the next file.
					File.Move(fic,Path.Combine(path,s+ext2));
				}catch{
					ok = false;
				}
			}
			// The first column always shows the name from before the rename.
			ListViewItem item = new ListViewItem(nom_noext + ext);
			// On failure the second column repeats the old name, and the salmon colour marks the
			// row as not renamed.
			if(!ok){
				item.SubItems.Add(nom_noext + ext);
				item.BackColor = Color.Salmon;
			}else{
				item.SubItems.Add(s+ext2);
			}
			// The full path is built from the name before the move, even after a successful
			// rename.
			item.SubItems.Add(Path.GetFullPath(fic));
			lvResultats.Items.Add(item);
		}
        private Shell32.FolderItem GetFolderItem(string file)
        {
            Shell32.FolderItem fi = null;
            // Cache hits need the exact path string, while the folder scan below matches without
            // regard to case. A single scan fills the cache for every file in that folder, so its
            // other files need no new enumeration.
            if (folderItemCache.ContainsKey(file))
            {
                return (Shell32.FolderItem)folderItemCache[file];
            }

            // All items of the file's folder are enumerated through the Shell, including
            // subfolders, to find the one for this path.
            string folderPath = Path.GetDirectoryName(file);
            Shell32.Folder folder = shell.NameSpace(folderPath);

            foreach (Shell32.FolderItem folderitem1 in folder.Items())
            {
                // The comparison ignores case, as Windows paths do. When nothing matches, fi stays
                // null and the caller skips the file.
                if (String.Compare(folderitem1.Path, file, true) == 0)
                {
                    fi = folderitem1;
                }
                // Hashtable.Add throws on a key that is already present, so keys already cached
                // are left alone.
                if (!folderItemCache.ContainsKey(folderitem1.Path))
                {
                    folderItemCache.Add(folderitem1.Path, folderitem1);
                }
            }
            // If several items matched, the last one found is kept.
            return fi;

        }
    }
}
