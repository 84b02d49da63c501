/*
 * Shows the nom values of a DataTable in a sorted list, with each item holding its DataRow, and
 * lets the user delete or rename those rows. The constructor fills the list once through
 * LoadListview; later changes update the row and its item together, so the list is not reloaded.
 * Renaming starts in btRenommer_Click with BeginEdit and ends in lvListe_AfterLabelEdit, which
 * checks the new name against the same table before writing it. Saving goes through
 * bddId3.SaveData before the form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace MyFinder
{
    /// <summary>
    /// Edits one table of Id3Bdd in place. Deletes and renames change the shared rows at once.
    /// Enregistrer writes the whole database. Annuler only closes, and the changes stay in memory.
    /// </summary>
    public class FEditTagBase : Form
    {
        /// <summary>
        /// Holds the caller's table by reference, not a copy, so every row change made here is seen
        /// outside the form.
        /// </summary>
        private DataTable table = null;

        CParam param;
        Id3Bdd bddId3;

        private IContainer components = null;
        private ListView lvListe;
        private ColumnHeader columnHeader1;
        private Button btSupprimer;
        private Panel panel1;
        private Button btAnnuler;
        private Button btEnregistrer;
        private Button btRenommer;

        public FEditTagBase(System.Data.DataTable table, CParam param, Id3Bdd bddId3)
        {
            InitializeComponent();
            this.param = param;
            this.table = table;
            this.bddId3 = bddId3;
            LoadListview();            
        }

        private void LoadListview()
        {
            lvListe.Items.Clear();
            // An empty filter returns every row not marked deleted, sorted by nom; rows Rock and
            // Jazz give the items Jazz, then Rock.
            foreach (DataRow rr in this.table.Select("", "nom ASC"))
            {
                string val = Convert.ToString(rr["nom"]);
                ListViewItem item = new ListViewItem(val);
                // The row is kept in Tag so that delete and rename act on it directly.
                item.Tag = rr;
                lvListe.Items.Add(item);
            }
        }

        /// <summary>
        /// With several items selected, all of them are deleted in one click.
        /// </summary>
        private void btSupprimer_Click(object sender, EventArgs e)
        {
            // Always index 0: Remove shrinks SelectedItems, so the loop ends once nothing is
            // selected.
            while (lvListe.SelectedItems.Count > 0)
            {
                DataRow rr = (DataRow)lvListe.SelectedItems[0].Tag;
                // Deleted rows are skipped by Select, so they leave the combos and are left out
                // when saved.
                rr.Delete();
                // Removing the item also keeps a later rename from writing to the deleted row,
                // which DataRow rejects with an exception.
                lvListe.SelectedItems[0].Remove();
            }
        }

        private void btAnnuler_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btEnregistrer_Click(object sender, EventArgs e)
        {
            // If SaveData throws, Close is not reached and the dialog stays open.
            bddId3.SaveData();
            Close();
        }

        private void lvListe_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            if (e.Label != null && lvListe.SelectedItems.Count > 0)
            {
                // e.Label is null when the text was not changed, and the row is left as it is.
                // A label that matches an existing name cancels the edit, which keeps names
                // unique.
                DataRow[] res = this.table.Select("nom = '" + e.Label.Replace("'", "''") + "'", "");
                // Quotes are doubled in the filter, so a label Rock'n roll is looked up as
                // 'Rock''n roll' and cannot end the string literal early.
                if (res.Length == 0)
                {
                    DataRow rr = (DataRow)lvListe.SelectedItems[0].Tag;
                    // Column 0 is "nom".
                    rr[0] = e.Label;
                }
                else
                {
                    // Cancelling puts the old label back, so the item and its row keep the same
                    // name.
                    e.CancelEdit = true;
                }
            }
        }

        private void btRenommer_Click(object sender, EventArgs e)
        {
            // With several items selected, only the first one is renamed.
            if (lvListe.SelectedItems.Count > 0)
            {
                // BeginEdit works because LabelEdit is set in the designer. The new name is
                // checked in lvListe_AfterLabelEdit.
                lvListe.SelectedItems[0].BeginEdit();
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FEditTagBase));
            this.lvListe = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.btSupprimer = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btAnnuler = new System.Windows.Forms.Button();
            this.btEnregistrer = new System.Windows.Forms.Button();
            this.btRenommer = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvListe
            // 
            this.lvListe.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.lvListe.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvListe.FullRowSelect = true;
            this.lvListe.GridLines = true;
            this.lvListe.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvListe.LabelEdit = true;
            this.lvListe.Location = new System.Drawing.Point(4, 4);
            this.lvListe.Name = "lvListe";
            this.lvListe.Size = new System.Drawing.Size(403, 313);
            this.lvListe.TabIndex = 0;
            this.lvListe.UseCompatibleStateImageBehavior = false;
            this.lvListe.View = System.Windows.Forms.View.Details;
            this.lvListe.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.lvListe_AfterLabelEdit);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Width = 390;
            // 
            // btSupprimer
            // 
            this.btSupprimer.Location = new System.Drawing.Point(3, 6);
            this.btSupprimer.Name = "btSupprimer";
            this.btSupprimer.Size = new System.Drawing.Size(67, 35);
            this.btSupprimer.TabIndex = 1;
            this.btSupprimer.Text = "Supprimer";
            this.btSupprimer.UseVisualStyleBackColor = true;
            this.btSupprimer.Click += new System.EventHandler(this.btSupprimer_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btAnnuler);
            this.panel1.Controls.Add(this.btEnregistrer);
            this.panel1.Controls.Add(this.btRenommer);
            this.panel1.Controls.Add(this.btSupprimer);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(4, 317);
            this.panel1.Name = "pnPlugins";
            this.panel1.Size = new System.Drawing.Size(403, 44);
            this.panel1.TabIndex = 2;
            // 
            // btAnnuler
            // 
            this.btAnnuler.Location = new System.Drawing.Point(260, 6);
            this.btAnnuler.Name = "btAnnuler";
            this.btAnnuler.Size = new System.Drawing.Size(67, 35);
            this.btAnnuler.TabIndex = 4;
            this.btAnnuler.Text = "Annuler";
            this.btAnnuler.UseVisualStyleBackColor = true;
            this.btAnnuler.Click += new System.EventHandler(this.btAnnuler_Click);
            // 
            // btEnregistrer
            // 
            this.btEnregistrer.Location = new System.Drawing.Point(333, 6);
            this.btEnregistrer.Name = "btEnregistrer";
            this.btEnregistrer.Size = new System.Drawing.Size(67, 35);
            this.btEnregistrer.TabIndex = 3;
            this.btEnregistrer.Text = "Enregistrer";
            this.btEnregistrer.UseVisualStyleBackColor = true;
            this.btEnregistrer.Click += new System.EventHandler(this.btEnregistrer_Click);
            // 
            // btRenommer
            // 
            this.btRenommer.Location = new System.Drawing.Point(76, 6);
            this.btRenommer.Name = "btRenommer";
            this.btRenommer.Size = new System.Drawing.Size(67, 35);
            this.btRenommer.TabIndex = 2;
            this.btRenommer.Text = "Renommer";
            this.btRenommer.UseVisualStyleBackColor = true;
            this.btRenommer.Click += new System.EventHandler(this.btRenommer_Click);
            // 
            // FEditTagBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(411, 365);
            this.Controls.Add(this.lvListe);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FEditTagBase";
            this.Padding = new System.Windows.Forms.Padding(4);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Id3 Bdd";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
