/*
 * Watches one folder with a FileSystemWatcher and lists each created, changed, deleted or renamed
 * item as a row giving time, event, name and folder. Either constructor builds the controls,
 * applies skin and translations, creates the watcher with SpyInit, configures it with SpySet,
 * attaches handlers from the checkbox states and then starts watching. Each event reaches AddItem
 * on the UI thread, which adds the row, shows a tray balloon and appends a line to an optional log
 * held in fs. The startup checkbox copies the form's settings into a CParam.TSpy registered with
 * param, and the second constructor restores the checkboxes from such a TSpy. Hiding the window
 * moves it to the tray, and double-clicking a row hands an existing file to CFileCopy.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MyFinder
{
	public class FEspion : System.Windows.Forms.Form
	{
		/// <summary>
		/// The only watcher. It stays null until SpyInit runs, which is why
		/// ckSousRepertoire_CheckedChanged returns early before then.
		/// </summary>
		FileSystemWatcher _spy;
		/// <summary>
		/// Log writer, opened by ckFichierLog_CheckedChanged, written by AddItem and closed in
		/// Dispose.
		/// </summary>
		StreamWriter fs;
		CParam param;
		/// <summary>
		/// Settings record shared with param. The second constructor replaces it with the one it
		/// receives, so a later RemoveSpy targets that same instance.
		/// </summary>
		private CParam.TSpy spy=new CParam.TSpy();
		private CFileCopy fcopy;
		private System.Windows.Forms.ListView lvSpy;
		private System.Windows.Forms.ColumnHeader colHeure;
		private System.Windows.Forms.ColumnHeader colEvenement;
		private System.Windows.Forms.ColumnHeader colElement;
		private System.Windows.Forms.Label lbDossier;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.CheckBox ckSpySousRepertoire;
		private System.Windows.Forms.Button btSpyVider;
		private System.Windows.Forms.Button btDemarrer;
		private System.Windows.Forms.ColumnHeader colChemin;
		private System.Windows.Forms.Button btLog;
		private System.Windows.Forms.TextBox tbLog;
		private System.Windows.Forms.CheckBox ckFichierLog;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.CheckBox ckCreation;
		private System.Windows.Forms.CheckBox ckRenommer;
		private System.Windows.Forms.CheckBox ckSuppression;
		private System.Windows.Forms.CheckBox ckModification;
		private System.Windows.Forms.Button btMinimiser;
		private System.Windows.Forms.NotifyIcon notifyIcon1;
		private System.Windows.Forms.Label lbEvenement;
		private System.Windows.Forms.CheckBox ckStartAtStartup;
		private System.ComponentModel.IContainer components;
		
		/// <summary>
		/// Opens a watch on dossier with the designer's default checkbox states: all four events
		/// and subfolders on, log and startup off. The log path defaults to a CSV in the user's
		/// local application data folder.
		/// </summary>
		public FEspion(CParam param, string dossier)
		{
			InitializeComponent();
			this.param = param;
			this.param.skin.SkinApply(this);
			this.param._trad.TraducApply(this);
			
			this.Text=this.param._trad.Get("FEspion");
			lbDossier.Text=dossier;
			colChemin.Text=this.param._trad.Get("colSpyPath");
			colElement.Text=this.param._trad.Get("colSpyItem");
			colEvenement.Text=this.param._trad.Get("colSpyEvent");
			colHeure.Text=this.param._trad.Get("colSpyHeure");
			tbLog.Text=Path.Combine(Application.LocalUserAppDataPath, "logsurveillance.csv");
			
			SpyInit();
			SpySet(dossier);
			// InitializeComponent sets the checkboxes before _spy exists, so their CheckedChanged
			// calls return early. Handlers get attached to the watcher only here, from the current
			// checkbox states.
			ckSousRepertoire_CheckedChanged(null, null);
			// SpySet left EnableRaisingEvents false, so this toggle starts the watch and sets the
			// button text to the stop label.
			btDemarrer_Click(null, null);
			// Example: watching C:\Data gives the title "C:\Data - " followed by the translated
			// FEspion text.
			this.Text = dossier+" - "+this.param._trad.Get("FEspion");
		}
		
		/// <summary>
		/// Restores a watch from a saved TSpy. Its fields drive the checkboxes, and from there the
		/// log file and the watcher's handlers.
		/// </summary>
		public FEspion(CParam param,CParam.TSpy spy)
		{
			//
			// Requis pour la prise en charge du Concepteur Windows Forms
			//
			InitializeComponent();
			this.param = param;
			this.spy=spy;
			this.param.skin.SkinApply(this);
			this.param._trad.TraducApply(this);
			
			this.Text=this.param._trad.Get("FEspion");
			lbDossier.Text=spy.path;
			colChemin.Text=this.param._trad.Get("colSpyPath");
			colElement.Text=this.param._trad.Get("colSpyItem");
			colEvenement.Text=this.param._trad.Get("colSpyEvent");
			colHeure.Text=this.param._trad.Get("colSpyHeure");
			tbLog.Text=spy.logPath;
			
			// Each assignment that changes a state fires its CheckedChanged handler. The event
			// checkboxes return early because _spy is still null. ckFichierLog opens the log at
			// once, using the path put in tbLog just above.
			ckCreation.Checked=spy.creat;
			ckFichierLog.Checked=spy.log;
			ckModification.Checked=spy.edit;
			ckRenommer.Checked=spy.rename;
			ckSpySousRepertoire.Checked=spy.subFolder;
			ckSuppression.Checked=spy.delete;
			// Setting this fires ckStartAtStartup_CheckedChanged. That copies the checkbox states,
			// tbLog.Text and lbDossier.Text into spy as they are at this point and registers it
			// with param.
			ckStartAtStartup.Checked=true;
			
			tbLog.Text=spy.logPath;
			SpyInit();
			SpySet(spy.path);
			// Same as in the other constructor: attach handlers first, then start the watch.
			ckSousRepertoire_CheckedChanged(null, null);
			btDemarrer_Click(null, null);
			
			this.Text = spy.path+" - "+this.param._trad.Get("FEspion");
		}
		/// <summary>
		/// The log writer is closed along with the form's components.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing ){
				if( components != null ){
					components.Dispose();
				}
				if( fs != null ){
					fs.Close();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Rows always hold four columns in the order time, event, item and folder. The duplicate
		/// check here and lvSpy_DoubleClick both read them by position.
		/// </summary>
		private void AddItem(string evenenement, string element, string chemin){
			try {
				DateTime dt = System.DateTime.Now;
				// The 24-hour format gives, for example, 14:05 for 2:05 PM.
				string heure=dt.ToString("HH:mm");
				bool existe = false;
				
				// Only the last row is compared, at minute precision. A burst of identical events
				// collapses into one row: two Changed events on a.txt at 14:05 give one row, and
				// another at 14:06 adds a new row. The balloon and the log line follow the same
				// rule.
				if(lvSpy.Items.Count>0){
					ListViewItem lvLast = lvSpy.Items[lvSpy.Items.Count-1];
					if(lvLast.SubItems[0].Text == heure
					&& lvLast.SubItems[1].Text == evenenement
					&& lvLast.SubItems[2].Text == element
					&& lvLast.SubItems[3].Text == chemin){
						existe=true;
					}
				}
				
				if(!existe){
					ListViewItem lv=new ListViewItem(heure);
					lv.SubItems.Add(evenenement);
					lv.SubItems.Add(element);
					lv.SubItems.Add(chemin);
					lvSpy.Items.Add(lv);
					// The balloon is shown on notifyIcon1, which FEspion_VisibleChanged makes
					// visible only while the form is hidden.
					notifyIcon1.ShowBalloonTip(1000, "MyFinder", evenenement+"\r\n"+element, ToolTipIcon.Info);
					if(fs!=null){
						// The log gets the full date and time from DateTime.ToString, so its
						// format follows the current culture. Fields are separated by ';'.
						heure=dt.ToString();
						string s = heure+";"+evenenement+";"+element+";"+chemin;
						fs.WriteLine(s);
					}
				}
			} catch {}
		}
		
		/// <summary>
		/// Being virtual, it can be overridden along with SpySet. It must run before SpySet and
		/// before the checkbox handler attaches events.
		/// </summary>
		public virtual void SpyInit() {
			_spy = new FileSystemWatcher();
		}
		/// <summary>
		/// Shared by Created, Changed and Deleted. Renamed is wired to Fct_FileEventRenamed
		/// instead, so that branch is reached only if this method is attached to Renamed elsewhere.
		/// </summary>
		public void Fct_FileEventChanged(object sender, FileSystemEventArgs e){
			if (e.ChangeType == WatcherChangeTypes.Created){
				// Each branch splits FullPath into name and parent folder. For example,
				// C:\Data\sub\a.txt gives a.txt and C:\Data\sub.
				AddItem(param._trad.Get("labCreation"), System.IO.Path.GetFileName(e.FullPath), System.IO.Path.GetDirectoryName(e.FullPath));
				return;
			} else if (e.ChangeType == WatcherChangeTypes.Changed){
				AddItem(param._trad.Get("labModification"), System.IO.Path.GetFileName(e.FullPath), System.IO.Path.GetDirectoryName(e.FullPath));
				return;
			} else if (e.ChangeType == WatcherChangeTypes.Renamed){
				AddItem(param._trad.Get("labNom"), System.IO.Path.GetFileName(e.FullPath), System.IO.Path.GetDirectoryName(e.FullPath));
				return;
			} else if (e.ChangeType == WatcherChangeTypes.Deleted){
				AddItem(param._trad.Get("labSuppression"), System.IO.Path.GetFileName(e.FullPath), System.IO.Path.GetDirectoryName(e.FullPath));
				return;
			}
		}
		private void Fct_FileEventRenamed(object sender, RenamedEventArgs e){
			// e.Name is relative to the watched folder and may include subfolders. GetFileName
			// keeps the last segment, and the folder comes from FullPath.
			AddItem(param._trad.Get("labNom"), System.IO.Path.GetFileName(e.Name), System.IO.Path.GetDirectoryName(e.FullPath));
		}
		
		/// <summary>
		/// Only turns off event delivery. The handlers stay attached, so enabling events again
		/// resumes the same reporting.
		/// </summary>
		private void Fct_FileWatchStop(FileSystemWatcher fileWatch) {
			fileWatch.EnableRaisingEvents = false;
		}
		
		public virtual void SpySet(string path){
			// FileSystemWatcher throws ArgumentException when this folder does not exist, so a
			// missing saved folder makes the constructor fail.
			_spy.Path=path;
			_spy.IncludeSubdirectories = this.ckSpySousRepertoire.Checked;
			_spy.Filter = "*.*";
			// LastAccess and Security are included, so reading a file or changing its permissions
			// can also raise Changed and add a Modification row.
			_spy.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.Size | NotifyFilters.LastWrite | NotifyFilters.LastAccess | NotifyFilters.CreationTime | NotifyFilters.Security;
			_spy.EnableRaisingEvents = false;
			// Watcher events come in on a thread-pool thread. Routing them through the form makes
			// AddItem run on the UI thread, where it may touch the ListView and the NotifyIcon.
			_spy.SynchronizingObject=(ISynchronizeInvoke)this.lvSpy.TopLevelControl;
		}
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FEspion));
			this.lbDossier = new System.Windows.Forms.Label();
			this.lvSpy = new System.Windows.Forms.ListView();
			this.colHeure = new System.Windows.Forms.ColumnHeader();
			this.colEvenement = new System.Windows.Forms.ColumnHeader();
			this.colElement = new System.Windows.Forms.ColumnHeader();
			this.colChemin = new System.Windows.Forms.ColumnHeader();
			this.panel1 = new System.Windows.Forms.Panel();
			this.ckStartAtStartup = new System.Windows.Forms.CheckBox();
			this.lbEvenement = new System.Windows.Forms.Label();
			this.btMinimiser = new System.Windows.Forms.Button();
			this.ckRenommer = new System.Windows.Forms.CheckBox();
			this.ckSuppression = new System.Windows.Forms.CheckBox();
			this.ckModification = new System.Windows.Forms.CheckBox();
			this.ckCreation = new System.Windows.Forms.CheckBox();
			this.tbLog = new System.Windows.Forms.TextBox();
			this.ckFichierLog = new System.Windows.Forms.CheckBox();
			this.btLog = new System.Windows.Forms.Button();
			this.btDemarrer = new System.Windows.Forms.Button();
			this.btSpyVider = new System.Windows.Forms.Button();
			this.ckSpySousRepertoire = new System.Windows.Forms.CheckBox();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// lbDossier
			// 
			this.lbDossier.Dock = System.Windows.Forms.DockStyle.Top;
			this.lbDossier.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbDossier.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.lbDossier.Location = new System.Drawing.Point(0, 0);
			this.lbDossier.Name = "lbDossier";
			this.lbDossier.Size = new System.Drawing.Size(526, 25);
			this.lbDossier.TabIndex = 0;
			this.lbDossier.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lvSpy
			// 
			this.lvSpy.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
									this.colHeure,
									this.colEvenement,
									this.colElement,
									this.colChemin});
			this.lvSpy.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvSpy.FullRowSelect = true;
			this.lvSpy.GridLines = true;
			this.lvSpy.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvSpy.Location = new System.Drawing.Point(0, 25);
			this.lvSpy.Name = "lvSpy";
			this.lvSpy.Size = new System.Drawing.Size(526, 283);
			this.lvSpy.TabIndex = 1;
			this.lvSpy.UseCompatibleStateImageBehavior = false;
			this.lvSpy.View = System.Windows.Forms.View.Details;
			this.lvSpy.SelectedIndexChanged += new System.EventHandler(this.lvSpy_SelectedIndexChanged);
			this.lvSpy.DoubleClick += new System.EventHandler(this.lvSpy_DoubleClick);
			// 
			// colHeure
			// 
			this.colHeure.Text = "Heure";
			this.colHeure.Width = 57;
			// 
			// colEvenement
			// 
			this.colEvenement.Text = "Evénement";
			this.colEvenement.Width = 120;
			// 
			// colElement
			// 
			this.colElement.Text = "Elément";
			this.colElement.Width = 112;
			// 
			// colChemin
			// 
			this.colChemin.Text = "Chemin";
			this.colChemin.Width = 193;
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.WhiteSmoke;
			this.panel1.Controls.Add(this.ckStartAtStartup);
			this.panel1.Controls.Add(this.lbEvenement);
			this.panel1.Controls.Add(this.btMinimiser);
			this.panel1.Controls.Add(this.ckRenommer);
			this.panel1.Controls.Add(this.ckSuppression);
			this.panel1.Controls.Add(this.ckModification);
			this.panel1.Controls.Add(this.ckCreation);
			this.panel1.Controls.Add(this.tbLog);
			this.panel1.Controls.Add(this.ckFichierLog);
			this.panel1.Controls.Add(this.btLog);
			this.panel1.Controls.Add(this.btDemarrer);
			this.panel1.Controls.Add(this.btSpyVider);
			this.panel1.Controls.Add(this.ckSpySousRepertoire);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 308);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(526, 82);
			this.panel1.TabIndex = 2;
			this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
			// 
			// ckStartAtStartup
			// 
			this.ckStartAtStartup.AutoSize = true;
			this.ckStartAtStartup.Location = new System.Drawing.Point(9, 57);
			this.ckStartAtStartup.Name = "ckStartAtStartup";
			this.ckStartAtStartup.Size = new System.Drawing.Size(272, 17);
			this.ckStartAtStartup.TabIndex = 14;
			this.ckStartAtStartup.Text = "Lancer automatiquement au démarrage de MyFinder";
			this.ckStartAtStartup.UseVisualStyleBackColor = true;
			this.ckStartAtStartup.CheckedChanged += new System.EventHandler(this.ckStartAtStartup_CheckedChanged);
			// 
			// lbEvenement
			// 
			this.lbEvenement.AutoSize = true;
			this.lbEvenement.Location = new System.Drawing.Point(6, 7);
			this.lbEvenement.Name = "lbEvenement";
			this.lbEvenement.Size = new System.Drawing.Size(72, 13);
			this.lbEvenement.TabIndex = 13;
			this.lbEvenement.Text = "Evénements :";
			// 
			// btMinimiser
			// 
			this.btMinimiser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btMinimiser.Location = new System.Drawing.Point(373, 54);
			this.btMinimiser.Name = "btMinimiser";
			this.btMinimiser.Size = new System.Drawing.Size(72, 24);
			this.btMinimiser.TabIndex = 12;
			this.btMinimiser.Text = "Minimiser";
			this.btMinimiser.Click += new System.EventHandler(this.btMinimiser_Click);
			// 
			// ckRenommer
			// 
			this.ckRenommer.AutoSize = true;
			this.ckRenommer.Checked = true;
			this.ckRenommer.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ckRenommer.Location = new System.Drawing.Point(334, 7);
			this.ckRenommer.Name = "ckRenommer";
			this.ckRenommer.Size = new System.Drawing.Size(86, 17);
			this.ckRenommer.TabIndex = 11;
			this.ckRenommer.Text = "Renommage";
			this.ckRenommer.UseVisualStyleBackColor = true;
			this.ckRenommer.CheckedChanged += new System.EventHandler(this.ckSousRepertoire_CheckedChanged);
			// 
			// ckSuppression
			// 
			this.ckSuppression.AutoSize = true;
			this.ckSuppression.Checked = true;
			this.ckSuppression.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ckSuppression.Location = new System.Drawing.Point(244, 7);
			this.ckSuppression.Name = "ckSuppression";
			this.ckSuppression.Size = new System.Drawing.Size(84, 17);
			this.ckSuppression.TabIndex = 10;
			this.ckSuppression.Text = "Suppression";
			this.ckSuppression.UseVisualStyleBackColor = true;
			this.ckSuppression.CheckedChanged += new System.EventHandler(this.ckSousRepertoire_CheckedChanged);
			// 
			// ckModification
			// 
			this.ckModification.AutoSize = true;
			this.ckModification.Checked = true;
			this.ckModification.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ckModification.Location = new System.Drawing.Point(155, 7);
			this.ckModification.Name = "ckModification";
			this.ckModification.Size = new System.Drawing.Size(83, 17);
			this.ckModification.TabIndex = 9;
			this.ckModification.Text = "Modification";
			this.ckModification.UseVisualStyleBackColor = true;
			this.ckModification.CheckedChanged += new System.EventHandler(this.ckSousRepertoire_CheckedChanged);
			// 
			// ckCreation
			// 
			this.ckCreation.AutoSize = true;
			this.ckCreation.Checked = true;
			this.ckCreation.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ckCreation.Location = new System.Drawing.Point(84, 7);
			this.ckCreation.Name = "ckCreation";
			this.ckCreation.Size = new System.Drawing.Size(65, 17);
			this.ckCreation.TabIndex = 8;
			this.ckCreation.Text = "Création";
			this.ckCreation.UseVisualStyleBackColor = true;
			this.ckCreation.CheckedChanged += new System.EventHandler(this.ckSousRepertoire_CheckedChanged);
			// 
			// tbLog
			// 
			this.tbLog.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
									| System.Windows.Forms.AnchorStyles.Right)));
			this.tbLog.Location = new System.Drawing.Point(84, 29);
			this.tbLog.Name = "tbLog";
			this.tbLog.Size = new System.Drawing.Size(398, 20);
			this.tbLog.TabIndex = 5;
			this.tbLog.TextChanged += new System.EventHandler(this.tbLog_TextChanged);
			// 
			// ckFichierLog
			// 
			this.ckFichierLog.AutoSize = true;
			this.ckFichierLog.Location = new System.Drawing.Point(9, 30);
			this.ckFichierLog.Name = "ckFichierLog";
			this.ckFichierLog.Size = new System.Drawing.Size(74, 17);
			this.ckFichierLog.TabIndex = 7;
			this.ckFichierLog.Text = "Fichier log";
			this.ckFichierLog.UseVisualStyleBackColor = true;
			this.ckFichierLog.CheckedChanged += new System.EventHandler(this.ckFichierLog_CheckedChanged);
			// 
			// btLog
			// 
			this.btLog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btLog.BackgroundImage = global::MyFinder.Properties.Resources.loupe;
			this.btLog.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.btLog.Location = new System.Drawing.Point(490, 28);
			this.btLog.Name = "btLog";
			this.btLog.Size = new System.Drawing.Size(32, 24);
			this.btLog.TabIndex = 6;
			this.btLog.Click += new System.EventHandler(this.btLog_Click);
			// 
			// btDemarrer
			// 
			this.btDemarrer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btDemarrer.Location = new System.Drawing.Point(295, 54);
			this.btDemarrer.Name = "btDemarrer";
			this.btDemarrer.Size = new System.Drawing.Size(72, 24);
			this.btDemarrer.TabIndex = 3;
			this.btDemarrer.Text = "Arrêter";
			this.btDemarrer.Click += new System.EventHandler(this.btDemarrer_Click);
			// 
			// btSpyVider
			// 
			this.btSpyVider.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btSpyVider.Location = new System.Drawing.Point(451, 54);
			this.btSpyVider.Name = "btSpyVider";
			this.btSpyVider.Size = new System.Drawing.Size(72, 24);
			this.btSpyVider.TabIndex = 2;
			this.btSpyVider.Text = "Vider";
			this.btSpyVider.Click += new System.EventHandler(this.btVider_Click);
			// 
			// ckSpySousRepertoire
			// 
			this.ckSpySousRepertoire.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.ckSpySousRepertoire.Checked = true;
			this.ckSpySousRepertoire.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ckSpySousRepertoire.Location = new System.Drawing.Point(421, 8);
			this.ckSpySousRepertoire.Name = "ckSpySousRepertoire";
			this.ckSpySousRepertoire.Size = new System.Drawing.Size(103, 16);
			this.ckSpySousRepertoire.TabIndex = 1;
			this.ckSpySousRepertoire.Text = "Sous-dossiers";
			this.ckSpySousRepertoire.CheckedChanged += new System.EventHandler(this.ckSousRepertoire_CheckedChanged);
			// 
			// notifyIcon1
			// 
			this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
			this.notifyIcon1.DoubleClick += new System.EventHandler(this.notifyIcon1_DoubleClick);
			// 
			// FEspion
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(526, 390);
			this.Controls.Add(this.lvSpy);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.lbDossier);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FEspion";
			this.Text = "Surveillance";
			this.Load += new System.EventHandler(this.FEspion_Load);
			this.Closed += new System.EventHandler(this.FEspion_Closed);
			this.VisibleChanged += new System.EventHandler(this.FEspion_VisibleChanged);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
		}
		/// <summary>
		/// Stops only the events here. The log writer is closed later in Dispose.
		/// </summary>
		void FEspion_Closed(object sender, System.EventArgs e)
		{
			Fct_FileWatchStop(this._spy);
		}
		/// <summary>
		/// Toggles the watch. The button text names the action the next click will perform.
		/// </summary>
		void btDemarrer_Click(object sender, System.EventArgs e)
		{
			// IncludeSubdirectories is reapplied on each toggle so the checkbox state is picked up
			// when the watch restarts.
			if(_spy.EnableRaisingEvents)
			{
				btDemarrer.Text=param._trad.Get("labDemarrer");
				_spy.IncludeSubdirectories = this.ckSpySousRepertoire.Checked;
				_spy.EnableRaisingEvents = false;
			} else {
				btDemarrer.Text=param._trad.Get("labArreter");
				_spy.IncludeSubdirectories = this.ckSpySousRepertoire.Checked;
				_spy.EnableRaisingEvents = true;
			}
		}
		/// <summary>
		/// BeginUpdate and EndUpdate hold off redrawing while the rows are removed. Only the list
		/// is cleared, and the log file keeps its lines.
		/// </summary>
		void btVider_Click(object sender, System.EventArgs e)
		{
			lvSpy.BeginUpdate();
			lvSpy.Items.Clear();
			lvSpy.EndUpdate();
		}
		/// <summary>
		/// Shared by all five checkboxes. Removing with a new delegate works because delegates
		/// compare equal when they have the same target and method.
		/// </summary>
		void ckSousRepertoire_CheckedChanged(object sender, System.EventArgs e)
		{
			if(_spy==null){
				return;
			}
			// Takes effect on a running watcher right away, as well as at the next start.
			_spy.IncludeSubdirectories = this.ckSpySousRepertoire.Checked;
			if(this.ckCreation.Checked){
				// Removing before adding leaves exactly one subscription per event, so repeated
				// calls never make AddItem run twice for one change. Removing a handler that is
				// not attached does nothing.
				this._spy.Created-=new FileSystemEventHandler(this.Fct_FileEventChanged);
				this._spy.Created+=new FileSystemEventHandler(this.Fct_FileEventChanged);
			} else if(!this.ckCreation.Checked){
				this._spy.Created-=new FileSystemEventHandler(this.Fct_FileEventChanged);
			}
			if(this.ckModification.Checked){
				this._spy.Changed-=new FileSystemEventHandler(this.Fct_FileEventChanged);
				this._spy.Changed+=new FileSystemEventHandler(this.Fct_FileEventChanged);
			} else if(!this.ckModification.Checked){
				this._spy.Changed-=new FileSystemEventHandler(this.Fct_FileEventChanged);
			}
			if(this.ckSuppression.Checked){
				this._spy.Deleted-=new FileSystemEventHandler(this.Fct_FileEventChanged);
				this._spy.Deleted+=new FileSystemEventHandler(this.Fct_FileEventChanged);
			} else if(!this.ckSuppression.Checked){
				this._spy.Deleted-=new FileSystemEventHandler(this.Fct_FileEventChanged);
			}
			if(this.ckRenommer.Checked){
				this._spy.Renamed-=new RenamedEventHandler(this.Fct_FileEventRenamed);
				this._spy.Renamed+=new RenamedEventHandler(this.Fct_FileEventRenamed);
			} else if(!this.ckRenommer.Checked){
				this._spy.Renamed-=new RenamedEventHandler(this.Fct_FileEventRenamed);
			}
		}
		void lvSpy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
		}
		void ckFichierLog_CheckedChanged(object sender, System.EventArgs e)
		{
			if(ckFichierLog.Checked){
				// With an empty path nothing is opened and no message is shown, while the box
				// stays checked.
				if(tbLog.Text.Length>0){
					try{
						// Opens in append mode, so earlier sessions are kept. AutoFlush writes
						// each event to disk as it arrives.
						fs = new System.IO.StreamWriter(tbLog.Text, true);
						fs.AutoFlush = true;
						fs.NewLine = "\r\n";
					} catch(Exception ex){
						// On failure the writer is dropped, and AddItem skips logging while fs is
						// null.
						FMessageBox.Show(param._trad.Get("ErrorUnknown")+" "+ex.Message, param.delayMessage, System.Windows.Forms.MessageBoxIcon.Error);
						if(fs!=null){
							fs.Dispose();
						}
						fs=null;
					}
				}
			} else if(fs!=null) {
				fs.Close();
			}
		}
		/// <summary>
		/// Only changes tbLog. An already open log keeps writing to its old file until the log
		/// checkbox is unchecked and checked again.
		/// </summary>
		void btLog_Click(object sender, System.EventArgs e)
		{
			this.saveFileDialog1.CheckFileExists = false;
			this.saveFileDialog1.DefaultExt = "csv";
			this.saveFileDialog1.AddExtension=true;
			this.saveFileDialog1.Filter = "Fichiers csv (*.csv)|*.csv|Fichiers texte (*.txt)|*.txt|Tous (*.*)|*.*";
			this.saveFileDialog1.FilterIndex = 0;
			if(this.saveFileDialog1.ShowDialog() == DialogResult.OK){
				tbLog.Text=this.saveFileDialog1.FileName;
			}
		}
		void FEspion_Load(object sender, System.EventArgs e)
		{
			
		}
		
		void btMinimiser_Click(object sender, System.EventArgs e)
		{
			// Chained assignment: both Visible and ShowInTaskbar become false.
			this.Visible=ShowInTaskbar=false;
		}
		
		void FEspion_VisibleChanged(object sender, System.EventArgs e)
		{
			// The tray icon is shown only while the window is hidden. Its tooltip shows the
			// watched folder.
			notifyIcon1.Visible = !this.Visible;
			ShowInTaskbar=this.Visible;
			// The tooltip is kept to at most 63 characters. For example, a 70-character folder
			// path keeps its first 63.
			notifyIcon1.Text = lbDossier.Text.Length > 63 ? lbDossier.Text.Substring(0, 63) : lbDossier.Text;
		}
		
		/// <summary>
		/// Restores the window. FEspion_VisibleChanged then hides the tray icon and puts the form
		/// back in the taskbar.
		/// </summary>
		void notifyIcon1_DoubleClick(object sender, System.EventArgs e)
		{
			this.Visible=ShowInTaskbar=true;
		}
		
		void panel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			
		}
		
		void tbLog_TextChanged(object sender, System.EventArgs e)
		{
			
		}
		/// <summary>
		/// Checking stores the current settings in spy and adds it to param. Unchecking removes the
		/// same spy instance.
		/// </summary>
		void ckStartAtStartup_CheckedChanged(object sender, System.EventArgs e)
		{
			if(ckStartAtStartup.Checked){
				spy.creat=ckCreation.Checked;
				spy.edit=ckModification.Checked;
				spy.rename=ckRenommer.Checked;
				spy.delete=ckSuppression.Checked;
				spy.log=ckFichierLog.Checked;
				spy.subFolder=ckSpySousRepertoire.Checked;
				spy.logPath=tbLog.Text;
				// The folder comes from lbDossier, which each constructor fills from its folder
				// argument.
				spy.path=lbDossier.Text;
				this.param.AddSpy(spy);
			} else {
				this.param.RemoveSpy(spy);
			}
		}
		
		void lvSpy_DoubleClick(object sender, System.EventArgs e)
		{
			if(lvSpy.SelectedItems.Count==1){
				// Rebuilds the full path from the Chemin column (3) and the Elément column (2).
				// Nothing happens for a deleted file or a folder, because File.Exists is false for
				// both.
				string path = Path.Combine(lvSpy.SelectedItems[0].SubItems[3].Text, lvSpy.SelectedItems[0].SubItems[2].Text);
				if(System.IO.File.Exists(path)){
					// Created on the first double-click and reused afterwards.
					if(fcopy==null){
						// CFileCopy receives the main form's window handle, taken from param.
						fcopy = new CFileCopy(this.param._mainFrm.Handle, param);
					}
					fcopy.Execute(path);
				}
			}
		}
	}
}
