/*
 * Edits a user's list of favorites, each a display name paired with a folder path, in a dialog
 * that works on a copy and saves only on demand. The constructor copies the pairs from param into
 * the list view, and that list view then holds the working state. Selecting a row loads its name
 * and path into the two text boxes, and typing in either box writes both values back to the
 * selected row. The move buttons reorder rows with wrap-around, and the delete button removes a
 * row. Valider replaces param's favorites with the rows in their current order, and Annuler
 * discards every change.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.IO;
using Shell32;

namespace MyFinder
{
	public class FFavorisOrganise : System.Windows.Forms.Form
	{
		/// <summary>
		/// Settings object that LoadList reads from and that only btValider_Click writes back to.
		/// </summary>
		private CParam param;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ListView lvFavoris;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button btValider;
		private System.Windows.Forms.TextBox tbNom;
		private System.Windows.Forms.TextBox tbChemin;
		private System.Windows.Forms.Button btParcourir;
		private System.Windows.Forms.Button btSupprimer;
		private System.Windows.Forms.Button btDescendre;
		private System.Windows.Forms.Button btMonter;
		private System.Windows.Forms.Label lbNom;
		private System.Windows.Forms.Label lbChemin;
        private Button btAnnuler;	

		public FFavorisOrganise(CParam param)
		{
			//
			// Requis pour la prise en charge du Concepteur Windows Forms
			//
			InitializeComponent();

            // param must be assigned before LoadList runs, because LoadList reads its favorites
            // lists.
            this.param = param;
            LoadList(); 

		}


		#region Code g閚閞?par le Concepteur Windows Form
		
		private void LoadList()
		{
            // Detached while filling so the list is complete before the first selection loads the
            // text boxes.
            lvFavoris.SelectedIndexChanged -= new EventHandler(lvFavoris_SelectedIndexChanged);

			// Assumes _lFav and _lFavPath are parallel lists of equal length.
			for (int i = 0; i < param._lFav.Count; i++)
			{
				// Column 0 holds the name and SubItems[1] holds the path; every handler below
				// reads and writes these two positions.
				ListViewItem item = new ListViewItem(param._lFav[i].ToString());
				item.SubItems.Add(param._lFavPath[i].ToString());
				lvFavoris.Items.Add(item);
			}

            // Reattached before selecting item 0 so that this selection fills tbNom and tbChemin.
            lvFavoris.SelectedIndexChanged += new EventHandler(lvFavoris_SelectedIndexChanged);

			if(lvFavoris.Items.Count > 0)
			{
				// Because MultiSelect is off, this single selection raises SelectedIndexChanged
				// once.
				lvFavoris.Items[0].Selected = true;
			}

		}

		private void btMonter_Click(object sender, System.EventArgs e)
		{
			if(lvFavoris.SelectedItems.Count > 0)
			{
				// MultiSelect is off, so at most one item is selected.
				int index = lvFavoris.SelectedItems[0].Index;
				if(index > 0)
				{
					-- index;
				}
				else
				{
					// The top item wraps to the bottom. The index is taken before removal: with 3
					// items, index 2 leaves 2 items after removing, so Insert(2) appends.
					index = lvFavoris.Items.Count - 1;
				}
				ListViewItem item = lvFavoris.SelectedItems[0];
				// The item is removed and then reinserted at the target position, keeping both of
				// its texts.
				lvFavoris.Items.Remove(item);
				lvFavoris.Items.Insert(index, item);
				// Reselecting the item keeps it as the row the text boxes edit, so repeated clicks
				// keep moving the same favorite.
				item.Selected = true;
			}
		}

		private void btDescendre_Click(object sender, System.EventArgs e)
		{
			if(lvFavoris.SelectedItems.Count > 0)
			{
				int index = lvFavoris.SelectedItems[0].Index;
				if(index < lvFavoris.Items.Count - 1)
				{
					++ index;
				}
				else
				{
					// The bottom item wraps to the top.
					index = 0;
				}
				ListViewItem item = lvFavoris.SelectedItems[0];
				lvFavoris.Items.Remove(item);
				// With 3 items, index 1 becomes 2; after the removal 2 items remain, so Insert(2)
				// appends the item at the end.
				lvFavoris.Items.Insert(index, item);
				item.Selected = true;
			}
		}

		private void btParcourir_Click(object sender, System.EventArgs e)
		{
			FolderBrowserDialog fd = new FolderBrowserDialog();
			if(fd.ShowDialog() == DialogResult.OK)
			{
				// This also fires tbNom_TextChanged, which stores the path in the selected item.
				tbChemin.Text = fd.SelectedPath;							
			}
			fd.Dispose();
		}

		private void btSupprimer_Click(object sender, System.EventArgs e)
		{
			// With no selection, the click does nothing.
			if(lvFavoris.SelectedItems.Count == 1)
			{
				lvFavoris.SelectedItems[0].Remove();
			}
		}

		private void lvFavoris_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(lvFavoris.SelectedItems.Count == 1)
			{
                // Both boxes share one handler that writes name and path together. If it stayed
                // attached, setting tbNom first would copy the previous item's path onto the newly
                // selected one.
                tbChemin.TextChanged -= new EventHandler(tbNom_TextChanged);
                tbNom.TextChanged -= new EventHandler(tbNom_TextChanged);

				// The handlers are detached, so these assignments change only the boxes and not
				// the item.
				tbNom.Text = lvFavoris.SelectedItems[0].Text;
				tbChemin.Text = lvFavoris.SelectedItems[0].SubItems[1].Text;

                tbChemin.TextChanged += new EventHandler(tbNom_TextChanged);
                tbNom.TextChanged += new EventHandler(tbNom_TextChanged);
			}
		}

		/// <summary>
		/// Edits live only in the list until here, and the list order becomes the saved order.
		/// Cancel closes without touching param.
		/// </summary>
		private void btValider_Click(object sender, System.EventArgs e)
		{
			// ranger la liste des favoris dans paramstr
			param.FavorisClear();
			// FavorisClear runs first, so an empty list leaves param with no favorites at all.
			string txt, path;

			foreach(ListViewItem item in lvFavoris.Items)
			{
                txt = item.Text;							// affichage
                path = item.SubItems[1].Text;				// Path

                // Pairs are added in the list view's display order, one per row.
                param.FavorisAdd(txt, path);			// ajout de la paire Nom/Path
			}

            Close();
		}

		private void btAnnuler_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Serves both text boxes. With no selection, edits are kept nowhere.
		/// </summary>
		private void tbNom_TextChanged(object sender, System.EventArgs e)
		{
			if(lvFavoris.SelectedItems.Count == 1)
			{
				lvFavoris.SelectedItems[0].Text = tbNom.Text;
				// Both fields are written on every change to either box, so editing the name also
				// rewrites the path from tbChemin's current text.
				lvFavoris.SelectedItems[0].SubItems[1].Text = tbChemin.Text;				
			}
		}

		/// <summary>
		/// Nettoyage des ressources utilis閑s.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer-owned components are released only on an explicit Dispose, not during
			// finalization.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// M閠hode requis pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette m閠hode avec l'脙漏diteur de code.
		/// </summary>
		private void InitializeComponent()
		{
            this.lvFavoris = new System.Windows.Forms.ListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btAnnuler = new System.Windows.Forms.Button();
            this.btValider = new System.Windows.Forms.Button();
            this.tbNom = new System.Windows.Forms.TextBox();
            this.tbChemin = new System.Windows.Forms.TextBox();
            this.btParcourir = new System.Windows.Forms.Button();
            this.btSupprimer = new System.Windows.Forms.Button();
            this.btDescendre = new System.Windows.Forms.Button();
            this.btMonter = new System.Windows.Forms.Button();
            this.lbNom = new System.Windows.Forms.Label();
            this.lbChemin = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvFavoris
            // 
            this.lvFavoris.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvFavoris.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2,
            this.columnHeader1});
            this.lvFavoris.FullRowSelect = true;
            this.lvFavoris.GridLines = true;
            this.lvFavoris.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvFavoris.HideSelection = false;
            this.lvFavoris.Location = new System.Drawing.Point(4, 4);
            this.lvFavoris.MultiSelect = false;
            this.lvFavoris.Name = "lvFavoris";
            this.lvFavoris.ShowItemToolTips = true;
            this.lvFavoris.Size = new System.Drawing.Size(444, 213);
            this.lvFavoris.TabIndex = 2;
            this.lvFavoris.UseCompatibleStateImageBehavior = false;
            this.lvFavoris.View = System.Windows.Forms.View.Details;
            this.lvFavoris.SelectedIndexChanged += new System.EventHandler(this.lvFavoris_SelectedIndexChanged);
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Favoris";
            this.columnHeader2.Width = 142;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Chemin";
            this.columnHeader1.Width = 287;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btAnnuler);
            this.panel1.Controls.Add(this.btValider);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 270);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(454, 36);
            this.panel1.TabIndex = 3;
            // 
            // btAnnuler
            // 
            this.btAnnuler.Image = global::MyFinder.Properties.Resources.Edit_UndoHS;
            this.btAnnuler.Location = new System.Drawing.Point(4, 4);
            this.btAnnuler.Name = "btAnnuler";
            this.btAnnuler.Size = new System.Drawing.Size(80, 27);
            this.btAnnuler.TabIndex = 1;
            this.btAnnuler.Text = "Annuler";
            this.btAnnuler.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btAnnuler.UseVisualStyleBackColor = true;
            this.btAnnuler.Click += new System.EventHandler(this.btAnnuler_Click);
            // 
            // btValider
            // 
            this.btValider.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btValider.Image = global::MyFinder.Properties.Resources.saveHS;
            this.btValider.Location = new System.Drawing.Point(370, 4);
            this.btValider.Name = "btValider";
            this.btValider.Size = new System.Drawing.Size(80, 27);
            this.btValider.TabIndex = 0;
            this.btValider.Text = "Valider";
            this.btValider.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btValider.UseVisualStyleBackColor = true;
            this.btValider.Click += new System.EventHandler(this.btValider_Click);
            // 
            // tbNom
            // 
            this.tbNom.Location = new System.Drawing.Point(52, 224);
            this.tbNom.Name = "tbNom";
            this.tbNom.Size = new System.Drawing.Size(300, 20);
            this.tbNom.TabIndex = 4;
            this.tbNom.TextChanged += new System.EventHandler(this.tbNom_TextChanged);
            // 
            // tbChemin
            // 
            this.tbChemin.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.tbChemin.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.tbChemin.Location = new System.Drawing.Point(52, 248);
            this.tbChemin.Name = "tbChemin";
            this.tbChemin.Size = new System.Drawing.Size(300, 20);
            this.tbChemin.TabIndex = 5;
            this.tbChemin.TextChanged += new System.EventHandler(this.tbNom_TextChanged);
            // 
            // btParcourir
            // 
            this.btParcourir.Image = global::MyFinder.Properties.Resources.loupe;
            this.btParcourir.Location = new System.Drawing.Point(356, 244);
            this.btParcourir.Name = "btParcourir";
            this.btParcourir.Size = new System.Drawing.Size(44, 23);
            this.btParcourir.TabIndex = 6;
            this.btParcourir.UseVisualStyleBackColor = true;
            this.btParcourir.Click += new System.EventHandler(this.btParcourir_Click);
            // 
            // btSupprimer
            // 
            this.btSupprimer.Image = global::MyFinder.Properties.Resources.annuler;
            this.btSupprimer.Location = new System.Drawing.Point(404, 244);
            this.btSupprimer.Name = "btSupprimer";
            this.btSupprimer.Size = new System.Drawing.Size(44, 23);
            this.btSupprimer.TabIndex = 7;
            this.btSupprimer.UseVisualStyleBackColor = true;
            this.btSupprimer.Click += new System.EventHandler(this.btSupprimer_Click);
            // 
            // btDescendre
            // 
            this.btDescendre.Image = global::MyFinder.menuIcon.FillDownHS;
            this.btDescendre.Location = new System.Drawing.Point(404, 220);
            this.btDescendre.Name = "btDescendre";
            this.btDescendre.Size = new System.Drawing.Size(44, 23);
            this.btDescendre.TabIndex = 8;
            this.btDescendre.UseVisualStyleBackColor = true;
            this.btDescendre.Click += new System.EventHandler(this.btDescendre_Click);
            // 
            // btMonter
            // 
            this.btMonter.Image = global::MyFinder.menuIcon.FillUpHS;
            this.btMonter.Location = new System.Drawing.Point(356, 220);
            this.btMonter.Name = "btMonter";
            this.btMonter.Size = new System.Drawing.Size(44, 23);
            this.btMonter.TabIndex = 9;
            this.btMonter.UseVisualStyleBackColor = true;
            this.btMonter.Click += new System.EventHandler(this.btMonter_Click);
            // 
            // lbNom
            // 
            this.lbNom.AutoSize = true;
            this.lbNom.Location = new System.Drawing.Point(4, 228);
            this.lbNom.Name = "lbNom";
            this.lbNom.Size = new System.Drawing.Size(29, 13);
            this.lbNom.TabIndex = 10;
            this.lbNom.Text = "Nom";
            // 
            // lbChemin
            // 
            this.lbChemin.AutoSize = true;
            this.lbChemin.Location = new System.Drawing.Point(4, 252);
            this.lbChemin.Name = "lbChemin";
            this.lbChemin.Size = new System.Drawing.Size(42, 13);
            this.lbChemin.TabIndex = 11;
            this.lbChemin.Text = "Chemin";
            // 
            // FFavorisOrganise
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(454, 306);
            this.Controls.Add(this.lbChemin);
            this.Controls.Add(this.lbNom);
            this.Controls.Add(this.btMonter);
            this.Controls.Add(this.btDescendre);
            this.Controls.Add(this.btSupprimer);
            this.Controls.Add(this.btParcourir);
            this.Controls.Add(this.tbChemin);
            this.Controls.Add(this.tbNom);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lvFavoris);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FFavorisOrganise";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Organisation des favoris";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
	
}
