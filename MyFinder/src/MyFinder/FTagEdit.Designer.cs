namespace MyFinder
{
    partial class FTagEdit
    {
        private const int CADENAS_FERME = 0;
        private const int CADENAS_OUVERT = 1;

        private const int CASSE_TOUTMAJUSCULE = 1;
        private const int CASSE_TOUTMINUSCULE = 2;
        private const int CASSE_PREMIERELETTRECHAQUEMOTMAJUSCULE = 3;
        private const int CASSE_PREMIERELETTREPREMIERMOTMAJUSCULE = 4;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel pnBas;
        private System.Windows.Forms.Button btnTagSave;
        private System.Windows.Forms.Button btnTagSavePrec;
        private System.Windows.Forms.Button btnTagPrec;
        private System.Windows.Forms.Button btnTagSuiv;
        private System.Windows.Forms.Button btnSaveSuiv;
        private System.Windows.Forms.Panel pnListe;
        private System.Windows.Forms.Panel pnFiche;
        private System.Windows.Forms.ListView lvFichier;
        private System.Windows.Forms.LinkLabel lbTagGenre;
        private System.Windows.Forms.LinkLabel lbTagAlbum;
        private System.Windows.Forms.LinkLabel lbTagArtiste;
        private System.Windows.Forms.TextBox tbCommentaire;
        private System.Windows.Forms.ComboBox cbGenre;
        private System.Windows.Forms.ComboBox cbAlbum;
        private System.Windows.Forms.ComboBox cbTitre;
        private System.Windows.Forms.TextBox tbAnnee;
        private System.Windows.Forms.TextBox tbNoPiste;
        private System.Windows.Forms.Label lbTagAnnee;
        private System.Windows.Forms.Label lbTagNopiste;
        private System.Windows.Forms.Label lbTagcommentaire;
        private System.Windows.Forms.Label lbTagTitre;
        private System.Windows.Forms.ComboBox cbArtiste;
        private System.Windows.Forms.GroupBox gbEditTagImport;
        private System.Windows.Forms.GroupBox gbOptions;
        private System.Windows.Forms.Label lbEditTagImportTag;
        private System.Windows.Forms.TextBox tbImportTag;
        private System.Windows.Forms.Button btGetTagFromFilename;
        private System.Windows.Forms.Label lbTagRenommerAide;
        private System.Windows.Forms.TextBox tbRename;
        private System.Windows.Forms.CheckBox chkTagRename;
        private System.Windows.Forms.ImageList imButton;
        private System.Windows.Forms.Label lbFichierSel;
        private System.Windows.Forms.Label lbCasse;
        private System.Windows.Forms.ComboBox cbCasse;
        private System.Windows.Forms.Button btRemoveTag;
        private System.Windows.Forms.ToolTip toolTip1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FTagEdit));
            this.pnBas = new System.Windows.Forms.Panel();
            this.btRemoveTag = new System.Windows.Forms.Button();
            this.btnTagSave = new System.Windows.Forms.Button();
            this.btnTagSavePrec = new System.Windows.Forms.Button();
            this.btnTagPrec = new System.Windows.Forms.Button();
            this.btnTagSuiv = new System.Windows.Forms.Button();
            this.btnSaveSuiv = new System.Windows.Forms.Button();
            this.pnListe = new System.Windows.Forms.Panel();
            this.lvFichier = new System.Windows.Forms.ListView();
            this.pnFiche = new System.Windows.Forms.Panel();
            this.lbFichierSel = new System.Windows.Forms.Label();
            this.gbOptions = new System.Windows.Forms.GroupBox();
            this.cbCasse = new System.Windows.Forms.ComboBox();
            this.lbCasse = new System.Windows.Forms.Label();
            this.lbTagRenommerAide = new System.Windows.Forms.Label();
            this.tbRename = new System.Windows.Forms.TextBox();
            this.chkTagRename = new System.Windows.Forms.CheckBox();
            this.gbEditTagImport = new System.Windows.Forms.GroupBox();
            this.btGetTagFromFilename = new System.Windows.Forms.Button();
            this.tbImportTag = new System.Windows.Forms.TextBox();
            this.lbEditTagImportTag = new System.Windows.Forms.Label();
            this.lbTagGenre = new System.Windows.Forms.LinkLabel();
            this.lbTagAlbum = new System.Windows.Forms.LinkLabel();
            this.lbTagArtiste = new System.Windows.Forms.LinkLabel();
            this.imButton = new System.Windows.Forms.ImageList(this.components);
            this.tbCommentaire = new System.Windows.Forms.TextBox();
            this.cbGenre = new System.Windows.Forms.ComboBox();
            this.cbAlbum = new System.Windows.Forms.ComboBox();
            this.cbTitre = new System.Windows.Forms.ComboBox();
            this.tbAnnee = new System.Windows.Forms.TextBox();
            this.tbNoPiste = new System.Windows.Forms.TextBox();
            this.lbTagAnnee = new System.Windows.Forms.Label();
            this.lbTagNopiste = new System.Windows.Forms.Label();
            this.lbTagcommentaire = new System.Windows.Forms.Label();
            this.lbTagTitre = new System.Windows.Forms.Label();
            this.cbArtiste = new System.Windows.Forms.ComboBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pnBas.SuspendLayout();
            this.pnListe.SuspendLayout();
            this.pnFiche.SuspendLayout();
            this.gbOptions.SuspendLayout();
            this.gbEditTagImport.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnBas
            // 
            this.pnBas.Controls.Add(this.btRemoveTag);
            this.pnBas.Controls.Add(this.btnTagSave);
            this.pnBas.Controls.Add(this.btnTagSavePrec);
            this.pnBas.Controls.Add(this.btnTagPrec);
            this.pnBas.Controls.Add(this.btnTagSuiv);
            this.pnBas.Controls.Add(this.btnSaveSuiv);
            this.pnBas.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnBas.Location = new System.Drawing.Point(4, 483);
            this.pnBas.Name = "pnBas";
            this.pnBas.Size = new System.Drawing.Size(653, 29);
            this.pnBas.TabIndex = 0;
            // 
            // btRemoveTag
            // 
            this.btRemoveTag.Image = MyFinder.Properties.Resources.annuler;
            this.btRemoveTag.Location = new System.Drawing.Point(336, 4);
            this.btRemoveTag.Name = "btRemoveTag";
            this.btRemoveTag.Size = new System.Drawing.Size(72, 24);
            this.btRemoveTag.TabIndex = 3;
            this.btRemoveTag.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.toolTip1.SetToolTip(this.btRemoveTag, "Supprimer les tags");
            this.btRemoveTag.Click += new System.EventHandler(this.btRemoveTag_Click);
            // 
            // btnTagSave
            // 
            this.btnTagSave.Image = ((System.Drawing.Image)(resources.GetObject("btnTagSave.Image")));
            this.btnTagSave.Location = new System.Drawing.Point(260, 4);
            this.btnTagSave.Name = "btnTagSave";
            this.btnTagSave.Size = new System.Drawing.Size(72, 24);
            this.btnTagSave.TabIndex = 2;
            this.toolTip1.SetToolTip(this.btnTagSave, "Enregistre le fichier courant");
            this.btnTagSave.Click += new System.EventHandler(this.btnTagSave_Click);
            // 
            // btnTagSavePrec
            // 
            this.btnTagSavePrec.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnTagSavePrec.Image = ((System.Drawing.Image)(resources.GetObject("btnTagSavePrec.Image")));
            this.btnTagSavePrec.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTagSavePrec.Location = new System.Drawing.Point(3, 4);
            this.btnTagSavePrec.Name = "btnTagSavePrec";
            this.btnTagSavePrec.Size = new System.Drawing.Size(88, 24);
            this.btnTagSavePrec.TabIndex = 0;
            this.btnTagSavePrec.Text = " && &Précédent";
            this.btnTagSavePrec.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnTagSavePrec.Click += new System.EventHandler(this.btnTagSavePrec_Click);
            // 
            // btnTagPrec
            // 
            this.btnTagPrec.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnTagPrec.Location = new System.Drawing.Point(97, 4);
            this.btnTagPrec.Name = "btnTagPrec";
            this.btnTagPrec.Size = new System.Drawing.Size(72, 24);
            this.btnTagPrec.TabIndex = 1;
            this.btnTagPrec.Text = "Précédent";
            this.btnTagPrec.Click += new System.EventHandler(this.btnTagPrec_Click);
            // 
            // btnTagSuiv
            // 
            this.btnTagSuiv.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTagSuiv.Location = new System.Drawing.Point(492, 4);
            this.btnTagSuiv.Name = "btnTagSuiv";
            this.btnTagSuiv.Size = new System.Drawing.Size(72, 24);
            this.btnTagSuiv.TabIndex = 4;
            this.btnTagSuiv.Text = "Suivant";
            this.btnTagSuiv.Click += new System.EventHandler(this.btnTagSuiv_Click);
            // 
            // btnSaveSuiv
            // 
            this.btnSaveSuiv.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSaveSuiv.Image = ((System.Drawing.Image)(resources.GetObject("btnSaveSuiv.Image")));
            this.btnSaveSuiv.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSaveSuiv.Location = new System.Drawing.Point(570, 4);
            this.btnSaveSuiv.Name = "btnSaveSuiv";
            this.btnSaveSuiv.Size = new System.Drawing.Size(80, 24);
            this.btnSaveSuiv.TabIndex = 5;
            this.btnSaveSuiv.Text = "&& &Suivant";
            this.btnSaveSuiv.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSaveSuiv.Click += new System.EventHandler(this.btnSaveSuiv_Click);
            // 
            // pnListe
            // 
            this.pnListe.Controls.Add(this.lvFichier);
            this.pnListe.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnListe.Location = new System.Drawing.Point(4, 4);
            this.pnListe.Name = "pnListe";
            this.pnListe.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.pnListe.Size = new System.Drawing.Size(653, 240);
            this.pnListe.TabIndex = 1;
            // 
            // lvFichier
            // 
            this.lvFichier.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvFichier.FullRowSelect = true;
            this.lvFichier.GridLines = true;
            this.lvFichier.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvFichier.HideSelection = false;
            this.lvFichier.LabelWrap = false;
            this.lvFichier.Location = new System.Drawing.Point(0, 4);
            this.lvFichier.Name = "lvFichier";
            this.lvFichier.Size = new System.Drawing.Size(653, 232);
            this.lvFichier.TabIndex = 0;
            this.lvFichier.UseCompatibleStateImageBehavior = false;
            this.lvFichier.View = System.Windows.Forms.View.Details;
            this.lvFichier.SelectedIndexChanged += new System.EventHandler(this.lvFichier_SelectedIndexChanged);
            this.lvFichier.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvFichier_KeyDown);
            // 
            // pnFiche
            // 
            this.pnFiche.Controls.Add(this.lbFichierSel);
            this.pnFiche.Controls.Add(this.gbOptions);
            this.pnFiche.Controls.Add(this.gbEditTagImport);
            this.pnFiche.Controls.Add(this.lbTagGenre);
            this.pnFiche.Controls.Add(this.lbTagAlbum);
            this.pnFiche.Controls.Add(this.lbTagArtiste);
            this.pnFiche.Controls.Add(this.tbCommentaire);
            this.pnFiche.Controls.Add(this.cbGenre);
            this.pnFiche.Controls.Add(this.cbAlbum);
            this.pnFiche.Controls.Add(this.cbTitre);
            this.pnFiche.Controls.Add(this.tbAnnee);
            this.pnFiche.Controls.Add(this.tbNoPiste);
            this.pnFiche.Controls.Add(this.lbTagAnnee);
            this.pnFiche.Controls.Add(this.lbTagNopiste);
            this.pnFiche.Controls.Add(this.lbTagcommentaire);
            this.pnFiche.Controls.Add(this.lbTagTitre);
            this.pnFiche.Controls.Add(this.cbArtiste);
            this.pnFiche.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnFiche.Location = new System.Drawing.Point(4, 244);
            this.pnFiche.Name = "pnFiche";
            this.pnFiche.Size = new System.Drawing.Size(653, 239);
            this.pnFiche.TabIndex = 2;
            // 
            // lbFichierSel
            // 
            this.lbFichierSel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lbFichierSel.Location = new System.Drawing.Point(8, 1);
            this.lbFichierSel.Name = "lbFichierSel";
            this.lbFichierSel.Size = new System.Drawing.Size(640, 16);
            this.lbFichierSel.TabIndex = 47;
            // 
            // gbOptions
            // 
            this.gbOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gbOptions.Controls.Add(this.cbCasse);
            this.gbOptions.Controls.Add(this.lbCasse);
            this.gbOptions.Controls.Add(this.lbTagRenommerAide);
            this.gbOptions.Controls.Add(this.tbRename);
            this.gbOptions.Controls.Add(this.chkTagRename);
            this.gbOptions.Location = new System.Drawing.Point(345, 80);
            this.gbOptions.Name = "gbOptions";
            this.gbOptions.Size = new System.Drawing.Size(304, 152);
            this.gbOptions.TabIndex = 46;
            this.gbOptions.TabStop = false;
            this.gbOptions.Text = "Options";
            // 
            // cbCasse
            // 
            this.cbCasse.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cbCasse.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCasse.Location = new System.Drawing.Point(52, 88);
            this.cbCasse.Name = "cbCasse";
            this.cbCasse.Size = new System.Drawing.Size(248, 21);
            this.cbCasse.TabIndex = 1;
            // 
            // lbCasse
            // 
            this.lbCasse.Location = new System.Drawing.Point(4, 90);
            this.lbCasse.Name = "lbCasse";
            this.lbCasse.Size = new System.Drawing.Size(48, 16);
            this.lbCasse.TabIndex = 36;
            this.lbCasse.Text = "Casse :";
            // 
            // lbTagRenommerAide
            // 
            this.lbTagRenommerAide.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lbTagRenommerAide.Location = new System.Drawing.Point(4, 43);
            this.lbTagRenommerAide.Name = "lbTagRenommerAide";
            this.lbTagRenommerAide.Size = new System.Drawing.Size(298, 33);
            this.lbTagRenommerAide.TabIndex = 19;
            this.lbTagRenommerAide.Text = "Artiste = %a Titre = %t  Album = %b  Genre = %g  Annee = %y  N° piste = %n  ";
            this.lbTagRenommerAide.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tbRename
            // 
            this.tbRename.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbRename.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbRename.Location = new System.Drawing.Point(123, 20);
            this.tbRename.Name = "tbRename";
            this.tbRename.Size = new System.Drawing.Size(175, 20);
            this.tbRename.TabIndex = 0;
            this.tbRename.Text = "%n. %a - %b - %t";
            // 
            // chkTagRename
            // 
            this.chkTagRename.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkTagRename.Location = new System.Drawing.Point(6, 22);
            this.chkTagRename.Name = "chkTagRename";
            this.chkTagRename.Size = new System.Drawing.Size(128, 16);
            this.chkTagRename.TabIndex = 18;
            this.chkTagRename.Text = "Renommer le fichier";
            // 
            // gbEditTagImport
            // 
            this.gbEditTagImport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gbEditTagImport.Controls.Add(this.btGetTagFromFilename);
            this.gbEditTagImport.Controls.Add(this.tbImportTag);
            this.gbEditTagImport.Controls.Add(this.lbEditTagImportTag);
            this.gbEditTagImport.Location = new System.Drawing.Point(345, 24);
            this.gbEditTagImport.Name = "gbEditTagImport";
            this.gbEditTagImport.Size = new System.Drawing.Size(304, 46);
            this.gbEditTagImport.TabIndex = 45;
            this.gbEditTagImport.TabStop = false;
            this.gbEditTagImport.Text = "Importer les tags depuis le nom du fichier";
            // 
            // btGetTagFromFilename
            // 
            this.btGetTagFromFilename.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btGetTagFromFilename.Image = ((System.Drawing.Image)(resources.GetObject("btGetTagFromFilename.Image")));
            this.btGetTagFromFilename.Location = new System.Drawing.Point(244, 19);
            this.btGetTagFromFilename.Name = "btGetTagFromFilename";
            this.btGetTagFromFilename.Size = new System.Drawing.Size(54, 24);
            this.btGetTagFromFilename.TabIndex = 31;
            this.btGetTagFromFilename.Click += new System.EventHandler(this.btGetTagFromFilename_Click);
            // 
            // tbImportTag
            // 
            this.tbImportTag.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbImportTag.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbImportTag.Location = new System.Drawing.Point(57, 21);
            this.tbImportTag.Name = "tbImportTag";
            this.tbImportTag.Size = new System.Drawing.Size(181, 20);
            this.tbImportTag.TabIndex = 0;
            this.tbImportTag.Text = "%n. %a - %b - %t";
            // 
            // lbEditTagImportTag
            // 
            this.lbEditTagImportTag.Location = new System.Drawing.Point(6, 23);
            this.lbEditTagImportTag.Name = "lbEditTagImportTag";
            this.lbEditTagImportTag.Size = new System.Drawing.Size(65, 16);
            this.lbEditTagImportTag.TabIndex = 29;
            this.lbEditTagImportTag.Text = "Masque :";
            // 
            // lbTagGenre
            // 
            this.lbTagGenre.AutoSize = true;
            this.lbTagGenre.Location = new System.Drawing.Point(6, 108);
            this.lbTagGenre.Name = "lbTagGenre";
            this.lbTagGenre.Size = new System.Drawing.Size(36, 13);
            this.lbTagGenre.TabIndex = 44;
            this.lbTagGenre.TabStop = true;
            this.lbTagGenre.Text = "Genre";
            this.lbTagGenre.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lbTagGenre_LinkClicked);
            // 
            // lbTagAlbum
            // 
            this.lbTagAlbum.AutoSize = true;
            this.lbTagAlbum.Location = new System.Drawing.Point(6, 81);
            this.lbTagAlbum.Name = "lbTagAlbum";
            this.lbTagAlbum.Size = new System.Drawing.Size(36, 13);
            this.lbTagAlbum.TabIndex = 43;
            this.lbTagAlbum.TabStop = true;
            this.lbTagAlbum.Text = "Album";
            this.lbTagAlbum.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lbTagAlbum_LinkClicked);
            // 
            // lbTagArtiste
            // 
            this.lbTagArtiste.AutoSize = true;
            this.lbTagArtiste.Location = new System.Drawing.Point(6, 54);
            this.lbTagArtiste.Name = "lbTagArtiste";
            this.lbTagArtiste.Size = new System.Drawing.Size(36, 13);
            this.lbTagArtiste.TabIndex = 42;
            this.lbTagArtiste.TabStop = true;
            this.lbTagArtiste.Text = "Artiste";
            this.lbTagArtiste.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lkArtiste_LinkClicked);
            // 
            // imButton
            // 
            this.imButton.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imButton.ImageStream")));
            this.imButton.TransparentColor = System.Drawing.Color.Transparent;
            this.imButton.Images.SetKeyName(0, "icon_cadenas.gif");
            this.imButton.Images.SetKeyName(1, "icon-cadenas-ouvert.png");
            // 
            // tbCommentaire
            // 
            this.tbCommentaire.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbCommentaire.Location = new System.Drawing.Point(6, 178);
            this.tbCommentaire.Multiline = true;
            this.tbCommentaire.Name = "tbCommentaire";
            this.tbCommentaire.Size = new System.Drawing.Size(334, 54);
            this.tbCommentaire.TabIndex = 6;
            // 
            // cbGenre
            // 
            this.cbGenre.Location = new System.Drawing.Point(78, 104);
            this.cbGenre.Name = "cbGenre";
            this.cbGenre.Size = new System.Drawing.Size(262, 21);
            this.cbGenre.TabIndex = 3;
            // 
            // cbAlbum
            // 
            this.cbAlbum.Location = new System.Drawing.Point(78, 77);
            this.cbAlbum.Name = "cbAlbum";
            this.cbAlbum.Size = new System.Drawing.Size(262, 21);
            this.cbAlbum.TabIndex = 2;
            // 
            // cbTitre
            // 
            this.cbTitre.Location = new System.Drawing.Point(78, 24);
            this.cbTitre.Name = "cbTitre";
            this.cbTitre.Size = new System.Drawing.Size(262, 21);
            this.cbTitre.TabIndex = 0;
            // 
            // tbAnnee
            // 
            this.tbAnnee.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbAnnee.Location = new System.Drawing.Point(78, 131);
            this.tbAnnee.Name = "tbAnnee";
            this.tbAnnee.Size = new System.Drawing.Size(71, 20);
            this.tbAnnee.TabIndex = 4;
            // 
            // tbNoPiste
            // 
            this.tbNoPiste.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbNoPiste.Location = new System.Drawing.Point(216, 133);
            this.tbNoPiste.Name = "tbNoPiste";
            this.tbNoPiste.Size = new System.Drawing.Size(71, 20);
            this.tbNoPiste.TabIndex = 5;
            // 
            // lbTagAnnee
            // 
            this.lbTagAnnee.Location = new System.Drawing.Point(6, 133);
            this.lbTagAnnee.Name = "lbTagAnnee";
            this.lbTagAnnee.Size = new System.Drawing.Size(88, 16);
            this.lbTagAnnee.TabIndex = 35;
            this.lbTagAnnee.Text = "Année";
            // 
            // lbTagNopiste
            // 
            this.lbTagNopiste.Location = new System.Drawing.Point(155, 135);
            this.lbTagNopiste.Name = "lbTagNopiste";
            this.lbTagNopiste.Size = new System.Drawing.Size(88, 16);
            this.lbTagNopiste.TabIndex = 33;
            this.lbTagNopiste.Text = "N° piste";
            // 
            // lbTagcommentaire
            // 
            this.lbTagcommentaire.Location = new System.Drawing.Point(6, 161);
            this.lbTagcommentaire.Name = "lbTagcommentaire";
            this.lbTagcommentaire.Size = new System.Drawing.Size(88, 16);
            this.lbTagcommentaire.TabIndex = 32;
            this.lbTagcommentaire.Text = "Commentaire";
            // 
            // lbTagTitre
            // 
            this.lbTagTitre.Location = new System.Drawing.Point(6, 26);
            this.lbTagTitre.Name = "lbTagTitre";
            this.lbTagTitre.Size = new System.Drawing.Size(88, 16);
            this.lbTagTitre.TabIndex = 28;
            this.lbTagTitre.Text = "Titre";
            // 
            // cbArtiste
            // 
            this.cbArtiste.Location = new System.Drawing.Point(78, 50);
            this.cbArtiste.Name = "cbArtiste";
            this.cbArtiste.Size = new System.Drawing.Size(262, 21);
            this.cbArtiste.TabIndex = 1;
            // 
            // FTagEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(661, 516);
            this.Controls.Add(this.pnListe);
            this.Controls.Add(this.pnFiche);
            this.Controls.Add(this.pnBas);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FTagEdit";
            this.Padding = new System.Windows.Forms.Padding(4);
            this.Text = "FTagEdit";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FTagEdit_FormClosing);
            this.pnBas.ResumeLayout(false);
            this.pnListe.ResumeLayout(false);
            this.pnFiche.ResumeLayout(false);
            this.pnFiche.PerformLayout();
            this.gbOptions.ResumeLayout(false);
            this.gbOptions.PerformLayout();
            this.gbEditTagImport.ResumeLayout(false);
            this.gbEditTagImport.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
