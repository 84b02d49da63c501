namespace IxlaTra.Fichier
{
    partial class DravolixPathSelector
    {
        /// <summary>
        /// No component is created in InitializeComponent, so this stays null and Dispose only
        /// reaches the base class.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.tbPath = new System.Windows.Forms.TextBox();
            this.btSelectPath = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tbPath
            // 
            this.tbPath.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbPath.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.tbPath.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
            this.tbPath.Location = new System.Drawing.Point(3, 8);
            this.tbPath.Name = "tbPath";
            this.tbPath.Size = new System.Drawing.Size(295, 20);
            this.tbPath.TabIndex = 0;
            this.tbPath.TextChanged += new System.EventHandler(this.tbPath_TextChanged);
            // 
            // btSelectPath
            // 
            this.btSelectPath.Dock = System.Windows.Forms.DockStyle.Right;
            this.btSelectPath.Image = global::MyFinder.Properties.Resources.loupe;
            this.btSelectPath.Location = new System.Drawing.Point(302, 0);
            this.btSelectPath.Name = "btSelectPath";
            this.btSelectPath.Size = new System.Drawing.Size(34, 36);
            this.btSelectPath.TabIndex = 1;
            this.btSelectPath.UseVisualStyleBackColor = true;
            this.btSelectPath.Click += new System.EventHandler(this.btSelectPath_Click);
            // 
            // DravolixPathSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tbPath);
            this.Controls.Add(this.btSelectPath);
            this.Name = "DravolixPathSelector";
            this.Size = new System.Drawing.Size(336, 36);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.TextBox tbPath;
        private System.Windows.Forms.Button btSelectPath;
    }
}
