namespace IxlaTra.Control
{
    partial class SmartPathBar
    {
        /// <summary> 
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur de composants

        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.pbBookmark = new System.Windows.Forms.PictureBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            ((System.ComponentModel.ISupportInitialize)(this.pbBookmark)).BeginInit();
            this.SuspendLayout();
            // 
            // pbBookmark
            // 
            this.pbBookmark.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pbBookmark.BackColor = System.Drawing.Color.White;
            this.pbBookmark.Image = global::MyFinder.Properties.Resources.bookmark_gris;
            this.pbBookmark.Location = new System.Drawing.Point(434, -2);
            this.pbBookmark.Name = "pbBookmark";
            this.pbBookmark.Size = new System.Drawing.Size(26, 22);
            this.pbBookmark.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbBookmark.TabIndex = 5;
            this.pbBookmark.TabStop = false;
            this.pbBookmark.MouseLeave += new System.EventHandler(this.pbBookmark_MouseLeave);
            this.pbBookmark.Click += new System.EventHandler(this.pbBookmark_Click);
            this.pbBookmark.MouseClick += new System.Windows.Forms.MouseEventHandler(this.SmartPathBar_MouseClick);
            this.pbBookmark.MouseHover += new System.EventHandler(this.pbBookmark_MouseHover);
            this.pbBookmark.MouseEnter += new System.EventHandler(this.pbBookmark_MouseEnter);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.BackColor = System.Drawing.Color.White;
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.GripMargin = new System.Windows.Forms.Padding(0);
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Location = new System.Drawing.Point(-1, -2);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.toolStrip1.Size = new System.Drawing.Size(433, 25);
            this.toolStrip1.TabIndex = 6;
            this.toolStrip1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolStrip1_MouseDown);
            // 
            // SmartPathBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.pbBookmark);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "SmartPathBar";
            this.Size = new System.Drawing.Size(458, 20);
            this.Leave += new System.EventHandler(this.SmartPathBar_Leave);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.SmartPathBar_MouseClick);
            ((System.ComponentModel.ISupportInitialize)(this.pbBookmark)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox pbBookmark;
        private System.Windows.Forms.ToolStrip toolStrip1;
    }
}
