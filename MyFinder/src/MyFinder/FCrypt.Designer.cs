namespace MyFinder
{
    partial class FCrypt
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FCrypt));
            this.btCryptoValider = new System.Windows.Forms.Button();
            this.lbCryptoCle = new System.Windows.Forms.Label();
            this.lbCrypterInfo = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btParcourir = new System.Windows.Forms.Button();
            this.tbDestination = new System.Windows.Forms.TextBox();
            this.lbCryptDestination = new System.Windows.Forms.Label();
            this.tbCle = new System.Windows.Forms.TextBox();
            this.btCryptoAnnuler = new System.Windows.Forms.Button();
            this.pgProgress = new System.Windows.Forms.ProgressBar();
            this.lbCryptoCleInfo = new System.Windows.Forms.Label();
            this.lbTermine = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            //
            // btCryptoValider
            //
            this.btCryptoValider.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btCryptoValider.Location = new System.Drawing.Point(219, 111);
            this.btCryptoValider.Name = "btCryptoValider";
            this.btCryptoValider.Size = new System.Drawing.Size(96, 24);
            this.btCryptoValider.TabIndex = 1;
            this.btCryptoValider.Text = "Valider";
            this.btCryptoValider.UseVisualStyleBackColor = true;
            this.btCryptoValider.Click += new System.EventHandler(this.btCryptoValider_Click);
            //
            // lbCryptoCle
            //
            this.lbCryptoCle.AutoSize = true;
            this.lbCryptoCle.Location = new System.Drawing.Point(3, 34);
            this.lbCryptoCle.Name = "lbCryptoCle";
            this.lbCryptoCle.Size = new System.Drawing.Size(87, 13);
            this.lbCryptoCle.TabIndex = 1;
            this.lbCryptoCle.Text = "Clé de cryptage :";
            //
            // lbCrypterInfo
            //
            this.lbCrypterInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lbCrypterInfo.Location = new System.Drawing.Point(3, 8);
            this.lbCrypterInfo.Name = "lbCrypterInfo";
            this.lbCrypterInfo.Size = new System.Drawing.Size(305, 13);
            this.lbCrypterInfo.TabIndex = 3;
            this.lbCrypterInfo.Text = "%n élément à crypter%s";
            //
            // panel1
            //
            this.panel1.Controls.Add(this.lbCryptoCleInfo);
            this.panel1.Controls.Add(this.btParcourir);
            this.panel1.Controls.Add(this.tbDestination);
            this.panel1.Controls.Add(this.lbCryptDestination);
            this.panel1.Controls.Add(this.tbCle);
            this.panel1.Controls.Add(this.lbCrypterInfo);
            this.panel1.Controls.Add(this.lbCryptoCle);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(4, 4);
            this.panel1.Name = "pnPlugins";
            this.panel1.Size = new System.Drawing.Size(311, 84);
            this.panel1.TabIndex = 4;
            //
            // btParcourir
            //
            this.btParcourir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btParcourir.Image = global::MyFinder.Properties.Resources.loupe;
            this.btParcourir.Location = new System.Drawing.Point(280, 55);
            this.btParcourir.Name = "btParcourir";
            this.btParcourir.Size = new System.Drawing.Size(25, 23);
            this.btParcourir.TabIndex = 2;
            this.btParcourir.UseVisualStyleBackColor = true;
            this.btParcourir.Click += new System.EventHandler(this.btParcourir_Click);
            //
            // tbDestination
            //
            this.tbDestination.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbDestination.Location = new System.Drawing.Point(96, 57);
            this.tbDestination.MaxLength = 8;
            this.tbDestination.Name = "tbDestination";
            this.tbDestination.Size = new System.Drawing.Size(181, 20);
            this.tbDestination.TabIndex = 1;
            this.tbDestination.TextChanged += new System.EventHandler(this.tbDestination_TextChanged);
            //
            // lbCryptDestination
            //
            this.lbCryptDestination.AutoSize = true;
            this.lbCryptDestination.Location = new System.Drawing.Point(3, 60);
            this.lbCryptDestination.Name = "lbCryptDestination";
            this.lbCryptDestination.Size = new System.Drawing.Size(66, 13);
            this.lbCryptDestination.TabIndex = 5;
            this.lbCryptDestination.Text = "Destination :";
            //
            // tbCle
            //
            this.tbCle.Location = new System.Drawing.Point(96, 31);
            this.tbCle.MaxLength = 8;
            this.tbCle.Name = "tbCle";
            this.tbCle.Size = new System.Drawing.Size(79, 20);
            this.tbCle.TabIndex = 0;
            this.tbCle.WordWrap = false;
            //
            // btCryptoAnnuler
            //
            this.btCryptoAnnuler.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btCryptoAnnuler.Enabled = false;
            this.btCryptoAnnuler.Location = new System.Drawing.Point(4, 111);
            this.btCryptoAnnuler.Name = "btCryptoAnnuler";
            this.btCryptoAnnuler.Size = new System.Drawing.Size(96, 24);
            this.btCryptoAnnuler.TabIndex = 0;
            this.btCryptoAnnuler.Text = "Annuler";
            this.btCryptoAnnuler.UseVisualStyleBackColor = true;
            this.btCryptoAnnuler.Click += new System.EventHandler(this.btCryptoAnnuler_Click);
            //
            // pgProgress
            //
            this.pgProgress.Dock = System.Windows.Forms.DockStyle.Top;
            this.pgProgress.Location = new System.Drawing.Point(4, 88);
            this.pgProgress.Name = "pgProgress";
            this.pgProgress.Size = new System.Drawing.Size(311, 18);
            this.pgProgress.TabIndex = 6;
            this.pgProgress.Visible = false;
            //
            // lbCryptoCleInfo
            //
            this.lbCryptoCleInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lbCryptoCleInfo.Location = new System.Drawing.Point(181, 34);
            this.lbCryptoCleInfo.Name = "lbCryptoCleInfo";
            this.lbCryptoCleInfo.Size = new System.Drawing.Size(167, 13);
            this.lbCryptoCleInfo.TabIndex = 8;
            this.lbCryptoCleInfo.Text = "8 caractères maximum";
            //
            // lbTermine
            //
            this.lbTermine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lbTermine.Location = new System.Drawing.Point(106, 117);
            this.lbTermine.Name = "lbTermine";
            this.lbTermine.Size = new System.Drawing.Size(107, 13);
            this.lbTermine.TabIndex = 7;
            //
            // FCrypt
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(319, 138);
            this.Controls.Add(this.lbTermine);
            this.Controls.Add(this.pgProgress);
            this.Controls.Add(this.btCryptoAnnuler);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btCryptoValider);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FCrypt";
            this.Padding = new System.Windows.Forms.Padding(4);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Cryptage";
            this.Load += new System.EventHandler(this.FCrypt_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button btCryptoValider;
        private System.Windows.Forms.Label lbCryptoCle;
        private System.Windows.Forms.Label lbCrypterInfo;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btCryptoAnnuler;
        private System.Windows.Forms.TextBox tbCle;
        private System.Windows.Forms.ProgressBar pgProgress;
        private System.Windows.Forms.Button btParcourir;
        private System.Windows.Forms.TextBox tbDestination;
        private System.Windows.Forms.Label lbCryptDestination;
        private System.Windows.Forms.Label lbCryptoCleInfo;
        private System.Windows.Forms.Label lbTermine;
    }
}
