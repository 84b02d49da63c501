namespace AutoUpdater
{
    partial class FMain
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FMain));
            this.pnTop = new System.Windows.Forms.Panel();
            this.lbTitle = new System.Windows.Forms.Label();
            this.pnMiddle = new System.Windows.Forms.Panel();
            this.pnStep1 = new System.Windows.Forms.Panel();
            this.lbStep1Message = new System.Windows.Forms.Label();
            this.lbStep1 = new System.Windows.Forms.Label();
            this.pnStep3 = new System.Windows.Forms.Panel();
            this.lbProgressMessage = new System.Windows.Forms.Label();
            this.pgDownload = new System.Windows.Forms.ProgressBar();
            this.lbServerUrl = new System.Windows.Forms.Label();
            this.lbStep3 = new System.Windows.Forms.Label();
            this.pnStep4 = new System.Windows.Forms.Panel();
            this.lbStep4 = new System.Windows.Forms.Label();
            this.pnStep2 = new System.Windows.Forms.Panel();
            this.lbStep2Message = new System.Windows.Forms.Label();
            this.lbStep2 = new System.Windows.Forms.Label();
            this.pnBottom = new System.Windows.Forms.Panel();
            this.btClose = new System.Windows.Forms.Button();
            this.btRight = new System.Windows.Forms.Button();
            this.btLeft = new System.Windows.Forms.Button();
            this.pnTop.SuspendLayout();
            this.pnMiddle.SuspendLayout();
            this.pnStep1.SuspendLayout();
            this.pnStep3.SuspendLayout();
            this.pnStep4.SuspendLayout();
            this.pnStep2.SuspendLayout();
            this.pnBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnTop
            // 
            this.pnTop.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnTop.Controls.Add(this.lbTitle);
            this.pnTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnTop.Location = new System.Drawing.Point(4, 4);
            this.pnTop.Name = "pnTop";
            this.pnTop.Size = new System.Drawing.Size(383, 36);
            this.pnTop.TabIndex = 0;
            // 
            // lbTitle
            // 
            this.lbTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lbTitle.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbTitle.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lbTitle.Location = new System.Drawing.Point(4, 4);
            this.lbTitle.Name = "lbTitle";
            this.lbTitle.Size = new System.Drawing.Size(373, 24);
            this.lbTitle.TabIndex = 0;
            this.lbTitle.Text = "Title";
            // 
            // pnMiddle
            // 
            this.pnMiddle.Controls.Add(this.pnStep3);
            this.pnMiddle.Controls.Add(this.pnStep4);
            this.pnMiddle.Controls.Add(this.pnStep2);
            this.pnMiddle.Controls.Add(this.pnStep1);
            this.pnMiddle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnMiddle.Location = new System.Drawing.Point(4, 40);
            this.pnMiddle.Name = "pnMiddle";
            this.pnMiddle.Size = new System.Drawing.Size(383, 183);
            this.pnMiddle.TabIndex = 1;
            // 
            // pnStep1
            // 
            this.pnStep1.Controls.Add(this.lbStep1Message);
            this.pnStep1.Controls.Add(this.lbStep1);
            this.pnStep1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnStep1.Location = new System.Drawing.Point(0, 0);
            this.pnStep1.Name = "pnStep1";
            this.pnStep1.Size = new System.Drawing.Size(383, 183);
            this.pnStep1.TabIndex = 0;
            // 
            // lbStep1Message
            // 
            this.lbStep1Message.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lbStep1Message.Location = new System.Drawing.Point(4, 24);
            this.lbStep1Message.Name = "lbStep1Message";
            this.lbStep1Message.Size = new System.Drawing.Size(375, 152);
            this.lbStep1Message.TabIndex = 2;
            this.lbStep1Message.Text = "lbStep1Message";
            // 
            // lbStep1
            // 
            this.lbStep1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lbStep1.Location = new System.Drawing.Point(4, 4);
            this.lbStep1.Name = "lbStep1";
            this.lbStep1.Size = new System.Drawing.Size(375, 16);
            this.lbStep1.TabIndex = 0;
            this.lbStep1.Text = "Step 1";
            // 
            // pnStep3
            // 
            this.pnStep3.Controls.Add(this.lbProgressMessage);
            this.pnStep3.Controls.Add(this.pgDownload);
            this.pnStep3.Controls.Add(this.lbServerUrl);
            this.pnStep3.Controls.Add(this.lbStep3);
            this.pnStep3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnStep3.Location = new System.Drawing.Point(0, 0);
            this.pnStep3.Name = "pnStep3";
            this.pnStep3.Size = new System.Drawing.Size(383, 183);
            this.pnStep3.TabIndex = 2;
            // 
            // lbProgressMessage
            // 
            this.lbProgressMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lbProgressMessage.Location = new System.Drawing.Point(4, 52);
            this.lbProgressMessage.Name = "lbProgressMessage";
            this.lbProgressMessage.Size = new System.Drawing.Size(370, 108);
            this.lbProgressMessage.TabIndex = 6;
            this.lbProgressMessage.Text = "Progress message";
            // 
            // pgDownload
            // 
            this.pgDownload.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pgDownload.Location = new System.Drawing.Point(4, 23);
            this.pgDownload.Name = "pgDownload";
            this.pgDownload.Size = new System.Drawing.Size(256, 20);
            this.pgDownload.TabIndex = 5;
            // 
            // lbServerUrl
            // 
            this.lbServerUrl.Location = new System.Drawing.Point(260, 26);
            this.lbServerUrl.Name = "lbServerUrl";
            this.lbServerUrl.Size = new System.Drawing.Size(112, 13);
            this.lbServerUrl.TabIndex = 4;
            this.lbServerUrl.Text = "Serveur Url";
            // 
            // lbStep3
            // 
            this.lbStep3.AutoSize = true;
            this.lbStep3.Location = new System.Drawing.Point(4, 4);
            this.lbStep3.Name = "lbStep3";
            this.lbStep3.Size = new System.Drawing.Size(38, 13);
            this.lbStep3.TabIndex = 0;
            this.lbStep3.Text = "Step 3";
            // 
            // pnStep4
            // 
            this.pnStep4.Controls.Add(this.lbStep4);
            this.pnStep4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnStep4.Location = new System.Drawing.Point(0, 0);
            this.pnStep4.Name = "pnStep4";
            this.pnStep4.Size = new System.Drawing.Size(383, 183);
            this.pnStep4.TabIndex = 3;
            // 
            // lbStep4
            // 
            this.lbStep4.AutoSize = true;
            this.lbStep4.Location = new System.Drawing.Point(4, 4);
            this.lbStep4.Name = "lbStep4";
            this.lbStep4.Size = new System.Drawing.Size(38, 13);
            this.lbStep4.TabIndex = 0;
            this.lbStep4.Text = "Step 4";
            // 
            // pnStep2
            // 
            this.pnStep2.Controls.Add(this.lbStep2Message);
            this.pnStep2.Controls.Add(this.lbStep2);
            this.pnStep2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnStep2.Location = new System.Drawing.Point(0, 0);
            this.pnStep2.Name = "pnStep2";
            this.pnStep2.Size = new System.Drawing.Size(383, 183);
            this.pnStep2.TabIndex = 1;
            // 
            // lbStep2Message
            // 
            this.lbStep2Message.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lbStep2Message.Location = new System.Drawing.Point(4, 24);
            this.lbStep2Message.Name = "lbStep2Message";
            this.lbStep2Message.Size = new System.Drawing.Size(371, 152);
            this.lbStep2Message.TabIndex = 1;
            this.lbStep2Message.Text = "lbStep2Message";
            // 
            // lbStep2
            // 
            this.lbStep2.AutoSize = true;
            this.lbStep2.Location = new System.Drawing.Point(4, 4);
            this.lbStep2.Name = "lbStep2";
            this.lbStep2.Size = new System.Drawing.Size(38, 13);
            this.lbStep2.TabIndex = 0;
            this.lbStep2.Text = "Step 2";
            // 
            // pnBottom
            // 
            this.pnBottom.Controls.Add(this.btClose);
            this.pnBottom.Controls.Add(this.btRight);
            this.pnBottom.Controls.Add(this.btLeft);
            this.pnBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnBottom.Location = new System.Drawing.Point(4, 223);
            this.pnBottom.Name = "pnBottom";
            this.pnBottom.Size = new System.Drawing.Size(383, 36);
            this.pnBottom.TabIndex = 2;
            // 
            // btClose
            // 
            this.btClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btClose.Location = new System.Drawing.Point(319, 4);
            this.btClose.Name = "btClose";
            this.btClose.Size = new System.Drawing.Size(60, 28);
            this.btClose.TabIndex = 2;
            this.btClose.Text = "Fermer";
            this.btClose.UseVisualStyleBackColor = true;
            this.btClose.Click += new System.EventHandler(this.btClose_Click);
            // 
            // btRight
            // 
            this.btRight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btRight.Location = new System.Drawing.Point(247, 4);
            this.btRight.Name = "btRight";
            this.btRight.Size = new System.Drawing.Size(68, 28);
            this.btRight.TabIndex = 1;
            this.btRight.Text = "Suivant >";
            this.btRight.UseVisualStyleBackColor = true;
            this.btRight.Click += new System.EventHandler(this.btRight_Click);
            // 
            // btLeft
            // 
            this.btLeft.Location = new System.Drawing.Point(4, 4);
            this.btLeft.Name = "btLeft";
            this.btLeft.Size = new System.Drawing.Size(80, 28);
            this.btLeft.TabIndex = 0;
            this.btLeft.Text = "< Précédent";
            this.btLeft.UseVisualStyleBackColor = true;
            this.btLeft.Click += new System.EventHandler(this.btLeft_Click);
            // 
            // FMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(391, 263);
            this.Controls.Add(this.pnMiddle);
            this.Controls.Add(this.pnBottom);
            this.Controls.Add(this.pnTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FMain";
            this.Padding = new System.Windows.Forms.Padding(4);
            this.Text = "AutoUpdate";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FMain_FormClosing);
            this.pnTop.ResumeLayout(false);
            this.pnMiddle.ResumeLayout(false);
            this.pnStep1.ResumeLayout(false);
            this.pnStep3.ResumeLayout(false);
            this.pnStep3.PerformLayout();
            this.pnStep4.ResumeLayout(false);
            this.pnStep4.PerformLayout();
            this.pnStep2.ResumeLayout(false);
            this.pnStep2.PerformLayout();
            this.pnBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel pnTop;
        private System.Windows.Forms.Label lbTitle;
        private System.Windows.Forms.Panel pnMiddle;
        private System.Windows.Forms.Panel pnBottom;
        private System.Windows.Forms.Button btRight;
        private System.Windows.Forms.Button btLeft;
        private System.Windows.Forms.Panel pnStep1;
        private System.Windows.Forms.Label lbStep1;
        private System.Windows.Forms.Panel pnStep3;
        private System.Windows.Forms.Label lbStep3;
        private System.Windows.Forms.Panel pnStep2;
        private System.Windows.Forms.Label lbStep2;
        private System.Windows.Forms.Panel pnStep4;
        private System.Windows.Forms.Label lbStep4;
        private System.Windows.Forms.Label lbProgressMessage;
        private System.Windows.Forms.ProgressBar pgDownload;
        private System.Windows.Forms.Label lbServerUrl;
        private System.Windows.Forms.Label lbStep2Message;
        private System.Windows.Forms.Label lbStep1Message;
        private System.Windows.Forms.Button btClose;
    }
}
