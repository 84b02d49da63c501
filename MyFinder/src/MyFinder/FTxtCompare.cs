/*
 * Shows two text files side by side in read-only RichTextBoxes and keeps them aligned for reading
 * and editing. The two path boxes feed btComparer_Click. It checks each file through TestFile,
 * which also aims a FileSystemWatcher at it. It then lets DravolixCompare fill both panes and
 * writes the difference counts to the status strips. The isLoad flag is shared by the compare and
 * both SelectionChanged handlers, so a caret or selection is mirrored into the other pane only
 * when nothing else is updating them. Scrolling the left pane is copied to the right one by
 * posting WM_VSCROLL messages. Watcher events either offer a new compare or update a renamed path,
 * and the save buttons write a pane back to its file.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Management;
using System.Runtime.InteropServices;
using System.IO;
namespace MyFinder
{
	/// <summary>
	/// Comparateur de fichiers.
	/// 	Emploi de DravolixCompare pour la comparaison
	/// 	Affichage synchronisé du scroll-bar
	/// </summary>
	public class FTxtCompare : Form
	{
		/// <summary>
		/// Win32 message numbers and scroll-bar codes used when forwarding scrolling; for a thumb
		/// move, SB_THUMBPOSITION goes in the low word of wParam and the position in the high word.
		/// </summary>
		private const int WM_HSCROLL = 0x0114;
		private const int WM_VSCROLL = 0x0115;
		private const int WM_MOUSEWHEEL = 0x20A;
		const int WM_COMMAND = 0x0111;
		const int WM_USER = 0x400;
		private const int SBS_HORZ = 0;
		private const int SBS_VERT = 1;
		private const int SB_THUMBPOSITION = 4;
		/// <summary>
		/// GetScrollPos reads the current thumb position of a window's scroll bar; PostMessageA
		/// queues a message to a window without waiting for it to be handled.
		/// </summary>
		[DllImport("user32.dll")]
		private static extern int GetScrollPos(IntPtr hWnd, int nBar);

		[DllImport("user32.dll")]
		private static extern bool PostMessageA(IntPtr hwnd, int wMsg, int wParam, int lParam);

		/// <summary>
		/// Hooks on the window handles of the two file-name boxes; both route messages to
		/// sClass_WindowProcedure, and sClass2 is also used to send the forwarded scroll messages.
		/// </summary>
		private Subclass sClass1;
		private Subclass sClass2;
		
		private System.Windows.Forms.VScrollBar vScrollBar1;
		private RichTextBox txtOrigine;
		private RichTextBox txtNouveau;
		private Label lbCompOrigine;
		private Label lbCompNouveau;
		private TextBox tbFicSource;
		private TextBox tbFicNouveau;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Button btSource;
		private System.Windows.Forms.Button btNouveau;
		private System.Windows.Forms.CheckBox ckCaseSensitive;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Button btComparer;
		/// <summary>
		/// While false, both SelectionChanged handlers do nothing; it is false during construction
		/// until the optional first compare ends, during each compare, and while a selection is
		/// being mirrored.
		/// </summary>
		bool isLoad;
		/// <summary>
		/// Each watcher is aimed at one file by SpySet through TestFile; it raises no events until
		/// that has run.
		/// </summary>
		FileSystemWatcher _spySource;
		FileSystemWatcher _spyDestination;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.StatusStrip sbStatusNouveau;
		private System.Windows.Forms.ToolStripStatusLabel tsLbDiffNouveau;
		private System.Windows.Forms.StatusStrip sbStatusOrigine;
		private System.Windows.Forms.ToolStripStatusLabel tsLbDiffOrigine;
		private System.Windows.Forms.ToolStrip toolStrip3;
		private System.Windows.Forms.ToolStripButton btCopierVersGauche;
		private System.Windows.Forms.ToolStripButton btSauvegardeNew;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton btCopierVersDroite;
		private System.Windows.Forms.ToolStripButton btSauvegarderOrigine;
		
		/// <summary>
		/// Supplies the skin and the translator used for the form and for the difference-count
		/// labels.
		/// </summary>
		CParam param;
		#region Constructeur et Dispose
		/// <summary>
		/// ficOrig and ficDest must not be null, since their Length is read; when both are
		/// non-empty the compare runs before the constructor returns.
		/// </summary>
		public FTxtCompare(string ficOrig,string ficDest,CParam param)
		{
			//
			// Requis pour la prise en charge du Concepteur Windows Forms
			//
			InitializeComponent();
			this.param= param;
			this.tbFicSource.Text=ficOrig;
			this.tbFicNouveau.Text=ficDest;
			this.param.skin.SkinApply(this);						
			// Ajout de suivi des fichiers
			this.param._trad.TraducApply(this);
			this.param._trad.SaveKeyUnknow();
			this._spySource = new System.IO.FileSystemWatcher();
			this._spyDestination = new System.IO.FileSystemWatcher();
			// SpyInit attaches the Changed and Renamed handlers to fresh watchers; it must run
			// before any compare, because TestFile hands these watchers to SpySet.
			this.SpyInit();
			// Only the left pane shows a vertical bar; the right pane is scrolled by following the
			// left one.
			this.txtNouveau.ScrollBars = RichTextBoxScrollBars.None;
			this.txtOrigine.ScrollBars = RichTextBoxScrollBars.ForcedVertical;
			if(ficOrig.Length>0 && ficDest.Length>0)
				this.btComparer_Click(null,null);
			// isLoad is set only after the optional first compare, so selection mirroring stays
			// off while the panes are first filled.
			isLoad=true;
			// Sous-classement des zones de nom de fichier
			this.sClass1 = new Subclass( tbFicSource.Handle );
			this.sClass2 = new Subclass( tbFicNouveau.Handle );
			this.sClass1.NativeWindowsEvent += new Subclass.WindowsEventHandler( sClass_WindowProcedure );
			this.sClass2.NativeWindowsEvent += new Subclass.WindowsEventHandler( sClass_WindowProcedure );
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				// The watchers are told to stop raising events before they are disposed.
				if(_spySource!=null)
					Fct_FileWatchStop(_spySource);
				this._spySource.Dispose();
				if(_spyDestination!=null)
					Fct_FileWatchStop(_spyDestination);
				this._spyDestination.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion
		
		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FTxtCompare));
			this.tbFicNouveau = new System.Windows.Forms.TextBox();
			this.tbFicSource = new System.Windows.Forms.TextBox();
			this.lbCompNouveau = new System.Windows.Forms.Label();
			this.lbCompOrigine = new System.Windows.Forms.Label();
			this.txtNouveau = new System.Windows.Forms.RichTextBox();
			this.txtOrigine = new System.Windows.Forms.RichTextBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.ckCaseSensitive = new System.Windows.Forms.CheckBox();
			this.btNouveau = new System.Windows.Forms.Button();
			this.btSource = new System.Windows.Forms.Button();
			this.btComparer = new System.Windows.Forms.Button();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel4 = new System.Windows.Forms.Panel();
			this.toolStrip3 = new System.Windows.Forms.ToolStrip();
			this.btCopierVersGauche = new System.Windows.Forms.ToolStripButton();
			this.btSauvegardeNew = new System.Windows.Forms.ToolStripButton();
			this.sbStatusNouveau = new System.Windows.Forms.StatusStrip();
			this.tsLbDiffNouveau = new System.Windows.Forms.ToolStripStatusLabel();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panel3 = new System.Windows.Forms.Panel();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.btCopierVersDroite = new System.Windows.Forms.ToolStripButton();
			this.btSauvegarderOrigine = new System.Windows.Forms.ToolStripButton();
			this.sbStatusOrigine = new System.Windows.Forms.StatusStrip();
			this.tsLbDiffOrigine = new System.Windows.Forms.ToolStripStatusLabel();
			this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel4.SuspendLayout();
			this.toolStrip3.SuspendLayout();
			this.sbStatusNouveau.SuspendLayout();
			this.panel3.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.sbStatusOrigine.SuspendLayout();
			this.SuspendLayout();
			// 
			// tbFicNouveau
			// 
			this.tbFicNouveau.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.tbFicNouveau.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tbFicNouveau.Location = new System.Drawing.Point(526, 14);
			this.tbFicNouveau.Name = "tbFicNouveau";
			this.tbFicNouveau.Size = new System.Drawing.Size(208, 20);
			this.tbFicNouveau.TabIndex = 3;
			// 
			// tbFicSource
			// 
			this.tbFicSource.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tbFicSource.Location = new System.Drawing.Point(48, 13);
			this.tbFicSource.Name = "tbFicSource";
			this.tbFicSource.Size = new System.Drawing.Size(208, 20);
			this.tbFicSource.TabIndex = 2;
			// 
			// lbCompNouveau
			// 
			this.lbCompNouveau.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lbCompNouveau.Location = new System.Drawing.Point(470, 17);
			this.lbCompNouveau.Name = "lbCompNouveau";
			this.lbCompNouveau.Size = new System.Drawing.Size(80, 16);
			this.lbCompNouveau.TabIndex = 1;
			this.lbCompNouveau.Text = "Nouveau";
			// 
			// lbCompOrigine
			// 
			this.lbCompOrigine.Location = new System.Drawing.Point(3, 15);
			this.lbCompOrigine.Name = "lbCompOrigine";
			this.lbCompOrigine.Size = new System.Drawing.Size(80, 16);
			this.lbCompOrigine.TabIndex = 0;
			this.lbCompOrigine.Text = "Origine";
			// 
			// txtNouveau
			// 
			this.txtNouveau.BackColor = System.Drawing.Color.White;
			this.txtNouveau.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtNouveau.DetectUrls = false;
			this.txtNouveau.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtNouveau.Font = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtNouveau.HideSelection = false;
			this.txtNouveau.Location = new System.Drawing.Point(0, 31);
			this.txtNouveau.Name = "txtNouveau";
			this.txtNouveau.ReadOnly = true;
			this.txtNouveau.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
			this.txtNouveau.Size = new System.Drawing.Size(384, 105);
			this.txtNouveau.TabIndex = 2;
			this.txtNouveau.Text = "";
			this.txtNouveau.WordWrap = false;
			this.txtNouveau.SelectionChanged += new System.EventHandler(this.txtNouveau_SelectionChanged);
			// 
			// txtOrigine
			// 
			this.txtOrigine.BackColor = System.Drawing.Color.White;
			this.txtOrigine.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtOrigine.DetectUrls = false;
			this.txtOrigine.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtOrigine.Font = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtOrigine.HideSelection = false;
			this.txtOrigine.Location = new System.Drawing.Point(0, 31);
			this.txtOrigine.Name = "txtOrigine";
			this.txtOrigine.ReadOnly = true;
			this.txtOrigine.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
			this.txtOrigine.Size = new System.Drawing.Size(360, 105);
			this.txtOrigine.TabIndex = 0;
			this.txtOrigine.Text = "";
			this.txtOrigine.WordWrap = false;
			this.txtOrigine.SelectionChanged += new System.EventHandler(this.txtOrigine_SelectionChanged);
			this.txtOrigine.VScroll += new System.EventHandler(this.richTextBox1_VScroll);
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.WhiteSmoke;
			this.panel1.Controls.Add(this.ckCaseSensitive);
			this.panel1.Controls.Add(this.btNouveau);
			this.panel1.Controls.Add(this.btSource);
			this.panel1.Controls.Add(this.btComparer);
			this.panel1.Controls.Add(this.tbFicNouveau);
			this.panel1.Controls.Add(this.tbFicSource);
			this.panel1.Controls.Add(this.lbCompNouveau);
			this.panel1.Controls.Add(this.lbCompOrigine);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(4, 4);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(770, 44);
			this.panel1.TabIndex = 0;
			// 
			// ckCaseSensitive
			// 
			this.ckCaseSensitive.Checked = true;
			this.ckCaseSensitive.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ckCaseSensitive.Location = new System.Drawing.Point(448, 43);
			this.ckCaseSensitive.Name = "ckCaseSensitive";
			this.ckCaseSensitive.Size = new System.Drawing.Size(120, 22);
			this.ckCaseSensitive.TabIndex = 8;
			this.ckCaseSensitive.Text = "Case sensitive";
			this.ckCaseSensitive.Visible = false;
			// 
			// btNouveau
			// 
			this.btNouveau.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btNouveau.BackgroundImage = global::MyFinder.Properties.Resources.loupe;
			this.btNouveau.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.btNouveau.Location = new System.Drawing.Point(738, 10);
			this.btNouveau.Name = "btNouveau";
			this.btNouveau.Size = new System.Drawing.Size(29, 27);
			this.btNouveau.TabIndex = 7;
			this.btNouveau.Click += new System.EventHandler(this.btNouveau_Click);
			// 
			// btSource
			// 
			this.btSource.BackgroundImage = global::MyFinder.Properties.Resources.loupe;
			this.btSource.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.btSource.Location = new System.Drawing.Point(259, 10);
			this.btSource.Name = "btSource";
			this.btSource.Size = new System.Drawing.Size(29, 27);
			this.btSource.TabIndex = 6;
			this.btSource.Click += new System.EventHandler(this.btSource_Click);
			// 
			// btComparer
			// 
			this.btComparer.Location = new System.Drawing.Point(317, 10);
			this.btComparer.Name = "btComparer";
			this.btComparer.Size = new System.Drawing.Size(135, 27);
			this.btComparer.TabIndex = 4;
			this.btComparer.Text = "Comparer";
			this.btComparer.Click += new System.EventHandler(this.btComparer_Click);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.panel4);
			this.panel2.Controls.Add(this.splitter1);
			this.panel2.Controls.Add(this.panel3);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(4, 48);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(770, 160);
			this.panel2.TabIndex = 1;
			// 
			// panel4
			// 
			this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel4.Controls.Add(this.txtNouveau);
			this.panel4.Controls.Add(this.toolStrip3);
			this.panel4.Controls.Add(this.sbStatusNouveau);
			this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel4.Location = new System.Drawing.Point(384, 0);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(386, 160);
			this.panel4.TabIndex = 4;
			// 
			// toolStrip3
			// 
			this.toolStrip3.ImageScalingSize = new System.Drawing.Size(24, 24);
			this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btCopierVersGauche,
            this.btSauvegardeNew});
			this.toolStrip3.Location = new System.Drawing.Point(0, 0);
			this.toolStrip3.Name = "toolStrip3";
			this.toolStrip3.Size = new System.Drawing.Size(384, 31);
			this.toolStrip3.TabIndex = 4;
			this.toolStrip3.Text = "toolStrip3";
			// 
			// btCopierVersGauche
			// 
			this.btCopierVersGauche.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btCopierVersGauche.Image = global::MyFinder.Properties.Resources.copiergauche2;
			this.btCopierVersGauche.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btCopierVersGauche.Name = "btCopierVersGauche";
			this.btCopierVersGauche.Size = new System.Drawing.Size(28, 28);
			this.btCopierVersGauche.Click += new System.EventHandler(this.btCopierGauche_Click);
			// 
			// btSauvegardeNew
			// 
			this.btSauvegardeNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btSauvegardeNew.Image = global::MyFinder.Properties.Resources.icone_disquette;
			this.btSauvegardeNew.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btSauvegardeNew.Name = "btSauvegardeNew";
			this.btSauvegardeNew.Size = new System.Drawing.Size(28, 28);
			this.btSauvegardeNew.Click += new System.EventHandler(this.btSauvegardeNew_Click);
			// 
			// sbStatusNouveau
			// 
			this.sbStatusNouveau.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsLbDiffNouveau});
			this.sbStatusNouveau.Location = new System.Drawing.Point(0, 136);
			this.sbStatusNouveau.Name = "sbStatusNouveau";
			this.sbStatusNouveau.Size = new System.Drawing.Size(384, 22);
			this.sbStatusNouveau.SizingGrip = false;
			this.sbStatusNouveau.TabIndex = 3;
			this.sbStatusNouveau.Text = "statusStrip2";
			// 
			// tsLbDiffNouveau
			// 
			this.tsLbDiffNouveau.Name = "tsLbDiffNouveau";
			this.tsLbDiffNouveau.Size = new System.Drawing.Size(0, 17);
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(379, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(5, 160);
			this.splitter1.TabIndex = 5;
			this.splitter1.TabStop = false;
			// 
			// panel3
			// 
			this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel3.Controls.Add(this.txtOrigine);
			this.panel3.Controls.Add(this.vScrollBar1);
			this.panel3.Controls.Add(this.toolStrip1);
			this.panel3.Controls.Add(this.sbStatusOrigine);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel3.Location = new System.Drawing.Point(0, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(379, 160);
			this.panel3.TabIndex = 3;
			// 
			// toolStrip1
			// 
			this.toolStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btCopierVersDroite,
            this.btSauvegarderOrigine});
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(377, 31);
			this.toolStrip1.TabIndex = 2;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// btCopierVersDroite
			// 
			this.btCopierVersDroite.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.btCopierVersDroite.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btCopierVersDroite.Image = global::MyFinder.Properties.Resources.copierdroite2;
			this.btCopierVersDroite.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btCopierVersDroite.Name = "btCopierVersDroite";
			this.btCopierVersDroite.Size = new System.Drawing.Size(28, 28);
			this.btCopierVersDroite.Click += new System.EventHandler(this.btCopierVersDroite_Click);
			// 
			// btSauvegarderOrigine
			// 
			this.btSauvegarderOrigine.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btSauvegarderOrigine.Image = global::MyFinder.Properties.Resources.icone_disquette;
			this.btSauvegarderOrigine.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btSauvegarderOrigine.Name = "btSauvegarderOrigine";
			this.btSauvegarderOrigine.Size = new System.Drawing.Size(28, 28);
			this.btSauvegarderOrigine.Click += new System.EventHandler(this.btSauvegarderOrigine_Click);
			// 
			// sbStatusOrigine
			// 
			this.sbStatusOrigine.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsLbDiffOrigine});
			this.sbStatusOrigine.Location = new System.Drawing.Point(0, 136);
			this.sbStatusOrigine.Name = "sbStatusOrigine";
			this.sbStatusOrigine.Size = new System.Drawing.Size(377, 22);
			this.sbStatusOrigine.SizingGrip = false;
			this.sbStatusOrigine.TabIndex = 1;
			this.sbStatusOrigine.Text = "statusStrip1";
			// 
			// tsLbDiffOrigine
			// 
			this.tsLbDiffOrigine.Name = "tsLbDiffOrigine";
			this.tsLbDiffOrigine.Size = new System.Drawing.Size(0, 17);
			// 
			// vScrollBar1
			// 
			this.vScrollBar1.Dock = System.Windows.Forms.DockStyle.Right;
			this.vScrollBar1.Location = new System.Drawing.Point(360, 31);
			this.vScrollBar1.Name = "vScrollBar1";
			this.vScrollBar1.Size = new System.Drawing.Size(17, 105);
			this.vScrollBar1.TabIndex = 3;
			this.vScrollBar1.ValueChanged += new System.EventHandler(this.vScrollBar1_ValueChanged);
			// 
			// FTxtCompare
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(778, 212);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FTxtCompare";
			this.Padding = new System.Windows.Forms.Padding(4);
			this.Text = "Comparateur de textes";
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.panel4.PerformLayout();
			this.toolStrip3.ResumeLayout(false);
			this.toolStrip3.PerformLayout();
			this.sbStatusNouveau.ResumeLayout(false);
			this.sbStatusNouveau.PerformLayout();
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.sbStatusOrigine.ResumeLayout(false);
			this.sbStatusOrigine.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
		#region Evntements
		/// <summary>
		/// Returns false with no message for an empty path and with a message for a missing file;
		/// only an existing file re-aims the watcher.
		/// </summary>
		bool TestFile(string file,FileSystemWatcher _spy)
		{
			if(file.Length==0)
				return false;
			if(!File.Exists(file))
			{
				MessageBox.Show("Le fichier "+file+" est introuvable.");
				return false;
			}
			// The watcher is pointed at the file's folder with the file name as filter, so only
			// that file raises events.
			SpySet(_spy,Path.GetDirectoryName(file),Path.GetFileName(file));
			return true;
		}
		private void txtNouveau_SelectionChanged(object sender, System.EventArgs e)
		{
			if(isLoad)
			{
				// isLoad doubles as a reentrancy guard: setting txtOrigine's selection raises its
				// SelectionChanged, which would mirror back into this pane without it.
				isLoad=false;
				int ligne = txtNouveau.GetLineFromCharIndex(txtNouveau.SelectionStart);
				int debutLigne = txtNouveau.GetFirstCharIndexFromLine(ligne);
				// Offset within the line, so the matching column is selected on the same line
				// number in the other pane. Example: caret at index 25 on a line starting at 20
				// gives relative 5.
				int relative = txtNouveau.SelectionStart-debutLigne;
				// A caret on a line past the other pane's last line is not mirrored.
				if(ligne<txtOrigine.Lines.Length)
				{
					int longueur = txtOrigine.Lines[ligne].Length;
					int startPos = txtOrigine.GetFirstCharIndexFromLine(ligne);
					// Example: other line starts at 100 with length 10, relative 3, selection
					// length 12: selStart is 103, and since 12 > 10 the mirrored length becomes
					// 110 - 103 - 1 = 6.
					int selStart = startPos+relative;
					// Only mirror when the column exists on the other pane's line; a longer line
					// here than there leaves the other selection untouched.
					if(selStart-startPos<longueur)
					{
						txtOrigine.SelectionStart=selStart;
						// A selection running past the end of the other line is cut to end one
						// character before that line's end; otherwise the same length is used.
						txtOrigine.SelectionLength = startPos+txtNouveau.SelectionLength>startPos+longueur?(startPos+longueur)-selStart-1:txtNouveau.SelectionLength;;
					}
				}				
				isLoad=true;
			}
		}

		private void txtOrigine_SelectionChanged(object sender, System.EventArgs e)
		{
			if(isLoad)
			{
				isLoad=false;
				// Mirror of txtNouveau_SelectionChanged in the other direction; the same column
				// and length rules apply.
				int ligne = txtOrigine.GetLineFromCharIndex(txtOrigine.SelectionStart);
				int debutLigne = txtOrigine.GetFirstCharIndexFromLine(ligne);
				int relative = txtOrigine.SelectionStart-debutLigne;
				// Same bound as above: lines past the end of the right pane are not mirrored.
				if(ligne<txtNouveau.Lines.Length)
				{
					int longueur = txtNouveau.Lines[ligne].Length;
					int startPos = txtNouveau.GetFirstCharIndexFromLine(ligne);
					int selStart = startPos+relative;
					if(selStart-startPos<longueur)
					{
						txtNouveau.SelectionStart=selStart;
						txtNouveau.SelectionLength = startPos+txtOrigine.SelectionLength>startPos+longueur?(startPos+longueur)-selStart-1:txtOrigine.SelectionLength;;
					}
				}
				isLoad=true;
			}
		}

		/// <summary>
		/// Same signature as btComparer_Click, so Invoke can call it again on the UI thread with
		/// the original arguments.
		/// </summary>
		private delegate void GetComparerCallback(object sender, System.EventArgs e);
		private void btComparer_Click(object sender, System.EventArgs e)
		{
			// Watcher events arrive on a worker thread, and Fct_FileEventChanged calls this
			// handler directly, so the call is marshalled onto the UI thread first.
			if(btComparer.InvokeRequired)
			{
				GetComparerCallback d = new GetComparerCallback(btComparer_Click);
				btComparer.Invoke(d,new object[] { sender, e });
				return;
			}
			// TestFile also re-aims each watcher at its file, so a compare always refreshes what
			// is being watched. Both checks must pass; an empty path silently skips the compare.
			if(TestFile(tbFicNouveau.Text,_spySource) && TestFile(tbFicSource.Text,_spyDestination))
			{
				// Clearing isLoad before the compare keeps the SelectionChanged handlers from
				// mirroring selections while both panes are being filled; it is set back only
				// after the compare attempt, even if it threw.
				isLoad=false;
				// DravolixCompare writes into both panes; its two difference counters are read
				// only after Compare returns.
				DravolixCompare compare = new DravolixCompare(txtOrigine,txtNouveau);
				try
				{
					compare.Compare(tbFicSource.Text,tbFicNouveau.Text);
					string mantra=this.param._trad.Get("labDiffCaracteres");
					// The translated label holds a %s% marker replaced by "s" for counts above
					// one, so 0 and 1 stay singular.
					if(compare.nbDifferentCharOrigin>1)
						mantra=mantra.Replace("%s%","s");
					else
						mantra=mantra.Replace("%s%","");
					this.tsLbDiffOrigine.Text = compare.nbDifferentCharOrigin+" "+mantra;
					mantra=this.param._trad.Get("labDiffCaracteres");
					if(compare.nbDifferentCharNouveau>1)
						mantra=mantra.Replace("%s%","s");
					else
						mantra=mantra.Replace("%s%","");
					this.tsLbDiffNouveau.Text = compare.nbDifferentCharNouveau+" "+mantra;				
					// WHERE THE INIT OCCURS
					this.txtOrigine.Select(0,1);
					this.txtNouveau.Select(0,1);
				}
				catch (System.Exception ex)
				{
					// Any failure in the compare is shown as a message, and a status label not yet
					// written keeps its earlier text.
					System.Windows.Forms.MessageBox.Show(ex.Message );
				}
				isLoad=true;
			}
		}

		private void btSource_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			// The dialog starts in the current file's folder only when the box names an existing
			// file; Path.GetFullPath resolves a relative name against the process's current
			// directory.
			if(File.Exists(tbFicSource.Text))
				dlg.InitialDirectory=Path.GetDirectoryName(Path.GetFullPath(tbFicSource.Text));
			if(dlg.ShowDialog()==DialogResult.OK)
			{
				// Choosing a file only fills the box; the panes change only when the compare is
				// run.
				tbFicSource.Text=dlg.FileName;
			}
		}

		private void btNouveau_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			if(File.Exists(tbFicNouveau.Text))
				dlg.InitialDirectory=Path.GetDirectoryName(Path.GetFullPath(tbFicNouveau.Text));
			if(dlg.ShowDialog()==DialogResult.OK)
			{
				tbFicNouveau.Text=dlg.FileName;
			}
		}
		#endregion

		#region SpyFichier
		// Méthodes de gestion des fichiers écoutés
		public void SpyInit()
		{
			// Création des deux espions
			this._spySource = new System.IO.FileSystemWatcher();
			// Configuration des événements
			this._spySource.Changed += new System.IO.FileSystemEventHandler(this.Fct_FileEventChanged);
			this._spySource.Renamed += new System.IO.RenamedEventHandler(this.Fct_FileEventRenamed);
			this._spyDestination = new System.IO.FileSystemWatcher();
			// Configuration des événements
			this._spyDestination.Changed += new System.IO.FileSystemEventHandler(this.Fct_FileEventChanged);
			this._spyDestination.Renamed += new System.IO.RenamedEventHandler(this.Fct_FileEventRenamed);
		}
		// Gestion Modif d'un fichier: Recharg
		public void Fct_FileEventChanged(object sender, System.IO.FileSystemEventArgs e)
		{
			// reload du document
			if(e.ChangeType == WatcherChangeTypes.Changed)
			{
				// This dialog is shown from the watcher's thread; only the compare itself is
				// marshalled to the UI thread.
				if( MessageBox.Show("Le fichier "+e.Name+" a été modifié. Voulez-vous refaire la comparaison ? ","",MessageBoxButtons.YesNo)==DialogResult.Yes)
					this.btComparer_Click(null,null);
			}
		}
		// Gestion Renomme d'un fichier: Update
		private void Fct_FileEventRenamed( object sender, System.IO.RenamedEventArgs e )
		{
			// Only the box whose text exactly equals the old full path is updated; a relative path
			// typed in the box never matches.
			if(this.InvokeRequired)
			{
				// Invoke reruns this handler on the UI thread, where the text boxes may be
				// written.
				this.Invoke(new System.IO.RenamedEventHandler(Fct_FileEventRenamed),new object[] { sender, e });
				return;
			}
			// At most one box is updated per event, the right-hand one first.
			if(this.tbFicNouveau.Text==e.OldFullPath)
				this.tbFicNouveau.Text=e.FullPath;
			else
				if(this.tbFicSource.Text==e.OldFullPath)
					this.tbFicSource.Text=e.FullPath;
		}
		// Arret de l'espion
		private void Fct_FileWatchStop(System.IO.FileSystemWatcher fileWatch)
		{
			// Turning off EnableRaisingEvents keeps the watcher's settings, so SpySet can change
			// them and switch it back on.
			fileWatch.EnableRaisingEvents = false;
		}
		// préparation de l'espion
		public virtual void SpySet(System.IO.FileSystemWatcher _spy,string path,string fic)
		{
			// on arrête l'espion
			Fct_FileWatchStop(_spy);
			// Events stay off while Path and Filter change and are switched back on only as the
			// last step.
			_spy.Path = path; // Path écouté
			// pas de sous-répertoires
			_spy.IncludeSubdirectories = false;
			_spy.Filter = fic; // nom du fichier uniquement
			/* Surveillance du nom, de la taille et de la date d'écriture du fichier. */
			_spy.NotifyFilter = System.IO.NotifyFilters.FileName | System.IO.NotifyFilters.Size
				| System.IO.NotifyFilters.LastWrite;
			// on active l'espion
			_spy.EnableRaisingEvents = true;
		}
		#endregion

		#region Commandes
		private void btCopierVersDroite_Click(object sender, System.EventArgs e)
		{
			// The line index from the left pane is used unchecked in the right pane; both panes
			// are expected to have the same line count after a compare.
			int ligne = txtOrigine.GetLineFromCharIndex(txtOrigine.SelectionStart);
			// Selects the whole line with the same number in the right pane, so the copied text
			// replaces it.
			txtNouveau.SelectionStart = txtNouveau.GetFirstCharIndexFromLine(ligne);
			// Replacing the whole target line keeps its line break, so line numbers in both panes
			// stay aligned.
			txtNouveau.SelectionLength=txtNouveau.Lines[ligne].Length;
			txtNouveau.SelectedText = txtOrigine.Lines[ligne];
		}

		private void btCopierGauche_Click(object sender, System.EventArgs e)
		{
			// Mirror of btCopierVersDroite_Click: the right pane's current line overwrites the
			// same line number on the left.
			int ligne = txtNouveau.GetLineFromCharIndex(txtNouveau.SelectionStart);
			txtOrigine.SelectionStart = txtOrigine.GetFirstCharIndexFromLine(ligne);
			txtOrigine.SelectionLength=txtOrigine.Lines[ligne].Length;
			txtOrigine.SelectedText = txtNouveau.Lines[ligne];		
		}

		private void btSauvegardeNew_Click(object sender, System.EventArgs e)
		{
			// The StreamWriter replaces the file's contents. Once a compare has set the watchers,
			// this write raises a Changed event and the recompare prompt follows.
			using (StreamWriter outs = new StreamWriter(tbFicNouveau.Text))
			{
				// On suppose que la première colonne est utilisée par le comparateur
				// A row of six spaces alone stands for a line the file does not have.
				for(int i=0;i<txtNouveau.Lines.Length;i++)
					if(txtNouveau.Lines[i].Length>=6 && txtNouveau.Lines[i]!="      ")
					{
						outs.WriteLine(txtNouveau.Lines[i].Substring(6));
					}
				outs.Flush();
			}			
		}

		private void btSauvegarderOrigine_Click(object sender, System.EventArgs e)
		{
			// Same rules as btSauvegardeNew_Click, applied to the left pane and the source path.
			using (StreamWriter outs = new StreamWriter(tbFicSource.Text))
			{
				for(int i=0;i<txtOrigine.Lines.Length;i++)
					if(txtOrigine.Lines[i].Length>=6 && txtOrigine.Lines[i]!="      ")
					{
						outs.WriteLine(txtOrigine.Lines[i].Substring(6));
					}
				outs.Flush();
			
			}
		}
		#endregion

		#region Synchronisation
		/// <summary>
		/// Only scroll messages whose window is txtOrigine are forwarded, always to txtNouveau; any
		/// other message passes through untouched.
		/// </summary>
		public void sClass_WindowProcedure( ref Message uMsg )
		{
			switch(uMsg.Msg)
			{
				case WM_VSCROLL:
					IntPtr buf = uMsg.HWnd;
					if(buf.Equals(txtOrigine.Handle))
					{
						ThumbScrollHandler(txtOrigine,new RichTextBox[]{txtNouveau},ref uMsg);
					}
					break;
				case WM_HSCROLL:
					if(uMsg.HWnd.Equals(txtOrigine.Handle))
					{
						ThumbScrollHandler(txtOrigine,new RichTextBox[]{txtNouveau},ref uMsg);						
					}
					break;
			}
		}

		private void ThumbScrollHandler(RichTextBox sender, RichTextBox[] receivers,ref Message uMsg)
		{
			// The handler is detached while messages are forwarded to the receivers, so the
			// forwarded scroll is not handled again as a new scroll.
			this.sClass2.NativeWindowsEvent -= new Subclass.WindowsEventHandler( sClass_WindowProcedure );
			foreach(RichTextBox rtb in receivers)
			{
				// The copy keeps the original wParam and lParam and only changes the target window
				// to the receiver.
				Message msg = System.Windows.Forms.Message.Create(rtb.Handle,uMsg.Msg,uMsg.WParam,uMsg.LParam);
				this.sClass2.SendWndProc( ref msg );	
			}
			this.sClass2.NativeWindowsEvent += new Subclass.WindowsEventHandler( sClass_WindowProcedure );
		}
		private void richTextBox1_VScroll(object sender, System.EventArgs e)
		{
			// Unhooking VScroll while syncing prevents the posted scroll messages from re-entering
			// this handler.
			this.txtOrigine.VScroll -= new System.EventHandler(this.richTextBox1_VScroll);
			VerticalScroll(txtOrigine,new RichTextBox[]{txtNouveau});
			this.txtOrigine.VScroll += new System.EventHandler(this.richTextBox1_VScroll);
		}

		private void VerticalScroll(RichTextBox sender, RichTextBox[] receivers)
		{
			// Example: nPos 42 gives wParam 4 + 0x10000*42 = 2752516, i.e. high word 42 and low
			// word SB_THUMBPOSITION. Because the message is posted, the receiver scrolls after
			// this handler returns.
			int nPos= GetScrollPos(sender.Handle,SBS_VERT);
			foreach(RichTextBox rtb in receivers)
				PostMessageA(rtb.Handle,WM_VSCROLL,SB_THUMBPOSITION+0x10000*nPos,0);
		}
		private void HorizontalScroll(RichTextBox sender, RichTextBox[] receivers)
		{
			// Same encoding as VerticalScroll, but reads and sends the horizontal bar position.
			int nPos= GetScrollPos(sender.Handle,SBS_HORZ);
			foreach(RichTextBox rtb in receivers)
				PostMessageA(rtb.Handle,WM_HSCROLL,SB_THUMBPOSITION+0x10000*nPos,0);
		}

		/// <summary>
		/// Value changes on vScrollBar1 do nothing; the panes follow each other through
		/// richTextBox1_VScroll instead.
		/// </summary>
		private void vScrollBar1_ValueChanged(object sender, System.EventArgs e)
		{
		}
		#endregion
	}
}
