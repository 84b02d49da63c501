/*
 * Edits the tab favourites held in param.lTabFav, which are grouped by name. LoadData lists each
 * group name once, and selecting a group fills lvChemin with that group's entries, each tagged
 * with its index in param.lTabFav. The context menu and the checkbox change entries in place: each
 * handler reads an entry by index, edits it and writes it back. Only btValider calls param.Save,
 * but every change is already in param as soon as it is made.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MyFinder;
using Microsoft.Win32;

namespace MyFinder
{
	public class FFavorisTab : System.Windows.Forms.Form
	{
		/// <summary>
		/// Shared settings object; every handler reads and writes its lTabFav directly.
		/// </summary>
		private CParam param;
		private List<CParam.TTabFav> lTempTabFav = new List<CParam.TTabFav>();
		private System.Windows.Forms.FolderBrowserDialog fbd;
		private System.ComponentModel.IContainer components;
        private GroupBox groupBox1;
        private Panel panel1;
        private Button btValider;
        private ListView lvGroupe;
        private ColumnHeader columnHeader1;
        private ListView lvChemin;
        private ColumnHeader columnHeader2;
        private ImageList imageList1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem miOpenLeft;
        private ToolStripMenuItem miOpenRight;
        private ToolStripMenuItem miOpenActive;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem miOpenUnique;
        private CheckBox ckFermerAutres;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem miAjouterDossier;
        private ToolStripMenuItem miSupprimerDossier;

		public FFavorisTab(CParam param)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Must follow InitializeComponent, because LoadData uses the controls it creates.
			this.param = param;
			LoadData();
		}

		private void LoadData()
		{
			// Setting Checked raises ckFermerAutres_CheckedChanged, but no group is selected yet,
			// so that handler changes nothing.
			ckFermerAutres.Checked = ckFermerAutres.Enabled = false;
			lvChemin.Items.Clear();
			lvGroupe.Items.Clear();

			// Names already listed; IndexOf is case-sensitive, so "Work" and "work" become two
			// groups, yet selecting either shows the entries of both, because the match below
			// ignores case.
			List<string> l = new List<string>();
			foreach (CParam.TTabFav onglet in param.lTabFav)
			{
				if (l.IndexOf(onglet.nomGroupe) < 0)
				{
					lvGroupe.Items.Add(onglet.nomGroupe);
					l.Add(onglet.nomGroupe);
				}
			}

			// Raises SelectedIndexChanged, which fills lvChemin.
			if (lvGroupe.Items.Count > 0)
				lvGroupe.Items[0].Selected = true;
		}

		private void SaveData()
		{
			param.Save("");
		}

		private void lvGroupe_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			lvChemin.Items.Clear();
			// Also fires with no selection while the selection moves from one group to another,
			// which goes through the else branch first.
			if (lvGroupe.SelectedItems.Count == 1)
			{
				ckFermerAutres.Enabled = true;
				string nomGroupe = lvGroupe.SelectedItems[0].Text;

				int i = 0;
				while (i < param.lTabFav.Count)
				{
					CParam.TTabFav onglet = param.lTabFav[i];
					if (string.Compare(onglet.nomGroupe, nomGroupe, true) == 0)
					{
						// Runs once per matching entry, so the checkbox ends on the last entry's
						// flag; each assignment also raises ckFermerAutres_CheckedChanged.
						ckFermerAutres.Checked = onglet.fermeAutre;
						// Fallback for a position value not handled by the switch.
						int img = 1;
						switch (onglet.position)
						{
							// Image indices follow imageList1: 0 left, 1 active panel, 2 right.
							case CParam.EnumPosition.Aucun:	img = 1; break;
							case CParam.EnumPosition.Droite: img = 2; break;
							case CParam.EnumPosition.Gauche: img = 0; break;
						}

						ListViewItem item = lvChemin.Items.Add(onglet.chemin, img);
						item.ToolTipText = onglet.chemin;
						// The Tag holds the index in param.lTabFav, not in lvChemin, which is why
						// i counts every entry, matching or not.
						item.Tag = i;
					}
					i++;
				}
			}
			else
			{
				// Checked is assigned before Enabled; its CheckedChanged finds no selected group
				// and so changes nothing.
				ckFermerAutres.Enabled = ckFermerAutres.Checked = false;
			}
		}

		private void btAnnuler_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Edits are applied to param.lTabFav as they are made; this only persists them.
		/// </summary>
		private void btValider_Click(object sender, System.EventArgs e)
		{
			SaveData();
			Close();
		}

		private void miOpenPanel_Click(object sender, EventArgs e)
		{
			if (lvChemin.SelectedItems.Count != 1) return;
			// Index into param.lTabFav, as set in lvGroupe_SelectedIndexChanged or
			// miAjouterDossier_Click.
			int numFav = (int)lvChemin.SelectedItems[0].Tag;
			CParam.TTabFav item = param.lTabFav[numFav];
			ToolStripDropDownItem ddi = (ToolStripDropDownItem)sender;
			// The tags "gauche", "droite" and "aucun" are set on the three menu items in
			// InitializeComponent; any other tag leaves the entry unchanged but still written
			// back.
			string s = Convert.ToString(ddi.Tag);
			switch (s)
			{
				case "gauche":
					item.position = CParam.EnumPosition.Gauche;
					lvChemin.SelectedItems[0].ImageIndex = 0;
				break;
				case "droite":
					item.position = CParam.EnumPosition.Droite;
					lvChemin.SelectedItems[0].ImageIndex = 2;
				break;
				case "aucun":
					item.position = CParam.EnumPosition.Aucun;
					lvChemin.SelectedItems[0].ImageIndex = 1;
				break;
			}
			// Writes the changed entry back at its index, so the change reaches param.lTabFav
			// whether the item read above is a copy or not.
			param.lTabFav[numFav] = item;
		}

		private void miOpenUnique_Click(object sender, EventArgs e)
		{
			if (lvChemin.SelectedItems.Count != 1) return;
			int numFav = (int)lvChemin.SelectedItems[0].Tag;
			CParam.TTabFav item = param.lTabFav[numFav];
			// The check image for this flag is refreshed the next time contextMenuStrip1_Opening
			// runs.
			item.unique = !item.unique;
			param.lTabFav[numFav] = item;
		}

		/// <summary>
		/// Setting Checked in lvGroupe_SelectedIndexChanged also raises this, so the flag of the
		/// last entry shown is copied to every entry of the group.
		/// </summary>
		private void ckFermerAutres_CheckedChanged(object sender, EventArgs e)
		{
			// lvGroupe.MultiSelect is false, so this loop covers at most one group.
			foreach (ListViewItem item in lvGroupe.SelectedItems)
			{
				string nomGroupe = item.Text;
				for (int i = 0; i < param.lTabFav.Count; i++)
				{
					CParam.TTabFav onglet = param.lTabFav[i];
					if (string.Compare(onglet.nomGroupe, nomGroupe, true) == 0)
					{
						onglet.fermeAutre = ckFermerAutres.Checked;
						param.lTabFav[i] = onglet;
					}
				}
			}
		}

		private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
		{
			// Only miOpenActive is disabled here; the other path items stay enabled but their
			// handlers return early without a single selected path.
			if (lvChemin.SelectedItems.Count != 1)
			{
				miOpenActive.Enabled = false;;
				return;
			}
            miOpenActive.Enabled = true;
            int numFav = (int)lvChemin.SelectedItems[0].Tag;
            CParam.TTabFav item = param.lTabFav[numFav];
            // Shown as an image because the item's Checked state is not used.
            miOpenUnique.Image = item.unique ? Properties.Resources.coche : null;
		}

		private void miAjouterDossier_Click(object sender, EventArgs e)
		{
			// The new entry takes its group name from this selection, so a group must be chosen.
			if (lvGroupe.SelectedItems.Count != 1) return;

			// Created once and reused, so the dialog keeps the last chosen folder.
			if (fbd == null)
			{
				fbd = new FolderBrowserDialog();
				fbd.ShowNewFolderButton = true;
			}
			if (fbd.ShowDialog() == DialogResult.OK)
			{
				string nomGroupe = lvGroupe.SelectedItems[0].Text;
				// A new folder opens in the active panel and takes the group's current
				// close-others setting.
				CParam.TTabFav item = new CParam.TTabFav(nomGroupe, fbd.SelectedPath, CParam.EnumPosition.Aucun, false, ckFermerAutres.Checked, CFileList.TOnglet.Disque);
				param.lTabFav.Add(item);
				ListViewItem li = lvChemin.Items.Add(item.chemin, 1);
				// The Tag must be the entry's position in param.lTabFav, since the other handlers
				// index the list with it.
				li.Tag = param.lTabFav.IndexOf(item);
				li.ToolTipText = item.chemin;
			}
		}

		private void miSupprimerDossier_Click(object sender, EventArgs e)
		{
			// lvChemin.MultiSelect is false, so this runs at most once; for example, with Tags 2,
			// 5 and 7, removing 5 turns 7 into 6 and leaves 2 unchanged.
			while (lvChemin.SelectedItems.Count > 0)
			{
				int numFav = (int)lvChemin.SelectedItems[0].Tag;
				// RemoveAt shifts every later entry down by one, so Tags above numFav drop by one
				// to stay equal to their list index.
				param.lTabFav.RemoveAt(numFav);
				// The item is removed before the renumbering, so the loop below does not touch its
				// Tag.
				lvChemin.SelectedItems[0].Remove();
				foreach (ListViewItem li in lvChemin.Items)
					if ((int)li.Tag > numFav) li.Tag = (int)li.Tag - 1;
			}
		}



		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// components owns contextMenuStrip1 and imageList1, which InitializeComponent
				// creates with it.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FFavorisTab));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.ckFermerAutres = new System.Windows.Forms.CheckBox();
			this.lvChemin = new System.Windows.Forms.ListView();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miOpenLeft = new System.Windows.Forms.ToolStripMenuItem();
			this.miOpenRight = new System.Windows.Forms.ToolStripMenuItem();
			this.miOpenActive = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.miOpenUnique = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.miAjouterDossier = new System.Windows.Forms.ToolStripMenuItem();
			this.miSupprimerDossier = new System.Windows.Forms.ToolStripMenuItem();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.lvGroupe = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.panel1 = new System.Windows.Forms.Panel();
			this.btValider = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.contextMenuStrip1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.ckFermerAutres);
			this.groupBox1.Controls.Add(this.lvChemin);
			this.groupBox1.Controls.Add(this.lvGroupe);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(4, 4);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(531, 222);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// ckFermerAutres
			// 
			this.ckFermerAutres.Location = new System.Drawing.Point(10, 196);
			this.ckFermerAutres.Name = "ckFermerAutres";
			this.ckFermerAutres.Size = new System.Drawing.Size(318, 21);
			this.ckFermerAutres.TabIndex = 2;
			this.ckFermerAutres.Text = "Fermer les autres onglets avant d\'ouvrir ce favoris";
			this.ckFermerAutres.UseVisualStyleBackColor = true;
			this.ckFermerAutres.CheckedChanged += new System.EventHandler(this.ckFermerAutres_CheckedChanged);
			// 
			// lvChemin
			// 
			this.lvChemin.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2});
			this.lvChemin.ContextMenuStrip = this.contextMenuStrip1;
			this.lvChemin.FullRowSelect = true;
			this.lvChemin.GridLines = true;
			this.lvChemin.Location = new System.Drawing.Point(192, 16);
			this.lvChemin.MultiSelect = false;
			this.lvChemin.Name = "lvChemin";
			this.lvChemin.ShowItemToolTips = true;
			this.lvChemin.Size = new System.Drawing.Size(333, 176);
			this.lvChemin.SmallImageList = this.imageList1;
			this.lvChemin.TabIndex = 1;
			this.lvChemin.UseCompatibleStateImageBehavior = false;
			this.lvChemin.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Chemins";
			this.columnHeader2.Width = 222;
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miOpenLeft,
            this.miOpenRight,
            this.miOpenActive,
            this.toolStripSeparator1,
            this.miOpenUnique,
            this.toolStripSeparator2,
            this.miAjouterDossier,
            this.miSupprimerDossier});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(330, 148);
			this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
			// 
			// miOpenLeft
			// 
			this.miOpenLeft.Image = global::MyFinder.Properties.Resources.positionGauche;
			this.miOpenLeft.Name = "miOpenLeft";
			this.miOpenLeft.Size = new System.Drawing.Size(329, 22);
			this.miOpenLeft.Tag = "gauche";
			this.miOpenLeft.Text = "Toujours ouvrir à gauche";
			this.miOpenLeft.Click += new System.EventHandler(this.miOpenPanel_Click);
			// 
			// miOpenRight
			// 
			this.miOpenRight.Image = global::MyFinder.Properties.Resources.positionDroite;
			this.miOpenRight.Name = "miOpenRight";
			this.miOpenRight.Size = new System.Drawing.Size(329, 22);
			this.miOpenRight.Tag = "droite";
			this.miOpenRight.Text = "Toujours ouvrir à droite";
			this.miOpenRight.Click += new System.EventHandler(this.miOpenPanel_Click);
			// 
			// miOpenActive
			// 
			this.miOpenActive.Image = global::MyFinder.Properties.Resources.positionAucun;
			this.miOpenActive.Name = "miOpenActive";
			this.miOpenActive.Size = new System.Drawing.Size(329, 22);
			this.miOpenActive.Tag = "aucun";
			this.miOpenActive.Text = "Toujours ouvrir dans le panneau actif";
			this.miOpenActive.Click += new System.EventHandler(this.miOpenPanel_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(326, 6);
			// 
			// miOpenUnique
			// 
			this.miOpenUnique.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.miOpenUnique.Name = "miOpenUnique";
			this.miOpenUnique.Size = new System.Drawing.Size(329, 22);
			this.miOpenUnique.Text = "Ne pas ouvrir l\'onglet si un autre onglet existe déjà";
			this.miOpenUnique.Click += new System.EventHandler(this.miOpenUnique_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(326, 6);
			// 
			// miAjouterDossier
			// 
			this.miAjouterDossier.Image = global::MyFinder.Properties.Resources.etire;
			this.miAjouterDossier.Name = "miAjouterDossier";
			this.miAjouterDossier.Size = new System.Drawing.Size(329, 22);
			this.miAjouterDossier.Text = "Ajouter un dossier";
			this.miAjouterDossier.Click += new System.EventHandler(this.miAjouterDossier_Click);
			// 
			// miSupprimerDossier
			// 
			this.miSupprimerDossier.Image = global::MyFinder.Properties.Resources.annuler;
			this.miSupprimerDossier.Name = "miSupprimerDossier";
			this.miSupprimerDossier.Size = new System.Drawing.Size(329, 22);
			this.miSupprimerDossier.Text = "Supprimer le dossier";
			this.miSupprimerDossier.Click += new System.EventHandler(this.miSupprimerDossier_Click);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "positionGauche.png");
			this.imageList1.Images.SetKeyName(1, "positionAucun.png");
			this.imageList1.Images.SetKeyName(2, "positionDroite.png");
			this.imageList1.Images.SetKeyName(3, "InsertTabControlHS.png");
			// 
			// lvGroupe
			// 
			this.lvGroupe.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
			this.lvGroupe.FullRowSelect = true;
			this.lvGroupe.GridLines = true;
			this.lvGroupe.Location = new System.Drawing.Point(6, 16);
			this.lvGroupe.MultiSelect = false;
			this.lvGroupe.Name = "lvGroupe";
			this.lvGroupe.Size = new System.Drawing.Size(180, 176);
			this.lvGroupe.TabIndex = 0;
			this.lvGroupe.UseCompatibleStateImageBehavior = false;
			this.lvGroupe.View = System.Windows.Forms.View.Details;
			this.lvGroupe.SelectedIndexChanged += new System.EventHandler(this.lvGroupe_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Groupes";
			this.columnHeader1.Width = 169;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.btValider);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(4, 226);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(531, 36);
			this.panel1.TabIndex = 1;
			// 
			// btValider
			// 
			this.btValider.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btValider.Image = global::MyFinder.Properties.Resources.saveHS;
			this.btValider.Location = new System.Drawing.Point(447, 4);
			this.btValider.Name = "btValider";
			this.btValider.Size = new System.Drawing.Size(80, 27);
			this.btValider.TabIndex = 0;
			this.btValider.Text = "Valider";
			this.btValider.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btValider.UseVisualStyleBackColor = true;
			this.btValider.Click += new System.EventHandler(this.btValider_Click);
			// 
			// FFavorisTab
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(539, 266);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "FFavorisTab";
			this.Padding = new System.Windows.Forms.Padding(4);
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Groupe d\'onglets";
			this.groupBox1.ResumeLayout(false);
			this.contextMenuStrip1.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
