/*
 * Classe de déclenchement des plugins pour les fichiers du répertoire et de ses sous-répertoires
 * Délégate à un backgroudworker la gestion des threads du même app
 * Le process se fait aussi en background
 */

using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using DravolixPluginInterface;

namespace MyFinder
{
	/// <summary>
	/// Summary description for FTraitement.
	/// </summary>
	public class FTraitementLot : System.Windows.Forms.Form
	{
		#region<Déclarations>

		/// <summary>
		/// Supplies the available plugins (_lplugins) and the skin applied at the end of the
		/// constructor.
		/// </summary>
		private CParam				param;
		// des member privées		
		private ArrayList			lfile = new ArrayList();		// liste des fichiers à traiter
		/// <summary>
		/// A snapshot of lvPlugin built on the UI thread by BuildWorkerPlugin. Start reads it on
		/// the worker thread, so it must not be rebuilt while the worker is busy.
		/// </summary>
		private ArrayList			lplugin = new ArrayList();		// liste des plugins
		private BackgroundWorker	worker = new BackgroundWorker();// backGroundWorker au cas où on ferme la fenêtre du traitement, fait
																	// exécuter le traitement en asynchrone, et	permet aussi d'annuler
		private string				pluginActu = "";				// traitement en cours
		private System.ComponentModel.IContainer		components;
		private System.Windows.Forms.Panel				panel1;
		private System.Windows.Forms.Panel				panel2;
		private System.Windows.Forms.Panel				panel3;
		private System.Windows.Forms.Panel				panel4;
		private System.Windows.Forms.Button				btParcourir;
		private System.Windows.Forms.TextBox			tbDossier;
		private System.Windows.Forms.Label				label1;
		private System.Windows.Forms.Button				btRetirer;
		private System.Windows.Forms.Button				btAjoutertout;
		private System.Windows.Forms.Button				btAjouter;
		private System.Windows.Forms.Label				label3;
		private System.Windows.Forms.Label				label2;
		private System.Windows.Forms.ListView			lvPlugin;
		private System.Windows.Forms.ListView			lvPluginDispo;
		private System.Windows.Forms.RichTextBox		rtDescription;
		private System.Windows.Forms.Button				btRetirertout;
		private System.Windows.Forms.Label				label4;
		private System.Windows.Forms.ListView			lvResultat;
		private System.Windows.Forms.ColumnHeader		colFichier;
		private System.Windows.Forms.ColumnHeader		colResultat;
		private System.Windows.Forms.ColumnHeader		colHeure;
		private System.Windows.Forms.Button				btDemarrer;
		private System.Windows.Forms.ColumnHeader		columnHeader4;
		private System.Windows.Forms.ColumnHeader		columnHeader5;
		private System.Windows.Forms.ColumnHeader		colTraitement;
		private System.Windows.Forms.Button				btArreter;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		#endregion

		#region<Constructeur>

		/// <summary>
		/// The controls must exist before tbDossier, the plugin list and the skin are set, so
		/// InitializeComponent comes first.
		/// </summary>
		public FTraitementLot(string dossier, CParam param)
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();
			this.param = param;

			tbDossier.Text = dossier;														// le dossier cherché s'il ne l'est pas dans le répertoire courant

			LoadListPlugin();

			worker.DoWork += new DoWorkEventHandler(this.worker_DoWork);					// permet soit d'être asynchrone avec le process en cours (cela permet d'utiliser l'appli en faisant un traitement en meme temps
			worker.WorkerSupportsCancellation = true;										// on peut annuler le RunWorkerAsync
			worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.worker_RunWorkerCompleted);

			// The skin is applied last so that every control created above is included.
			param.skin.SkinApply(this);
		}
		#endregion

		#region<Méthodes>

		// BackGroundWorker
		private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// This runs on the UI thread once Start returns or throws. An exception from Start,
			// such as an unreadable folder, arrives here as e.Error and is shown in a message box.
			Cursor.Current = Cursors.Arrow;
			if (e.Error != null)
				MessageBox.Show(e.Error.Message);
		}

		private void worker_DoWork(object sender, DoWorkEventArgs e)
		{
			// Start runs on the worker thread. Cancellation is checked between plugins, and it
			// then marks the result as cancelled.
			Start();
			if (worker.CancellationPending)														// le traitement peut etre annulé...
				e.Cancel = true;
		}

		// load les plugins disponibles dans la 1°liste (les plugins choisis sont mi dans la 2° liste : listView lvPlugin
		private void LoadListPlugin()
		{
			lvPlugin.Items.Clear();

			foreach (IDravolixPlugin plug in param._lplugins)
			{
				ListViewItem lv = new ListViewItem(plug.Name);
				// Tag carries the plugin object itself. BuildWorkerPlugin and the selection
				// handlers cast it back, and the move buttons copy it.
				lv.Tag = plug;
				lvPluginDispo.Items.Add(lv);
			}
		}
		/// <summary>
		/// Execute les plugins de la liste des plugins choisis, avec la liste des fichiers ramenée
		/// à partir du dossier et de ses sous-dossiers
		/// </summary>
		private void Start()
		{
			// Emptied first so a second run does not process files collected by the previous run
			// again.
			lfile.Clear();
			// on ramasse la liste des fichiers
			BuildFileList(tbDossier.Text);

			// Every chosen plugin is subscribed before any runs. All of them share the same
			// handlers, which take the name from pluginActu rather than from the sender.
			foreach (IDravolixPlugin plug in lplugin)
			{
				plug.EventEnd += new OnEnd(this.plug_EventEnd);
				plug.EventStart += new OnStart(this.plug_EventStart);
				plug.EventExceptionOccurred += new OnExceptionOccurred(this.plug_EventExceptionOccurred);
			}
			foreach (IDravolixPlugin plug in lplugin)
			{
				// Cancellation is only checked between plugins, so a plugin that is already
				// running finishes its whole file list.
				if (worker.CancellationPending)
					break;
				// Set before Execute so every row raised by this plugin is labelled with its name.
				pluginActu = plug.Name;
				plug.Execute(lfile);
			}
			// Detaching the handlers prevents the next Start from subscribing a second time, which
			// would add every row twice.
			foreach (IDravolixPlugin plug in lplugin)
			{
				plug.EventEnd -= new OnEnd(this.plug_EventEnd);
				plug.EventStart -= new OnStart(this.plug_EventStart);
				plug.EventExceptionOccurred -= new OnExceptionOccurred(this.plug_EventExceptionOccurred);
			}

		}
		#region<Evènements du plugin>
		/// <summary>
		/// These handlers run on whichever thread raises the event, which is the worker thread
		/// during Start, so all of them go through ListResultatUpdate.
		/// </summary>
		private void plug_EventExceptionOccurred(object sender, PluginEventArgs e)
		{
			ListResultatUpdate(pluginActu, e.Object, e.Message);
		}

		private void plug_EventStart(object sender, PluginEventArgs e)
		{
			ListResultatUpdate(pluginActu, e.Object, e.Message);
		}

		private void plug_EventEnd(object sender, PluginEventArgs e)
		{
			ListResultatUpdate(pluginActu, e.Object, e.Message);
		}
		#endregion
		/// <summary>
		/// construction de la liste des fichiers
		///  quand il s'agit d'un répertoire on fait un appel de la méthode
		/// de manière à remonter les sous-répertoires
		/// </summary>
		private void BuildFileList(string dossier)
		{
			// The walk is depth first, with a folder's own files listed before its subfolders. For
			// example, A containing a.txt and subfolder B with b.txt gives A\a.txt, then
			// A\B\b.txt.
			string[] files = Directory.GetFiles(dossier);
			foreach(string file in files)
			{
				lfile.Add(file);
			}
			string[] dossiers = Directory.GetDirectories(dossier);
			foreach(string doss in dossiers)
			{				
					BuildFileList(doss);
			}
		}

		/// <summary>
		/// construit la liste des plugins à partir de la 2° liste
		/// </summary>
		private void BuildWorkerPlugin()
		{
			// The order of lvPlugin becomes the execution order in Start.
			lplugin.Clear();
			foreach (ListViewItem lv in lvPlugin.Items)
			{
				IDravolixPlugin plug = (IDravolixPlugin)lv.Tag;
				lplugin.Add(plug);
			}
		}

		/// <summary>
		/// initialise la listView résultat avec le traitement en cours
		/// on évalue si on appelle la méthode par alternative thread UI, sinon appel en direct
		/// </summary>
		private void ListResultatUpdate(string sender, string file, string OutPut)
		{
			// On the worker thread InvokeRequired is true. Invoke then blocks until the UI thread
			// has re-entered this method, where it is false and the row is added.
			if (this.lvResultat.InvokeRequired) 
			{
				GetListeResultatCallback c = new GetListeResultatCallback(ListResultatUpdate);
				this.lvResultat.Invoke
					(c,new object[]{sender,file,OutPut});
			}
			else
			{
				ListViewItem item = this.lvResultat.Items.Add(sender);
				item.SubItems.Add(file);
				item.SubItems.Add(OutPut);
				item.SubItems.Add(DateTime.Now.ToLongTimeString());
			}
		}

		/// <summary>
		/// The signature must match ListResultatUpdate for the Invoke call above.
		/// </summary>
		private delegate void GetListeResultatCallback(string	sender, string file, string message);

		#endregion

		#region<Evènements Form>
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		/// <summary>
		/// Lance le traitement dans un thread en background
		/// </summary>
		private void btDemarrer_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Clicking again while running does nothing, so the list in use is left as is.
				if (worker.IsBusy)
					return;
				// The list is read here on the UI thread, before the worker starts, so the worker
				// never touches lvPlugin.
				BuildWorkerPlugin();
				// If no plugin is chosen, nothing starts.
				if (lplugin.Count > 0)
					worker.RunWorkerAsync();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
		// annule le thread
		private void btArreter_Click(object sender, System.EventArgs e)
		{
			// This only sets CancellationPending. Start stops before the next plugin, and
			// worker_DoWork then flags the result as cancelled. WorkerSupportsCancellation is
			// true, so calling this when nothing runs does not throw.
			worker.CancelAsync();
		}

		private void btParcourir_Click(object sender, System.EventArgs e)
		{
			if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
				tbDossier.Text = folderBrowserDialog1.SelectedPath;
		}

		private void btAjouter_Click(object sender, System.EventArgs e)
		{
			if (lvPluginDispo.SelectedItems.Count == 1)
			{
				// The plugin moves by copying Text and Tag into a new item and removing the
				// original. The same plugin object therefore stays in exactly one list.
				ListViewItem item = new ListViewItem(lvPluginDispo.SelectedItems[0].Text);
				item.Tag = lvPluginDispo.SelectedItems[0].Tag;
				lvPlugin.Items.Add(item);
				lvPluginDispo.Items.Remove(lvPluginDispo.SelectedItems[0]);
			}
		}

		private void btAjoutertout_Click(object sender, System.EventArgs e)
		{
			foreach (ListViewItem lvItem in lvPluginDispo.Items)
			{
				ListViewItem item = new ListViewItem(lvItem.Text);
				item.Tag = lvItem.Tag;
				lvPlugin.Items.Add(item);
			}
			// The list is cleared after the loop, because removing items inside the foreach would
			// change the collection being enumerated.
			lvPluginDispo.Items.Clear();
		}

		private void btRetirer_Click(object sender, System.EventArgs e)
		{
			if (lvPlugin.SelectedItems.Count > 0)
			{
				// Only the first selected item moves back, even if several are selected.
				ListViewItem item = new ListViewItem(lvPlugin.SelectedItems[0].Text);
				item.Tag = lvPlugin.SelectedItems[0].Tag;
				lvPluginDispo.Items.Add(item);
				lvPlugin.Items.Remove(lvPlugin.SelectedItems[0]);
			}
		}

		private void btRetirertout_Click(object sender, System.EventArgs e)
		{
			foreach (ListViewItem lvItem in lvPlugin.Items)
			{
				ListViewItem item = new ListViewItem(lvItem.Text);
				item.Tag = lvItem.Tag;
				lvPluginDispo.Items.Add(item);
			}
			lvPlugin.Items.Clear();
		}

		private void lvPlugin_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// A description is shown only for a single selection. Any failure while reading it
				// is ignored and leaves the previous text.
				if (lvPlugin.SelectedItems.Count != 1)
					return;
				IDravolixPlugin plug = (IDravolixPlugin)lvPlugin.SelectedItems[0].Tag;
				rtDescription.Text = plug.Description;
				plug = null;
			}
			catch{}
		}

		private void lvPluginDispo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (lvPluginDispo.SelectedItems.Count != 1)
					return;
				IDravolixPlugin plug = (IDravolixPlugin)lvPluginDispo.SelectedItems[0].Tag;
				rtDescription.Text = plug.Description;
				plug = null;
			}
			catch{}
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Panels stack top to bottom: folder bar, then plugin lists with the description, then
		/// results filling the rest, with the start and stop buttons docked at the bottom.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FTraitementLot));
			this.panel1 = new System.Windows.Forms.Panel();
			this.btParcourir = new System.Windows.Forms.Button();
			this.tbDossier = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.rtDescription = new System.Windows.Forms.RichTextBox();
			this.btRetirertout = new System.Windows.Forms.Button();
			this.btRetirer = new System.Windows.Forms.Button();
			this.btAjoutertout = new System.Windows.Forms.Button();
			this.btAjouter = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.lvPlugin = new System.Windows.Forms.ListView();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.lvPluginDispo = new System.Windows.Forms.ListView();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.panel3 = new System.Windows.Forms.Panel();
			this.btArreter = new System.Windows.Forms.Button();
			this.btDemarrer = new System.Windows.Forms.Button();
			this.panel4 = new System.Windows.Forms.Panel();
			this.label4 = new System.Windows.Forms.Label();
			this.lvResultat = new System.Windows.Forms.ListView();
			this.colTraitement = new System.Windows.Forms.ColumnHeader();
			this.colFichier = new System.Windows.Forms.ColumnHeader();
			this.colResultat = new System.Windows.Forms.ColumnHeader();
			this.colHeure = new System.Windows.Forms.ColumnHeader();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel4.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.btParcourir);
			this.panel1.Controls.Add(this.tbDossier);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "pnPlugins";
			this.panel1.Size = new System.Drawing.Size(465, 34);
			this.panel1.TabIndex = 0;
			// 
			// btParcourir
			// 
			this.btParcourir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btParcourir.BackgroundImage = global::MyFinder.Properties.Resources.loupe;
			this.btParcourir.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.btParcourir.Location = new System.Drawing.Point(418, 3);
			this.btParcourir.Name = "btParcourir";
			this.btParcourir.Size = new System.Drawing.Size(44, 25);
			this.btParcourir.TabIndex = 2;
			this.btParcourir.UseVisualStyleBackColor = true;
			this.btParcourir.Click += new System.EventHandler(this.btParcourir_Click);
			// 
			// tbDossier
			// 
			this.tbDossier.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbDossier.Location = new System.Drawing.Point(50, 6);
			this.tbDossier.Name = "tbDossier";
			this.tbDossier.Size = new System.Drawing.Size(362, 20);
			this.tbDossier.TabIndex = 1;
			this.tbDossier.Text = "http://www.codeproject.com/cs/files/eventdirprocessing.asp";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(3, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(42, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Dossier";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.rtDescription);
			this.panel2.Controls.Add(this.btRetirertout);
			this.panel2.Controls.Add(this.btRetirer);
			this.panel2.Controls.Add(this.btAjoutertout);
			this.panel2.Controls.Add(this.btAjouter);
			this.panel2.Controls.Add(this.label3);
			this.panel2.Controls.Add(this.label2);
			this.panel2.Controls.Add(this.lvPlugin);
			this.panel2.Controls.Add(this.lvPluginDispo);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(0, 34);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(465, 194);
			this.panel2.TabIndex = 1;
			// 
			// rtDescription
			// 
			this.rtDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.rtDescription.Location = new System.Drawing.Point(6, 138);
			this.rtDescription.Name = "rtDescription";
			this.rtDescription.ReadOnly = true;
			this.rtDescription.Size = new System.Drawing.Size(456, 50);
			this.rtDescription.TabIndex = 0;
			this.rtDescription.Text = "";
			// 
			// btRetirertout
			// 
			this.btRetirertout.Location = new System.Drawing.Point(216, 107);
			this.btRetirertout.Name = "btRetirertout";
			this.btRetirertout.Size = new System.Drawing.Size(30, 25);
			this.btRetirertout.TabIndex = 7;
			this.btRetirertout.Text = "<<";
			this.btRetirertout.UseVisualStyleBackColor = true;
			this.btRetirertout.Click += new System.EventHandler(this.btRetirertout_Click);
			// 
			// btRetirer
			// 
			this.btRetirer.Location = new System.Drawing.Point(216, 80);
			this.btRetirer.Name = "btRetirer";
			this.btRetirer.Size = new System.Drawing.Size(30, 25);
			this.btRetirer.TabIndex = 6;
			this.btRetirer.Text = "<";
			this.btRetirer.UseVisualStyleBackColor = true;
			this.btRetirer.Click += new System.EventHandler(this.btRetirer_Click);
			// 
			// btAjoutertout
			// 
			this.btAjoutertout.Location = new System.Drawing.Point(216, 51);
			this.btAjoutertout.Name = "btAjoutertout";
			this.btAjoutertout.Size = new System.Drawing.Size(30, 25);
			this.btAjoutertout.TabIndex = 5;
			this.btAjoutertout.Text = ">>";
			this.btAjoutertout.UseVisualStyleBackColor = true;
			this.btAjoutertout.Click += new System.EventHandler(this.btAjoutertout_Click);
			// 
			// btAjouter
			// 
			this.btAjouter.Location = new System.Drawing.Point(216, 25);
			this.btAjouter.Name = "btAjouter";
			this.btAjouter.Size = new System.Drawing.Size(30, 25);
			this.btAjouter.TabIndex = 4;
			this.btAjouter.Text = ">";
			this.btAjouter.UseVisualStyleBackColor = true;
			this.btAjouter.Click += new System.EventHandler(this.btAjouter_Click);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(243, 8);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(88, 13);
			this.label3.TabIndex = 3;
			this.label3.Text = "Plugins à utiliser :";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(3, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(91, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "Liste des plugins :";
			// 
			// lvPlugin
			// 
			this.lvPlugin.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lvPlugin.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					 this.columnHeader4});
			this.lvPlugin.FullRowSelect = true;
			this.lvPlugin.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lvPlugin.Location = new System.Drawing.Point(252, 24);
			this.lvPlugin.Name = "lvPlugin";
			this.lvPlugin.Size = new System.Drawing.Size(207, 108);
			this.lvPlugin.TabIndex = 1;
			this.lvPlugin.UseCompatibleStateImageBehavior = false;
			this.lvPlugin.View = System.Windows.Forms.View.List;
			this.lvPlugin.SelectedIndexChanged += new System.EventHandler(this.lvPlugin_SelectedIndexChanged);
			// 
			// columnHeader4
			// 
			this.columnHeader4.Width = 130;
			// 
			// lvPluginDispo
			// 
			this.lvPluginDispo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.lvPluginDispo.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						  this.columnHeader5});
			this.lvPluginDispo.FullRowSelect = true;
			this.lvPluginDispo.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lvPluginDispo.Location = new System.Drawing.Point(6, 24);
			this.lvPluginDispo.Name = "lvPluginDispo";
			this.lvPluginDispo.Size = new System.Drawing.Size(207, 108);
			this.lvPluginDispo.TabIndex = 0;
			this.lvPluginDispo.UseCompatibleStateImageBehavior = false;
			this.lvPluginDispo.View = System.Windows.Forms.View.List;
			this.lvPluginDispo.SelectedIndexChanged += new System.EventHandler(this.lvPluginDispo_SelectedIndexChanged);
			// 
			// columnHeader5
			// 
			this.columnHeader5.Width = 130;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.btArreter);
			this.panel3.Controls.Add(this.btDemarrer);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel3.Location = new System.Drawing.Point(0, 398);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(465, 32);
			this.panel3.TabIndex = 2;
			// 
			// btArreter
			// 
			this.btArreter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btArreter.Location = new System.Drawing.Point(399, 6);
			this.btArreter.Name = "btArreter";
			this.btArreter.Size = new System.Drawing.Size(63, 21);
			this.btArreter.TabIndex = 4;
			this.btArreter.Text = "Arrêter";
			this.btArreter.UseVisualStyleBackColor = true;
			this.btArreter.Click += new System.EventHandler(this.btArreter_Click);
			// 
			// btDemarrer
			// 
			this.btDemarrer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btDemarrer.Location = new System.Drawing.Point(330, 6);
			this.btDemarrer.Name = "btDemarrer";
			this.btDemarrer.Size = new System.Drawing.Size(63, 21);
			this.btDemarrer.TabIndex = 3;
			this.btDemarrer.Text = "Démarrer";
			this.btDemarrer.UseVisualStyleBackColor = true;
			this.btDemarrer.Click += new System.EventHandler(this.btDemarrer_Click);
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.label4);
			this.panel4.Controls.Add(this.lvResultat);
			this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel4.Location = new System.Drawing.Point(0, 228);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(465, 170);
			this.panel4.TabIndex = 3;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Dock = System.Windows.Forms.DockStyle.Top;
			this.label4.Location = new System.Drawing.Point(0, 0);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(96, 13);
			this.label4.TabIndex = 3;
			this.label4.Text = "Etat du traitement :";
			// 
			// lvResultat
			// 
			this.lvResultat.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lvResultat.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					   this.colTraitement,
																					   this.colFichier,
																					   this.colResultat,
																					   this.colHeure});
			this.lvResultat.FullRowSelect = true;
			this.lvResultat.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvResultat.Location = new System.Drawing.Point(6, 16);
			this.lvResultat.Name = "lvResultat";
			this.lvResultat.Size = new System.Drawing.Size(456, 148);
			this.lvResultat.TabIndex = 1;
			this.lvResultat.UseCompatibleStateImageBehavior = false;
			this.lvResultat.View = System.Windows.Forms.View.Details;
			// 
			// colTraitement
			// 
			this.colTraitement.Text = "Traitement";
			this.colTraitement.Width = 87;
			// 
			// colFichier
			// 
			this.colFichier.Text = "Fichier";
			this.colFichier.Width = 103;
			// 
			// colResultat
			// 
			this.colResultat.Text = "Résultat";
			this.colResultat.Width = 157;
			// 
			// colHeure
			// 
			this.colHeure.Text = "Heure";
			this.colHeure.Width = 96;
			// 
			// FTraitementLot
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(465, 430);
			this.Controls.Add(this.panel4);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FTraitementLot";
			this.Text = "Action Plugin ";
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.panel3.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.panel4.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
