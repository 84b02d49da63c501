namespace MyFinder
{
    partial class FCompareContenu
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FCompareContenu));
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.rtDroite = new System.Windows.Forms.RichTextBox();
            this.rtDroiteLine = new System.Windows.Forms.RichTextBox();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.tsEditRight = new System.Windows.Forms.ToolStripButton();
            this.tsSaveRight = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsRightDiffPrecedente = new System.Windows.Forms.ToolStripButton();
            this.tsRightDiffSuivante = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsEncodingDroite = new System.Windows.Forms.ToolStripLabel();
            this.tsPoliceRight = new System.Windows.Forms.ToolStripButton();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rtGauche = new System.Windows.Forms.RichTextBox();
            this.rtGaucheLine = new System.Windows.Forms.RichTextBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsEditLeft = new System.Windows.Forms.ToolStripButton();
            this.tsSaveLeft = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsLeftDiffPrecedente = new System.Windows.Forms.ToolStripButton();
            this.tsLeftDiffSuivante = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsEncodingGauche = new System.Windows.Forms.ToolStripLabel();
            this.tsPoliceLeft = new System.Windows.Forms.ToolStripButton();
            this.panel3 = new System.Windows.Forms.Panel();
            this.ckCaseSensitive = new System.Windows.Forms.CheckBox();
            this.btNouveau = new System.Windows.Forms.Button();
            this.btSource = new System.Windows.Forms.Button();
            this.btComparer = new System.Windows.Forms.Button();
            this.tbFicNouveau = new System.Windows.Forms.TextBox();
            this.tbFicSource = new System.Windows.Forms.TextBox();
            this.lbCompNouveau = new System.Windows.Forms.Label();
            this.lbCompOrigine = new System.Windows.Forms.Label();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.slNbDifference = new System.Windows.Forms.ToolStripStatusLabel();
            this.ckIgnoreSpace = new System.Windows.Forms.CheckBox();
            this.panel2.SuspendLayout();
            this.panel4.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.panel4);
            this.panel2.Controls.Add(this.splitter1);
            this.panel2.Controls.Add(this.panel1);
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(4, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(908, 521);
            this.panel2.TabIndex = 1;
            // 
            // panel4
            // 
            this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel4.Controls.Add(this.rtDroite);
            this.panel4.Controls.Add(this.rtDroiteLine);
            this.panel4.Controls.Add(this.toolStrip2);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(455, 61);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(451, 458);
            this.panel4.TabIndex = 5;
            // 
            // rtDroite
            // 
            this.rtDroite.BackColor = System.Drawing.Color.White;
            this.rtDroite.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtDroite.DetectUrls = false;
            this.rtDroite.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtDroite.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rtDroite.HideSelection = false;
            this.rtDroite.Location = new System.Drawing.Point(55, 25);
            this.rtDroite.Name = "rtDroite";
            this.rtDroite.ReadOnly = true;
            this.rtDroite.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedVertical;
            this.rtDroite.Size = new System.Drawing.Size(394, 431);
            this.rtDroite.TabIndex = 3;
            this.rtDroite.Text = "";
            this.rtDroite.WordWrap = false;
            this.rtDroite.SizeChanged += new System.EventHandler(this.rtDroite_SizeChanged);
            this.rtDroite.SelectionChanged += new System.EventHandler(this.rtGauche_SelectionChanged);
            this.rtDroite.VScroll += new System.EventHandler(this.scrollBar_ValueChanged);
            // 
            // rtDroiteLine
            // 
            this.rtDroiteLine.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtDroiteLine.DetectUrls = false;
            this.rtDroiteLine.Dock = System.Windows.Forms.DockStyle.Left;
            this.rtDroiteLine.Enabled = false;
            this.rtDroiteLine.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rtDroiteLine.Location = new System.Drawing.Point(0, 25);
            this.rtDroiteLine.Name = "rtDroiteLine";
            this.rtDroiteLine.ReadOnly = true;
            this.rtDroiteLine.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.rtDroiteLine.Size = new System.Drawing.Size(55, 431);
            this.rtDroiteLine.TabIndex = 4;
            this.rtDroiteLine.Text = "";
            this.rtDroiteLine.WordWrap = false;
            // 
            // toolStrip2
            // 
            this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsEditRight,
            this.tsSaveRight,
            this.toolStripSeparator2,
            this.tsRightDiffPrecedente,
            this.tsRightDiffSuivante,
            this.toolStripSeparator3,
            this.tsEncodingDroite,
            this.tsPoliceRight});
            this.toolStrip2.Location = new System.Drawing.Point(0, 0);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.ShowItemToolTips = false;
            this.toolStrip2.Size = new System.Drawing.Size(449, 25);
            this.toolStrip2.TabIndex = 5;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // tsEditRight
            // 
            this.tsEditRight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsEditRight.Image = ((System.Drawing.Image)(resources.GetObject("tsEditRight.Image")));
            this.tsEditRight.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsEditRight.Name = "tsEditRight";
            this.tsEditRight.Size = new System.Drawing.Size(23, 22);
            this.tsEditRight.Text = "toolStripButton4";
            this.tsEditRight.Click += new System.EventHandler(this.tsEditRight_Click);
            // 
            // tsSaveRight
            // 
            this.tsSaveRight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsSaveRight.Image = global::MyFinder.Properties.Resources.saveHS;
            this.tsSaveRight.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsSaveRight.Name = "tsSaveRight";
            this.tsSaveRight.Size = new System.Drawing.Size(23, 22);
            this.tsSaveRight.Text = "toolStripButton3";
            this.tsSaveRight.Click += new System.EventHandler(this.tsSaveRight_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tsRightDiffPrecedente
            // 
            this.tsRightDiffPrecedente.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsRightDiffPrecedente.Image = global::MyFinder.Properties.Resources.copiergauche2;
            this.tsRightDiffPrecedente.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsRightDiffPrecedente.Name = "tsRightDiffPrecedente";
            this.tsRightDiffPrecedente.Size = new System.Drawing.Size(23, 22);
            this.tsRightDiffPrecedente.Text = "toolStripButton1";
            this.tsRightDiffPrecedente.Click += new System.EventHandler(this.tsRightDiffPrecedente_Click);
            // 
            // tsRightDiffSuivante
            // 
            this.tsRightDiffSuivante.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsRightDiffSuivante.Image = global::MyFinder.Properties.Resources.copierdroite2;
            this.tsRightDiffSuivante.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsRightDiffSuivante.Name = "tsRightDiffSuivante";
            this.tsRightDiffSuivante.Size = new System.Drawing.Size(23, 22);
            this.tsRightDiffSuivante.Text = "toolStripButton2";
            this.tsRightDiffSuivante.Click += new System.EventHandler(this.tsRightDiffSuivante_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // tsEncodingDroite
            // 
            this.tsEncodingDroite.Name = "tsEncodingDroite";
            this.tsEncodingDroite.Size = new System.Drawing.Size(0, 22);
            // 
            // tsPoliceRight
            // 
            this.tsPoliceRight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsPoliceRight.Image = global::MyFinder.Properties.Resources.FontDialogHS;
            this.tsPoliceRight.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsPoliceRight.Name = "tsPoliceRight";
            this.tsPoliceRight.Size = new System.Drawing.Size(23, 22);
            this.tsPoliceRight.Text = "toolStripButton2";
            this.tsPoliceRight.Click += new System.EventHandler(this.tsPoliceRight_Click);
            // 
            // splitter1
            // 
            this.splitter1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitter1.Location = new System.Drawing.Point(445, 61);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(10, 458);
            this.splitter1.TabIndex = 6;
            this.splitter1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.rtGauche);
            this.panel1.Controls.Add(this.rtGaucheLine);
            this.panel1.Controls.Add(this.toolStrip1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 61);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(445, 458);
            this.panel1.TabIndex = 4;
            // 
            // rtGauche
            // 
            this.rtGauche.BackColor = System.Drawing.Color.White;
            this.rtGauche.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtGauche.DetectUrls = false;
            this.rtGauche.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtGauche.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rtGauche.HideSelection = false;
            this.rtGauche.Location = new System.Drawing.Point(55, 25);
            this.rtGauche.Name = "rtGauche";
            this.rtGauche.ReadOnly = true;
            this.rtGauche.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedVertical;
            this.rtGauche.Size = new System.Drawing.Size(388, 431);
            this.rtGauche.TabIndex = 2;
            this.rtGauche.Text = "";
            this.rtGauche.WordWrap = false;
            this.rtGauche.SizeChanged += new System.EventHandler(this.rtDroite_SizeChanged);
            this.rtGauche.SelectionChanged += new System.EventHandler(this.rtGauche_SelectionChanged);
            this.rtGauche.VScroll += new System.EventHandler(this.scrollBar_ValueChanged);
            // 
            // rtGaucheLine
            // 
            this.rtGaucheLine.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtGaucheLine.DetectUrls = false;
            this.rtGaucheLine.Dock = System.Windows.Forms.DockStyle.Left;
            this.rtGaucheLine.Enabled = false;
            this.rtGaucheLine.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rtGaucheLine.Location = new System.Drawing.Point(0, 25);
            this.rtGaucheLine.Name = "rtGaucheLine";
            this.rtGaucheLine.ReadOnly = true;
            this.rtGaucheLine.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.rtGaucheLine.Size = new System.Drawing.Size(55, 431);
            this.rtGaucheLine.TabIndex = 3;
            this.rtGaucheLine.Text = "";
            this.rtGaucheLine.WordWrap = false;
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsEditLeft,
            this.tsSaveLeft,
            this.toolStripSeparator1,
            this.tsLeftDiffPrecedente,
            this.tsLeftDiffSuivante,
            this.toolStripSeparator4,
            this.tsEncodingGauche,
            this.tsPoliceLeft});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.ShowItemToolTips = false;
            this.toolStrip1.Size = new System.Drawing.Size(443, 25);
            this.toolStrip1.TabIndex = 4;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsEditLeft
            // 
            this.tsEditLeft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsEditLeft.Image = ((System.Drawing.Image)(resources.GetObject("tsEditLeft.Image")));
            this.tsEditLeft.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsEditLeft.Name = "tsEditLeft";
            this.tsEditLeft.Size = new System.Drawing.Size(23, 22);
            this.tsEditLeft.Text = "toolStripButton2";
            this.tsEditLeft.Click += new System.EventHandler(this.tsEditLeft_Click);
            // 
            // tsSaveLeft
            // 
            this.tsSaveLeft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsSaveLeft.Image = global::MyFinder.Properties.Resources.saveHS;
            this.tsSaveLeft.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsSaveLeft.Name = "tsSaveLeft";
            this.tsSaveLeft.Size = new System.Drawing.Size(23, 22);
            this.tsSaveLeft.Text = "toolStripButton1";
            this.tsSaveLeft.Click += new System.EventHandler(this.tsSaveLeft_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tsLeftDiffPrecedente
            // 
            this.tsLeftDiffPrecedente.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsLeftDiffPrecedente.Image = global::MyFinder.Properties.Resources.copiergauche2;
            this.tsLeftDiffPrecedente.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsLeftDiffPrecedente.Name = "tsLeftDiffPrecedente";
            this.tsLeftDiffPrecedente.Size = new System.Drawing.Size(23, 22);
            this.tsLeftDiffPrecedente.Text = "toolStripButton1";
            this.tsLeftDiffPrecedente.Click += new System.EventHandler(this.tsLeftDiffPrecedente_Click);
            // 
            // tsLeftDiffSuivante
            // 
            this.tsLeftDiffSuivante.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsLeftDiffSuivante.Image = global::MyFinder.Properties.Resources.copierdroite2;
            this.tsLeftDiffSuivante.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsLeftDiffSuivante.Name = "tsLeftDiffSuivante";
            this.tsLeftDiffSuivante.Size = new System.Drawing.Size(23, 22);
            this.tsLeftDiffSuivante.Text = "toolStripButton1";
            this.tsLeftDiffSuivante.Click += new System.EventHandler(this.tsLeftDiffSuivante_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // tsEncodingGauche
            // 
            this.tsEncodingGauche.Name = "tsEncodingGauche";
            this.tsEncodingGauche.Size = new System.Drawing.Size(0, 22);
            // 
            // tsPoliceLeft
            // 
            this.tsPoliceLeft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsPoliceLeft.Image = global::MyFinder.Properties.Resources.FontDialogHS;
            this.tsPoliceLeft.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsPoliceLeft.Name = "tsPoliceLeft";
            this.tsPoliceLeft.Size = new System.Drawing.Size(23, 22);
            this.tsPoliceLeft.Text = "toolStripButton1";
            this.tsPoliceLeft.Click += new System.EventHandler(this.tsPoliceLeft_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.ckIgnoreSpace);
            this.panel3.Controls.Add(this.ckCaseSensitive);
            this.panel3.Controls.Add(this.btNouveau);
            this.panel3.Controls.Add(this.btSource);
            this.panel3.Controls.Add(this.btComparer);
            this.panel3.Controls.Add(this.tbFicNouveau);
            this.panel3.Controls.Add(this.tbFicSource);
            this.panel3.Controls.Add(this.lbCompNouveau);
            this.panel3.Controls.Add(this.lbCompOrigine);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(906, 61);
            this.panel3.TabIndex = 1;
            // 
            // ckCaseSensitive
            // 
            this.ckCaseSensitive.AutoSize = true;
            this.ckCaseSensitive.Location = new System.Drawing.Point(189, 38);
            this.ckCaseSensitive.Name = "ckCaseSensitive";
            this.ckCaseSensitive.Size = new System.Drawing.Size(99, 17);
            this.ckCaseSensitive.TabIndex = 15;
            this.ckCaseSensitive.Text = "Casse sensitive";
            this.ckCaseSensitive.UseVisualStyleBackColor = true;
            // 
            // btNouveau
            // 
            this.btNouveau.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btNouveau.BackgroundImage = global::MyFinder.Properties.Resources.loupe;
            this.btNouveau.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btNouveau.Location = new System.Drawing.Point(874, 3);
            this.btNouveau.Name = "btNouveau";
            this.btNouveau.Size = new System.Drawing.Size(29, 27);
            this.btNouveau.TabIndex = 14;
            this.btNouveau.Click += new System.EventHandler(this.btNouveau_Click);
            // 
            // btSource
            // 
            this.btSource.BackgroundImage = global::MyFinder.Properties.Resources.loupe;
            this.btSource.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btSource.Location = new System.Drawing.Point(393, 3);
            this.btSource.Name = "btSource";
            this.btSource.Size = new System.Drawing.Size(29, 27);
            this.btSource.TabIndex = 13;
            this.btSource.Click += new System.EventHandler(this.btSource_Click);
            // 
            // btComparer
            // 
            this.btComparer.Location = new System.Drawing.Point(48, 31);
            this.btComparer.Name = "btComparer";
            this.btComparer.Size = new System.Drawing.Size(135, 27);
            this.btComparer.TabIndex = 12;
            this.btComparer.Text = "Comparer";
            this.btComparer.Click += new System.EventHandler(this.btComparer_Click);
            // 
            // tbFicNouveau
            // 
            this.tbFicNouveau.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbFicNouveau.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbFicNouveau.Location = new System.Drawing.Point(487, 7);
            this.tbFicNouveau.Name = "tbFicNouveau";
            this.tbFicNouveau.Size = new System.Drawing.Size(383, 20);
            this.tbFicNouveau.TabIndex = 11;
            // 
            // tbFicSource
            // 
            this.tbFicSource.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbFicSource.Location = new System.Drawing.Point(48, 7);
            this.tbFicSource.Name = "tbFicSource";
            this.tbFicSource.Size = new System.Drawing.Size(339, 20);
            this.tbFicSource.TabIndex = 10;
            // 
            // lbCompNouveau
            // 
            this.lbCompNouveau.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbCompNouveau.Location = new System.Drawing.Point(429, 9);
            this.lbCompNouveau.Name = "lbCompNouveau";
            this.lbCompNouveau.Size = new System.Drawing.Size(80, 16);
            this.lbCompNouveau.TabIndex = 9;
            this.lbCompNouveau.Text = "Nouveau";
            // 
            // lbCompOrigine
            // 
            this.lbCompOrigine.Location = new System.Drawing.Point(3, 9);
            this.lbCompOrigine.Name = "lbCompOrigine";
            this.lbCompOrigine.Size = new System.Drawing.Size(80, 16);
            this.lbCompOrigine.TabIndex = 8;
            this.lbCompOrigine.Text = "Origine";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.slNbDifference});
            this.statusStrip1.Location = new System.Drawing.Point(4, 525);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(908, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // slNbDifference
            // 
            this.slNbDifference.Name = "slNbDifference";
            this.slNbDifference.Size = new System.Drawing.Size(118, 17);
            this.slNbDifference.Text = "toolStripStatusLabel1";
            // 
            // ckIgnoreSpace
            // 
            this.ckIgnoreSpace.AutoSize = true;
            this.ckIgnoreSpace.Location = new System.Drawing.Point(294, 38);
            this.ckIgnoreSpace.Name = "ckIgnoreSpace";
            this.ckIgnoreSpace.Size = new System.Drawing.Size(118, 17);
            this.ckIgnoreSpace.TabIndex = 16;
            this.ckIgnoreSpace.Text = "Ignorer les espaces";
            this.ckIgnoreSpace.UseVisualStyleBackColor = true;
            // 
            // FCompareContenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(916, 551);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.statusStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FCompareContenu";
            this.Padding = new System.Windows.Forms.Padding(4);
            this.Text = "Comparateur de contenu";
            this.Resize += new System.EventHandler(this.FCompareContenu_Resize);
            this.panel2.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.RichTextBox rtDroite;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RichTextBox rtGauche;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.Button btNouveau;
        private System.Windows.Forms.Button btSource;
        private System.Windows.Forms.Button btComparer;
        private System.Windows.Forms.TextBox tbFicNouveau;
        private System.Windows.Forms.TextBox tbFicSource;
        private System.Windows.Forms.Label lbCompNouveau;
        private System.Windows.Forms.Label lbCompOrigine;
        private System.Windows.Forms.ToolStripStatusLabel slNbDifference;
        private System.Windows.Forms.RichTextBox rtGaucheLine;
        private System.Windows.Forms.RichTextBox rtDroiteLine;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsSaveLeft;
        private System.Windows.Forms.ToolStripButton tsEditLeft;
        private System.Windows.Forms.ToolStripButton tsEditRight;
        private System.Windows.Forms.ToolStripButton tsSaveRight;
        private System.Windows.Forms.CheckBox ckCaseSensitive;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tsLeftDiffSuivante;
        private System.Windows.Forms.ToolStripButton tsLeftDiffPrecedente;
        private System.Windows.Forms.ToolStripButton tsRightDiffPrecedente;
        private System.Windows.Forms.ToolStripButton tsRightDiffSuivante;
        private System.Windows.Forms.ToolStripLabel tsEncodingDroite;
        private System.Windows.Forms.ToolStripLabel tsEncodingGauche;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton tsPoliceLeft;
        private System.Windows.Forms.ToolStripButton tsPoliceRight;
        private System.Windows.Forms.CheckBox ckIgnoreSpace;
    }
}
