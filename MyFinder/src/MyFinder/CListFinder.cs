using System;
using System.Collections.Generic;
using System.Windows.Forms;

using ICSharpCode.SharpZipLib.Zip;


namespace MyFinder
{
	/// <summary>
	/// Shows a folder tab as a row of list views side by side, each left-docked with a splitter
	/// after it. Opening a local folder adds a new column, and the newest list is the one that
	/// navigation and clicks work on.
	/// </summary>
	public class CListFinder : CList, IDisposable
	{
        /// <summary>
        /// Kept in step with splitters: entry i of each list belongs to the same column, and the
        /// last entry is the active list returned by Listview.
        /// </summary>
        private List<ListViewXP> listviews = new List<ListViewXP>();
        private List<Splitter> splitters = new List<Splitter>();
		
		public CListFinder(TabPage page, CParam param,CFileCopy copy,ComboBox cb,CFileList.TOnglet type,int tabIndex,CApercuEx apercu,
			StatusStrip sb ,CFileList fl, CParamFtp paramftp) : base(page, param, copy, cb, type, tabIndex, apercu, sb, fl, paramftp)
        {
        }		 
		public void Dispose()
		{
            Dispose(true);
			GC.SuppressFinalize(this);
		}
		/// <summary>
		/// Disposes every created list view, the image lists and the backing _clist whatever the
		/// value of disposing, so the finalizer path does the same work as an explicit Dispose.
		/// </summary>
		protected override void Dispose(bool disposing)
        {
            foreach (ListViewXP lv in listviews)
            {
                lv.Dispose();
            }
			
			if (_smallImageList!=null)
				_smallImageList.Dispose();
			if (_largeImageList!=null)
				_largeImageList.Dispose();
            if (_iconListSmall != null)
                _iconListSmall.Dispose();
            if (_iconListLarge != null)
                _iconListLarge.Dispose();

            _iconListLarge = null;
            _iconListLarge = null;
			
			if (_clist!=null)
			{
				// A Zip tab's _clist is cast to CZip before disposal so that CZip's own Dispose is
				// called rather than the one reached through the _clist field's type.
				if (_type == CFileList.TOnglet.Zip)
				{
					((CZip)_clist).Dispose();
					_clist = null;		
				}
                else
                {
                    _clist.Dispose();
                    _clist = null;
                }
			}
             
		}
		~CListFinder()
		{
			Dispose(false);
		}
	
		/// <summary>
		/// Builds one column: a detailed, multi-select list wired to this class's handlers,
		/// followed by a splitter. Both are appended to the lists, so the new list becomes
		/// Listview.
		/// </summary>
		private ListView CreateList(int tabIndex)
		{
            ListViewXP lv = new ListViewXP();
            lv.HideSelection = false;
			lv.TabIndex = tabIndex;
			lv.View = View.Details;
			lv.Dock = DockStyle.Left;
			lv.DoubleClick +=new EventHandler(this.lv_DoubleClick);
			lv.Parent = _page;
			lv.Name="fileList";
			lv.HideSelection = false;
			lv.MultiSelect = true;
			lv.Sorting = SortOrder.Ascending;
			// Checkbox, full-row, name-only selection and grid-line display all come from the
			// user's settings in _param.
			lv.CheckBoxes = _param.LvSelectionCase;
			lv.FullRowSelect = _param.LvSelectionLigne;
			lv.SelectOnlyNameFile = _param.selectOnlyName;
			lv.GridLines = _param.LvLigneAffiche;
			// Off as in CList: renaming goes through ListViewXP's own box, Mono breaks on it.
			lv.LabelEdit = false;
            lv.ShowItemToolTips = true;
			
			lv.TabStop = true;
            lv.BorderStyle = _param.skin.filelist_borderstyle;
            lv.BackColor = _param.skin.filelist_backcolor;

			if (_type == CFileList.TOnglet.Zip)
            {
                lv.SmallImageList = null;
                lv.LargeImageList = null;
                lv.SmallImageList = _iconListSmall.imageList;
                lv.LargeImageList = _iconListLarge.imageList;
			}
            else
            {
                lv.SmallImageList = _iconListSmall.imageList;
                lv.LargeImageList = _iconListLarge.imageList;
            }
           
            //icones pour le tri
            _iconListSmall.AddIcon(menuIcon.sortAsc, "SortAsc");
            _iconListSmall.AddIcon(menuIcon.sortDesc, "SortDesc");

            lv.AllowDrop = true;
            lv.Sorting = SortOrder.Descending;

            lv.Click += new EventHandler(this.lv_Click);
			lv.KeyDown +=new KeyEventHandler(this.lv_KeyDown);
			lv.ColumnClick +=new ColumnClickEventHandler(this.lv_ColumnClick);
			lv.ApresLabelEdit +=new LabelEditEventHandler(this.lv_AfterLabelEdit);
			lv.AvantLabelEdit +=new LabelEditEventHandler(this.lv_BeforeLabelEdit);
			lv.Enter +=new EventHandler(this.lv_Enter);
			lv.Leave += new EventHandler(this.lv_Leave);
			lv.DragDrop +=new DragEventHandler(this.lv_DragDrop);
			lv.DragOver +=new DragEventHandler(this.lv_DragOver);
			lv.MouseDown +=new MouseEventHandler(this.lv_MouseDown);
			lv.MouseUp +=new MouseEventHandler(this.lv_MouseUp);
            lv.ItemDrag += new ItemDragEventHandler(this.lv_ItemDrag);
            lv.MouseMove +=new MouseEventHandler(this.lv_MouseMove);
			lv.SelectedIndexChanged +=new EventHandler(this.lv_SelectedIndexChanged);
			
			lv.OnColumnContextMenu += new ListViewXP.ColumnContextMenu(_lv_OnColumnContextMenu);
			lv.ItemMouseHover +=new ListViewItemMouseHoverEventHandler(_lv_ItemMouseHover);

            
			// Runs the column-click handler for column 0 once, so a new list gets the same
			// first-column sort setup a user click would give it.
			ColumnClickEventArgs ee=new ColumnClickEventArgs(0);
			lv_ColumnClick(lv,ee);
            

            // With left docking, the control at the front docks last and sits rightmost, so the
            // list and then its splitter land to the right of the existing columns.
            lv.BringToFront();

			Splitter splitter=new Splitter();
			splitter.Dock=DockStyle.Left;
			splitter.Width=10;
			
            splitter.Parent = _page;
			splitter.BringToFront();
            listviews.Add(lv);
            splitters.Add(splitter);

            return lv;
		}
        /// <summary>
        /// Left empty so the base class builds no list of its own; here lists come only from
        /// CreateList.
        /// </summary>
        protected override void InitListView(int tabindex)
        {
        }

        /// <summary>
        /// Disposes lists and splitters from the last one down to, but not including, the column at
        /// index. Lower columns stay.
        /// </summary>
        private void RemoveList(int index)
        {
			for (int i=listviews.Count-1;i>index;i--)
            {
                listviews[i].Dispose();
                splitters[i].Dispose();
            }
		}

		
		public override void SetPath(string path,bool historise)
		{
			// Null or empty paths are ignored.
			if (path==null || path=="") return;
			// Navigation goes ahead only when TestVerrou reports false for the new path against
			// the current one. The selection is saved under the old path before _path changes.
			if (! TestVerrou(path,_path))
			{
				SaveSelection(_path);
				
				// The "**" path is never written to history. historise chooses between the
				// navigation history with the combo box and HistorTxtAdd.
				if (String.Compare(path,"**")!=0)
				{
					if (historise)
					{
						HistorAdd(path);
						Histo2Combo(path);
					}
					else
						HistorTxtAdd(path);
				}
				// Selection statistics are cleared before the source is repointed and read again
				// afterwards, so the status shows the new folder.
				_stat.StatSelClear();
				_path=path;
				SetOngletName(_path);
				_clist.SetPath(path);
				
				_stat.TexteGet();
			}	
		}

		public override void  lv_DoubleClick(object sender, System.EventArgs e)
		{
			string path="";
			ListViewXP lv=Listview;
			// Acts only on exactly one selected item. In every branch the target path ends up as
			// the item's stored fic.path.
			if (lv.SelectedItems.Count==1)
			{
				TFIC fic=(TFIC) lv.SelectedItems[0].Tag;
				path=lv.SelectedItems[0].Text;
				
				if (path == "..")
					path=fic.path;
				else if (path == "**")
					path=fic.path;
				else
					path=fic.path;
				
				// An item whose extension is exactly ".ZIP" goes to the source's DoubleClic on any
				// tab type.
				if (fic.ext.Equals(".ZIP"))
				{
					_clist.DoubleClic(Listview, lv.SelectedItems[0]);
					return;
				}
				switch(_type)
				{
					case CFileList.TOnglet.MobileDevice :
						if (fic.dossier)
						{
							SetPath(path,true);
						}
						else
						{
							_clist.DoubleClic(Listview, lv.SelectedItems[0]);
						}
						break;
					case CFileList.TOnglet.Ftp :
						if (fic.dossier)
						{
							SetPath(path,true);
						}
						break;
					case CFileList.TOnglet.Reseau :
						if (fic.dossier)
						{
							// A network share opens in a new disk tab. Any other network node is
							// browsed in place through CComputerLan after the list is cleared.
							if (fic.netressource.dwDisplayType == ResourceDisplayType.RESOURCEDISPLAYTYPE_SHARE)
							{
								_filelist.OngletAdd(fic.netressource.lpRemoteName,CFileList.TOnglet.Disque,true);
								_filelist.GetListOngletActif().SetPath(fic.netressource.lpRemoteName, true);
							}
							else
							{
                                ClearListView();
								((CComputerLan)_clist).SetPath(fic.netressource);
							}
						}
						break;	
					case CFileList.TOnglet.Disque:
						if (fic.dossier)
						{
							// A new column is created first so that SetPath fills it: Listview now
							// returns the new list and earlier columns keep their contents.
							CreateList(0);	
							SetPath(path,true);
						}
						else
							_clist.DoubleClic(Listview, lv.SelectedItems[0]);
						break;
					case CFileList.TOnglet.Aplat:
						break;
					case CFileList.TOnglet.Zip:
						if (fic.dossier)
						{
							SetPath(path,true);
						}
						break;
					case CFileList.TOnglet.Plugin:
						break;
				}
			}
		}

        /// <summary>
        /// The most recently created list. The indexer throws ArgumentOutOfRangeException if no
        /// list has been created yet.
        /// </summary>
        public ListViewXP Listview
        {
            get { return listviews[listviews.Count - 1]; }
        }
    }
}
