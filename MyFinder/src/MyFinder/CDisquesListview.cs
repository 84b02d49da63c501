/*
 * Fills a WinForms ListView with local drives, a mobile-device entry, bookmarks, FTP entries,
 * network resources and plugin drives, each kind in its own ListViewGroup. ListAff starts a
 * BackgroundWorker whose Worker_DoWork clears the list and rebuilds it; AddToList, ClearList,
 * UpdateMobileImageIndex and SelectItem re-enter themselves through Control.Invoke when called off
 * the list's thread. Every item's Tag holds a TDisques, which the navigation, selection and drop
 * handlers read back and cast. Mouse-down and double-click are forwarded through OnMouseClick.
 * Dropped files either become folder bookmarks or are pasted into a drive or bookmark through the
 * shared CFileCopy.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using DravolixPluginInterface;
using IxlaTra.Toolbox;
using IxlaTra.Fichier;

namespace MyFinder
{
	/// <summary>
	/// Liste des disques: implémentatin avec control ListView
	/// </summary>
	public class CDisquesListview : CDisquesAbstract, IDisposable
	{

		/// <summary>
		/// Same signature as AddToList, so that a call made on the worker thread can be marshalled
		/// back to AddToList through _lv.Invoke.
		/// </summary>
		public delegate void AddToListCallback(string label,
													TDisques disque,
                                                    Color backcolor,
													int iconIndex,
													ListViewGroup group );
		public override event DelegateMouseClick OnMouseClick;
		public override event DelegateSelectedItem OnSelectedItem;

        private ListView _lv;
        private CParam _param;
        private DravolixFileInfoIcon _iconeList;
        /// <summary>
        /// Drag-drop clears this list, fills it with the dropped paths and pastes it, so anything
        /// already queued in it is lost on every drop onto an item.
        /// </summary>
        private CFileCopy _copy;
		/// <summary>
		/// The MobileDevice item from the latest build, which UpdateMobileImageIndex dereferences;
		/// it stays null until a build has added that entry.
		/// </summary>
		private ListViewItem itemMobile;

        private ListViewGroup groupDisques;
        private ListViewGroup groupFavoris;
        private ListViewGroup groupFtp;
        private ListViewGroup groupPlugin;
        private ListViewGroup groupReseau;
        private BackgroundWorker worker;



        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="lv"></param>
        /// <param name="param"></param>
        /// <param name="iconeList"></param>
        /// <param name="copy"></param>
        public CDisquesListview(ListView lv, CParam param, DravolixFileInfoIcon iconeList, CFileCopy copy)
		{
			_lv = lv;
			_param = param;
			_iconeList = iconeList;
            _copy = copy;
			//thread 
            worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(Worker_DoWork);
            // With cancellation unsupported, CancelAsync throws, so a running build cannot be
            // stopped from outside.
            worker.WorkerSupportsCancellation = false;
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
			//groups
            groupDisques = new ListViewGroup(_param._trad.Get("labFolderGroupDrive"));
            groupFtp = new ListViewGroup(_param._trad.Get("labFolderGroupFtp"));
            groupFavoris = new ListViewGroup(_param._trad.Get("labFolderGroupBookmark"));
            groupPlugin = new ListViewGroup(_param._trad.Get("labFolderGroupPlugin"));
            groupReseau = new ListViewGroup(_param._trad.Get("labFolderGroupReseau"));

            // The order of insertion here sets the display order (drives, bookmarks, FTP, network,
            // plugins), not the order in which the groups were created above.
            _lv.Groups.Add(groupDisques);
            _lv.Groups.Add(groupFavoris);
            _lv.Groups.Add(groupFtp);
            _lv.Groups.Add(groupReseau);
            _lv.Groups.Add(groupPlugin);
			//windows forms theme
			DravolixToolBox.SetWindowTheme(_lv.Handle);
			//icon list
			if (iconeList != null)
			{
				_lv.SmallImageList = iconeList.imageList;
			}
            //events
            _lv.AllowDrop = true;
            _lv.DragDrop += new DragEventHandler(lv_DragDrop);
            _lv.DragEnter += new DragEventHandler(lv_DragEnter);
            _lv.DragOver += new DragEventHandler(lv_DragOver);
            // MouseDown and DoubleClick both raise OnMouseClick; the last argument is true only
            // for the double-click.
            _lv.MouseDown += new MouseEventHandler(lv_MouseDown);
			_lv.DoubleClick += new EventHandler(_lv_DoubleClick);

			_lv.Scrollable = true;
		}

        #region Dispose
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Implémentation du pattern IDisposable avec son destructeur
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Both the explicit and the finalizer path release only the worker; setting it to null
            // makes a second call a no-op, but ListAff must not run afterwards because it reads
            // worker.IsBusy.
            if (worker != null)
            {
                worker.Dispose();
                worker = null;
            }
        }

        ~CDisquesListview()
        {
            Dispose(false);
        }
        #endregion

		#region evenement
		private void lv_MouseDown(Object sender, MouseEventArgs e)
		{
			// Mono changes the selection after MouseDown: the entry under the mouse is selected
			// first, so the click acts on it.
			ListViewItem li = _lv.GetItemAt(e.X, e.Y);
			if (li != null) li.Focused = li.Selected = true;
			if (OnMouseClick != null) OnMouseClick(_lv, e, false);
		}

		private void _lv_DoubleClick(object sender, EventArgs e)
		{
			// The synthetic args carry the left button, two clicks and position (0,0), so handlers
			// get no real coordinates for a double-click.
			if (OnMouseClick != null) OnMouseClick(_lv, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0), true);
		}

		private void lv_DragDrop(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				string[] fichiers = (string[])e.Data.GetData(DataFormats.FileDrop);
				ListViewItem  dest = null;
				// DragEventArgs gives screen coordinates, so they are converted to client ones
				// before the hit test.
				Point p = _lv.PointToClient(new Point(e.X, e.Y));
				dest = _lv.GetItemAt(p.X, p.Y);
			    DirectoryInfo di;
			    // A drop on empty space turns each dropped path that is an existing directory into
			    // a bookmark named after its folder; plain files are ignored, and every successful
			    // add rebuilds the whole list with masked volumes hidden.
			    if (dest == null)
			    {//add favoris
                    foreach (string f in fichiers)
				    {
					    if (Directory.Exists(f))
					    {
						    di = new DirectoryInfo(f);
						    if (_param.FavorisAdd(di.Name, di.FullName)) ListAff(false);
						    di = null;
					    }
				    }
			    }
			    else
			    {//Copy
				    TDisques d = (TDisques)dest.Tag;
				    // Only drive and bookmark items accept a paste; a drop on an FTP, network,
				    // plugin or mobile item does nothing.
				    if (d._type != (int)CDisques.TTypeDisques.Disque && d._type != (int)CDisques.TTypeDisques.Favoris) return;
				    _copy.Clear();
				    foreach (string f in fichiers) _copy.Add(f);
				    // Holding Shift at drop time marks the paste as a cut, matching the Move
				    // effect that DragEnter and DragOver show while Shift is held.
				    _copy._cut = (Control.ModifierKeys & Keys.Shift) != 0;
				    if (_copy.Count() > 0) _copy.Paste(d._path, false);
			    }
			    fichiers = null;
			}
		}

        private void lv_DragOver(object sender, DragEventArgs e)
        {
            // Runs on every move, so pressing or releasing Shift mid-drag switches the cursor
            // between Move and Copy.
            if ((Control.ModifierKeys & Keys.Shift) != 0)  e.Effect = DragDropEffects.Move;
            else e.Effect = DragDropEffects.Copy;
        }

		private void lv_DragEnter(object sender, DragEventArgs e)
		{
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                if ((Control.ModifierKeys & Keys.Shift) != 0) e.Effect = DragDropEffects.Move;
                else e.Effect = DragDropEffects.Copy;
            }
            else e.Effect = DragDropEffects.None;
        }
		#endregion

		#region methode privé
		/// <summary>
		/// Ajoute un élément à la liste
		/// </summary>
		/// <param name="label"></param>
		/// <param name="disque"></param>
		/// <param name="backcolor"></param>
		/// <param name="iconIndex"></param>
		public void AddToList(string label, 
							TDisques disque, 
							Color backcolor, 
                            int iconIndex,
							ListViewGroup group)
		{
			// Worker_DoWork calls this from the worker thread; Invoke blocks until the UI thread
			// has run this same method with the same arguments.
			if (_lv.InvokeRequired)
			{
				 AddToListCallback d = new AddToListCallback(AddToList);
				 _lv.Invoke(
					d, 
					new object[] { label, disque, backcolor, iconIndex, group });
			}
			else
			{
				ListViewItem item = new ListViewItem(group);
				item.Text = label;
				item.Tag = disque;
                item.Group = group;
				// A negative index, such as -1 or the -999 used by RefreshBookmark, leaves the
				// item without an image, as does turning LvIconeAff off.
				if (iconIndex >= 0 && _param.LvIconeAff) item.ImageIndex = iconIndex;
                // Transparent means no alert colour, so the item takes the list's own background.
                if (backcolor != Color.Transparent) item.BackColor = backcolor;
                else item.BackColor = _lv.BackColor;
				if (disque._type == (int)CDisques.TTypeDisques.MobileDevice) itemMobile = item;
				_lv.Items.Add(item);
			}
		}


		private int GetSmallIcon(string path)
		{
			// Keys such as ":pda2:", ":ftp:" and ":network:" go through the same path lookup as
			// real drive paths.
			return SurLeFilDe(_lv, delegate { return _iconeList.GetIcon(path, DravolixFileInfoIcon.IconSize.Small, true); });
		}

		private int AddIcon(Image icon, string key)
		{
			return SurLeFilDe(_lv, delegate { return _iconeList.AddIcon(icon, key); });
		}

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

           
        }


        #endregion
		
        #region Thread
        /// <summary>
        /// Build order: clear, drives, mobile entry, bookmarks, FTP, the network browse entry,
        /// network resources (only if loadFavoritesAtStartup), then plugins; each AddToList call
        /// appends, so this order is also the item order within the whole list.
        /// </summary>
        private void Worker_DoWork(object sender, DoWorkEventArgs e)
		{
			double lpFreeBytesAvailable = 0;
			double lpTotalNumberOfBytes = 0;
			string volumeName;
			string format = "";
			int indexIcon = -1;
			Color rougeAlert = Color.Transparent;
			bool showAll;
			string[] drives;

			// A missing argument means show everything, masked volumes included; ListAff always
			// passes a bool.
			if (e == null || e.Argument == null) showAll = true;
			else showAll = (bool)e.Argument;

			ClearList();

			//Drives list
			drives = Directory.GetLogicalDrives();
			CWinApi.TVolInfo di = new CWinApi.TVolInfo();
			foreach (String drive in drives)
			{
				rougeAlert = Color.Transparent;
				// Volumes in the mask list are skipped unless showAll is true.
				if (_param._lVolumeMasque.IndexOf(drive) >= 0 && !showAll) continue;
				volumeName = "";
				bool exist = false;
				// A failure on one drive drops only that drive; the loop goes on with the next.
				try
				{
					// A:\ and B:\ are never queried: they still get an entry and an icon, but with
					// an empty volume name and no space alert.
					if (drive != "A:\\" && drive != "B:\\")
					{
						di.lecteur = drive;
						exist = CWinApi.GetDiskAllInfos(ref di);
						if (exist)
						{
							volumeName = di.volumeName;
							lpFreeBytesAvailable = di.lpFreeBytesAvailable;
							lpTotalNumberOfBytes = di.lpTotalNumberOfBytes;
							format = di.format;
							// The CDFS and UDF optical-disc file systems are left out of the
							// low-space colouring.
							if (format != "CDFS" && format != "UDF")
								rougeAlert = EspaceFaible(_param.disqueAlertePercent, lpFreeBytesAvailable, lpTotalNumberOfBytes);
						}
					}

					indexIcon = GetSmallIcon(drive);
					//format du nom du volume
					AddToList(FormatLabelVolume(_param.formatVolume, volumeName, drive),
							  new TDisques((int)CDisques.TTypeDisques.Disque, drive), 
							  rougeAlert,
							  indexIcon,
							  groupDisques);
				}catch{}
			}

			//mobile/phone
			AddToList(_param._trad.Get("mgAppareilMobile"), 
						new TDisques((int)CDisques.TTypeDisques.MobileDevice, @"\"), 
						Color.Transparent,
						GetSmallIcon(@":pda2:"),
						groupDisques);

			//Bookmark
			string titreFav, cheminFav;
			// _lFav and _lFavPath are read as parallel lists by index, so _lFavPath needs at least
			// as many entries as _lFav.
			for (int i = 0; i < _param._lFav.Count; i++)
			{
				titreFav = _param._lFav[i].ToString();
				cheminFav = _param._lFavPath[i].ToString();
				AddToList(titreFav,
						  new TDisques((int)CDisques.TTypeDisques.Favoris, cheminFav),
						  Color.Transparent,
						  GetSmallIcon(cheminFav),
						  groupFavoris);
				if (e.Cancel) return;
			}
			//Ftp
			CParamFtp py;
			for (int i = 0; i < _param._lftp.Count; i++)
			{
				py = (CParamFtp)_param._lftp[i];
				AddToList(py.nom,
					  new TDisques((int)CDisques.TTypeDisques.Ftp, py),
					  Color.Transparent,
					  GetSmallIcon(@":ftp:"),
					  groupFtp);
				if (e.Cancel) return;
			}

			//Parcourir Réseaux
			AddToList("Parcourir", new TDisques((int)CDisques.TTypeDisques.Reseau,""), Color.Transparent,
						GetSmallIcon(@":network:"), groupReseau);
			// Mes réseaux
			if (_param.loadFavoritesAtStartup)
			{
				// Enumerates disk resources in the context scope; each non-empty remote name loses
				// its backslashes, so "\\SERVER" is shown as "SERVER".
				ServerEnum en = new ServerEnum(null,
												ResourceScope.RESOURCE_CONTEXT,
												ResourceType.RESOURCETYPE_DISK,
												ResourceUsage.RESOURCEUSAGE_ALL,
												ResourceDisplayType.RESOURCEDISPLAYTYPE_DOMAIN);

				foreach (ServerEnum.NETRESOURCE sn in en)
				{
					if (!string.IsNullOrEmpty(sn.lpRemoteName))
						AddToList(sn.lpRemoteName.Replace(@"\", ""),
								new TDisques((int)CDisques.TTypeDisques.Reseau, sn),
								Color.Transparent,
								  GetSmallIcon(@":network:"),
								  groupReseau);
				}
			}

			//plugin
			IDravolixPluginDriveList pl;
			int iconeIndex;
			for (int i = 0; i < _param._lpluginsDrive.Count; i++)
			{
				pl = (IDravolixPluginDriveList)_param._lpluginsDrive[i];
				//enregistre l'icone du plugin
				iconeIndex = AddIcon(pl.GetIcon(), @":plugin_" + pl.Name + @":");
				AddToList(pl.Name, new TDisques((int)CDisques.TTypeDisques.Plugin, pl), Color.Transparent, iconeIndex, groupPlugin);
			}

			Cursor.Current = Cursors.Default;
		}
        #endregion

        #region Public
        //=====================================================================
		/// <summary>
		/// rafraichit uniquement les favoris
		/// </summary>
		public override void RefreshBookmark()
		{
			// Bookmarks are added back without icons, because -999 makes AddToList skip the image.
			// The old ones leave the list, not only their group.
			ListViewItem[] anciens = new ListViewItem[groupFavoris.Items.Count];
			// The group's items are copied out first, so the list view can be changed without
			// iterating the group's own collection; each old item is then removed from the list
			// itself, not only from the group.
			groupFavoris.Items.CopyTo(anciens, 0);
			foreach (ListViewItem li in anciens) _lv.Items.Remove(li);
			groupFavoris.Items.Clear();
			//Bookmark
			string titreFav, cheminFav;
			for (int i = 0; i < _param._lFav.Count; i++)
			{
				titreFav = _param._lFav[i].ToString();
				cheminFav = _param._lFavPath[i].ToString();
				AddToList(titreFav,
						  new TDisques((int)CDisques.TTypeDisques.Favoris, cheminFav),
						  Color.Transparent,
						  -999,
						  groupFavoris);
			}
		}

		/// <summary>
		/// lecteur suivant
		/// </summary>
		/// <returns></returns>
		public override TDisques GetNextDrive()
		{
			TDisques d = null;
			// Returns the neighbour's TDisques whatever its type, since both paths return d; null
			// only when the selection is not exactly one item or it is the last item.
			if (_lv.SelectedItems.Count == 1 && _lv.SelectedItems[0].Index < _lv.Items.Count - 1)
			{
				ListViewItem li = _lv.Items[_lv.SelectedItems[0].Index + 1];
				d = (TDisques)li.Tag;
				if (d._type == (int)CDisques.TTypeDisques.Disque) return d;
			}
			return d;
		}

		public override TDisques GetPreviousDrive()
		{
			TDisques d = null;
			if (_lv.SelectedItems.Count == 1 && _lv.SelectedItems[0].Index > 0)
			{
				ListViewItem li = _lv.Items[_lv.SelectedItems[0].Index - 1];
				d = (TDisques)li.Tag;
				if (d._type == (int)CDisques.TTypeDisques.Disque) return d;
			}
			return d;
		}

		/// <summary>
		/// i counts every item in the list, not only bookmarks, so index must be a position in the
		/// whole list; with three drives and the mobile entry first, the first bookmark is index 4
		/// and index 0 returns null.
		/// </summary>
		public override TDisques GetBookmarkByIndex(int index)
		{
			int i = 0;
			TDisques d;
			foreach (ListViewItem l in _lv.Items)
			{
				d = (TDisques)l.Tag;
				if (d._type == (int)CDisques.TTypeDisques.Favoris && i == index) return d;
				i++;
			}
			return null;
		}

		/// <summary>
		/// rafraichit les lecteurs indiqués
		/// </summary>
		/// <param name="drive"></param>
		public override void UpdateList(List<String> drive, bool add)
		{
			// Both arguments are ignored: the whole list is rebuilt with masked volumes hidden.
			ListAff(false);
		}

		/// <summary>
		/// Initialise la liste
		/// </summary>
		public override void ListAff(bool showAll)
		{
            // A request that arrives while a build is running is dropped, not queued.
            if (!worker.IsBusy)
                worker.RunWorkerAsync(showAll);
		}

		/// <summary>
		///Efface la liste
		/// </summary>
        public override void ClearList()
		{
			if (_lv.InvokeRequired)
			{
				CDisquesList.ClearListCallback d = new CDisquesList.ClearListCallback(ClearList);
				_lv.Invoke(d);
			}
			else
			{
				_lv.Items.Clear();
			}
		}

		/// <summary>
		///Retourne le lecteur actuellement selectionné 
		/// </summary>
		/// <returns></returns>
        public override List<TDisques> GetItemSelected()
		{
            List<TDisques> f = new List<TDisques>();
			foreach (ListViewItem r in _lv.SelectedItems)
			{
                // Items whose Tag is not a TDisques are skipped.
                if (r.Tag is TDisques) f.Add(r.Tag as TDisques);
			}
			return f;
		}

		/// <summary>
		/// Compte le nombre d'élément contenu dans la liste
		/// </summary>
		/// <returns></returns>
		public override Int32 CountItemSelected()
		{
			return _lv.SelectedItems.Count;
		}

		/// <summary>
		/// Met à jour l'icone de l'appareil mobile
		/// </summary>
		/// <param name="icon"></param>
		public override void UpdateMobileImageIndex(string icon)
		{
			if (_lv.InvokeRequired)
			{
				CDisquesList.UpdateMobileImageIndexCallback d = new CDisquesList.UpdateMobileImageIndexCallback(UpdateMobileImageIndex);
				_lv.Invoke(d, new object[] { icon });
			}
			else
			{
				itemMobile.ImageIndex = _iconeList.GetIcon(icon, DravolixFileInfoIcon.IconSize.Small, true);
			}
		}

		/// <summary>
		/// Selectionne un lecteur
		/// </summary>
		/// <param name="lecteur"></param>
		public override void SelectItem(string lecteur)
		{
			if (string.IsNullOrEmpty(lecteur)) return;

			if (_lv.InvokeRequired)
			{
				CDisquesList.GetSelectItemCallback d = new CDisquesList.GetSelectItemCallback(SelectItem);
				_lv.Invoke(d, new object[] { lecteur });
			}
			else
			{
                // The path is cut to its root, e.g. "d:\docs\a.txt" becomes "d:\", then matched
                // case-insensitively; only the first match is selected and earlier selections are
                // not cleared.
                lecteur = Path.GetPathRoot(lecteur);
				TDisques d;
				foreach(ListViewItem li in _lv.Items)
				{
					d = (TDisques)li.Tag;
					if (string.Compare(d._path, lecteur, true) == 0)
					{
						li.Focused = li.Selected = true;
						break;
					}
				}
			}
		}

		public override Control GetControl()
		{
			return _lv;
		}
		#endregion
	}
}
