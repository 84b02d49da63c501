/*
 * Classe pour exécuter un plugin es un seul click
 */

using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DravolixPluginInterface;


namespace MyFinder
{
	/// <summary>
	/// Description résumée de Traitementlot.
	/// </summary>
	public class FPluginLog : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ListView lvResultat;
		private System.Windows.Forms.ColumnHeader colTraitement;
		private System.Windows.Forms.ColumnHeader colResultat;
		private System.Windows.Forms.ColumnHeader colDate;
		private System.Windows.Forms.RichTextBox rtZoom;
		private System.Windows.Forms.ColumnHeader colFichier;

		#region<Variables>
		private IDravolixPlugin plugin;
		#endregion

		#region<Méthodes>
		// nettoie les ressources utilisés
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region<Constructeur>
		public FPluginLog()
		{
			InitializeComponent();
		}
		#endregion

		#region<Méthodes>
		private void ClearList()
		{
			this.lvResultat.Items.Clear();
			rtZoom.Text = "";
		}

		/// <summary>
		/// Clears any earlier rows, then runs the plugin synchronously on lfic while this form
		/// listens to its events, so each event becomes one row. A null plugin leaves the window
		/// cleared but never shown.
		/// </summary>
		public void ExecutePlugin(IDravolixPlugin plugin, ArrayList lfic)
		{
			this.ClearList();

			if (plugin != null)
			{
			this.plugin = plugin;
			// The zoom box shows the plugin name until the user selects a row.
			rtZoom.Text = plugin.Name;

			this.plugin.EventStart += new OnStart(this.plugin_EventStart);		// évènements du plugin
			this.plugin.EventEnd += new OnEnd(this.plugin_EventEnd);
			this.plugin.EventExceptionOccurred += new OnExceptionOccurred(this.plugin_EventExceptionOccurred);
			try
			{
				this.plugin.Execute(lfic);
			}
			finally
			{
				// The handlers are detached in finally, so they are removed even if Execute throws
				// and the plugin stops calling into this form. Removing with a new delegate works
				// because delegates compare equal by target and method.
				this.plugin.EventStart -= new OnStart(this.plugin_EventStart);
				this.plugin.EventEnd -= new OnEnd(this.plugin_EventEnd);
				this.plugin.EventExceptionOccurred -= new OnExceptionOccurred(this.plugin_EventExceptionOccurred);
			}
			
			// n'affiche la fenêtre result que si au moins un 1 resultat
			if (this.lvResultat.Items.Count > 0)
				this.ShowDialog();		// permet de l'afficher par dessus l'application
			}
		}
		#endregion

		#region<Evènements plugin>
		/// <summary>
		/// Each event adds one row with the columns in designer order: Traitement is the plugin
		/// name, Fichier is e.Object, Résultat is e.Message, and Date is the local short time.
		/// </summary>
		private void plugin_EventStart(object sender, PluginEventArgs e)
		{
			ListViewItem lvItem = new ListViewItem(this.plugin.Name);
			lvItem.SubItems.Add(e.Object);
			lvItem.SubItems.Add(e.Message);
			lvItem.SubItems.Add(DateTime.Now.ToShortTimeString());
			lvResultat.Items.Add(lvItem);
		}

		private void plugin_EventExceptionOccurred(object sender, PluginEventArgs e)
		{
			ListViewItem lvItem = new ListViewItem(this.plugin.Name);
			lvItem.SubItems.Add(e.Object);
			lvItem.SubItems.Add(e.Message);
			lvItem.SubItems.Add(DateTime.Now.ToShortTimeString());
			lvResultat.Items.Add(lvItem);
		}

		private void plugin_EventEnd(object sender, PluginEventArgs e)
		{

			ListViewItem lvItem = new ListViewItem(this.plugin.Name);
			lvItem.SubItems.Add(e.Object);
			lvItem.SubItems.Add(e.Message);
			lvItem.SubItems.Add(DateTime.Now.ToShortTimeString());
			lvResultat.Items.Add(lvItem);
		}
		#endregion
		
		#region<Evènements>
		/// <summary>
		/// SubItems[2] is the Résultat column filled from e.Message, so selecting a single row
		/// shows its full message in the zoom box.
		/// </summary>
		private void lvResultat_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.lvResultat.SelectedItems.Count == 1)
				rtZoom.Text = lvResultat.SelectedItems[0].SubItems[2].Text;
		}
		#endregion

		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// The list fills the form, and the read-only zoom box is docked to the bottom, 61 pixels
		/// high.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FPluginLog));
			this.lvResultat = new System.Windows.Forms.ListView();
			this.colTraitement = new System.Windows.Forms.ColumnHeader();
			this.colResultat = new System.Windows.Forms.ColumnHeader();
			this.colDate = new System.Windows.Forms.ColumnHeader();
			this.rtZoom = new System.Windows.Forms.RichTextBox();
			this.colFichier = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// lvResultat
			// 
			this.lvResultat.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.colTraitement,
																						this.colFichier,
																						this.colResultat,
																						this.colDate});
			this.lvResultat.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvResultat.FullRowSelect = true;
			this.lvResultat.GridLines = true;
			this.lvResultat.Location = new System.Drawing.Point(0, 0);
			this.lvResultat.Name = "lvResultat";
			this.lvResultat.Size = new System.Drawing.Size(576, 205);
			this.lvResultat.TabIndex = 0;
			this.lvResultat.UseCompatibleStateImageBehavior = false;
			this.lvResultat.View = System.Windows.Forms.View.Details;
			this.lvResultat.SelectedIndexChanged += new System.EventHandler(this.lvResultat_SelectedIndexChanged);
			// 
			// colTraitement
			// 
			this.colTraitement.Text = "Traitement";
			this.colTraitement.Width = 103;
			// 
			// colResultat
			// 
			this.colResultat.Text = "Résultat";
			this.colResultat.Width = 221;
			// 
			// colDate
			// 
			this.colDate.Text = "Date";
			this.colDate.Width = 132;
			// 
			// rtZoom
			// 
			this.rtZoom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.rtZoom.Location = new System.Drawing.Point(0, 205);
			this.rtZoom.Name = "rtZoom";
			this.rtZoom.ReadOnly = true;
			this.rtZoom.Size = new System.Drawing.Size(576, 61);
			this.rtZoom.TabIndex = 1;
			this.rtZoom.Text = "";
			// 
			// colFichier
			// 
			this.colFichier.Text = "Fichier";
			this.colFichier.Width = 107;
			// 
			// FPluginLog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(576, 266);
			this.Controls.Add(this.lvResultat);
			this.Controls.Add(this.rtZoom);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FPluginLog";
			this.Text = "Plugin";
			this.ResumeLayout(false);

		}
		#endregion		
	}
}
