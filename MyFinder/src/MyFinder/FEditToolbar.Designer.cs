using System.Collections.Generic;
using MyFinder.interfaces;
namespace MyFinder
{
	partial class FEditToolbar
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

		#region Code généré par le Concepteur Windows Form

		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FEditToolbar));
			lvCommande = new System.Windows.Forms.ListView();
			columnHeader1 = new System.Windows.Forms.ColumnHeader();
			lvToolbarCommand = new System.Windows.Forms.ListView();
			columnHeader2 = new System.Windows.Forms.ColumnHeader();
			btEditTbAjouter = new System.Windows.Forms.Button();
			btEditTbEnlever = new System.Windows.Forms.Button();
			btEditTbSeparateur = new System.Windows.Forms.Button();
			btEditTbCmd = new System.Windows.Forms.Button();
			btEditTbMonter = new System.Windows.Forms.Button();
			btEditTbDescendre = new System.Windows.Forms.Button();
			panel1 = new System.Windows.Forms.Panel();
			panel3 = new System.Windows.Forms.Panel();
			lbEditTbAideParam = new System.Windows.Forms.Label();
			btCommandeSearch = new System.Windows.Forms.Button();
			tbCommandes = new System.Windows.Forms.TextBox();
			tbParametre = new System.Windows.Forms.TextBox();
			tbInfoBull = new System.Windows.Forms.TextBox();
			tbTitre = new System.Windows.Forms.TextBox();
			lbEditTagCommande = new System.Windows.Forms.Label();
			lbEditTagParametre = new System.Windows.Forms.Label();
			lbEditTagTooltips = new System.Windows.Forms.Label();
			lbEditTagTitre = new System.Windows.Forms.Label();
			panel2 = new System.Windows.Forms.Panel();
			btEditTbAnnuler = new System.Windows.Forms.Button();
			btEditTbValider = new System.Windows.Forms.Button();
			panel1.SuspendLayout();
			panel3.SuspendLayout();
			panel2.SuspendLayout();
			SuspendLayout();
			// 
			// lvCommande
			// 
			lvCommande.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { columnHeader1 });
			lvCommande.Dock = System.Windows.Forms.DockStyle.Left;
			lvCommande.FullRowSelect = true;
			lvCommande.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			lvCommande.HideSelection = false;
			lvCommande.Location = new System.Drawing.Point(0, 0);
			lvCommande.Name = "lvCommande";
			lvCommande.Size = new System.Drawing.Size(189, 428);
			lvCommande.TabIndex = 0;
			lvCommande.UseCompatibleStateImageBehavior = false;
			lvCommande.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			columnHeader1.Width = 120;
			// 
			// lvToolbarCommand
			// 
			lvToolbarCommand.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { columnHeader2 });
			lvToolbarCommand.Dock = System.Windows.Forms.DockStyle.Top;
			lvToolbarCommand.FullRowSelect = true;
			lvToolbarCommand.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			lvToolbarCommand.HideSelection = false;
			lvToolbarCommand.Location = new System.Drawing.Point(0, 0);
			lvToolbarCommand.Name = "lvToolbarCommand";
			lvToolbarCommand.Size = new System.Drawing.Size(295, 273);
			lvToolbarCommand.TabIndex = 3;
			lvToolbarCommand.UseCompatibleStateImageBehavior = false;
			lvToolbarCommand.View = System.Windows.Forms.View.Details;
			lvToolbarCommand.SelectedIndexChanged += lvToolbarCommand_SelectedIndexChanged;
			// 
			// columnHeader2
			// 
			columnHeader2.Width = 150;
			// 
			// btEditTbAjouter
			// 
			btEditTbAjouter.Location = new System.Drawing.Point(195, 48);
			btEditTbAjouter.Name = "btEditTbAjouter";
			btEditTbAjouter.Size = new System.Drawing.Size(80, 28);
			btEditTbAjouter.TabIndex = 4;
			btEditTbAjouter.Text = "Ajouter >";
			btEditTbAjouter.UseVisualStyleBackColor = true;
			btEditTbAjouter.Click += btEditTbAjouter_Click;
			// 
			// btEditTbEnlever
			// 
			btEditTbEnlever.Location = new System.Drawing.Point(195, 82);
			btEditTbEnlever.Name = "btEditTbEnlever";
			btEditTbEnlever.Size = new System.Drawing.Size(80, 28);
			btEditTbEnlever.TabIndex = 5;
			btEditTbEnlever.Text = "< Enlever";
			btEditTbEnlever.UseVisualStyleBackColor = true;
			btEditTbEnlever.Click += btEditTbEnlever_Click;
			// 
			// btEditTbSeparateur
			// 
			btEditTbSeparateur.Location = new System.Drawing.Point(195, 116);
			btEditTbSeparateur.Name = "btEditTbSeparateur";
			btEditTbSeparateur.Size = new System.Drawing.Size(80, 28);
			btEditTbSeparateur.TabIndex = 6;
			btEditTbSeparateur.Text = "Séparateur >";
			btEditTbSeparateur.UseVisualStyleBackColor = true;
			btEditTbSeparateur.Click += btEditTbSeparateur_Click;
			// 
			// btEditTbCmd
			// 
			btEditTbCmd.Location = new System.Drawing.Point(195, 150);
			btEditTbCmd.Name = "btEditTbCmd";
			btEditTbCmd.Size = new System.Drawing.Size(80, 28);
			btEditTbCmd.TabIndex = 7;
			btEditTbCmd.Text = "Commande >";
			btEditTbCmd.UseVisualStyleBackColor = true;
			btEditTbCmd.Click += btEditTbCmd_Click;
			// 
			// btEditTbMonter
			// 
			btEditTbMonter.Location = new System.Drawing.Point(195, 196);
			btEditTbMonter.Name = "btEditTbMonter";
			btEditTbMonter.Size = new System.Drawing.Size(80, 28);
			btEditTbMonter.TabIndex = 8;
			btEditTbMonter.Text = "Monter";
			btEditTbMonter.UseVisualStyleBackColor = true;
			btEditTbMonter.Click += btEditTbMonter_Click;
			// 
			// btEditTbDescendre
			// 
			btEditTbDescendre.Location = new System.Drawing.Point(195, 230);
			btEditTbDescendre.Name = "btEditTbDescendre";
			btEditTbDescendre.Size = new System.Drawing.Size(80, 28);
			btEditTbDescendre.TabIndex = 9;
			btEditTbDescendre.Text = "Descendre";
			btEditTbDescendre.UseVisualStyleBackColor = true;
			btEditTbDescendre.Click += btEditTbDescendre_Click;
			// 
			// panel1
			// 
			panel1.Controls.Add(panel3);
			panel1.Controls.Add(btEditTbDescendre);
			panel1.Controls.Add(lvCommande);
			panel1.Controls.Add(btEditTbMonter);
			panel1.Controls.Add(btEditTbCmd);
			panel1.Controls.Add(btEditTbAjouter);
			panel1.Controls.Add(btEditTbSeparateur);
			panel1.Controls.Add(btEditTbEnlever);
			panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			panel1.Location = new System.Drawing.Point(4, 4);
			panel1.Name = "pnPlugins";
			panel1.Size = new System.Drawing.Size(584, 428);
			panel1.TabIndex = 10;
			// 
			// panel3
			// 
			panel3.Controls.Add(lbEditTbAideParam);
			panel3.Controls.Add(btCommandeSearch);
			panel3.Controls.Add(tbCommandes);
			panel3.Controls.Add(tbParametre);
			panel3.Controls.Add(tbInfoBull);
			panel3.Controls.Add(tbTitre);
			panel3.Controls.Add(lbEditTagCommande);
			panel3.Controls.Add(lbEditTagParametre);
			panel3.Controls.Add(lbEditTagTooltips);
			panel3.Controls.Add(lbEditTagTitre);
			panel3.Controls.Add(lvToolbarCommand);
			panel3.Dock = System.Windows.Forms.DockStyle.Right;
			panel3.Location = new System.Drawing.Point(289, 0);
			panel3.Name = "panel3";
			panel3.Size = new System.Drawing.Size(295, 428);
			panel3.TabIndex = 10;
			// 
			// lbEditTbAideParam
			// 
			lbEditTbAideParam.Location = new System.Drawing.Point(2, 381);
			lbEditTbAideParam.Name = "lbEditTbAideParam";
			lbEditTbAideParam.Size = new System.Drawing.Size(288, 28);
			lbEditTbAideParam.TabIndex = 13;
			lbEditTbAideParam.Text = "%f = les fichiers sélectionnés.\r\n%p = Le chemin de l'onglet actif.";
			// 
			// btCommandeSearch
			// 
			btCommandeSearch.Image = Properties.Resources.loupe;
			btCommandeSearch.Location = new System.Drawing.Point(260, 330);
			btCommandeSearch.Name = "btCommandeSearch";
			btCommandeSearch.Size = new System.Drawing.Size(30, 21);
			btCommandeSearch.TabIndex = 12;
			btCommandeSearch.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			btCommandeSearch.UseVisualStyleBackColor = true;
			btCommandeSearch.Click += btCommandeSearch_Click;
			// 
			// tbCommandes
			// 
			tbCommandes.Location = new System.Drawing.Point(72, 331);
			tbCommandes.Name = "tbCommandes";
			tbCommandes.Size = new System.Drawing.Size(185, 20);
			tbCommandes.TabIndex = 11;
			tbCommandes.Leave += tbCommande_Leave;
			// 
			// tbParametre
			// 
			tbParametre.Location = new System.Drawing.Point(72, 357);
			tbParametre.Name = "tbParametre";
			tbParametre.Size = new System.Drawing.Size(219, 20);
			tbParametre.TabIndex = 10;
			tbParametre.Leave += tbCommande_Leave;
			// 
			// tbInfoBull
			// 
			tbInfoBull.Location = new System.Drawing.Point(72, 305);
			tbInfoBull.Name = "tbInfoBull";
			tbInfoBull.Size = new System.Drawing.Size(219, 20);
			tbInfoBull.TabIndex = 9;
			tbInfoBull.Leave += tbCommande_Leave;
			// 
			// tbTitre
			// 
			tbTitre.Location = new System.Drawing.Point(72, 279);
			tbTitre.Name = "tbTitre";
			tbTitre.Size = new System.Drawing.Size(219, 20);
			tbTitre.TabIndex = 8;
			tbTitre.Leave += tbCommande_Leave;
			// 
			// lbEditTagCommande
			// 
			lbEditTagCommande.AutoSize = true;
			lbEditTagCommande.Location = new System.Drawing.Point(2, 334);
			lbEditTagCommande.Name = "lbEditTagCommande";
			lbEditTagCommande.Size = new System.Drawing.Size(60, 13);
			lbEditTagCommande.TabIndex = 7;
			lbEditTagCommande.Text = "Commande";
			// 
			// lbEditTagParametre
			// 
			lbEditTagParametre.AutoSize = true;
			lbEditTagParametre.Location = new System.Drawing.Point(2, 360);
			lbEditTagParametre.Name = "lbEditTagParametre";
			lbEditTagParametre.Size = new System.Drawing.Size(60, 13);
			lbEditTagParametre.TabIndex = 6;
			lbEditTagParametre.Text = "Paramètres";
			// 
			// lbEditTagTooltips
			// 
			lbEditTagTooltips.AutoSize = true;
			lbEditTagTooltips.Location = new System.Drawing.Point(2, 308);
			lbEditTagTooltips.Name = "lbEditTagTooltips";
			lbEditTagTooltips.Size = new System.Drawing.Size(48, 13);
			lbEditTagTooltips.TabIndex = 5;
			lbEditTagTooltips.Text = "InfoBulle";
			// 
			// lbEditTagTitre
			// 
			lbEditTagTitre.AutoSize = true;
			lbEditTagTitre.Location = new System.Drawing.Point(2, 282);
			lbEditTagTitre.Name = "lbEditTagTitre";
			lbEditTagTitre.Size = new System.Drawing.Size(28, 13);
			lbEditTagTitre.TabIndex = 4;
			lbEditTagTitre.Text = "Titre";
			// 
			// panel2
			// 
			panel2.Controls.Add(btEditTbAnnuler);
			panel2.Controls.Add(btEditTbValider);
			panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			panel2.Location = new System.Drawing.Point(4, 432);
			panel2.Name = "panel2";
			panel2.Size = new System.Drawing.Size(584, 40);
			panel2.TabIndex = 11;
			// 
			// btEditTbAnnuler
			// 
			btEditTbAnnuler.Location = new System.Drawing.Point(8, 6);
			btEditTbAnnuler.Name = "btEditTbAnnuler";
			btEditTbAnnuler.Size = new System.Drawing.Size(80, 28);
			btEditTbAnnuler.TabIndex = 6;
			btEditTbAnnuler.Text = "Annuler";
			btEditTbAnnuler.UseVisualStyleBackColor = true;
			btEditTbAnnuler.Click += btEditTbAnnuler_Click;
			// 
			// btEditTbValider
			// 
			btEditTbValider.Location = new System.Drawing.Point(501, 6);
			btEditTbValider.Name = "btEditTbValider";
			btEditTbValider.Size = new System.Drawing.Size(80, 28);
			btEditTbValider.TabIndex = 5;
			btEditTbValider.Text = "Valider";
			btEditTbValider.UseVisualStyleBackColor = true;
			btEditTbValider.Click += btEditTbValider_Click;
			// 
			// FEditToolbar
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(592, 476);
			Controls.Add(panel1);
			Controls.Add(panel2);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
			Name = "FEditToolbar";
			Padding = new System.Windows.Forms.Padding(4);
			StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			Text = "FEditToolbar";
			panel1.ResumeLayout(false);
			panel3.ResumeLayout(false);
			panel3.PerformLayout();
			panel2.ResumeLayout(false);
			ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.ListView lvCommande;
		private System.Windows.Forms.ListView lvToolbarCommand;
		private System.Windows.Forms.Button btEditTbAjouter;
		private System.Windows.Forms.Button btEditTbEnlever;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.Button btEditTbSeparateur;
		private System.Windows.Forms.Button btEditTbCmd;
		private System.Windows.Forms.Button btEditTbMonter;
		private System.Windows.Forms.Button btEditTbDescendre;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Button btEditTbAnnuler;
		private System.Windows.Forms.Button btEditTbValider;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Label lbEditTagCommande;
		private System.Windows.Forms.Label lbEditTagParametre;
		private System.Windows.Forms.Label lbEditTagTooltips;
		private System.Windows.Forms.Label lbEditTagTitre;
		private System.Windows.Forms.TextBox tbCommandes;
		private System.Windows.Forms.TextBox tbParametre;
		private System.Windows.Forms.TextBox tbInfoBull;
		private System.Windows.Forms.TextBox tbTitre;
		private System.Windows.Forms.Button btCommandeSearch;
		private System.Windows.Forms.Label lbEditTbAideParam;
	}
}
