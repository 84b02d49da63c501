namespace MyFinder
{
	partial class HistoryBar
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

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.cbHistorique = new System.Windows.Forms.ComboBox();
			this.pbBookmark = new System.Windows.Forms.PictureBox();
			this.btHistoryFolder = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.pbBookmark)).BeginInit();
			this.SuspendLayout();
			// 
			// cbHistorique
			// 
			this.cbHistorique.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cbHistorique.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.cbHistorique.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
			this.cbHistorique.FormattingEnabled = true;
			this.cbHistorique.Location = new System.Drawing.Point(34, 0);
			this.cbHistorique.Name = "cbHistorique";
			this.cbHistorique.Size = new System.Drawing.Size(364, 21);
			this.cbHistorique.TabIndex = 3;
			this.cbHistorique.TabStop = false;
			this.cbHistorique.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbHistorique_KeyDown);
			this.cbHistorique.TextChanged += new System.EventHandler(this.cbHistorique_TextChanged);
			// 
			// pbBookmark
			// 
			this.pbBookmark.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.pbBookmark.BackColor = System.Drawing.Color.White;
			this.pbBookmark.Image = global::MyFinder.Properties.Resources.bookmark_gris;
			this.pbBookmark.Location = new System.Drawing.Point(361, 3);
			this.pbBookmark.Name = "pbBookmark";
			this.pbBookmark.Size = new System.Drawing.Size(17, 16);
			this.pbBookmark.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pbBookmark.TabIndex = 4;
			this.pbBookmark.TabStop = false;
			this.pbBookmark.MouseLeave += new System.EventHandler(this.pbBookmark_MouseLeave);
			this.pbBookmark.Click += new System.EventHandler(this.pbBookmark_Click);
			this.pbBookmark.MouseHover += new System.EventHandler(this.pbBookmark_MouseHover);
			this.pbBookmark.MouseEnter += new System.EventHandler(this.pbBookmark_MouseEnter);
			// 
			// btHistoryFolder
			// 
			this.btHistoryFolder.Image = global::MyFinder.Properties.Resources.deployer;
			this.btHistoryFolder.Location = new System.Drawing.Point(-1, -1);
			this.btHistoryFolder.Name = "btHistoryFolder";
			this.btHistoryFolder.Size = new System.Drawing.Size(39, 23);
			this.btHistoryFolder.TabIndex = 2;
			this.btHistoryFolder.TabStop = false;
			this.btHistoryFolder.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btHistoryFolder.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
			this.btHistoryFolder.UseVisualStyleBackColor = true;
			this.btHistoryFolder.Click += new System.EventHandler(this.btHistoryFolder_Click);
			// 
			// HistoryBar
			// 
			this.Controls.Add(this.pbBookmark);
			this.Controls.Add(this.cbHistorique);
			this.Controls.Add(this.btHistoryFolder);
			this.Name = "HistoryBar";
			this.Size = new System.Drawing.Size(399, 21);
			((System.ComponentModel.ISupportInitialize)(this.pbBookmark)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.ComboBox cbHistorique;
		public System.Windows.Forms.Button btHistoryFolder;
		private System.Windows.Forms.PictureBox pbBookmark;
	}
}
