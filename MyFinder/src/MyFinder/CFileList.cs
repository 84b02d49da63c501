/*
 * Hosts one panel's tab strip of file lists. InitControl builds a ClosableTab, a preview splitter
 * and panel, and a status strip inside the given Panel. Each TabPage keeps its CList in Tag, and
 * the methods here add, insert, duplicate, navigate and close tabs through that pairing, disposing
 * a CList before its page goes away. Selecting a tab writes the shared _param.lvActif and
 * _param.tabActif, and most menu handlers act on that shared state rather than on this instance.
 * The peer panel is found by matching "Gauche"/"Droite" names in _param._lPanel and reading its
 * Tag as a CFileList. Path and action events raised by the lists are forwarded to this object's
 * own subscribers.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MyFinder.interfaces;
using Microsoft.Win32;
using IxlaTra.Control;
using IxlaTra.Fichier;

namespace MyFinder
{
	/// <summary>
	/// Owns the tab control of one panel; the page-to-CList link lives only in TabPage.Tag, so
	/// every page created here gets its CList before any method reads the Tag.
	/// </summary>
	public class CFileList:IDisposable
	{
		#region Delegate/event
		/// <summary>
		/// Carries a folder path; used both for navigation notices and for tab double-clicks.
		/// </summary>
		public delegate void DelegateSetPath(string path);
		/// <summary>
		/// Backing delegates for the events below; each is null until a handler is added, so every
		/// raise site tests for null first.
		/// </summary>
		private DelegateSetPath eventSetPath;
		private DelegateSetPath eventTabDoubleClick;
		private DelegateAction onEventAction;
		/// <summary>
		/// Synchronized accessors lock on the instance, so adding and removing handlers from
		/// several threads cannot lose a subscription.
		/// </summary>
		public event DelegateSetPath EventSetPath
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { this.eventSetPath += value; }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { this.eventSetPath -= value; }
		}
		/// <summary>
		/// Raised only by _onglet_DoubleClick, and only when the active tab is a Disque list.
		/// </summary>
		public event DelegateSetPath EventTabDoubleClick
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { this.eventTabDoubleClick += value; }
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { this.eventTabDoubleClick -= value; }
		}
		/// <summary>
		/// Relays ActionMenu requests from lists made by OngletAdd and OngletInsert; lists made by
		/// OngletFtpAdd are not hooked to it.
		/// </summary>
		public event DelegateAction OnEventAction
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { this.onEventAction += value; }
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { this.onEventAction -= value; }
		}
		#endregion
		/// <summary>
		/// Each base member is a distinct bit so members can be combined and tested with masks, as
		/// GetList does.
		/// </summary>
		[Flags]
		public enum TOnglet
		{
			Disque		=1,
			Zip			=2,
			Reseau		=4,
			Ftp			=8,
			Aplat		=16,
			Plugin		=32,
			MobileDevice=64,
			Recherche	=128,
			Panier		=256,
			DuplicateFinder = 512,
			MyComputer	=1024,
			/// <summary>
			/// FileSystem is 1+16+128+256+512 = 913 and Other is 2+8+32+64+4+1024 = 1134; together
			/// they give Tous, 2047, with no bit shared.
			/// </summary>
			FileSystem	=Disque|Aplat|Recherche|Panier|DuplicateFinder,
			Other		=Zip|Ftp|Plugin|MobileDevice|Reseau|MyComputer,
			Tous		=Disque|Zip|Reseau|Ftp|Aplat|Plugin|MobileDevice|Recherche|Panier|DuplicateFinder|MyComputer
		};

		public enum		TOngletPosition { Gauche, Droite, Bas}

		/// <summary>
		/// Host panel; its Name ("Gauche", "Droite" or another) decides which favourites
		/// mnuMem_Click opens here and how the peer panel is found.
		/// </summary>
		private Panel _panel;
		/// <summary>
		/// Public so the peer instance can read and close pages through volet.onglet.
		/// </summary>
		public ClosableTab onglet;
		public StatusStrip statusBar;

		/// <summary>
		/// Shared application state: active list and panel, favourites, panel list and
		/// translations.
		/// </summary>
		public CParam _param;
		private CFileCopy _copy;

		/// <summary>
		/// History combo, tab index, preview and filter are handed on unchanged to each new CList.
		/// </summary>
		private ComboBox _cbHisto;
		private int _tabIndex;
		private CApercuEx apercu;
		private FilterControl _tbFiltre;
		
		private Splitter splitterApercu;
		private Panel panelApercu;

		/// <summary>
		/// Fields are assigned before InitControl because it reads _param, _panel and the preview
		/// settings.
		/// </summary>
		public CFileList(Panel panel, CParam param, CFileCopy copy, ComboBox cbHisto, int tabIndex, CApercuEx apercu, ImageList imgOnglet, FilterControl tbFiltre)
		{
			this._param=param;
			this._cbHisto=cbHisto;
			this._panel=panel;
			this._copy=copy;
			this._tbFiltre=tbFiltre;
			this._tabIndex=tabIndex;
			InitControl(imgOnglet);
		}

    	public void Dispose()
		{
			this.Dispose(true);
            System.GC.SuppressFinalize(this);
		}

        /// <summary>
        /// Disposes each tab's CList through its Tag first, then the preview and the controls, and
        /// finally drops the control references.
        /// </summary>
        protected virtual void Dispose(bool disposing){
            // Controls belong to the UI thread: the finalizer (disposing false) leaves them alone.
            if(!disposing) return;
			foreach(TabPage page in onglet.TabPages) {
				CList clist = (CList)page.Tag;
				clist.Dispose();
			}
			if(apercu!=null) 
				apercu.Dispose();
			if(onglet!=null) onglet.Dispose();
			if(splitterApercu!=null) splitterApercu.Dispose();
			if(panelApercu!=null) panelApercu.Dispose();
			if(statusBar!=null) statusBar.Dispose();
			{
				{
					statusBar=null;
					splitterApercu=null;
					panelApercu=null;
					onglet=null;
				}
			}
		}

		/// <summary>
		/// Reaches Dispose(false), which returns at once.
		/// </summary>
		~CFileList()
		{
			Dispose(false);
		}


		/// <summary>
		/// Maps the tab control's Name to a position; any other name, including an empty one,
		/// yields Gauche.
		/// </summary>
		public TOngletPosition OngletPositionGet(){
			switch(onglet.Name){
				case "Gauche":
					return TOngletPosition.Gauche;
				case "Droite":
					return TOngletPosition.Droite;
				case "Bas":
					return TOngletPosition.Bas;
			}
			return	TOngletPosition.Gauche;
		}

		/// <summary>
		/// Wraps forward: with 3 tabs and index 2 selected, nextPage is 3, above 2, so it becomes
		/// 0.
		/// </summary>
		public void OngletSuivant(){
            int nextPage=onglet.SelectedIndex + 1;
            if (nextPage > onglet.TabPages.Count - 1) nextPage = 0;
            onglet.SelectedIndex = nextPage;
		}

		/// <summary>
		/// Wraps backward: from index 0, previousPage is -1, so it becomes Count-1.
		/// </summary>
		public void OngletPrecedent(){
            int previousPage = onglet.SelectedIndex - 1;
            if (previousPage < 0) previousPage = onglet.TabPages.Count - 1;
            onglet.SelectedIndex = previousPage;
		}

		/// <summary>
		/// Does nothing when only one tab remains; the confirmation box appears only when
		/// _askForTabClose is set.
		/// </summary>
		public void OngletCloseActif(){
            bool isConfirm = true;
            if (onglet.TabCount > 1)
            {
            	if (_param._askForTabClose) isConfirm = MessageBox.Show(_param._trad.Get("msgCloseOne"),"",MessageBoxButtons.YesNo)== DialogResult.Yes;
            	if (isConfirm) OngletClose(onglet.SelectedIndex);
            }
		}

		/// <summary>
		/// CanCloseTab rejects a bad index or the last tab. The CList is disposed before its page
		/// is removed, and the selection moves to the previous tab when one exists. Exceptions from
		/// removal are swallowed.
		/// </summary>
		private void OngletClose(int pos) {
			if (CanCloseTab(pos)) {
				DisposeTab(pos);
				try {
					onglet.TabPages.RemoveAt(pos);
					if (pos - 1 >= 0) {
						onglet.SelectedIndex = pos - 1;
					}
				}catch{};
			}
		}

		/// <summary>
		/// Resolves a page to its current index, so callers can collect pages first and close them
		/// later while indices shift; pages already gone give -1 and are ignored.
		/// </summary>
		private void OngletClose(TabPage page) {
			int pos = onglet.TabPages.IndexOf(page);
			if(pos>=0) OngletClose(pos);
		}

		/// <summary>
		/// Closes every tab except the selected one. i is not advanced after a close because the
		/// pages shift left. Example: tabs A,B,C with B selected: i=0 closes A, i=0 now hits B and
		/// becomes 1, i=1 closes C, and the count of 1 ends the loop.
		/// </summary>
		public void OngletClose() {
            bool isConfirm=true;
            int i=0;

            if (onglet.TabCount > 1)
				{
	             if (_param._askForAllTabClose) isConfirm = MessageBox.Show(_param._trad.Get("msgCloseAll"),"",MessageBoxButtons.YesNo)== DialogResult.Yes;
                if (isConfirm)
                {
                    while (onglet.TabCount > 1)
                    {
                        if (onglet.SelectedTab!=onglet.TabPages[i]) {
                        	OngletClose(i);
                        } else {
                        	i++;
                        }
                    }
                }
            }
		}

		/// <summary>
		/// False for the last remaining tab, so a panel always keeps at least one page.
		/// </summary>
		private bool CanCloseTab(int index){
			return (index>=0 && index<onglet.TabCount && onglet.TabCount>1) ;
		}


		/// <summary>
		/// Pages without a Tag are left alone; otherwise their CList is disposed.
		/// </summary>
		private void DisposeTab(int index)
		{
			if(onglet.TabPages[index].Tag != null){
				CList clist=(CList)onglet.TabPages[index].Tag;
				clist.Dispose();
				clist=null;
			}
		}

		/// <summary>
		/// The page is added before the CList is built because CList takes the page. Tag must be
		/// set before SetOngletName, which reads it. SetOnglet then selects the page and focuses
		/// its list.
		/// </summary>
		public TabPage OngletAdd(string nom, TOnglet type, bool actif){
			TabPage page = new TabPage(nom);
            onglet.TabPages.Add(page);
			CList _clist = new CList(page, _param, _copy, _cbHisto, type, _tabIndex, apercu, statusBar, this, null);
			_clist.EventSetPath +=new CList.DelegateSetPath(lv_EventSetPath);
			_clist.EventOnAction +=new DelegateAction(lv_EventOnAction);
            page.Tag=_clist;

			SetOngletName(page, nom);
			if(actif) SetOnglet(page);

          return page;
		}
		
		/// <summary>
		/// Same as OngletAdd but inserts at position; _onglet_DuplicateTabPage uses it to place a
		/// copy beside its source.
		/// </summary>
		public TabPage OngletInsert(string nom, TOnglet type, bool actif, int position){
			TabPage page = new TabPage(nom);
			onglet.TabPages.Insert(position, page);
			CList _clist = new CList(page, _param, _copy, _cbHisto, type, _tabIndex, apercu, statusBar, this, null);
			_clist.EventSetPath +=new CList.DelegateSetPath(lv_EventSetPath);
			_clist.EventOnAction +=new DelegateAction(lv_EventOnAction);
			page.Tag=_clist;

			SetOngletName(page, nom);
			if(actif) SetOnglet(page);

          return page;
		}

		/// <summary>
		/// Builds the list with FTP settings; no path or action handlers are attached to this list.
		/// </summary>
		public TabPage OngletFtpAdd(string nom, TOnglet type, CParamFtp ftp, bool actif){
			TabPage page = new TabPage(nom);
            onglet.TabPages.Add(page);
			CList _clist = new CList(page, _param, _copy, _cbHisto, type, _tabIndex, apercu, statusBar, this, ftp);
            page.Tag=_clist;

			SetOngletName(page, nom);
			if(actif) SetOnglet(page);

          return page;
		}
		
		/// <summary>
		/// OK with non-empty text renames and sets tabRenamed. OK with empty text changes nothing.
		/// Cancel clears tabRenamed.
		/// </summary>
		public void OngletRename(TabPage page){
			FInputDialog input=new FInputDialog("Nom de l'onglet :","Onglet",page.Text);
            if(input.ShowDialog() == DialogResult.OK)
            {
                if (!string.IsNullOrEmpty(input._text))
                {
					((CList)page.Tag).tabRenamed = true;
                	page.Text = input._text;
                }
            }else
            {
                ((CList)page.Tag).tabRenamed = false;
            }
			input.Dispose();
		}

		#region mouse button action
		/// <summary>
		/// Right click rebuilds the menu and shows it at the click point. Middle click closes the
		/// tab under the cursor, which OngletClose refuses for the last tab.
		/// </summary>
		private void _onglet_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
            {
            	
				Point point = new Point(e.X, e.Y);
                Popup(PopupBuild(), point);
                
            }
            if (e.Button == MouseButtons.Middle)
            {
                TabPage mypage = onglet.GetTabPageByPoint(e.Location);
                if (mypage!=null && onglet.TabPages.IndexOf(mypage) >= 0)
                {
                    OngletClose(onglet.TabPages.IndexOf(mypage));
                }
            }
		}
		#endregion

        /// <summary>
        /// Builds a new menu on each call from the active tab's type and the favourites.
        /// Disque-only entries are surveillance, prompt, export, tree view and the ancestor-folder
        /// list.
        /// </summary>
        private ContextMenuStrip PopupBuild() {
            ContextMenuStrip menu=new ContextMenuStrip();
            ToolStripMenuItem item=null;
            menu.RenderMode=ToolStripRenderMode.System;
            menu.ShowImageMargin=true;
            menu.ShowCheckMargin=true;

            item = new ToolStripMenuItem(_param._trad.Get("miNouvelOnglet"));
            item.ShortcutKeys=Keys.Control | Keys.T;
            item.Click += new EventHandler(mnuNouveauOnglet_Click);
            item.Image=menuIcon.NewTab;
            menu.Items.Add((ToolStripItem)item);

            item = new ToolStripMenuItem(_param._trad.Get("miRenameTab"));
            item.Click += new EventHandler(mnuRenameTab_Click);
            item.Image=menuIcon.rename;
            menu.Items.Add((ToolStripItem)item);

            ToolStripSeparator ssep0=new ToolStripSeparator();
            menu.Items.Add((ToolStripItem)ssep0);
            
            //Fermer les onglets	
            item = new ToolStripMenuItem(_param._trad.Get("miFermerOnglet"));
            item.ShortcutKeys=Keys.F4;
            item.Image=menuIcon.CloseTab;
            item.Click += new EventHandler(mnuFermerOnglet_Click);
            menu.Items.Add((ToolStripItem)item);

            item = new ToolStripMenuItem(_param._trad.Get("miFermerOngletTous"));
            item.ShortcutKeys=Keys.Control | Keys.F4;
            item.Image=menuIcon.CloseAllTab;
            item.Click += new EventHandler(mnuFermerOngletAll_Click);
            menu.Items.Add((ToolStripItem)item);
            
            if(GetTypeOngletActif()==TOnglet.Disque){
	            item = new ToolStripMenuItem(_param._trad.Get("miSurveillandeDossier"));
	            item.Click += new EventHandler(mnuSurveillerOnglet_Click);
	            item.Image=menuIcon.logfolder;
	            menu.Items.Add((ToolStripItem)item);
            }
            
            ToolStripSeparator ssep1=new ToolStripSeparator();
            menu.Items.Add((ToolStripItem)ssep1);
            
            item = new ToolStripMenuItem(_param._trad.Get("miSupprimeDoubleOnglet"));
            item.Click += new EventHandler(miSupprimeDoubleOnglet_Click);
            item.Image=menuIcon.Delete;
            menu.Items.Add((ToolStripItem)item);

            item = new ToolStripMenuItem(_param._trad.Get("miVerrouAscendant"));
            // The check marks reflect _param.lvActif, the shared active list, which the toggle
            // handlers also change.
            item.Checked=_param.lvActif.VerrouAscendant;
            item.CheckState = item.Checked? CheckState.Checked : CheckState.Unchecked ;
            item.Click += new EventHandler(mnuVerrouAsc_Click);
            item.Image=menuIcon.verrouasc;
            menu.Items.Add((ToolStripItem)item);
            
            item = new ToolStripMenuItem(_param._trad.Get("miVerrouDescendant"));
            item.Checked=_param.lvActif.VerrouDescendant;
            item.CheckState = item.Checked? CheckState.Checked : CheckState.Unchecked ;
            item.Click += new EventHandler(mnuVerrouDesc_Click);
            item.Image=menuIcon.verroudesc;
            menu.Items.Add((ToolStripItem)item);
                        
            ToolStripSeparator ssep2=new ToolStripSeparator();
            menu.Items.Add((ToolStripItem)ssep2);

            item = new ToolStripMenuItem(_param._trad.Get("miAllerRacine"));
            item.Click += new EventHandler(mnuGoRacine_Click);
            item.ShortcutKeys=Keys.Control | Keys.R;
            item.Image=menuIcon.GoRoot;
            menu.Items.Add((ToolStripItem)item);
            
            if(GetTypeOngletActif()==TOnglet.Disque){
                item = new ToolStripMenuItem(_param._trad.Get("miPrompt"));
                item.Click += new EventHandler(mnuPrompt_Click);
                item.Image=menuIcon.Prompt;
                item.ShortcutKeys=Keys.Control | Keys.P;
                menu.Items.Add((ToolStripItem)item);
                
	            item = new ToolStripMenuItem(_param._trad.Get("miExport"));
	            item.Click += new EventHandler(mnuExport_Click);
	            item.Image=menuIcon.exportfolder;
	            menu.Items.Add((ToolStripItem)item);
            }
            
            ToolStripSeparator ssep3=new ToolStripSeparator();
            menu.Items.Add((ToolStripItem)ssep3);

            item = new ToolStripMenuItem(_param._trad.Get("miMemOnglet"));
            item.Click += new EventHandler(mnuOngletMem_Click);
            item.Image=menuIcon.savetabs;
            menu.Items.Add((ToolStripItem)item);

            
            // Favourites appear only when at least one exists: one submenu opens a group, the
            // other adds the active tab to it.
            if (_param.lTabFav.Count>0){
            	ToolStripMenuItem it=new ToolStripMenuItem(_param._trad.Get("labFavoris"));
            	it.Image=menuIcon.folder2_box16;
            	ToolStripMenuItem miGrApp=new ToolStripMenuItem(_param._trad.Get("miOngletAddGroupe"));
            	miGrApp.Image=menuIcon.NewFolder;
	            menu.Items.Add((ToolStripItem)it);
	            menu.Items.Add((ToolStripItem)miGrApp);
        
	            // Group names already handled; several favourites sharing a group yield one entry
	            // per submenu.
	            List<string> lGrpFav=new List<string>();
            	string nb;
	            foreach (CParam.TTabFav v in _param.lTabFav){
	                if (lGrpFav.IndexOf(v.nomGroupe)<0){
		            	// Suffix such as ", 3 " followed by the translated tab label, with the
		            	// count taken from GetOngletFavorisNb.
		            	nb=", " + _param.GetOngletFavorisNb(v.nomGroupe) + " " + _param._trad.Get("labOnglet");
	                    lGrpFav.Add(v.nomGroupe);
	            		item = new ToolStripMenuItem(v.nomGroupe + nb);
	                    item.Click += new EventHandler(mnuMem_Click);
	                    // The group name in Tag is what mnuMem_Click and mnuMemGroupeAdd_Click
	                    // read back.
	                    item.Tag=v.nomGroupe;
	                    it.DropDownItems.Add((ToolStripItem)item);
	                    item = new ToolStripMenuItem(v.nomGroupe + nb);
	                    item.Tag=v.nomGroupe;
	                    item.Click += new EventHandler(mnuMemGroupeAdd_Click);
	                    miGrApp.DropDownItems.Add((ToolStripItem)item);
	                }
	            }
                
            	ToolStripSeparator sepFav=new ToolStripSeparator();
                menu.Items.Add((ToolStripItem)sepFav);
            }


            if(GetTypeOngletActif()==TOnglet.Disque){
                item = new ToolStripMenuItem(_param._trad.Get("miArborescence"));
                item.Click += new EventHandler(mnuArborescence_Click);
                item.ShortcutKeys=Keys.Alt | Keys.R;
                item.Image=menuIcon.arbo;
                menu.Items.Add((ToolStripItem)item);
            	//Chemin
	            try{
	                string Save;

	                // Walks up from the active list's path, one item per ancestor. Example: c:\a\b
	                // gives "c:\a" then "c:\". Any failure, such as an invalid path, leaves the
	                // list partly built and the menu still shown.
	                Save = _param.lvActif.GetPathActu();
	                
	                DirectoryInfo fn = new DirectoryInfo(Save);
	                // The separator is added only when there is at least one ancestor to list.
	                if (fn.Parent != null)
	                {
		                ToolStripSeparator ssep6=new ToolStripSeparator();
		                menu.Items.Add((ToolStripItem)ssep6);
	                }
	            	DravolixFileInfoIcon fi=new DravolixFileInfoIcon();
	                while (fn.Parent != null)
	                {
	                    item = new ToolStripMenuItem(fn.Parent.FullName);
	                    item.Click += new EventHandler(mnuCheminHisto_Click);
	                    item.Image= fi.GetFileIcon(fn.Parent.FullName, DravolixFileInfoIcon.IconSize.Small, false,false,16,16).ToBitmap();
	                    menu.Items.Add((ToolStripItem)item);
	                    // A new DirectoryInfo on the parent's full name moves the walk one level
	                    // up until Parent is null at the root.
	                    fn = new DirectoryInfo(fn.Parent.FullName);
	                }
	            }catch {}
            }
            
            // item still refers to the last menu item created above, so only that entry is passed
            // to UpdateMenu and gets ImageBeforeText.
            CActionMenu cm=new CActionMenu();
            cm.UpdateMenu(item);
            item.TextImageRelation = TextImageRelation.ImageBeforeText;
            
            return menu;
        }

		#region mouse button action
		/// <summary>
		/// Runs menu actions from elsewhere by calling the handlers with null sender and args;
		/// those handlers do not read either. Values not listed are ignored.
		/// </summary>
		public void DoAction(ActionMenu action){
			switch(action){
				case ActionMenu.SurveillerDossier:
		            mnuSurveillerOnglet_Click(null, null);
					break;
				case ActionMenu.VerrouOngletAsc:
		            mnuVerrouAsc_Click(null, null);
					break;
				case ActionMenu.VerrouOngletDesc:
		            mnuVerrouDesc_Click(null, null);
					break;
				case ActionMenu.AllerRacine:
					mnuGoRacine_Click(null, null);
					break;
				case ActionMenu.SauvegardeOnglets:
		            mnuOngletMem_Click(null, null);
					break;
				case ActionMenu.AfficherArborescence:
				    mnuArborescence_Click(null, null);
					break;
				case ActionMenu.PanierAfficher:
		            PanierAfficher();
					break;
			}
		}
		#endregion
		
		#region action menu
		/// <summary>
		/// Keeps the first tab for each path and closes the later ones. Pages are only collected
		/// while enumerating TabPages and closed afterwards, since closing inside the loop would
		/// change the collection. Paths are compared by List&lt;string&gt;.IndexOf, which is
		/// case-sensitive.
		/// </summary>
		private void miSupprimeDoubleOnglet_Click(object sender, EventArgs e)
		{
            List<TabPage> lTabDel=new List<TabPage>();
            
            //Recherche des chemins des pages
            List<string> lFind=new List<string>();
            foreach (TabPage page in onglet.TabPages){
                CList _list=(CList)page.Tag;
                string path = _list.GetPathActu();
                if (lFind.IndexOf(path)>=0){
                    lTabDel.Add(page);
                }else{
                    lFind.Add(path);
                }
            }
            
            //suppression des pages
            foreach (TabPage page in lTabDel){
                OngletClose(page);
            }
		}
		
		/// <summary>
		/// Toggles on the shared active list, not necessarily a tab of this panel.
		/// </summary>
		private void mnuVerrouAsc_Click(object sender, EventArgs e)
		{
			_param.lvActif.VerrouAscendant=!_param.lvActif.VerrouAscendant;
		}
		private void mnuVerrouDesc_Click(object sender, EventArgs e)
		{
			_param.lvActif.VerrouDescendant=!_param.lvActif.VerrouDescendant;
		}
		/// <summary>
		/// Opens the favourite group named in the clicked item's Tag, placing each favourite on
		/// this panel or the peer according to its position. lTabLeft holds this instance's tabs
		/// and lTabRight the peer's, whatever the panel names. Both are snapshots taken before new
		/// tabs are added, so tabs created here are never closed below.
		/// </summary>
		private void mnuMem_Click(object sender, EventArgs e) {
            ToolStripDropDownItem item = (ToolStripDropDownItem)sender;
            string grp = Convert.ToString(item.Tag);
            TabPage page=null;
            bool create=true;

            List<TabPage> lTabLeft=new List<TabPage>();
            List<TabPage> lTabRight=new List<TabPage>();
            CFileList volet = GetOtherPanel();

            bool isFermerAutre=false;
            bool isFermerAutreDroite=false;
            bool isFermerAutreGauche=false;

			//Sauvegarde des onglets en cours avant traitement afin de ne pas dupliquer les favoris encours avec les chemins de même position
			foreach (TabPage pg in onglet.TabPages){
                lTabLeft.Add(pg);
			}
            if (volet!=null)
            {
                foreach (TabPage pg in volet.onglet.TabPages){
                    lTabRight.Add(pg);
                }
            }
            
            // Group names match without regard to case.
            foreach (CParam.TTabFav fav in _param.lTabFav){
                page=null;
                create=true;
                if (string.Compare(fav.nomGroupe, grp, true) == 0)
                {
                	// Overwritten for each matching favourite, so the last favourite of the group
                	// decides whether other tabs get closed.
                	isFermerAutre=fav.fermeAutre;
                    switch (fav.position)
                    {
                        case CParam.EnumPosition.Gauche:
                            // A Gauche favourite goes to this instance when its panel is named
                            // "Gauche", otherwise to the peer if one exists.
                            if (_panel.Name == "Gauche" )
                            {
                                if (fav.unique)
                                {
                                    // With unique set, an existing Disque tab on that path is
                                    // reused and taken out of the snapshot so it survives the
                                    // close step. A null page is simply not found by Remove.
                                    page = GetTabPage(fav.chemin);
                                    lTabLeft.Remove(page);
                                    create=(page==null);
                                }

                                if(create)
                                {
                                    // New tabs start at "c:\" and are then moved to the
                                    // favourite's path; OngletAdd makes the tab active, so
                                    // GetListOngletActif returns it.
                                    page=OngletAdd("c:\\", TOnglet.Disque, true);
                                    GetListOngletActif().SetPath(fav.chemin, true);
                                }
                    			isFermerAutreGauche=true;
                            }else
                            {
                                if (volet != null)
                                {
                                    if (fav.unique)
                                    {
                                        page = volet.GetTabPage(fav.chemin);
                                        lTabRight.Remove(page);
                                        create=(page==null);
                                    }

                                    if(create)
                                    {
                                        // Tabs created on the peer for a Gauche favourite use
                                        // Disque, while the Droite-on-peer and Aucun branches use
                                        // fav.typeList.
                                        page = volet.OngletAdd("c:\\", TOnglet.Disque, true);
                                        volet.GetListOngletActif().SetPath(fav.chemin, true);
                                    }
                                    	isFermerAutreDroite=true;
                                }
                            }
                            break;

                        case CParam.EnumPosition.Droite:
                            // Mirror of the Gauche case; the own-panel flag is still
                            // isFermerAutreGauche because it marks this instance's snapshot.
                            if (_panel.Name == "Droite")
                            {
                            	
                                if (fav.unique)
                                {
                                    page = GetTabPage(fav.chemin);
                                    lTabLeft.Remove(page);
                                    create=(page==null);
                                }

                                if(create)
                                {
                                    page=OngletAdd("c:\\", TOnglet.Disque, true);
                                    GetListOngletActif().SetPath(fav.chemin, true);
                                }
			                    isFermerAutreGauche=true;
                            } else
                            {
                                if (volet != null)
                                {
                                    if (fav.unique)
                                    {
                                        page = volet.GetTabPage(fav.chemin);
                                        lTabRight.Remove(page);
                                        create=(page==null);
                                    }

                                    if(create)
                                    {
                                        page = volet.OngletAdd("c:\\", fav.typeList, true);
                                        volet.GetListOngletActif().SetPath(fav.chemin, true);
                                    }
                                    isFermerAutreDroite=true;
                                }
                            }
                            break;

                        // Favourites without a position always open on this instance.
                        case CParam.EnumPosition.Aucun:
                            if (fav.unique)
                            {
                                page = GetTabPage(fav.chemin);
                                lTabLeft.Remove(page);
                                create=(page==null);
                            }

                            if(create)
                            {
                                page=OngletAdd("c:\\", fav.typeList, true);
                                GetListOngletActif().SetPath(fav.chemin, true);
                            }
                            isFermerAutreGauche=true;
                            break;
                    }
                }
            }

			//suppression des pages avant
			if(isFermerAutre){
                if (isFermerAutreGauche){
	            	foreach (TabPage pg in lTabLeft){
	                    OngletClose(pg);
	                }
                }
                if (isFermerAutreDroite && volet !=null){
	                foreach (TabPage pg in lTabRight)
	                {
	                    volet.OngletClose(pg);
	                }
                }
			}
		}

		/// <summary>
		/// Adds the active tab's path and type to the clicked group with no position and both flags
		/// false.
		/// </summary>
		private void mnuMemGroupeAdd_Click(object sender, EventArgs e){
            ToolStripDropDownItem item = (ToolStripDropDownItem)sender;
            string grp = Convert.ToString(item.Tag);

			_param.lTabFav.Add(new CParam.TTabFav(grp, GetPathOngletActif(), CParam.EnumPosition.Aucun, false, false, GetTypeOngletActif()));
		}
		
		/// <summary>
		/// Saves this panel's Disque and MyComputer tabs under the name typed in the dialog; other
		/// tab types are skipped and the name is not checked.
		/// </summary>
		private void mnuOngletMem_Click(object sender, EventArgs e)
		{
            using (FInputDialog dlg  = new FInputDialog(_param._trad.Get("labMemOnglet"),_param._trad.Get("labMemOngletTitre"),""))
            {
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    List<CList> liste= GetAllList();
                    foreach(CList list in liste){
                    	if (list._type == TOnglet.Disque || list._type == TOnglet.MyComputer ){
							_param.lTabFav.Add(new CParam.TTabFav(dlg._text, list.GetPathActu(), CParam.EnumPosition.Aucun, false, false, list._type));
                    	}
                    }
                }
            }
		}
		private void mnuArborescence_Click(object sender, System.EventArgs e)
		{
			GetListOngletActif().ShowArbo();
		}
		
		/// <summary>
		/// The item text is a full ancestor path, applied to the shared active panel's active list.
		/// </summary>
		private void mnuCheminHisto_Click(object sender, EventArgs e)
		{
            ToolStripDropDownItem tsmi=(ToolStripDropDownItem)sender;
            _param.tabActif .GetListOngletActif().SetPath(tsmi.Text, false);
		}
		
		/// <summary>
		/// These handlers act on _param.tabActif, the panel marked active, rather than on this
		/// instance.
		/// </summary>
		private void mnuNouveauOnglet_Click(object sender, EventArgs e)
		{
			_param.tabActif.OngletAdd("c:\\", TOnglet.Disque, true);
            _param.tabActif.GetListOngletActif().SetPath("c:\\", true);
		}
		
		private void mnuRenameTab_Click(object sender, EventArgs e)
		{
			OngletRename(_param.tabActif.onglet.SelectedTab);
		}
		
		/// <summary>
		/// Basket tab created with an empty name, then filled by RefreshList.
		/// </summary>
		private void PanierAfficher()
		{
			_param.tabActif.OngletAdd("", TOnglet.Panier, true);
			_param.tabActif.GetListOngletActif().RefreshList();
		}
		
		private void mnuFermerOnglet_Click(object sender, EventArgs e)
		{
			_param.tabActif.OngletCloseActif();
		}
		
		private void mnuFermerOngletAll_Click(object sender, EventArgs e)
		{
			_param.tabActif.OngletClose();
		}
		/// <summary>
		/// Opens a non-modal watch window on the active list's current path.
		/// </summary>
		private void mnuSurveillerOnglet_Click(object sender, EventArgs e)
		{
            FEspion espion=new FEspion(_param, _param.lvActif.GetPathActu());
            espion.Show();
		}
	    /// <summary>
	    /// The cast to CFile is reached only for Disque lists.
	    /// </summary>
	    private void mnuPrompt_Click(object sender, EventArgs e)
		{
            if (_param.lvActif._type==TOnglet.Disque)
            	((CFile)_param.lvActif._clist).Prompt(_param.lvActif.GetPathActu());
		}
	    private void mnuExport_Click(object sender, EventArgs e)
		{
        	if (_param.lvActif._type==TOnglet.Disque){
	            FolderExport fexp=new FolderExport(_param.lvActif.GetPathActu());
				fexp.ShowDialog();
	            fexp.Dispose();
        	}
		}
		/// <summary>
		/// The root comes from the active list's inner _clist, then becomes the active list's path.
		/// </summary>
		private void mnuGoRacine_Click(object sender, EventArgs e)
		{
            _param.tabActif.GetListOngletActif().SetPath(_param.tabActif.GetListOngletActif()._clist.GetRootPath(), true);
		}

		#endregion
		#region action

		/// <summary>
		/// Point comes from the tab control's mouse event, so it is in that control's client
		/// coordinates.
		/// </summary>
		private void Popup(ContextMenuStrip menu, Point point)
		{
			if (menu!=null)
			{
				menu.Show(onglet, point);
			}
		}
		#endregion
	

		#region init
		/// <summary>
		/// Setting Parent adds each control to _panel in this order. The tab control, added first,
		/// fills what is left after the later status strip, preview panel and splitter take their
		/// edges.
		/// </summary>
		private void InitControl(ImageList imgOnglet) {
			
			//TabControl
            onglet = new ClosableTab();
            onglet.Parent = _panel;
            onglet.Dock = DockStyle.Fill;
            // Lets code holding only the tab control reach this instance.
            onglet.Tag =this;
            onglet.TabStop=false;
            onglet.AllowDrop=true;
			onglet.ShowToolTips=true;
			onglet.Multiline=_param.tabMultiline;

            onglet.SelectedIndexChanged +=new EventHandler(tc_SelectedIndexChanged);
            onglet.Enter +=new EventHandler(tc_Enter);
            onglet.Leave +=new EventHandler(tc_Leave);
			onglet.MouseDown +=new MouseEventHandler(_onglet_MouseDown);
            // Tab closing from the control goes through _onglet_BeforeCloseATabPage, which
            // disposes the CList or vetoes the close.
            onglet.BeforeCloseATabPage+=new OnBeforeCloseTab(_onglet_BeforeCloseATabPage);
            onglet.DoubleClick +=new EventHandler(_onglet_DoubleClick);
            onglet.DropFinish += new OnDropFinish(_onglet_DropFinish);
            onglet.DuplicateTabPage +=new OnDuplicateTabPage(_onglet_DuplicateTabPage);

            if (imgOnglet !=null)onglet.ImageList=imgOnglet;
            
            //Splitter1
            splitterApercu = new Splitter();
            splitterApercu.Parent = _panel;
            splitterApercu.Width=3;
            splitterApercu.Height=3;
            // The splitter and preview panel share one dock side, right when NbPanneau is 12 and
            // bottom otherwise, so the splitter sits between the tabs and the preview.
            splitterApercu.Dock=_param.NbPanneau==12? DockStyle.Right : DockStyle.Bottom;
            splitterApercu.SplitterMoved +=new SplitterEventHandler(splitterApercu_SplitterMoved);
            splitterApercu.MouseLeave += new EventHandler(split_MouseLeave);
            splitterApercu.MouseEnter += new EventHandler(split_MouseEnter);

            //PanelApercu
            panelApercu = new Panel();
            panelApercu.Parent = _panel;
            panelApercu.Height=100;
            panelApercu.Width=100;
            panelApercu.Dock=_param.NbPanneau==12? DockStyle.Right : DockStyle.Bottom;
			// InitApercu builds the preview on the field this.panelApercu, so the field must be
			// assigned before this call.
			InitApercu(panelApercu);


            //StatusBar
            statusBar = new StatusStrip();
            statusBar.Parent = _panel;
            statusBar.Dock = DockStyle.Bottom;
            statusBar.Padding= System.Windows.Forms.Padding.Empty;
            ToolStripLabel sbPanel0 = new ToolStripLabel();
            sbPanel0.TextAlign=System.Drawing.ContentAlignment.MiddleCenter;
            statusBar.Items.Add(sbPanel0);
            statusBar.GripStyle=ToolStripGripStyle.Hidden;
		}

		/// <summary>
		/// Inserts a copy with the same text and type at position. Because the copy becomes the
		/// active tab, GetListOngletActif returns it and it receives the source's path.
		/// </summary>
		void _onglet_DuplicateTabPage(TabPage page, int position)
		{
			CList clist=(CList)page.Tag;
			OngletInsert(page.Text, clist._type, true, position);
			GetListOngletActif().SetPath(clist.GetPathActu(), true);
		}

		/// <summary>
		/// Repoints a dropped page's list at this instance's preview, status strip and owner so its
		/// output lands in this panel.
		/// </summary>
		void _onglet_DropFinish(TabPage page)
		{
			if(page!=null && page.Tag!=null){
				CList clist=(CList)page.Tag;
				clist.apercu=apercu;
				clist._clist._apercu=apercu;
				clist._clist._stat._objsb=statusBar;
				clist._filelist=this;
				clist._sb=statusBar;
			}
		}

		/// <summary>
		/// Refreshes the preview with its current type after a resize.
		/// </summary>
		void splitterApercu_SplitterMoved(object sender, SplitterEventArgs e) {
			if(apercu!=null) {
				apercu.ApercuActif(true, apercu.ApercuSelected);
			}
		}

		/// <summary>
		/// The preview starts disabled or in Fiche mode according to _ApercuDesactiveDefaut.
		/// </summary>
		private void InitApercu(Panel panelApercu){
            apercu = new CApercuEx(this.panelApercu, _param);     
            if (_param._ApercuDesactiveDefaut){
                apercu.ApercuActif(false, CApercuEx.TypeApercu.Desactive);
			}else{
                apercu.ApercuActif(true, CApercuEx.TypeApercu.Fiche);
            }
		}

		/// <summary>
		/// Forwards focus entry to the selected list and focuses it; pages with no list are
		/// skipped.
		/// </summary>
		private void tc_Enter(object sender, System.EventArgs e) {
			if (onglet.SelectedTab!=null) {
				CList objList=(CList)onglet.SelectedTab.Tag;
	            if (objList !=null)
	            {
		            objList.lv_Enter(sender, e);
		            objList.Focus();
	            }
			}
		}
		private void tc_Leave(object sender, System.EventArgs e) {
			if (onglet.SelectedTab!=null) {
				CList objList=(CList)onglet.SelectedTab.Tag;
	            if (objList !=null) objList.lv_Leave(sender, e);
			}
		}
		#endregion
		
		/// <summary>
		/// Re-translates every tab's list.
		/// </summary>
		public void Traduction() {
			foreach (TabPage page in onglet.TabPages)
			{
				CList lv=(CList)page.Tag;
				lv.Traduction();
			}
		}
	
		public  void SetTextboxFiltre(string filtre) {_tbFiltre.Filter=filtre;}

		/// <summary>
		/// Focusing the tab control also marks this instance as the active panel.
		/// </summary>
		public void Focus() {
			this.onglet.Focus();
			_param.tabActif=this;
		}
		
        /// <summary>
        /// The preview toolbar is shown only when the preview is visible and its type is not
        /// Desactive; otherwise it is hidden.
        /// </summary>
        public void SetDesign()
        {
			foreach (TabPage page in onglet.TabPages) {
				CList lv=(CList)page.Tag;
				lv.LvParamMaj();
                if (_param.apercuVisible && lv.apercu.ApercuSelected != CApercuEx.TypeApercu.Desactive){
					lv.apercu.ShowToolbar();
				}else{
					lv.apercu.HideToolbar();
				}
			}
        }

	    /// <summary>
	    /// Rebuilds columns and reloads every tab's list.
	    /// </summary>
	    public void SetColonneListviewAll(){
			foreach (TabPage page in onglet.TabPages) {
				CList lv=(CList)page.Tag;
				lv.InitColonne(lv.Listview);
				lv.RefreshList();
			}
	    }
        /// <summary>
        /// Reads the page's Tag, so it must run after the CList is attached.
        /// </summary>
        private static void SetOngletName(TabPage onglet, string libelle)
        {
			CList lv=(CList)onglet.Tag;
	        lv.SetOngletName(libelle);
        }
        
        #region tableau de Path
        /// <summary>
        /// Paths of Disque tabs in tab order, duplicates kept.
        /// </summary>
        public ArrayList GetAllPath()
        {
            ArrayList alPath = new ArrayList();
			foreach (TabPage page in onglet.TabPages)
			{
				CList lv=(CList)page.Tag;
				if (lv!=null && lv._type == TOnglet.Disque){
					string path=lv.GetPathActu();
	                alPath.Add(path);
				}
			}
            
            return alPath;
        }

        /// <summary>
        /// One entry per page, including null when a page has no Tag.
        /// </summary>
        public List<CList> GetAllList()
        {
            List<CList> alPath = new List<CList>();
			foreach (TabPage page in onglet.TabPages)
			{
				CList lv=(CList)page.Tag;
                alPath.Add(lv);
			}
            
            return alPath;
        }

        /// <summary>
        /// Distinct Disque paths from this panel first, then from the peer; Contains compares
        /// case-sensitively.
        /// </summary>
        public List<string> GetAllPathAllTab(){
            List<string> alPath = new List<string>();
			foreach (TabPage page in onglet.TabPages){
				CList lv=(CList)page.Tag;
				if (lv!=null && lv._type == TOnglet.Disque){
					string path=lv.GetPathActu();
					if(!alPath.Contains(path)) alPath.Add(path);
				}
			}
            
			CFileList panelOther=GetOtherPanel();
			if(panelOther!=null){
				foreach (TabPage page in panelOther.onglet.TabPages){
					CList lv=(CList)page.Tag;
					if (lv!=null && lv._type == TOnglet.Disque){
						string path=lv.GetPathActu();
						if(!alPath.Contains(path)) alPath.Add(path);
					}
				}
			}
            return alPath;
        }
		#endregion

		#region current onglet
		/// <summary>
		/// Empty string when no tab is selected.
		/// </summary>
		public string GetPathOngletActif()
		{
			if (onglet.SelectedTab!=null) {
				CList liste=(CList)onglet.SelectedTab.Tag;
				return liste.GetPathActu();
			}else return "";
        }

		/// <summary>
		/// Falls back to Disque when no tab is selected or the page has no list, so the Disque-only
		/// menu entries then appear.
		/// </summary>
		public TOnglet GetTypeOngletActif()
		{
			if (onglet.SelectedTab != null) {
				CList liste=(CList)onglet.SelectedTab.Tag;
				if (liste!=null)
                    return liste._type;
                else
                    return TOnglet.Disque;
			}else return TOnglet.Disque;
        }

		/// <summary>
		/// A peer exists only for the "Gauche"/"Droite" pair; for any other name the result stays
		/// "". The peer panel's Tag must hold a CFileList.
		/// </summary>
		public string GetPathOtherOnglet()
		{
			string path="";
			string name="";
            name=_panel.Name;
			foreach (Panel panel in _param._lPanel) {
                if (panel.Name.Equals("Droite") && name.Equals("Gauche") ){
					CFileList fl=(CFileList)panel.Tag;
					path=fl.GetPathOngletActif();
					break;
                }else if(panel.Name.Equals("Gauche") && name.Equals("Droite")){
					CFileList fl=(CFileList)panel.Tag;
					path=fl.GetPathOngletActif();
					break;
				}
			}
			return path;
		}
	
		/// <summary>
		/// Null when no peer panel is found or the peer has no selected tab.
		/// </summary>
		public CList GetListOtherOnglet()
		{
			CList list=null;
			string name="";
            name=_panel.Name;
			foreach (Panel panel in _param._lPanel) {
                if (panel.Name.Equals("Droite") && name.Equals("Gauche") ){
					CFileList fl=(CFileList)panel.Tag;
					list=fl.GetListOngletActif();
					break;
                }else if(panel.Name.Equals("Gauche") && name.Equals("Droite")){
					CFileList fl=(CFileList)panel.Tag;
					list=fl.GetListOngletActif();
					break;
				}
			}
			return list;
		}

		/// <summary>
		/// Null when this panel is neither "Gauche" nor "Droite" or the peer is absent;
		/// mnuMem_Click and GetAllPathAllTab handle that case.
		/// </summary>
		public CFileList GetOtherPanel()
		{
			CFileList volet=null;
			string name="";
            name=_panel.Name;
			foreach (Panel panel in _param._lPanel) {
                if (panel.Name.Equals("Droite") && name.Equals("Gauche") ){
					volet=(CFileList)panel.Tag;
					break;
                }else if(panel.Name.Equals("Gauche") && name.Equals("Droite")){
					volet=(CFileList)panel.Tag;
					break;
				}
			}
			return volet;
		}

		public CList GetListOngletActif()
		{
			return onglet.SelectedTab!=null ? (CList)onglet.SelectedTab.Tag: null;
		}
		#endregion
		
		#region change onglet
		/// <summary>
		/// Selecting a different page fires tc_SelectedIndexChanged, which updates the shared
		/// active state before the list gets focus.
		/// </summary>
		public void SetOnglet(TabPage page)
		{
			if(page!=null){
				this.onglet.SelectedTab=page;
				GetListOngletActif().Focus();
			}
		}

		/// <summary>
		/// No range check; an index outside 0..Count-1 throws from the TabPages indexer.
		/// </summary>
		public void SetOnglet(int pos)
		{
			this.onglet.SelectedTab=this.onglet.TabPages[pos];
		}
		
		/// <summary>
		/// First Disque tab whose path equals the given one, ignoring case; other tab types are
		/// skipped, and null means no match.
		/// </summary>
		public TabPage GetTabPage(string path){
            foreach (TabPage page in onglet.TabPages){
                CList _list = (CList)page.Tag;
                if(_list._type == TOnglet.Disque){
					string p = _list.GetPathActu();
					if (string.Compare(path, p , true) == 0 ){
						return page;
		            }
				}
			}
            return null;
		}

		/// <summary>
		/// A list matches only when its type contains every bit of the mask. Example: with mask Zip
		/// (2) a Zip list matches, while with FileSystem (913) a Disque list (1) does not, since 1
		/// &amp; 913 is 1.
		/// </summary>
		public List<CList> GetList(TOnglet typeOnglet){
			List<CList> liste=new List<CList>();
			foreach (TabPage page in onglet.TabPages){
	            if(page.Tag!=null){
					CList list=(CList)page.Tag;
					if (list !=null && (list._type & typeOnglet)==typeOnglet) liste.Add(list);
				}
			}
			return liste;
		}
		#endregion

		#region Méthode

		#region event
		/// <summary>
		/// Highlights the splitter on hover; leaving restores the configured gradient start color.
		/// </summary>
		private void split_MouseEnter(object sender, EventArgs e) {
			Splitter s=sender as Splitter;
			s.BackColor=SystemColors.GradientActiveCaption;
		}
	    private void split_MouseLeave(object sender, EventArgs e) {
			Splitter s=sender as Splitter;
			s.BackColor = _param.gradientStartColor;
		}

	    /// <summary>
	    /// Nothing is raised without a subscriber or for non-Disque tabs.
	    /// </summary>
	    private void _onglet_DoubleClick(object sender, System.EventArgs e) {
        
        	if(eventTabDoubleClick != null){
	        	CList _clist=GetListOngletActif();
	        	if(_clist!=null && _clist._type==TOnglet.Disque)
	        		eventTabDoubleClick(_clist.GetPathActu());
			}
        }

	    /// <summary>
	    /// Returning false cancels the close; true means the list has already been disposed.
	    /// </summary>
	    private bool _onglet_BeforeCloseATabPage(int index){

			if(CanCloseTab(index)){
				DisposeTab(index);
				return true;
			}
			return false;
		}
	    
        /// <summary>
        /// A list not yet loaded that has a starting path is navigated there on first selection, so
        /// tabs load lazily. The selection then updates the preview type and marks this list and
        /// panel as the shared active ones.
        /// </summary>
        private void tc_SelectedIndexChanged(System.Object sender, System.EventArgs e) {
        	if(onglet.SelectedTab!=null && onglet.SelectedTab.Tag!=null){
        		
				CList list=(CList)onglet.SelectedTab.Tag;
				if(!list.hasBeenLoaded && !string.IsNullOrEmpty(list.pathStarting)){
					list.SetPath(list.pathStarting, true);
				}
        		apercu.TypeOnglet=list._type;
	            _param.lvActif=list;
	            _param.tabActif=this;
	            _param.lvActif.Focus();
	        }
        }

        /// <summary>
        /// Passes the original sender on so subscribers see which list raised the action.
        /// </summary>
        private void lv_EventOnAction(object sender, ActionMenu action) {
            if (onEventAction!=null)  onEventAction(sender, action);
        }
	    
        private void _clist_EventSetPath(string path) {
            if (eventSetPath!=null && !string.IsNullOrEmpty(path)) eventSetPath(path);
        }

        /// <summary>
        /// Empty or null paths are dropped instead of being forwarded.
        /// </summary>
        private void lv_EventSetPath(string path) {
            if (eventSetPath!=null && !string.IsNullOrEmpty(path)) eventSetPath(path);
        }	    

        #endregion
		#endregion
		
		
	}
}
