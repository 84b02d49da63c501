using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MyFinder
{
	public class FFtpConfiguration : Form
	{
		private CParam param;
		private CParamFtp ftp;
		private IContainer components;
		private TextBox tbFtpChemin;
		private TextBox tbFtpPassword;
		private TextBox tbFtpLogin;
		private TextBox tbFtpPort;
		private TextBox tbFtpServeur;
		private TextBox tbFtpNom;
		private Label lbFtpChemin;
		private Label lbFtpPassword;
		private Label lbFtpLogin;
		private Label lbFtpPort;
		private Label lbFtpServeur;
		private Label lbFtpNom;
		private Label label1;
		private RadioButton rbAutAnonyme;
		private RadioButton rbAutNormal;
		private Panel panel1;
		private Panel panel2;
		private Panel panel3;
		private Panel panel4;
		private Button btAnnuler;
		private Button btEnregistrer;
		private Button btAjouter;
		private Panel panel5;
		private Label lbFtpConfigMode;
		private RadioButton rbFtpConfigPassif;
		private RadioButton rbFtpConfigActif;
		private CheckBox ckSsl;

		public FFtpConfiguration(CParam param, CParamFtp ftp)
		{
			this.InitializeComponent();
			this.param = param;
			this.ftp = ftp;
			if (this.ftp != null)
			{
				this.tbFtpNom.Text = this.ftp.nom;
				this.tbFtpPassword.Text = this.ftp.motdepasse;
				this.tbFtpPort.Text = this.ftp.port;
				this.tbFtpServeur.Text = this.ftp.serveur;
				this.tbFtpLogin.Text = this.ftp.login;
				this.ckSsl.Checked = this.ftp.enableSSL;
				this.rbFtpConfigPassif.Checked = this.ftp.modePassif;
				this.tbFtpChemin.Text = this.ftp.path;
				this.btEnregistrer.Visible = true;
			}
			else
			{
				this.btEnregistrer.Visible = false;
			}
			this.param.skin.SkinApply(this);
		}

		private void rbAutAnonyme_CheckedChanged(object sender, EventArgs e)
		{
			this.tbFtpLogin.Enabled = !this.rbAutAnonyme.Checked;
			this.tbFtpPassword.Enabled = !this.rbAutAnonyme.Checked;
		}

		private void rbAutNormal_CheckedChanged(object sender, EventArgs e)
		{
			this.tbFtpLogin.Enabled = this.rbAutNormal.Checked;
			this.tbFtpPassword.Enabled = this.rbAutNormal.Checked;
		}

		private void btAjouter_Click(object sender, EventArgs e)
		{
			CParamFtp ftp = new CParamFtp();
			ftp.nom = this.tbFtpNom.Text;
			ftp.motdepasse = this.rbAutAnonyme.Checked ? "anonymous" : this.tbFtpPassword.Text;
			ftp.port = this.tbFtpPort.Text;
			ftp.serveur = this.tbFtpServeur.Text;
			ftp.login = this.rbAutAnonyme.Checked ? "anonymous" : this.tbFtpLogin.Text;
			ftp.enableSSL = this.ckSsl.Checked;
			ftp.modePassif = this.rbFtpConfigPassif.Checked;
			ftp.path = this.tbFtpChemin.Text;
			this.param.FtpAdd(ftp);
			this.Close();
		}

		private void btEnregistrer_Click(object sender, EventArgs e)
		{
			if (this.ftp != null)
			{
				this.ftp.nom = this.tbFtpNom.Text;
				this.ftp.motdepasse = this.rbAutAnonyme.Checked ? "anonymous" : this.tbFtpPassword.Text;
				this.ftp.port = this.tbFtpPort.Text;
				this.ftp.serveur = this.tbFtpServeur.Text;
				this.ftp.login = this.rbAutAnonyme.Checked ? "anonymous" : this.tbFtpLogin.Text;
				this.ftp.enableSSL = this.ckSsl.Checked;
				this.ftp.modePassif = this.rbFtpConfigPassif.Checked;
				this.ftp.path = this.tbFtpChemin.Text;
				this.param.FtpAdd(this.ftp);
				this.Close();
			}
		}

		private void btAnnuler_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(FFtpConfiguration));
			this.tbFtpChemin = new System.Windows.Forms.TextBox();
			this.tbFtpPassword = new System.Windows.Forms.TextBox();
			this.tbFtpLogin = new System.Windows.Forms.TextBox();
			this.tbFtpPort = new System.Windows.Forms.TextBox();
			this.tbFtpServeur = new System.Windows.Forms.TextBox();
			this.tbFtpNom = new System.Windows.Forms.TextBox();
			this.lbFtpChemin = new System.Windows.Forms.Label();
			this.lbFtpPassword = new System.Windows.Forms.Label();
			this.lbFtpLogin = new System.Windows.Forms.Label();
			this.lbFtpPort = new System.Windows.Forms.Label();
			this.lbFtpServeur = new System.Windows.Forms.Label();
			this.lbFtpNom = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.rbAutAnonyme = new System.Windows.Forms.RadioButton();
			this.rbAutNormal = new System.Windows.Forms.RadioButton();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel5 = new System.Windows.Forms.Panel();
			this.lbFtpConfigMode = new System.Windows.Forms.Label();
			this.rbFtpConfigPassif = new System.Windows.Forms.RadioButton();
			this.rbFtpConfigActif = new System.Windows.Forms.RadioButton();
			this.ckSsl = new System.Windows.Forms.CheckBox();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.panel4 = new System.Windows.Forms.Panel();
			this.btAnnuler = new System.Windows.Forms.Button();
			this.btEnregistrer = new System.Windows.Forms.Button();
			this.btAjouter = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			this.panel5.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel4.SuspendLayout();
			this.SuspendLayout();
			// 
			// tbFtpChemin
			// 
			this.tbFtpChemin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.tbFtpChemin.Location = new System.Drawing.Point(98, 6);
			this.tbFtpChemin.Name = "tbFtpChemin";
			this.tbFtpChemin.Size = new System.Drawing.Size(274, 20);
			this.tbFtpChemin.TabIndex = 0;
			// 
			// tbFtpPassword
			// 
			this.tbFtpPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.tbFtpPassword.Location = new System.Drawing.Point(99, 57);
			this.tbFtpPassword.Name = "tbFtpPassword";
			this.tbFtpPassword.PasswordChar = '*';
			this.tbFtpPassword.Size = new System.Drawing.Size(272, 20);
			this.tbFtpPassword.TabIndex = 3;
			// 
			// tbFtpLogin
			// 
			this.tbFtpLogin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.tbFtpLogin.Location = new System.Drawing.Point(99, 31);
			this.tbFtpLogin.Name = "tbFtpLogin";
			this.tbFtpLogin.Size = new System.Drawing.Size(272, 20);
			this.tbFtpLogin.TabIndex = 2;
			// 
			// tbFtpPort
			// 
			this.tbFtpPort.Location = new System.Drawing.Point(55, 54);
			this.tbFtpPort.Name = "tbFtpPort";
			this.tbFtpPort.Size = new System.Drawing.Size(52, 20);
			this.tbFtpPort.TabIndex = 2;
			this.tbFtpPort.Text = "21";
			// 
			// tbFtpServeur
			// 
			this.tbFtpServeur.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.tbFtpServeur.Location = new System.Drawing.Point(55, 28);
			this.tbFtpServeur.Name = "tbFtpServeur";
			this.tbFtpServeur.Size = new System.Drawing.Size(316, 20);
			this.tbFtpServeur.TabIndex = 1;
			this.tbFtpServeur.Text = "ftp://";
			// 
			// tbFtpNom
			// 
			this.tbFtpNom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.tbFtpNom.Location = new System.Drawing.Point(55, 2);
			this.tbFtpNom.Name = "tbFtpNom";
			this.tbFtpNom.Size = new System.Drawing.Size(316, 20);
			this.tbFtpNom.TabIndex = 0;
			// 
			// lbFtpChemin
			// 
			this.lbFtpChemin.Location = new System.Drawing.Point(3, 9);
			this.lbFtpChemin.Name = "lbFtpChemin";
			this.lbFtpChemin.Size = new System.Drawing.Size(96, 16);
			this.lbFtpChemin.TabIndex = 31;
			this.lbFtpChemin.Text = "Dossier par défaut";
			// 
			// lbFtpPassword
			// 
			this.lbFtpPassword.Location = new System.Drawing.Point(3, 59);
			this.lbFtpPassword.Name = "lbFtpPassword";
			this.lbFtpPassword.Size = new System.Drawing.Size(72, 16);
			this.lbFtpPassword.TabIndex = 30;
			this.lbFtpPassword.Text = "Mot de passe";
			// 
			// lbFtpLogin
			// 
			this.lbFtpLogin.Location = new System.Drawing.Point(3, 34);
			this.lbFtpLogin.Name = "lbFtpLogin";
			this.lbFtpLogin.Size = new System.Drawing.Size(56, 16);
			this.lbFtpLogin.TabIndex = 29;
			this.lbFtpLogin.Text = "Utilisateur";
			// 
			// lbFtpPort
			// 
			this.lbFtpPort.Location = new System.Drawing.Point(3, 55);
			this.lbFtpPort.Name = "lbFtpPort";
			this.lbFtpPort.Size = new System.Drawing.Size(48, 16);
			this.lbFtpPort.TabIndex = 28;
			this.lbFtpPort.Text = "Port";
			this.lbFtpPort.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbFtpServeur
			// 
			this.lbFtpServeur.Location = new System.Drawing.Point(3, 31);
			this.lbFtpServeur.Name = "lbFtpServeur";
			this.lbFtpServeur.Size = new System.Drawing.Size(56, 16);
			this.lbFtpServeur.TabIndex = 27;
			this.lbFtpServeur.Text = "Serveur";
			// 
			// lbFtpNom
			// 
			this.lbFtpNom.Location = new System.Drawing.Point(3, 5);
			this.lbFtpNom.Name = "lbFtpNom";
			this.lbFtpNom.Size = new System.Drawing.Size(56, 16);
			this.lbFtpNom.TabIndex = 26;
			this.lbFtpNom.Text = "Nom";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(3, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(90, 16);
			this.label1.TabIndex = 37;
			this.label1.Text = "Authentification :";
			// 
			// rbAutAnonyme
			// 
			this.rbAutAnonyme.AutoSize = true;
			this.rbAutAnonyme.Location = new System.Drawing.Point(99, 7);
			this.rbAutAnonyme.Name = "rbAutAnonyme";
			this.rbAutAnonyme.Size = new System.Drawing.Size(69, 17);
			this.rbAutAnonyme.TabIndex = 0;
			this.rbAutAnonyme.Text = "Anonyme";
			this.rbAutAnonyme.UseVisualStyleBackColor = true;
			this.rbAutAnonyme.CheckedChanged += new System.EventHandler(this.rbAutAnonyme_CheckedChanged);
			// 
			// rbAutNormal
			// 
			this.rbAutNormal.AutoSize = true;
			this.rbAutNormal.Checked = true;
			this.rbAutNormal.Location = new System.Drawing.Point(174, 7);
			this.rbAutNormal.Name = "rbAutNormal";
			this.rbAutNormal.Size = new System.Drawing.Size(58, 17);
			this.rbAutNormal.TabIndex = 1;
			this.rbAutNormal.TabStop = true;
			this.rbAutNormal.Text = "Normal";
			this.rbAutNormal.UseVisualStyleBackColor = true;
			this.rbAutNormal.CheckedChanged += new System.EventHandler(this.rbAutNormal_CheckedChanged);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.panel5);
			this.panel1.Controls.Add(this.ckSsl);
			this.panel1.Controls.Add(this.tbFtpNom);
			this.panel1.Controls.Add(this.lbFtpNom);
			this.panel1.Controls.Add(this.tbFtpServeur);
			this.panel1.Controls.Add(this.tbFtpPort);
			this.panel1.Controls.Add(this.lbFtpServeur);
			this.panel1.Controls.Add(this.lbFtpPort);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(4, 4);
			this.panel1.Name = "pnPlugins";
			this.panel1.Size = new System.Drawing.Size(374, 77);
			this.panel1.TabIndex = 40;
			// 
			// panel5
			// 
			this.panel5.Controls.Add(this.lbFtpConfigMode);
			this.panel5.Controls.Add(this.rbFtpConfigPassif);
			this.panel5.Controls.Add(this.rbFtpConfigActif);
			this.panel5.Location = new System.Drawing.Point(174, 51);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(196, 25);
			this.panel5.TabIndex = 30;
			// 
			// lbFtpConfigMode
			// 
			this.lbFtpConfigMode.Location = new System.Drawing.Point(3, 4);
			this.lbFtpConfigMode.Name = "lbFtpConfigMode";
			this.lbFtpConfigMode.Size = new System.Drawing.Size(48, 16);
			this.lbFtpConfigMode.TabIndex = 29;
			this.lbFtpConfigMode.Text = "Mode :";
			this.lbFtpConfigMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// rbFtpConfigPassif
			// 
			this.rbFtpConfigPassif.AutoSize = true;
			this.rbFtpConfigPassif.Location = new System.Drawing.Point(58, 3);
			this.rbFtpConfigPassif.Name = "rbFtpConfigPassif";
			this.rbFtpConfigPassif.Size = new System.Drawing.Size(53, 17);
			this.rbFtpConfigPassif.TabIndex = 2;
			this.rbFtpConfigPassif.Text = "Passif";
			this.rbFtpConfigPassif.UseVisualStyleBackColor = true;
			// 
			// rbFtpConfigActif
			// 
			this.rbFtpConfigActif.AutoSize = true;
			this.rbFtpConfigActif.Checked = true;
			this.rbFtpConfigActif.Location = new System.Drawing.Point(129, 3);
			this.rbFtpConfigActif.Name = "rbFtpConfigActif";
			this.rbFtpConfigActif.Size = new System.Drawing.Size(46, 17);
			this.rbFtpConfigActif.TabIndex = 3;
			this.rbFtpConfigActif.TabStop = true;
			this.rbFtpConfigActif.Text = "Actif";
			this.rbFtpConfigActif.UseVisualStyleBackColor = true;
			// 
			// ckSsl
			// 
			this.ckSsl.AutoSize = true;
			this.ckSsl.Location = new System.Drawing.Point(118, 56);
			this.ckSsl.Name = "ckSsl";
			this.ckSsl.Size = new System.Drawing.Size(46, 17);
			this.ckSsl.TabIndex = 29;
			this.ckSsl.Text = "SSL";
			this.ckSsl.UseVisualStyleBackColor = true;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.label1);
			this.panel2.Controls.Add(this.rbAutAnonyme);
			this.panel2.Controls.Add(this.rbAutNormal);
			this.panel2.Controls.Add(this.tbFtpPassword);
			this.panel2.Controls.Add(this.lbFtpLogin);
			this.panel2.Controls.Add(this.tbFtpLogin);
			this.panel2.Controls.Add(this.lbFtpPassword);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(4, 81);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(374, 82);
			this.panel2.TabIndex = 41;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.tbFtpChemin);
			this.panel3.Controls.Add(this.lbFtpChemin);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel3.Location = new System.Drawing.Point(4, 163);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(374, 31);
			this.panel3.TabIndex = 42;
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.btAnnuler);
			this.panel4.Controls.Add(this.btEnregistrer);
			this.panel4.Controls.Add(this.btAjouter);
			this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel4.Location = new System.Drawing.Point(4, 194);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(374, 40);
			this.panel4.TabIndex = 43;
			// 
			// btAnnuler
			// 
			this.btAnnuler.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btAnnuler.Location = new System.Drawing.Point(3, 6);
			this.btAnnuler.Name = "btAnnuler";
			this.btAnnuler.Size = new System.Drawing.Size(72, 28);
			this.btAnnuler.TabIndex = 2;
			this.btAnnuler.Text = "Annuler";
			this.btAnnuler.UseVisualStyleBackColor = true;
			this.btAnnuler.Click += new System.EventHandler(this.btAnnuler_Click);
			// 
			// btEnregistrer
			// 
			this.btEnregistrer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btEnregistrer.Location = new System.Drawing.Point(298, 6);
			this.btEnregistrer.Name = "btEnregistrer";
			this.btEnregistrer.Size = new System.Drawing.Size(72, 28);
			this.btEnregistrer.TabIndex = 1;
			this.btEnregistrer.Text = "Enregistrer";
			this.btEnregistrer.UseVisualStyleBackColor = true;
			this.btEnregistrer.Click += new System.EventHandler(this.btEnregistrer_Click);
			// 
			// btAjouter
			// 
			this.btAjouter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btAjouter.Location = new System.Drawing.Point(220, 6);
			this.btAjouter.Name = "btAjouter";
			this.btAjouter.Size = new System.Drawing.Size(72, 28);
			this.btAjouter.TabIndex = 0;
			this.btAjouter.Text = "Ajouter";
			this.btAjouter.UseVisualStyleBackColor = true;
			this.btAjouter.Click += new System.EventHandler(this.btAjouter_Click);
			// 
			// FFtpConfiguration
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(382, 237);
			this.Controls.Add(this.panel4);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FFtpConfiguration";
			this.Padding = new System.Windows.Forms.Padding(4);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Ftp Configuration";
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel5.ResumeLayout(false);
			this.panel5.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			this.panel4.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
