/*
 * Builds a file-search tab: a panel of search criteria, a checked list of start folders and
 * drives, and a run that adds each matching file to the shared result list. Pressing search copies
 * the criteria into fields and starts one BackgroundWorker per checked entry. Each worker calls
 * GetItemInDirectory, which marshals itself onto the list view's UI thread, so the folder walk,
 * the tests and the list updates all run there, and Application.DoEvents keeps the window
 * responsive. A file is kept only while each enabled test passes; FileAdd then inserts it, and
 * GetUpdateListViewItem and UpdateListViewItem fill its columns. InitControl must run first, since
 * it creates the controls and the Shell object the tests read; cancelling or disposing calls Stop.
 */
using System;
using System.IO;
using System.Globalization;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Data.Odbc;
using System.Text;
using Shell32;
using MyFinder.interfaces;
using IxlaTra.Fichier;

namespace MyFinder
{
	public class CFinder : CFilesystem
	{
		#region Fields
		/// <summary>
		/// One file-info object reused for every file: PopulateInfo loads one path and FileAdd and
		/// GetUpdateListViewItem read it straight after. This works because the whole walk runs on
		/// the UI thread, one file at a time.
		/// </summary>
		DravolixFileInfo finfo = new DravolixFileInfo();
		/// <summary>
		/// Workers of the current search. worker_RunWorkerCompleted removes each one, and the
		/// search counts as finished when the list is empty.
		/// </summary>
		System.Collections.Generic.List<BackgroundWorker> lWorker = new System.Collections.Generic.List<BackgroundWorker>();
		/// <summary>
		/// Created in InitControl. shellFolder and shellItem are overwritten by LoadCombo and then
		/// by CritCritere for each file tested.
		/// </summary>
		Shell32.ShellClass shell;
		Shell32.Folder shellFolder;
		Shell32.FolderItem shellItem;

		Panel panel;
		Label labelChemin;
		ListView lvDisques;
		CheckBox chkNom;
		ComboBox cb_nom;
		TextBox tbNom;
		CheckBox chkContient;
		TextBox tbContient;
		CheckBox chkTaille;
		ComboBox cbTaille;
		TextBox tbTaille;
		ComboBox cbUnite;
		CheckBox chkCreer;
		ComboBox cbCreer;
		DateTimePicker dtCreer;
		CheckBox chkModifie;
		ComboBox cbModifie;
		DateTimePicker dtModifie;
		CheckBox ckRecCritere1;
		CheckBox ckRecCritere2;
		CheckBox ckRecCritere3;
		ComboBox cbRecCritere1;
		ComboBox cbRecCritere2;
		ComboBox cbRecCritere3;
		TextBox tbRecParam1;
		TextBox tbRecParam2;
		TextBox tbRecParam3;
		CheckBox chkRecur;
		Button btValider;
		Button btAnnuler;
		Button btParcourir;
		
		/// <summary>
		/// Criteria copied from the controls on each search click, so the Crit methods compare
		/// against these. The check boxes are still read live during the walk, and CritContient
		/// also reads tbContient directly.
		/// </summary>
		string crcbnom = "";
		string crnom = "";
		string crcbCreer = "";
		string crcbModifie = "";
		string crcontient = "";
		string crtaille = "";
		string crcbtaille = "";
		DateTime crdtCreer;
		DateTime crdtModifie;
		string crcritere1 = "";
		string crcritere2 = "";
		string crcritere3 = "";
		/// <summary>
		/// Shell detail column indices, taken from the SelectedValue of the three criterion combos.
		/// </summary>
		int crcbcritere1 = 0;
		int crcbcritere2 = 0;
		int crcbcritere3 = 0;
		
		#endregion

		#region Events
		public override event DelegateListviewUpdated ListviewUpdated;
		public override event DelegateSetPath EventSetPath;
		Splitter split;
		#endregion
		
		#region Constructor/Destructor
		public CFinder()
		{
		}

		/// <summary>
		/// Keeps references to the shared list, parameters, statistics, icon caches and helpers; it
		/// builds no controls. InitControl must be called with a tab page before the finder can
		/// search.
		/// </summary>
		public CFinder(CContentType contentType, CStat stat, DravolixFileInfoIcon iconListSmall, DravolixFileInfoIcon iconListLarge, CListCol lcol, CParam param,CFileCopy copy, CList clist, CApercuEx apercu)
		{
			_clist = clist;
			_param = param;
			_iconListSmall = iconListSmall;
			_iconListLarge = iconListLarge;
			_stat = stat;
			_histoPath = new ArrayList();
			_contentType = new CContentType();
			_lcol = lcol;
			_apercu = apercu;
			_copy = copy;
		}

		public override void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The splitter is a child of the page, not of the panel, so it is disposed on its own
		/// before the panel's children and the panel. Stop then cancels any running workers.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if(panel!=null && !panel.IsDisposed)
				{
					if(split!=null)
					{
						split.Dispose();
					}
					foreach(Control c in panel.Controls)
					{
						c.Dispose();
					}
					panel.Dispose();
				}
				Stop();
			}
		}

		~CFinder()
		{
			Dispose(false);
		}
		#endregion


		/// <summary>
		/// Lays out fixed-height rows from page width. Example with width 600: short input =
		/// (600-8-84)/3 = 169 (integer division), long input = 600-169-4-84-4-4-4 = 331. Each row
		/// moves yPos down by 24 (margin+16+margin).
		/// </summary>
		public void InitControl(TabPage page)
		{
			int t_margin = 4;
			int t_label = 84;
			int t_inputCourt = (page.Width-(t_margin*2)-t_label)/3;
			int t_inputLong = page.Width-t_inputCourt-t_margin-t_label-t_margin-t_margin-t_margin;
			int yPos = 4;
			int xPos = 0;

			// The splitter and the criteria panel both dock to the top of the page; the panel
			// keeps a fixed height of 325.
			split = new Splitter();
			split.Dock = DockStyle.Top;
			split.BackColor = _param.skin.filelistselectedpanel_backcolor;
			page.Controls.Add(split);

			panel = new Panel();
			panel.Dock = DockStyle.Top;
			panel.Height = 325;
			page.Controls.Add(panel);

			//--------------------------------------------------------
			//						CHEMIN
			//--------------------------------------------------------	
			xPos = 4;
			labelChemin = new Label();
			labelChemin.Name = "labRecChemin";
			labelChemin.Size = new Size(t_label,16);
			labelChemin.Location = new Point(xPos, yPos);
			labelChemin.Text	 = _param._trad.Get(labelChemin.Name);
			panel.Controls.Add(labelChemin);
			xPos+=t_label+t_margin;

			lvDisques = new ListView();
			lvDisques.Name = "lvDisques";
			// The list is 31 pixels narrower than the two input columns together, leaving room for
			// the browse button of width 31.
			lvDisques.Size = new Size(t_inputCourt+t_inputLong-31, 100);
			lvDisques.Location = new Point(xPos, yPos);
			lvDisques.CheckBoxes = true;
			lvDisques.Columns.Add("");
			lvDisques.LabelEdit = false;
			lvDisques.FullRowSelect = true;
			lvDisques.HeaderStyle = ColumnHeaderStyle.None;
			lvDisques.View = View.Details;
			lvDisques.TabStop = false;
			lvDisques.Anchor = (((AnchorStyles.Top | AnchorStyles.Left)| AnchorStyles.Right));
			panel.Controls.Add(lvDisques);
			lvDisques.Columns[0].Width = lvDisques.Width/3;
			
			
			btParcourir = new Button();
			btParcourir.BackgroundImage = Properties.Resources.loupe;
			btParcourir.BackgroundImageLayout = ImageLayout.Center;
			// Placed against the panel's right edge and anchored right, so it stays beside the
			// drive list when the page is resized.
			btParcourir.Location = new Point((panel.Width-31-t_margin), yPos);
			btParcourir.Name = "btnParcourir";
			btParcourir.Size = new Size(31, 100);
			btParcourir.TabStop = false;
			btParcourir.Anchor = (((AnchorStyles.Top | AnchorStyles.Right)));
			this.btParcourir.Click += new System.EventHandler(this.btnParcourir_Click);
			panel.Controls.Add(btParcourir);
	
			//--------------------------------------------------------
			//						NOM
			//--------------------------------------------------------
			yPos+=100+t_margin;
			
			xPos=4;
			chkNom = new CheckBox();
			chkNom.Name = "chkNom";
			chkNom.Text	 = _param._trad.Get("labRecNom");
			chkNom.TabStop = false;
			chkNom.Location = new Point(xPos, yPos);
			chkNom.Size = new Size(t_label,16);
			chkNom.Checked = true;
			panel.Controls.Add(chkNom);
			xPos+=t_margin+t_label;
			
			cb_nom = new ComboBox();
			cb_nom.Name = "cb_nom";
			cb_nom.TabStop = false;
			cb_nom.Location = new Point(xPos, yPos);
			cb_nom.Size = new Size(t_inputCourt,16);
			// These literal texts are what CritNom matches on via cb_nom.Text, so changing them
			// here changes matching. The same holds for the "<", "=", ">" items read by CritTaille
			// and CritDate, and for the unit texts read in btValider_Click.
			cb_nom.Items.AddRange(new object[] {"Contient", "Commence par", "Se termine par"});
			cb_nom.DropDownStyle = ComboBoxStyle.DropDownList;
			cb_nom.SelectedIndex = 0;
			panel.Controls.Add(cb_nom);
			xPos+=t_margin+t_inputCourt;
			
			tbNom  = new TextBox();
			tbNom.Name = "tbNom";
			tbNom.TabStop = false;
			tbNom.Location = new Point(xPos, yPos);
			tbNom.Size = new Size(t_inputLong,16);
			tbNom.Anchor = (((AnchorStyles.Top | AnchorStyles.Left)| AnchorStyles.Right));
			panel.Controls.Add(tbNom);
			yPos+=t_margin+16+t_margin;
			
			//--------------------------------------------------------
			//						CONTIENT
			//--------------------------------------------------------	
			xPos=4;
			chkContient = new CheckBox();
			chkContient.Name = "chkContient";
			chkContient.Text = _param._trad.Get("labRecContient");
			chkContient.TabStop = false;
			chkContient.Location = new Point(xPos, yPos);
			chkContient.Size = new Size(t_label,16);
			panel.Controls.Add(chkContient);
			xPos+=t_margin+t_label;
			
			tbContient  = new TextBox();
			tbContient.Name = "tbContient";
			tbContient.TabStop = false;
			tbContient.Location = new Point(xPos, yPos);
			tbContient.Size = new Size(t_inputCourt+t_margin+t_inputLong,16);
			tbContient.Anchor = (((AnchorStyles.Top | AnchorStyles.Left)| AnchorStyles.Right));
			panel.Controls.Add(tbContient);
			yPos+=t_margin+16+t_margin;

			//--------------------------------------------------------
			//						TAILLE
			//--------------------------------------------------------
			xPos=4;
			chkTaille = new CheckBox();
			chkTaille.Name = "chkTaille";
			chkTaille.Text	 = _param._trad.Get("labRecTaille");
			chkTaille.TabStop = false;
			chkTaille.Location = new Point(xPos, yPos);
			chkTaille.Size = new Size(t_label,16);
			panel.Controls.Add(chkTaille);
			xPos+=t_margin+t_label;

			cbTaille = new ComboBox();
			cbTaille.Name = "cbTaille";
			cbTaille.TabStop = false;
			cbTaille.Location = new Point(xPos, yPos);
			cbTaille.Size = new Size(t_inputCourt,16);
			cbTaille.Items.AddRange(new object[] {"<", "=", ">"});
			cbTaille.DropDownStyle = ComboBoxStyle.DropDownList;
			// Index 2 makes ">" the default size comparison; the date combos below use the same
			// default.
			cbTaille.SelectedIndex = 2;
			panel.Controls.Add(cbTaille);
			xPos+=t_margin+t_inputCourt;

			tbTaille  = new TextBox();
			tbTaille.Name = "tbTaille";
			tbTaille.TabStop = false;
			tbTaille.Location = new Point(xPos, yPos);
			tbTaille.Size = new Size(t_inputLong-50,16);
			tbTaille.Anchor = (((AnchorStyles.Top | AnchorStyles.Left)| AnchorStyles.Right));
			panel.Controls.Add(tbTaille);
			xPos+=t_margin+t_inputLong-50;

			cbUnite = new ComboBox();
			cbUnite.Name = "cbUnite";
			cbUnite.TabStop = false;
			cbUnite.Location = new Point(xPos, yPos);
			cbUnite.Size = new Size(50-t_margin,16);
			// Unit texts are matched in btValider_Click; "Octets" has no case there, so it leaves
			// the number unscaled.
			cbUnite.Items.AddRange(new object[] {"Octets", "Ko", "Mo", "Go"});
			cbUnite.DropDownStyle = ComboBoxStyle.DropDownList;
			cbUnite.SelectedIndex = 2;
			cbUnite.Anchor = (((AnchorStyles.Top | AnchorStyles.Right)));
			panel.Controls.Add(cbUnite);
			xPos+=t_margin+t_inputCourt;

			yPos+=t_margin+16+t_margin;
			
			//--------------------------------------------------------
			//						DATE CREATION
			//--------------------------------------------------------
			xPos=4;
			chkCreer = new CheckBox();
			chkCreer.Name = "chkCreer";
			chkCreer.Text	 = _param._trad.Get("labRecCreer");
			chkCreer.TabStop = false;
			chkCreer.Location = new Point(xPos, yPos);
			chkCreer.Size = new Size(t_label,16);
			panel.Controls.Add(chkCreer);
			xPos+=t_margin+t_label;			

			cbCreer = new ComboBox();
			cbCreer.Name = "cbCreer";
			cbCreer.TabStop = false;
			cbCreer.Location = new Point(xPos, yPos);
			cbCreer.Size = new Size(t_inputCourt,16);
			cbCreer.Items.AddRange(new object[] {"<", "=", ">"});
			cbCreer.DropDownStyle = ComboBoxStyle.DropDownList;
			cbCreer.SelectedIndex = 2;
			panel.Controls.Add(cbCreer);
			xPos+=t_margin+t_inputCourt;			

			dtCreer = new DateTimePicker();
			dtCreer.Name = "dtCreer";
			dtCreer.TabStop = false;
			dtCreer.Location = new Point(xPos, yPos);
			dtCreer.Size = new Size(t_inputLong,16);
			dtCreer.Anchor = (((AnchorStyles.Top | AnchorStyles.Left)| AnchorStyles.Right));
			panel.Controls.Add(dtCreer);
			yPos+=t_margin+16+t_margin;
			
			//--------------------------------------------------------
			//						DATE MODIFIE
			//--------------------------------------------------------
			xPos=4;
			chkModifie = new CheckBox();
			chkModifie.Name = "chkModifie";
			chkModifie.Text = _param._trad.Get("labRecModifie");
			chkModifie.TabStop = false;
			chkModifie.Location = new Point(xPos, yPos);
			chkModifie.Size = new Size(t_label,16);
			panel.Controls.Add(chkModifie);
			xPos+=t_margin+t_label;

			cbModifie = new ComboBox();
			cbModifie.Name = "cbModifie";
			cbModifie.TabStop = false;
			cbModifie.Location = new Point(xPos, yPos);
			cbModifie.Size = new Size(t_inputCourt,16);
			cbModifie.Items.AddRange(new object[] {"<", "=", ">"});
			cbModifie.DropDownStyle = ComboBoxStyle.DropDownList;
			cbModifie.SelectedIndex = 2;
			panel.Controls.Add(cbModifie);
			xPos+=t_margin+t_inputCourt;

			dtModifie = new DateTimePicker();
			dtModifie.Name = "dtModifie";
			dtModifie.TabStop = false;
			dtModifie.Location = new Point(xPos, yPos);
			dtModifie.Size = new Size(t_inputLong,16);
			dtModifie.Anchor = (((AnchorStyles.Top | AnchorStyles.Left)| AnchorStyles.Right));
			panel.Controls.Add(dtModifie);
			yPos+=t_margin+16+t_margin;
			
			//--------------------------------------------------------
			//						CRITERE1 
			//--------------------------------------------------------
			xPos=4;
			ckRecCritere1 = new CheckBox();
			ckRecCritere1.Name = "ckRecCritere1";
			ckRecCritere1.Text = _param._trad.Get("lbRecParam1");
			ckRecCritere1.TabStop = false;
			ckRecCritere1.Location = new Point(xPos, yPos);
			ckRecCritere1.Size = new Size(t_label,16);
			panel.Controls.Add(ckRecCritere1);
			xPos+=t_margin+t_label;	

			cbRecCritere1 = new ComboBox();
			cbRecCritere1.Name = "cbRecCritere1";
			cbRecCritere1.TabStop = false;
			cbRecCritere1.Location = new Point(xPos, yPos);
			cbRecCritere1.Size = new Size(t_inputCourt,16);
			cbRecCritere1.DropDownStyle = ComboBoxStyle.DropDownList;
			// No items here; LoadCombo binds the three criterion combos to shell detail columns
			// after layout.
			panel.Controls.Add(cbRecCritere1);
			xPos+=t_margin+t_inputCourt;
			
			tbRecParam1  = new TextBox();
			tbRecParam1.Name = "tbRecParam1";
			tbRecParam1.TabStop = false;
			tbRecParam1.Location = new Point(xPos, yPos);
			tbRecParam1.Size = new Size(t_inputLong,16);
			tbRecParam1.Anchor = (((AnchorStyles.Top | AnchorStyles.Left)| AnchorStyles.Right));
			panel.Controls.Add(tbRecParam1);
			yPos+=t_margin+16+t_margin;
						
			//--------------------------------------------------------
			//						CRITERE2 
			//--------------------------------------------------------
			xPos=4;
			ckRecCritere2 = new CheckBox();
			ckRecCritere2.Name = "ckRecCritere2";
			ckRecCritere2.Text = _param._trad.Get("lbRecParam2");
			ckRecCritere2.TabStop = false;
			ckRecCritere2.Location = new Point(xPos, yPos);
			ckRecCritere2.Size = new Size(t_label,16);
			panel.Controls.Add(ckRecCritere2);
			xPos+=t_margin+t_label;	

			cbRecCritere2 = new ComboBox();
			cbRecCritere2.Name = "cbRecCritere2";
			cbRecCritere2.TabStop = false;
			cbRecCritere2.Location = new Point(xPos, yPos);
			cbRecCritere2.Size = new Size(t_inputCourt,16);
			cbRecCritere2.DropDownStyle = ComboBoxStyle.DropDownList;
			panel.Controls.Add(cbRecCritere2);
			xPos+=t_margin+t_inputCourt;
			
			tbRecParam2  = new TextBox();
			tbRecParam2.Name = "tbRecParam2";
			tbRecParam2.TabStop = false;
			tbRecParam2.Location = new Point(xPos, yPos);
			tbRecParam2.Size = new Size(t_inputLong,16);
			tbRecParam2.Anchor = (((AnchorStyles.Top | AnchorStyles.Left)| AnchorStyles.Right));
			panel.Controls.Add(tbRecParam2);
			yPos+=t_margin+16+t_margin;
			
			//--------------------------------------------------------
			//						CRITERE3 
			//--------------------------------------------------------
			xPos=4;
			ckRecCritere3 = new CheckBox();
			ckRecCritere3.Name = "ckRecCritere3";
			ckRecCritere3.Text = _param._trad.Get("lbRecParam3");
			ckRecCritere3.TabStop = false;
			ckRecCritere3.Location = new Point(xPos, yPos);
			ckRecCritere3.Size = new Size(t_label,16);
			panel.Controls.Add(ckRecCritere3);
			xPos+=t_margin+t_label;	

			cbRecCritere3 = new ComboBox();
			cbRecCritere3.Name = "cbRecCritere3";
			cbRecCritere3.TabStop = false;
			cbRecCritere3.Location = new Point(xPos, yPos);
			cbRecCritere3.Size = new Size(t_inputCourt,16);
			cbRecCritere3.DropDownStyle = ComboBoxStyle.DropDownList;
			panel.Controls.Add(cbRecCritere3);
			xPos+=t_margin+t_inputCourt;
			
			tbRecParam3  = new TextBox();
			tbRecParam3.Name = "tbRecParam3";
			tbRecParam3.TabStop = false;
			tbRecParam3.Location = new Point(xPos, yPos);
			tbRecParam3.Size = new Size(t_inputLong,16);
			tbRecParam3.Anchor = (((AnchorStyles.Top | AnchorStyles.Left)| AnchorStyles.Right));
			panel.Controls.Add(tbRecParam3);
			yPos+=t_margin+16+t_margin;
			
			//--------------------------------------------------------
			//						RECURSIF 
			//--------------------------------------------------------
			xPos=4;
			chkRecur = new CheckBox();
			chkRecur.Name = "chkRecur";
			chkRecur.Text = _param._trad.Get("labRecSubRep");
			chkRecur.TabStop = false;
			chkRecur.Checked = true;
			chkRecur.Location = new Point(xPos, yPos);
			// Sized from the panel width so the check box stops short of the two buttons on the
			// right.
			chkRecur.Size = new Size(panel.Width-180,16);
			panel.Controls.Add(chkRecur);
			xPos=panel.Width-t_margin-80;
			
			btValider = new Button();
			btValider.Name = "btnRecRechercher";
			btValider.Click+=new System.EventHandler(btValider_Click);
			btValider.Text		= _param._trad.Get(btValider.Name);
			btValider.TabStop = false;
			btValider.Location = new Point(xPos, yPos);
			btValider.Size = new Size(80,24);
			btValider.Anchor = (((AnchorStyles.Top )| AnchorStyles.Right));
			panel.Controls.Add(btValider);
			xPos=xPos-t_margin-80;
			
			btAnnuler = new Button();
			btAnnuler.Click+=new System.EventHandler(btAnnuler_Click);
			btAnnuler.Name = "btnRecAnnuler";
			btAnnuler.Text = _param._trad.Get(btAnnuler.Name);
			btAnnuler.TabStop = false;
			btAnnuler.Location = new Point(xPos, yPos);
			btAnnuler.Size = new Size(80,24);
			btAnnuler.Anchor = (((AnchorStyles.Top )| AnchorStyles.Right));
			panel.Controls.Add(btAnnuler);

			//--------------------------------------------------------
			//						INITIALISATION 
			//--------------------------------------------------------
			shell = new Shell32.ShellClass();							// Shell Object -> Comobject
			// An empty path adds no browse entry, only known paths and logical drives.
			LoadDriveList("");
			LoadCombo();
			_param.skin.SkinApplyControl(page);
		}
		
		void LoadCombo()
		{
			// Fills a table of shell detail columns: each index 0 to 49 whose returned text is
			// non-empty becomes a row of (index, text). The index is later passed back to
			// GetDetailsOf in CritCritere.
			DataTable dt = new DataTable("colonne");
			dt.Columns.Add("id");
			dt.Columns.Add("nom");
			
			// Reads column names from the folder that holds the application directory.
			shellFolder = shell.NameSpace(System.IO.Path.GetDirectoryName(Application.StartupPath));
			shellItem = shellFolder.ParseName(System.IO.Path.GetFileName(Application.StartupPath));

			for(int i=0;i<50;i++)
			{
				string c = shellFolder.GetDetailsOf(shellFolder,i);
				if(!string.IsNullOrEmpty(c))
				{
					DataRow dr = dt.NewRow();
					dr[0] = i;
					dr[1] = c;
					dt.Rows.Add(dr);
				}
			}
			
			cbRecCritere1.DataSource = dt;
			cbRecCritere1.ValueMember = "id";
			cbRecCritere1.DisplayMember = "nom";

			// The second and third combos get their own DataView. Combos bound to the very same
			// source share one CurrencyManager, so their selections would move together.
			cbRecCritere2.DataSource = new DataView(dt);
			cbRecCritere2.ValueMember = "id";
			cbRecCritere2.DisplayMember = "nom";

			cbRecCritere3.DataSource = new DataView(dt);
			cbRecCritere3.ValueMember = "id";
			cbRecCritere3.DisplayMember = "nom";
		}
		


		/// <summary>
		/// Rebuilds the start list in order: an optional browsed path, then the paths returned by
		/// the file list's GetAllPath, then logical drives not already listed. Tag always holds the
		/// raw path used as the worker's start folder, while Text may add a volume name.
		/// </summary>
		void LoadDriveList(string pathParcourir)
		{
			List<string> lPathLoaded = new List<string>();
			lvDisques.Items.Clear();
			if(pathParcourir.Length>0)
			{
				ListViewItem item = new ListViewItem(pathParcourir);
				item.Checked = true;
				item.Tag = pathParcourir;
				lvDisques.Items.Add(item);
			}
			CWinApi.TVolInfo vol = new CWinApi.TVolInfo();
			
			foreach(string c in this._clist._filelist.GetAllPath())
			{
				if(!lPathLoaded.Contains(c))
				{
					ListViewItem nitem = new ListViewItem(c);
					nitem.Tag = c;
					nitem.Checked = true;
					lvDisques.Items.Add(nitem);
					lPathLoaded.Add(c);
				}
			}
			foreach(string l in Directory.GetLogicalDrives())
			{
				if(!lPathLoaded.Contains(l))
				{
					string text = l;
					// If volume details can't be read, the entry simply shows the bare drive root.
					try
					{
						vol.lecteur = l;
						CWinApi.GetDiskAllInfos(ref vol);
						
						if(vol.volumeName.Length>0)
						{
							text+="  ("+vol.volumeName+")";
						}
					}
					catch{}
					ListViewItem item = new ListViewItem(text);
					item.Tag = l;
					// A drive is checked only when it is the first entry. Example: no browsed path
					// and GetAllPath empty, so the first drive is checked and the others are not.
					item.Checked = lvDisques.Items.Count==0;
					lvDisques.Items.Add(item);
					lPathLoaded.Add(l);
				}
			}
		}

		private void btnParcourir_Click(object sender, EventArgs e)
		{
			// A chosen folder goes to the top of the list already checked; cancelling the dialog
			// changes nothing.
			FolderBrowserDialog fsd=new FolderBrowserDialog();
			if (fsd.ShowDialog() == System.Windows.Forms.DialogResult.OK) 
			{
				ListViewItem item = new ListViewItem(fsd.SelectedPath);
				item.Checked = true;
				item.Tag = fsd.SelectedPath;
				lvDisques.Items.Insert(0, item);
			}
			fsd.Dispose();
		}
		
		private void btValider_Click(object sender, EventArgs e)
		{
			// Results are cleared and sorting is stopped for the run; worker_RunWorkerCompleted
			// restarts sorting after the last worker ends.
			_clist.ClearListView();
			_clist.SortStop();
			crcbnom = cb_nom.Text;
			crnom = tbNom.Text;
			crcbCreer = cbCreer.Text;
			crdtCreer = dtCreer.Value;
			crcbModifie = cbModifie.Text;
			crdtModifie = dtModifie.Value;
			crcontient = tbContient.Text;
			crcbtaille = cbTaille.Text; 
			crcbcritere1 = Convert.ToInt32(cbRecCritere1.SelectedValue);
			crcbcritere2 = Convert.ToInt32(cbRecCritere2.SelectedValue);
			crcbcritere3 = Convert.ToInt32(cbRecCritere3.SelectedValue);
			crcritere1 = tbRecParam1.Text;
			crcritere2 = tbRecParam2.Text;
			crcritere3 = tbRecParam3.Text;
			
			// Size is scaled in powers of 1000. Example: "2" with "Mo" gives 2000000 bytes. Text
			// that is not a number sets crtaille to "0", which CritTaille then compares against.
			double taille = 0;
			try
			{
				taille = Convert.ToDouble(tbTaille.Text);
				switch(cbUnite.Text)
				{
					case "Ko" :
						taille*=1000;
						break;
					case "Mo" :
						taille*=1000000;
						break;
					case "Go" :
						taille*=1000000000;
						break;
				}
				crtaille = taille.ToString();
			}
			catch
			{
				crtaille = "0";
			}
			
			// Search is disabled and Cancel enabled until the last worker completes or Stop runs.
			btValider.Enabled = false;
			btAnnuler.Enabled = true;
			
			// One worker per checked entry; each walks its own root and all of them share the same
			// criteria fields and result list.
			lWorker.Clear();
			foreach(ListViewItem lvi in lvDisques.CheckedItems)
			{
				BackgroundWorker worker = new BackgroundWorker();
				worker.WorkerSupportsCancellation = true;
				worker.DoWork += new DoWorkEventHandler(worker_DoWork);
				worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
				lWorker.Add(worker);
				string d = Convert.ToString(lvi.Tag);
				worker.RunWorkerAsync(d);
			}
		}
		/// <summary>
		/// Runs once per finished worker. Only when the list becomes empty does it restart sorting
		/// and reset the buttons. After Stop has cleared the list, each late completion finds it
		/// empty and runs this tail again.
		/// </summary>
		void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			lWorker.Remove((BackgroundWorker)sender);
			if (lWorker.Count > 0) return;
			_clist.SortStart();
			btValider.Enabled = true;
			btAnnuler.Enabled = false;
		}
		
		private void btAnnuler_Click(object sender, EventArgs e)
		{
			Stop();
		}
		
		/// <summary>
		/// The search view has no root path of its own.
		/// </summary>
		public override string GetRootPath()
		{
			return "";
		}
		/// <summary>
		/// The tab label is always the constant below; the argument is ignored.
		/// </summary>
		public override string SetOngletName(string libelle)
		{
			return "Recherche";
		}
		
		/// <summary>
		/// Navigating to a path is not supported here, so it always reports false.
		/// </summary>
		public override bool SetPath (string path){return false;}
		
		
		//--------------------------------------------------------
		//				METHODE CONDITION DE RECHERCHE
		//--------------------------------------------------------
		
		bool CritTaille(string fic)
		{
			// Compares the file's length in bytes with crtaille using crcbtaille. An unknown
			// operator, a missing file or an unreadable size all leave the result false; "=" needs
			// an exact byte count.
			bool ok = false;
			double t = 0;
			try
			{
				t = Convert.ToDouble(crtaille);
			}
			catch
			{
				return false;
			}
			
			try
			{
				FileInfo	_fichier = new FileInfo(fic);
				long taille = _fichier.Length;
				_fichier = null;
				switch(crcbtaille)
				{
					case "<" :
						ok = taille<t;
						break;
					case "=" :
						ok = taille == t;
						break;
					case ">" :
						ok = taille>t;
						break;
				}
			}
			catch{}
			return ok;
		}
		
		/// <summary>
		/// Tests the name without its extension, ignoring case. Example: "rapport.pdf" with "Se
		/// termine par" and "port" passes, but "pdf" fails because the extension is dropped. An
		/// empty crnom passes every file, and an unmatched combo text fails every file.
		/// </summary>
		bool CritNom(string fic)
		{
			bool ok = false;
			string nom = Path.GetFileNameWithoutExtension(fic);
			switch(crcbnom)
			{
				case "Commence par" :
					ok = nom.StartsWith(crnom,true,null);
					break;
				case "Se termine par" :
					ok = nom.EndsWith(crnom,true,null);
					break;
				case "Contient" :
					ok = (nom.IndexOf(crnom,StringComparison.InvariantCultureIgnoreCase)>=0);
					break;
			}
			return ok;
		}
		
		/// <summary>
		/// typeDate picks creation or last-write time and the matching operator and picker value.
		/// With any other typeDate, cb stays empty and the result is false.
		/// </summary>
		bool CritDate(string typeDate, string fic)
		{
			bool ok = false;
			DateTime d = new DateTime();
			DateTime d2 = new DateTime();
			string cb = "";
			switch(typeDate)
			{
				case "creer" :
					d = File.GetCreationTime(fic);
					cb = crcbCreer;
					d2 = crdtCreer;
					break;
				case "modifier" :
					d = File.GetLastWriteTime(fic);
					cb = crcbModifie;
					d2 = crdtModifie;
					break;
			}
			switch(cb)
			{
				case "<" :
					ok = (DateTime.Compare(d,d2)<0);
					break;
				case "=" :
					// "=" compares full DateTime values down to the tick, so the picker's time of
					// day takes part in the match.
					ok = d.Equals(d2);
					break;
				case ">" :
					ok = (DateTime.Compare(d,d2)>0);
					break;
			}
			return ok;
		}
		/// <summary>
		/// Requires every checked shell-detail test to pass, stopping at the first failure. Each
		/// one reads the detail column for the file from its parent folder's shell namespace and
		/// looks for the text case-insensitively, so an empty search text always passes.
		/// </summary>
		bool CritCritere(string fic)
		{
			bool ok = true;
			shellFolder = shell.NameSpace( Path.GetDirectoryName( fic ) );
			shellItem = shellFolder.ParseName( Path.GetFileName( fic ) );
			string resultat = "";
			if(ckRecCritere1.Checked)
			{
				resultat = shellFolder.GetDetailsOf(shellItem, crcbcritere1);
					if(resultat.IndexOf(crcritere1,StringComparison.CurrentCultureIgnoreCase)<0)
					{
						ok = false;
					}
			}
			if(ok && ckRecCritere2.Checked)
			{
				resultat = shellFolder.GetDetailsOf(shellItem, crcbcritere2);
					if(resultat.IndexOf(crcritere2,StringComparison.CurrentCultureIgnoreCase)<0)
						ok = false;
			}
			if(ok && ckRecCritere3.Checked)
			{
				resultat = shellFolder.GetDetailsOf(shellItem, crcbcritere3);
					if(resultat.IndexOf(crcritere3,StringComparison.CurrentCultureIgnoreCase)<0)
						ok = false;
			}
			return ok;
		}
		
		/// <summary>
		/// Scans the file one byte at a time for the search text, ignoring case. Bytes are decoded
		/// as ASCII, so bytes above 127 become '?' and case folding only affects ASCII letters.
		/// Exceptions are not caught here; GetItemInDirectory then skips that file.
		/// </summary>
		bool CritContient(string fic)
		{
			bool ok = false;
			int i = 0;
			FileStream reader = null;
			try
			{
				// With an empty search text, lue2's size would be -1 and the allocation throws, so
				// GetItemInDirectory's catch drops the file.
				int longueur = crcontient.Length;
				byte[] lue = {0};
				byte[] lue2 = new byte[(longueur-1)];
				reader = File.OpenRead(fic);
				while (reader.Read(lue, 0, 1) > 0)
				{
					string ch = Encoding.ASCII.GetString(lue).ToLower();
					// The first byte is compared with the first character of the live text box,
					// not crcontient.
					if(ch.Equals(tbContient.Text.Substring(0,1).ToLower()))
					{
						if(longueur==1)
						{
							ok = true;
						}
						else
						{
							// After a first-character hit, the next longueur-1 bytes are read and
							// compared with the rest of the text.
							int lus = reader.Read(lue2, 0, (longueur-1));
							string ch2 = Encoding.ASCII.GetString(lue2, 0, lus).ToLower();
							if(ch2.Equals(tbContient.Text.Substring(1).ToLower()))
							{
								ok = true;
							}
							else
							{
								// On a mismatch it rewinds so scanning resumes just after the byte
								// that matched. Example: for "abc" in "aabc", the first 'a' reads
								// "ab" ≠ "bc" and rewinds 2; the second 'a' then reads "bc" and
								// matches.
								reader.Seek(-lus, SeekOrigin.Current);
							}
						}
					}
					if(ok) break;
					i++;
				}
			}
			finally
			{
				if(reader!=null)
				{
					reader.Close();
					reader = null;
				}
			}
			return ok;
		}
		
		
		
		//--------------------------------------------------------
		//						AJOUT RECHERCHE
		//--------------------------------------------------------
		long FileAdd(string path, ListViewItem item, bool isFolder, bool shortView)
		{
			// Adds one result row. It reads attributes for the text colour, skips hidden or system
			// files when parameters say so, and under a lock on the list view creates or reuses
			// the item. It then fills its TFIC tag, updates statistics and fills the columns. The
			// only call here passes a null item, so a new row is always made.
			bool isnew = false;
			bool noHiddenOrSystem = true;			
			long size = 0;
			long size2 = 0;
			TFIC fic = new TFIC();
			fic.taille = 0;
			this.finfo.PopulateInfo(path);

			System.Drawing.Color cFont = System.Drawing.Color.Black;
			try
			{
				// Colour priority: system, then hidden, which overrides system. Read-only,
				// archive, compressed, encrypted and folder colours apply only while the colour is
				// still black.
				string attribut = this.finfo.GetInfo(DravolixFileInfo.InfoFic.Attributs);
				if (attribut.IndexOf("S") >= 0)
				{
					// attrSystem and attrHidden being true exclude such files from the results
					// entirely.
					if(_param.attrSystem) noHiddenOrSystem = false;
					cFont = _param.attribColor.aSystem;
				}
				if (attribut.IndexOf("H") >= 0)
				{
					if(_param.attrHidden) noHiddenOrSystem = false;
					cFont = _param.attribColor.aHidden;
				}
				if (attribut.IndexOf("R") >= 0 && cFont == System.Drawing.Color.Black)
				{
					cFont = _param.attribColor.aReadOnly;
				}
				if (attribut.IndexOf("A") >= 0 && cFont == System.Drawing.Color.Black)
				{
					cFont = _param.attribColor.aArchive;
				}
				if (attribut.IndexOf("C") >= 0 && cFont == System.Drawing.Color.Black)
				{
					cFont = _param.attribColor.aCompressed;
				}
				if (attribut.IndexOf("E") >= 0 && cFont == System.Drawing.Color.Black)
				{
					cFont = _param.attribColor.aCrypted;
				}
				if (isFolder && cFont == System.Drawing.Color.Black)
				{
					cFont = _param.attribColor.aFolder;
				}
			}
			catch
			{}

			if(noHiddenOrSystem)
			{
				// Locks the list view object for the insertion and column fill, so other code that
				// locks the same object waits.
				Monitor.Enter(_clist.Listview);
			
					if(item==null)
					{
						item = new ListViewItem("");
						_clist.SubitemCreate(item);
						isnew = true;
					}
					else
					{
						isnew = false;
						fic = (TFIC)item.Tag;
					}
					
					item.ForeColor = cFont;
					
					size = this.finfo.GetInfoDouble(DravolixFileInfo.InfoFic.Size);

					item.SubItems[0].Text = this.finfo.GetInfo(DravolixFileInfo.InfoFic.Name);
					if(noHiddenOrSystem)
					{
						string fext = Path.GetExtension(path).ToLower(CultureInfo.CurrentCulture);
						// A .zip path is never counted as a folder, even if the caller said so.
						isFolder &= !(string.Compare(fext, ".zip", true, CultureInfo.CurrentCulture) == 0);
					
						if(isnew)
						{
							fic = new TFIC();
						}
						else
						{
							if (isFolder)
							{
								// For a reused item, statistics get the new size along with the
								// previous one stored in the tag.
								_stat.StatDirAdd(size, fic.taille);
							}
							else
							{
								_stat.StatFicAdd(size, fic.taille);
							}
						}
						
						fic.dossier = isFolder;
						fic.path = path;
						fic.taille = size;
						fic.ext = fext;
						fic.daccess = DateTime.MinValue;
						fic.dmodif = DateTime.MinValue;
						fic.dcreat = DateTime.MinValue;
						fic.compresse = false;
						fic.ftpobject = null;
						fic.ftpParam = null;
						fic.netressource = null;
						item.Tag = fic;
						
						if(isnew)
						{
							// Appends at the end; sorting is paused for the run by
							// btValider_Click.
							_clist.Listview.Items.Insert(_clist.Listview.Items.Count, item);
							if (isFolder)
							{
								_stat.StatDirAdd(size);
							}
							else
							{
								_stat.StatFicAdd(size);
							}
						}
						// Passes the same finfo instance, already loaded with this path.
						GetUpdateListViewItem(path, item, finfo);
					}
				Monitor.Exit(_clist.Listview);
			}
			return size2;
		}

		delegate void GetDirectoriesCallback(string path, BackgroundWorker worker);
		/// <summary>
		/// When called from a worker, it re-invokes itself on the list view's thread and blocks
		/// until that call returns. The whole tree walk, with recursion, tests and list updates,
		/// therefore runs on the UI thread.
		/// </summary>
		public void GetItemInDirectory(string path, BackgroundWorker worker)
		{
			if (_clist.Listview.InvokeRequired)
			{
				GetDirectoriesCallback c = new GetDirectoriesCallback(GetItemInDirectory);
				this._clist.Listview.Invoke(c, new object[] { path, worker });
				return;
			}

			bool ok = false;
			try
			{
				// Cancellation set by Stop is checked before each folder, before each file and
				// after each subfolder.
				if (worker.CancellationPending == true)
				{
					return;
				}
				// Status text shows the current folder only when this list is the active one; it
				// is reset at the end.
				if (_param.lvActif == _clist)
				{
					_stat.TexteSet(path);
				}
				// A file list that cannot be read, or a file that cannot be tested, is skipped and
				// the walk goes on. A recursive call has its own catch, so the parent
				// loop goes on with the next sibling.
				try
				{
				foreach (string file in Directory.GetFiles(path))
				{
					if (worker.CancellationPending == true)
					{
						return;
					}
					try
					{
					
					// Tests run in order (name, content, size, created, modified, shell details),
					// and each later test runs only while ok is still true.
					ok = true;
					if(chkNom.Checked)
					{
						ok = CritNom(file);
					}
					if(chkContient.Checked)
					{
						if(ok)
						{
							ok = CritContient(file);
						}
					}
					if(chkTaille.Checked)
					{
						if(ok)
						{
							ok = CritTaille(file);
						}
					}
					if(chkCreer.Checked)
					{
						if(ok)
						{
							ok = CritDate("creer",file);
						}
					}
					if(chkModifie.Checked)
					{
						if(ok)
						{
							ok = CritDate("modifier",file);
						}
					}
					if((ckRecCritere1.Checked || ckRecCritere2.Checked || ckRecCritere3.Checked) && ok!=false)
					{
						ok = CritCritere(file);
					}
					if(ok)
					{
						
						FileAdd(file, null, false, false);
					}
					}
					catch
					{
					}
				}
				}
				catch
				{
				}
				// Pumps pending window messages between folders, which lets the Cancel button run
				// Stop in the middle of a UI-thread walk.
				Application.DoEvents();
				if(chkRecur.Checked)
				{
					string[] path2;
					// Depth first: each subfolder is walked fully before the next. If the
					// subfolder list can't be read, the outer catch ends this folder's walk.
					path2 = Directory.GetDirectories(path);
					foreach (string dir in path2)
					{
						GetItemInDirectory(dir, worker);
						if (worker.CancellationPending == true)
						{
							return;
						}
					}
				}
			}
			catch
			{
			}
			if (_param.lvActif == _clist)
			{
				_stat.TexteGet();
			}
		}
		
		void worker_DoWork(object sender, DoWorkEventArgs e)
		{
			// The argument is the Tag path of a checked start entry. This worker thread stays
			// blocked inside the Invoke until its whole tree is done.
			string path = e.Argument.ToString();
			try
			{
				GetItemInDirectory(path, (BackgroundWorker)sender);
			}
			catch
			{
			}
		}
		
		delegate void UpdateListViewItemCallback(int colonneIndex, string valeur, ListViewItem item);
		/// <summary>
		/// Column index -1 means the icon slot. The path or pattern in valeur is then resolved
		/// through the large icon cache at 120x120 in preview mode, or the small cache otherwise.
		/// </summary>
		void UpdateListViewItem(int colonneIndex, string valeur, ListViewItem item)
		{
			if (_clist.Listview.InvokeRequired)
			{
				UpdateListViewItemCallback d = new UpdateListViewItemCallback(UpdateListViewItem);
				this._clist.Listview.Invoke(d, new object[] { colonneIndex, valeur, item});
				return;
			}
			
			if (colonneIndex == -1 && item != null)
			{
				if (_clist.GetApercuMode())
				{
					item.ImageIndex =  _iconListLarge.GetIcon(valeur, DravolixFileInfoIcon.IconSize.User, false, false, 120, 120, true);
				}
				else
				{
					item.ImageIndex =  _iconListSmall.GetIcon(valeur, DravolixFileInfoIcon.IconSize.Small, false, false, 0, 0, true);
				}
				return;
			}
			else if(item != null && colonneIndex>=0 && item.SubItems.Count>=colonneIndex)
			{
				try
				{	
					// A failed subitem write is swallowed by the catch, leaving the cell
					// unchanged.
					item.SubItems[colonneIndex].Text = valeur;
				}
				catch{}
			}
		}

		/// <summary>
		/// Reloads finfo for the file, stores size, extension and the three dates in the item's
		/// TFIC, sets the extension colour and icon, then writes one value per list column. Its
		/// column keys come from the column Tags. The finfo argument and this.finfo are the same
		/// object when called from FileAdd.
		/// </summary>
		void GetUpdateListViewItem(string file, ListViewItem item, DravolixFileInfo finfo)
		{
			// parcours le fichier et met à jour la listeview
			finfo.PopulateInfo(file);
			TFIC fic = (TFIC)item.Tag;

			double size = 0;
			size = finfo.GetInfoDouble(DravolixFileInfo.InfoFic.Size);
			fic.taille = size;
			// The tag keeps the extension in upper case; the lower-case copy below is used for
			// colour, icon pattern and MIME lookup.
			fic.ext = Path.GetExtension(file).ToUpper(CultureInfo.CurrentCulture);
			string dd;
			dd = this.finfo.GetInfo(DravolixFileInfo.InfoFic.DateAccessed);
			fic.daccess = MyFinder.interfaces.CFilesystem.ConvertStringToDateTime(dd);
			dd = this.finfo.GetInfo(DravolixFileInfo.InfoFic.DateModified);
			fic.dmodif = MyFinder.interfaces.CFilesystem.ConvertStringToDateTime(dd);
			dd = this.finfo.GetInfo(DravolixFileInfo.InfoFic.DateCreated);
			fic.dcreat = MyFinder.interfaces.CFilesystem.ConvertStringToDateTime(dd);
			item.Tag = fic;
			
			string ext = fic.ext.ToLower(CultureInfo.CurrentCulture);
			if (ext.Length > 0)
			{
				item.BackColor = _param.ExtColorGetFromExt(ext);
			}

			try
			{
				// Icon source: read-only files and .EXE/.ICO files (or any file in preview mode)
				// use their own icon. A folder uses the application directory's icon, and any
				// other file uses a "*.ext" pattern.
				if (_param.LvIconeAff)
				{
					if (finfo.GetInfo(DravolixFileInfo.InfoFic.Attributs).IndexOf("R") >= 0)
					{
						UpdateListViewItem(-1, file, item);
					}
					else if (fic.dossier)
					{
						UpdateListViewItem(-1, Application.StartupPath, item);
					}
					else if (fic.ext == ".EXE" || fic.ext == ".ICO" || _clist.GetApercuMode())
					{
						UpdateListViewItem(-1, file, item);
					}
					else
					{
						UpdateListViewItem(-1, "*" + ext, item);
					}
				}
			}
			catch
			{}

			for (int i=0; i<this._clist.Listview.Columns.Count; i++)
			{
				try
				{
					int idPropertyFinfo = -1;
					// A column Tag may carry a suffix after the first '$'. For "TAILLE$x" the switch
					// sees "TAILLE" and the formatter gets "x". A purely numeric tag is read as a
					// finfo property index by the default branch.
					string ColonneName = this._clist.Listview.Columns[i].Tag.ToString();
					string sep = "";
					if (ColonneName.IndexOf("$") >= 0)
					{
						sep = ColonneName.Substring(ColonneName.IndexOf("$") + 1);
						ColonneName = ColonneName.Substring(0, ColonneName.IndexOf("$"));
					}
					switch (ColonneName)
					{
						case "NAME":
							UpdateListViewItem(i, finfo.GetInfo(DravolixFileInfo.InfoFic.Name), item);
							break;
						case "TAILLE":
							string ft;
							// A folder with size 0 shows an empty size cell instead of a formatted
							// zero.
							if (size == 0 && fic.dossier)
							{
								ft = "";
							}
							else
							{
								ft = CConversion.TailleFormat(size,sep);
							}
							UpdateListViewItem(i, ft,item);
							break;
						case "TYPE":
							string ftype = this._contentType.GetMIMEType(ext);
							// When no MIME type is known, it falls back to a translated word plus
							// the upper-case extension. Example: ".xyz" on a file gives the
							// mgDocument text followed by " XYZ".
							if (ftype.Length == 0 && ext.Length > 0)
							{
								string ft2;
								if (fic.dossier)
								{
									ft2 = _param._trad.Get("mgDossier") + " " + ext.Substring(1).ToUpper(CultureInfo.CurrentCulture);
								}
								else
								{
									ft2 = _param._trad.Get("mgDocument") + " " + ext.Substring(1).ToUpper(CultureInfo.CurrentCulture);
								} 
								ftype = ft2;
							}
							UpdateListViewItem(i, ftype, item);
							break;
						case "LASTACCESS":
							// The date strings from finfo are parsed with the current culture
							// before relative formatting; a parse failure is caught and leaves the
							// cell as it was.
							UpdateListViewItem(i, CConversion.GetDateRelative(Convert.ToDateTime(finfo.GetInfo(DravolixFileInfo.InfoFic.DateAccessed), CultureInfo.CurrentCulture), sep, _param), item);
							break;
						case "CREATEDATE":
							UpdateListViewItem(i, CConversion.GetDateRelative(Convert.ToDateTime(finfo.GetInfo(DravolixFileInfo.InfoFic.DateCreated), CultureInfo.CurrentCulture), sep, _param), item);
							break;
						case "CHEMIN":
							UpdateListViewItem(i, file, item);
							break;
						case "MODIFDATE":
							UpdateListViewItem(i, CConversion.GetDateRelative(Convert.ToDateTime(finfo.GetInfo(DravolixFileInfo.InfoFic.DateModified), CultureInfo.CurrentCulture), sep, _param), item);
							break;
						case "ATTRIBS":
							string attribut = finfo.GetInfo(DravolixFileInfo.InfoFic.Attributs);
							// The literal "$*" attribute value is shown as an empty cell.
							if (attribut == "$*") attribut = "";
							UpdateListViewItem(i, attribut, item);
							break;
						default:
							try
							{
								idPropertyFinfo = int.Parse(ColonneName);
								string metaDataValue = finfo.GetInfo(idPropertyFinfo);
								UpdateListViewItem(i, metaDataValue, item);
							}
							catch{}
							break;

					}
				}
				catch
				{}
			}
		}

		/// <summary>
		/// Requests cancellation from every worker and forgets them; the running walk sees
		/// CancellationPending at its next check. The buttons are reset at once instead of waiting
		/// for completion.
		/// </summary>
		public void Stop()
		{
			foreach (BackgroundWorker w in lWorker)
			{
				w.CancelAsync();
				w.Dispose();
			}
			lWorker.Clear();
			btValider.Enabled = true;
			btAnnuler.Enabled = false;
		}

		/// <summary>
		/// Column sorting is not handled by this view, so it always reports false.
		/// </summary>
		public override bool Sort(int colonne, SortOrder sens)
		{
			return false;
		}
	}
}
