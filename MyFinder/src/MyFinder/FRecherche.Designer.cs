namespace MyFinder
{
    partial class FRecherche
    {
        #region Code généré par le Concepteur Windows Form
        /// <summary>
		/// Variable nécessaire au concepteur.
		/// </summary>
		/// Required designer variable.
        private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		/// Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#region Code généré par le Concepteur Windows Form
        /// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FRecherche));
            this.sbResultat = new System.Windows.Forms.StatusBar();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.page_recherche = new System.Windows.Forms.TabPage();
            this.lvDisques = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.dtModifie = new System.Windows.Forms.DateTimePicker();
            this.dtCreer = new System.Windows.Forms.DateTimePicker();
            this.labRecSubRep = new System.Windows.Forms.Label();
            this.chkRecur = new System.Windows.Forms.CheckBox();
            this.btnParcourir = new System.Windows.Forms.Button();
            this.labRecChemin = new System.Windows.Forms.Label();
            this.btnRecAnnuler = new System.Windows.Forms.Button();
            this.btnRecRechercher = new System.Windows.Forms.Button();
            this.cbModifie = new System.Windows.Forms.ComboBox();
            this.cbCreer = new System.Windows.Forms.ComboBox();
            this.labRecModifie = new System.Windows.Forms.Label();
            this.labRecCreer = new System.Windows.Forms.Label();
            this.chkModifie = new System.Windows.Forms.CheckBox();
            this.chkCreer = new System.Windows.Forms.CheckBox();
            this.cbUnite = new System.Windows.Forms.ComboBox();
            this.tbTaille = new System.Windows.Forms.TextBox();
            this.cbTaille = new System.Windows.Forms.ComboBox();
            this.labRecTaille = new System.Windows.Forms.Label();
            this.chkTaille = new System.Windows.Forms.CheckBox();
            this.tbContient = new System.Windows.Forms.TextBox();
            this.chkContient = new System.Windows.Forms.CheckBox();
            this.labRecContient = new System.Windows.Forms.Label();
            this.chkNom = new System.Windows.Forms.CheckBox();
            this.tbNom = new System.Windows.Forms.TextBox();
            this.cb_nom = new System.Windows.Forms.ComboBox();
            this.labRecNom = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labRecResultat = new System.Windows.Forms.Label();
            this.lvResultat = new System.Windows.Forms.ListView();
            this.colNom = new System.Windows.Forms.ColumnHeader();
            this.colTaille = new System.Windows.Forms.ColumnHeader();
            this.colDateModification = new System.Windows.Forms.ColumnHeader();
            this.colChemin = new System.Windows.Forms.ColumnHeader();
            this.imIcon = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ckRecCritere1 = new System.Windows.Forms.CheckBox();
            this.tbRecParam1 = new System.Windows.Forms.TextBox();
            this.lbRecParam1 = new System.Windows.Forms.Label();
            this.cbRecCritere1 = new System.Windows.Forms.ComboBox();
            this.cbRecCritere2 = new System.Windows.Forms.ComboBox();
            this.tbRecParam2 = new System.Windows.Forms.TextBox();
            this.lbRecParam2 = new System.Windows.Forms.Label();
            this.ckRecCritere2 = new System.Windows.Forms.CheckBox();
            this.cbRecCritere3 = new System.Windows.Forms.ComboBox();
            this.tbRecParam3 = new System.Windows.Forms.TextBox();
            this.lbRecParam3 = new System.Windows.Forms.Label();
            this.ckRecCritere3 = new System.Windows.Forms.CheckBox();
            this.tabControl1.SuspendLayout();
            this.page_recherche.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // sbResultat
            // 
            this.sbResultat.Location = new System.Drawing.Point(0, 647);
            this.sbResultat.Name = "sbResultat";
            this.sbResultat.Size = new System.Drawing.Size(535, 24);
            this.sbResultat.TabIndex = 0;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.page_recherche);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(535, 353);
            this.tabControl1.TabIndex = 1;
            // 
            // page_recherche
            // 
            this.page_recherche.BackColor = System.Drawing.Color.WhiteSmoke;
            this.page_recherche.Controls.Add(this.cbRecCritere3);
            this.page_recherche.Controls.Add(this.tbRecParam3);
            this.page_recherche.Controls.Add(this.lbRecParam3);
            this.page_recherche.Controls.Add(this.ckRecCritere3);
            this.page_recherche.Controls.Add(this.cbRecCritere2);
            this.page_recherche.Controls.Add(this.tbRecParam2);
            this.page_recherche.Controls.Add(this.lbRecParam2);
            this.page_recherche.Controls.Add(this.ckRecCritere2);
            this.page_recherche.Controls.Add(this.cbRecCritere1);
            this.page_recherche.Controls.Add(this.tbRecParam1);
            this.page_recherche.Controls.Add(this.lbRecParam1);
            this.page_recherche.Controls.Add(this.ckRecCritere1);
            this.page_recherche.Controls.Add(this.lvDisques);
            this.page_recherche.Controls.Add(this.dtModifie);
            this.page_recherche.Controls.Add(this.dtCreer);
            this.page_recherche.Controls.Add(this.labRecSubRep);
            this.page_recherche.Controls.Add(this.chkRecur);
            this.page_recherche.Controls.Add(this.btnParcourir);
            this.page_recherche.Controls.Add(this.labRecChemin);
            this.page_recherche.Controls.Add(this.btnRecAnnuler);
            this.page_recherche.Controls.Add(this.btnRecRechercher);
            this.page_recherche.Controls.Add(this.cbModifie);
            this.page_recherche.Controls.Add(this.cbCreer);
            this.page_recherche.Controls.Add(this.labRecModifie);
            this.page_recherche.Controls.Add(this.labRecCreer);
            this.page_recherche.Controls.Add(this.chkModifie);
            this.page_recherche.Controls.Add(this.chkCreer);
            this.page_recherche.Controls.Add(this.cbUnite);
            this.page_recherche.Controls.Add(this.tbTaille);
            this.page_recherche.Controls.Add(this.cbTaille);
            this.page_recherche.Controls.Add(this.labRecTaille);
            this.page_recherche.Controls.Add(this.chkTaille);
            this.page_recherche.Controls.Add(this.tbContient);
            this.page_recherche.Controls.Add(this.chkContient);
            this.page_recherche.Controls.Add(this.labRecContient);
            this.page_recherche.Controls.Add(this.chkNom);
            this.page_recherche.Controls.Add(this.tbNom);
            this.page_recherche.Controls.Add(this.cb_nom);
            this.page_recherche.Controls.Add(this.labRecNom);
            this.page_recherche.Location = new System.Drawing.Point(4, 22);
            this.page_recherche.Name = "page_recherche";
            this.page_recherche.Size = new System.Drawing.Size(527, 327);
            this.page_recherche.TabIndex = 0;
            this.page_recherche.Text = "Critères";
            // 
            // lvDisques
            // 
            this.lvDisques.CheckBoxes = true;
            this.lvDisques.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.lvDisques.FullRowSelect = true;
            this.lvDisques.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvDisques.Location = new System.Drawing.Point(80, 4);
            this.lvDisques.Name = "lvDisques";
            this.lvDisques.Size = new System.Drawing.Size(401, 84);
            this.lvDisques.TabIndex = 33;
            this.lvDisques.UseCompatibleStateImageBehavior = false;
            this.lvDisques.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Width = 270;
            // 
            // dtModifie
            // 
            this.dtModifie.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dtModifie.Location = new System.Drawing.Point(209, 194);
            this.dtModifie.Name = "dtModifie";
            this.dtModifie.Size = new System.Drawing.Size(309, 20);
            this.dtModifie.TabIndex = 32;
            // 
            // dtCreer
            // 
            this.dtCreer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dtCreer.Location = new System.Drawing.Point(209, 166);
            this.dtCreer.Name = "dtCreer";
            this.dtCreer.Size = new System.Drawing.Size(309, 20);
            this.dtCreer.TabIndex = 31;
            // 
            // labRecSubRep
            // 
            this.labRecSubRep.Location = new System.Drawing.Point(24, 301);
            this.labRecSubRep.Name = "labRecSubRep";
            this.labRecSubRep.Size = new System.Drawing.Size(200, 16);
            this.labRecSubRep.TabIndex = 30;
            this.labRecSubRep.Text = "Rechercher dans les sous-répertoires";
            this.labRecSubRep.Click += new System.EventHandler(this.labSubRep_Click);
            // 
            // chkRecur
            // 
            this.chkRecur.Checked = true;
            this.chkRecur.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkRecur.Location = new System.Drawing.Point(8, 300);
            this.chkRecur.Name = "chkRecur";
            this.chkRecur.Size = new System.Drawing.Size(16, 16);
            this.chkRecur.TabIndex = 29;
            // 
            // btnParcourir
            // 
            this.btnParcourir.BackgroundImage = global::MyFinder.Properties.Resources.loupe;
            this.btnParcourir.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnParcourir.Location = new System.Drawing.Point(487, 4);
            this.btnParcourir.Name = "btnParcourir";
            this.btnParcourir.Size = new System.Drawing.Size(31, 84);
            this.btnParcourir.TabIndex = 28;
            this.btnParcourir.Click += new System.EventHandler(this.btnParcourir_Click);
            // 
            // labRecChemin
            // 
            this.labRecChemin.Location = new System.Drawing.Point(5, 4);
            this.labRecChemin.Name = "labRecChemin";
            this.labRecChemin.Size = new System.Drawing.Size(54, 16);
            this.labRecChemin.TabIndex = 26;
            this.labRecChemin.Text = "Chemin";
            // 
            // btnRecAnnuler
            // 
            this.btnRecAnnuler.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRecAnnuler.Location = new System.Drawing.Point(352, 297);
            this.btnRecAnnuler.Name = "btnRecAnnuler";
            this.btnRecAnnuler.Size = new System.Drawing.Size(80, 24);
            this.btnRecAnnuler.TabIndex = 25;
            this.btnRecAnnuler.Text = "Annuler";
            this.btnRecAnnuler.Click += new System.EventHandler(this.btnAnnuler_Click);
            // 
            // btnRecRechercher
            // 
            this.btnRecRechercher.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRecRechercher.Location = new System.Drawing.Point(438, 297);
            this.btnRecRechercher.Name = "btnRecRechercher";
            this.btnRecRechercher.Size = new System.Drawing.Size(80, 24);
            this.btnRecRechercher.TabIndex = 24;
            this.btnRecRechercher.Text = "&Rechercher";
            this.btnRecRechercher.Click += new System.EventHandler(this.btnRechercher_Click);
            // 
            // cbModifie
            // 
            this.cbModifie.Items.AddRange(new object[] {
            "<",
            "=",
            ">"});
            this.cbModifie.Location = new System.Drawing.Point(101, 193);
            this.cbModifie.Name = "cbModifie";
            this.cbModifie.Size = new System.Drawing.Size(102, 21);
            this.cbModifie.TabIndex = 22;
            this.cbModifie.Text = "<";
            // 
            // cbCreer
            // 
            this.cbCreer.Items.AddRange(new object[] {
            "<",
            "=",
            ">"});
            this.cbCreer.Location = new System.Drawing.Point(101, 166);
            this.cbCreer.Name = "cbCreer";
            this.cbCreer.Size = new System.Drawing.Size(102, 21);
            this.cbCreer.TabIndex = 20;
            this.cbCreer.Text = "<";
            // 
            // labRecModifie
            // 
            this.labRecModifie.Location = new System.Drawing.Point(24, 197);
            this.labRecModifie.Name = "labRecModifie";
            this.labRecModifie.Size = new System.Drawing.Size(71, 16);
            this.labRecModifie.TabIndex = 15;
            this.labRecModifie.Text = "Modifié le";
            this.labRecModifie.Click += new System.EventHandler(this.labModifie_Click);
            // 
            // labRecCreer
            // 
            this.labRecCreer.Location = new System.Drawing.Point(25, 170);
            this.labRecCreer.Name = "labRecCreer";
            this.labRecCreer.Size = new System.Drawing.Size(71, 16);
            this.labRecCreer.TabIndex = 14;
            this.labRecCreer.Text = "Crée le";
            this.labRecCreer.Click += new System.EventHandler(this.labCreer_Click);
            // 
            // chkModifie
            // 
            this.chkModifie.Location = new System.Drawing.Point(8, 195);
            this.chkModifie.Name = "chkModifie";
            this.chkModifie.Size = new System.Drawing.Size(16, 16);
            this.chkModifie.TabIndex = 13;
            this.chkModifie.Text = "checkBox4";
            // 
            // chkCreer
            // 
            this.chkCreer.Location = new System.Drawing.Point(8, 169);
            this.chkCreer.Name = "chkCreer";
            this.chkCreer.Size = new System.Drawing.Size(16, 16);
            this.chkCreer.TabIndex = 12;
            this.chkCreer.Text = "checkBox3";
            // 
            // cbUnite
            // 
            this.cbUnite.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbUnite.Items.AddRange(new object[] {
            "Octets",
            "Ko",
            "Mo",
            "Go"});
            this.cbUnite.Location = new System.Drawing.Point(430, 142);
            this.cbUnite.Name = "cbUnite";
            this.cbUnite.Size = new System.Drawing.Size(88, 21);
            this.cbUnite.TabIndex = 11;
            this.cbUnite.Text = "Mo";
            // 
            // tbTaille
            // 
            this.tbTaille.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbTaille.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbTaille.Location = new System.Drawing.Point(209, 142);
            this.tbTaille.Name = "tbTaille";
            this.tbTaille.Size = new System.Drawing.Size(213, 20);
            this.tbTaille.TabIndex = 10;
            this.tbTaille.TextChanged += new System.EventHandler(this.tbTaille_TextChanged);
            // 
            // cbTaille
            // 
            this.cbTaille.Items.AddRange(new object[] {
            "<",
            "=",
            ">"});
            this.cbTaille.Location = new System.Drawing.Point(101, 142);
            this.cbTaille.Name = "cbTaille";
            this.cbTaille.Size = new System.Drawing.Size(102, 21);
            this.cbTaille.TabIndex = 9;
            this.cbTaille.Text = "<";
            // 
            // labRecTaille
            // 
            this.labRecTaille.Location = new System.Drawing.Point(24, 144);
            this.labRecTaille.Name = "labRecTaille";
            this.labRecTaille.Size = new System.Drawing.Size(71, 16);
            this.labRecTaille.TabIndex = 8;
            this.labRecTaille.Text = "Taille";
            this.labRecTaille.Click += new System.EventHandler(this.labTaille_Click);
            // 
            // chkTaille
            // 
            this.chkTaille.Location = new System.Drawing.Point(8, 143);
            this.chkTaille.Name = "chkTaille";
            this.chkTaille.Size = new System.Drawing.Size(16, 16);
            this.chkTaille.TabIndex = 7;
            this.chkTaille.Text = "checkBox2";
            // 
            // tbContient
            // 
            this.tbContient.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbContient.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbContient.Location = new System.Drawing.Point(101, 118);
            this.tbContient.Name = "tbContient";
            this.tbContient.Size = new System.Drawing.Size(417, 20);
            this.tbContient.TabIndex = 6;
            this.tbContient.TextChanged += new System.EventHandler(this.tbContient_TextChanged);
            // 
            // chkContient
            // 
            this.chkContient.Location = new System.Drawing.Point(8, 119);
            this.chkContient.Name = "chkContient";
            this.chkContient.Size = new System.Drawing.Size(16, 16);
            this.chkContient.TabIndex = 5;
            this.chkContient.Text = "checkBox1";
            // 
            // labRecContient
            // 
            this.labRecContient.Location = new System.Drawing.Point(24, 120);
            this.labRecContient.Name = "labRecContient";
            this.labRecContient.Size = new System.Drawing.Size(71, 16);
            this.labRecContient.TabIndex = 4;
            this.labRecContient.Text = "Contient";
            this.labRecContient.Click += new System.EventHandler(this.labContient_Click);
            // 
            // chkNom
            // 
            this.chkNom.Checked = true;
            this.chkNom.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkNom.Location = new System.Drawing.Point(8, 95);
            this.chkNom.Name = "chkNom";
            this.chkNom.Size = new System.Drawing.Size(16, 16);
            this.chkNom.TabIndex = 3;
            this.chkNom.Text = "checkBox1";
            // 
            // tbNom
            // 
            this.tbNom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbNom.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbNom.Location = new System.Drawing.Point(209, 94);
            this.tbNom.Name = "tbNom";
            this.tbNom.Size = new System.Drawing.Size(309, 20);
            this.tbNom.TabIndex = 2;
            this.tbNom.TextChanged += new System.EventHandler(this.tbNom_TextChanged);
            // 
            // cb_nom
            // 
            this.cb_nom.Items.AddRange(new object[] {
            "Contient",
            "Commence par",
            "Se termine par"});
            this.cb_nom.Location = new System.Drawing.Point(101, 94);
            this.cb_nom.Name = "cb_nom";
            this.cb_nom.Size = new System.Drawing.Size(102, 21);
            this.cb_nom.TabIndex = 1;
            this.cb_nom.Text = "Contient";
            // 
            // labRecNom
            // 
            this.labRecNom.Location = new System.Drawing.Point(24, 96);
            this.labRecNom.Name = "labRecNom";
            this.labRecNom.Size = new System.Drawing.Size(71, 16);
            this.labRecNom.TabIndex = 0;
            this.labRecNom.Text = "Nom";
            this.labRecNom.Click += new System.EventHandler(this.labNom_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel1.Controls.Add(this.labRecResultat);
            this.panel1.Controls.Add(this.lvResultat);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 353);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(3);
            this.panel1.Size = new System.Drawing.Size(535, 294);
            this.panel1.TabIndex = 4;
            // 
            // labRecResultat
            // 
            this.labRecResultat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labRecResultat.Location = new System.Drawing.Point(8, 341);
            this.labRecResultat.Name = "labRecResultat";
            this.labRecResultat.Size = new System.Drawing.Size(527, 16);
            this.labRecResultat.TabIndex = 1;
            this.labRecResultat.Text = "Aucun résultat";
            this.labRecResultat.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lvResultat
            // 
            this.lvResultat.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvResultat.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvResultat.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colNom,
            this.colTaille,
            this.colDateModification,
            this.colChemin});
            this.lvResultat.FullRowSelect = true;
            this.lvResultat.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvResultat.HideSelection = false;
            this.lvResultat.Location = new System.Drawing.Point(6, 6);
            this.lvResultat.Name = "lvResultat";
            this.lvResultat.Size = new System.Drawing.Size(524, 332);
            this.lvResultat.SmallImageList = this.imIcon;
            this.lvResultat.TabIndex = 0;
            this.lvResultat.UseCompatibleStateImageBehavior = false;
            this.lvResultat.View = System.Windows.Forms.View.Details;
            this.lvResultat.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvResultat_MouseDown);
            // 
            // colNom
            // 
            this.colNom.Text = "Nom";
            this.colNom.Width = 158;
            // 
            // colTaille
            // 
            this.colTaille.Width = 96;
            // 
            // colDateModification
            // 
            this.colDateModification.Width = 121;
            // 
            // colChemin
            // 
            this.colChemin.Text = "Chemin";
            this.colChemin.Width = 249;
            // 
            // imIcon
            // 
            this.imIcon.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imIcon.ImageSize = new System.Drawing.Size(16, 16);
            this.imIcon.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // ckRecCritere1
            // 
            this.ckRecCritere1.Location = new System.Drawing.Point(8, 219);
            this.ckRecCritere1.Name = "ckRecCritere1";
            this.ckRecCritere1.Size = new System.Drawing.Size(16, 16);
            this.ckRecCritere1.TabIndex = 34;
            this.ckRecCritere1.Text = "checkBox4";
            // 
            // tbRecParam1
            // 
            this.tbRecParam1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbRecParam1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbRecParam1.Location = new System.Drawing.Point(209, 219);
            this.tbRecParam1.Name = "tbRecParam1";
            this.tbRecParam1.Size = new System.Drawing.Size(309, 20);
            this.tbRecParam1.TabIndex = 36;
            this.tbRecParam1.TextChanged += new System.EventHandler(this.tbRecParam1_TextChanged);
            // 
            // lbRecParam1
            // 
            this.lbRecParam1.Location = new System.Drawing.Point(24, 221);
            this.lbRecParam1.Name = "lbRecParam1";
            this.lbRecParam1.Size = new System.Drawing.Size(71, 16);
            this.lbRecParam1.TabIndex = 35;
            this.lbRecParam1.Text = "Critère 1";
            // 
            // cbRecCritere1
            // 
            this.cbRecCritere1.Location = new System.Drawing.Point(101, 218);
            this.cbRecCritere1.Name = "cbRecCritere1";
            this.cbRecCritere1.Size = new System.Drawing.Size(102, 21);
            this.cbRecCritere1.TabIndex = 37;
            this.cbRecCritere1.SelectedIndexChanged += new System.EventHandler(this.cbRecCritere1_SelectedIndexChanged);
            // 
            // cbRecCritere2
            // 
            this.cbRecCritere2.Location = new System.Drawing.Point(101, 244);
            this.cbRecCritere2.Name = "cbRecCritere2";
            this.cbRecCritere2.Size = new System.Drawing.Size(102, 21);
            this.cbRecCritere2.TabIndex = 41;
            // 
            // tbRecParam2
            // 
            this.tbRecParam2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbRecParam2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbRecParam2.Location = new System.Drawing.Point(209, 245);
            this.tbRecParam2.Name = "tbRecParam2";
            this.tbRecParam2.Size = new System.Drawing.Size(309, 20);
            this.tbRecParam2.TabIndex = 40;
            this.tbRecParam2.TextChanged += new System.EventHandler(this.tbRecParam2_TextChanged);
            // 
            // lbRecParam2
            // 
            this.lbRecParam2.Location = new System.Drawing.Point(24, 247);
            this.lbRecParam2.Name = "lbRecParam2";
            this.lbRecParam2.Size = new System.Drawing.Size(71, 16);
            this.lbRecParam2.TabIndex = 39;
            this.lbRecParam2.Text = "Critère 2";
            // 
            // ckRecCritere2
            // 
            this.ckRecCritere2.Location = new System.Drawing.Point(8, 245);
            this.ckRecCritere2.Name = "ckRecCritere2";
            this.ckRecCritere2.Size = new System.Drawing.Size(16, 16);
            this.ckRecCritere2.TabIndex = 38;
            this.ckRecCritere2.Text = "checkBox4";
            // 
            // cbRecCritere3
            // 
            this.cbRecCritere3.Location = new System.Drawing.Point(101, 270);
            this.cbRecCritere3.Name = "cbRecCritere3";
            this.cbRecCritere3.Size = new System.Drawing.Size(102, 21);
            this.cbRecCritere3.TabIndex = 45;
            // 
            // tbRecParam3
            // 
            this.tbRecParam3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbRecParam3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbRecParam3.Location = new System.Drawing.Point(209, 271);
            this.tbRecParam3.Name = "tbRecParam3";
            this.tbRecParam3.Size = new System.Drawing.Size(309, 20);
            this.tbRecParam3.TabIndex = 44;
            this.tbRecParam3.TextChanged += new System.EventHandler(this.tbRecParam3_TextChanged);
            // 
            // lbRecParam3
            // 
            this.lbRecParam3.Location = new System.Drawing.Point(24, 273);
            this.lbRecParam3.Name = "lbRecParam3";
            this.lbRecParam3.Size = new System.Drawing.Size(71, 16);
            this.lbRecParam3.TabIndex = 43;
            this.lbRecParam3.Text = "Critère 3";
            // 
            // ckRecCritere3
            // 
            this.ckRecCritere3.Location = new System.Drawing.Point(8, 271);
            this.ckRecCritere3.Name = "ckRecCritere3";
            this.ckRecCritere3.Size = new System.Drawing.Size(16, 16);
            this.ckRecCritere3.TabIndex = 42;
            this.ckRecCritere3.Text = "checkBox4";
            // 
            // FRecherche
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(535, 671);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.sbResultat);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FRecherche";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Recherche de fichiers";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FRecherche_FormClosing);
            this.tabControl1.ResumeLayout(false);
            this.page_recherche.ResumeLayout(false);
            this.page_recherche.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
		#endregion
    }
}
