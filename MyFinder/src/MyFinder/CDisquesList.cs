/*
 * Shows the machine's drives, bookmarks and FTP entries in either a ListView or a TreeView. The
 * constructor picks a CDisquesListview or CDisquesTreeview from the control's runtime type, and
 * most calls are passed on to that object. Right-click menus are rebuilt from the current
 * selection, and their handlers save parameters through _param.Save before refreshing through
 * ListAff. Device arrival and removal, ActiveSync connection changes and a five-minute timer keep
 * the list, the mobile icon and the low-space colours up to date. Selections from the inner list
 * are raised again through OnSelectedItem, and TDisques carries one entry of the list.
 */
using System;
using System.Diagnostics;
using System.ComponentModel;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Management;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Runtime.InteropServices.ComTypes;

using static ServerEnum;
using NotifyDevice;

using IxlaTra;
using IxlaTra.Fichier;
using IxlaTra.Win32;
using IxlaTra.Mobile;

using DravolixPluginInterface;
namespace MyFinder
{
    // ****************  CDisquesList **************************************************
    //
    // Description : liste des disques (listview ou treeview)
    // *******************************************************************************
    public class CDisquesList : IDisposable
	{
		#region Declarations (event, delegues ...)
		//--  declaration d'un type ( datas ) permettant de remonter les infos a utiliser -----
		public event CDisquesAbstract.DelegateSelectedItem OnSelectedItem
		{
			// Synchronized add and remove lock the instance, so two threads subscribing at once
			// cannot lose a handler while bf is being combined.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { bf += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { bf -= value; }
		}
        /// <summary>
        /// Backing delegate for OnSelectedItem; it is null until a handler is added.
        /// </summary>
        CDisquesAbstract.DelegateSelectedItem bf;

		//-------------------- Object -------------------------------
		CDisquesAbstract disque;
		/// <summary>
		/// Kept so that DisqueAlerte, PopupDisqueBuild and SelectItem can branch on whether it is a
		/// ListView or a TreeView.
		/// </summary>
		Control control;

		CParam _param;
		DravolixFileInfoIcon _iconeList;
		System.Windows.Forms.Timer _timerAlerte;
		CFileCopy _copy;

		// *********  Device Notify
		public DeviceNotify notify;
		public DravolixPocketPc mobile;
		BackgroundWorker worker;

		#endregion Declarations (event, delegues ...)

		#region Properties
		public Control Control
		{
			get { return control; }
		}
		#endregion Properties

		#region Constructor / Destructor
		public CDisquesList( Control control, 
							 CParam param,
							 DravolixFileInfoIcon iconeList,
							 CFileCopy copy)
		{
			this.control = control;
			// The control must be a ListView or a TreeView; any other type leaves disque null, and
			// the subscription below then throws a NullReferenceException.
			if (this.control as ListView != null)
			{
				disque = new CDisquesListview(control as ListView, param, iconeList, copy);
			}
			else if(this.control as TreeView != null)
			{
  				disque = new CDisquesTreeview(control as TreeView, param, iconeList, copy);
			}
            // The inner list's selection and click events come back here, so that menus and the
            // relayed event are handled in one place.
            disque.OnSelectedItem += new CDisquesAbstract.DelegateSelectedItem(disque_OnSelectedItem);
			disque.OnMouseClick += new CDisquesAbstract.DelegateMouseClick(disque_MouseClick);

			// ********* objects
			_param = param;
			_iconeList = iconeList;
			_copy = copy;

			// ********* Active Sync
			mobile = new DravolixPocketPc(true);
			// When ActiveSync connects or disconnects, the mobile device entry's icon is swapped.
			mobile.OnActivesyncConnect += new DravolixPocketPc.ActiveSyncConnect(mobile_OnActivesyncConnect);
			mobile.OnActivesyncDisconnect += new DravolixPocketPc.ActiveSyncConnect(mobile_OnActivesyncDisconnect);

			// *********  Device Notify
			notify = new DeviceNotify();
			// Volume letters from device notifications are turned into root paths and passed to
			// the inner list's UpdateList.
			notify.DeviceArrival += new DeviceNotifyHandler(notify_DeviceArrival);
			notify.DeviceRemoveComplete += new DeviceNotifyHandler(notify_DeviceRemoveComplete);

			// *********  Alerte espace disque faible
			_timerAlerte = new System.Windows.Forms.Timer();
			// 300000 ms is five minutes; TimerInterval can change it later. Because this is a
			// WinForms timer, Tick runs on the UI thread and can recolour items directly.
			_timerAlerte.Interval = 300000; // 5 minutes
			_timerAlerte.Tick += new EventHandler(_timerAlerte_Tick);
			_timerAlerte.Start();
		}
		public void Dispose()
		{
			// SuppressFinalize is called after cleanup, so the finalizer does not run a second
			// time for a disposed instance.
			Dispose(true);
			GC.SuppressFinalize(this);
		}
        /// <summary>
        /// Each object is disposed only when its field is not null, and the field is then cleared,
        /// so a repeated call finds nothing left to release. The disposing flag is not read, so the
        /// finalizer path runs the same release.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_timerAlerte != null)
            {
                _timerAlerte.Dispose();
            }
            _timerAlerte = null;
            if (notify != null)
            {
                notify.Dispose();
            }
            notify = null;
            if (mobile != null)
            {
                mobile.Dispose();
            }
            mobile = null;
            if (worker != null)
            {
                worker.Dispose();
                worker = null;
            }
        }
        /// <summary>
        /// Runs only when Dispose was never called.
        /// </summary>
        ~CDisquesList()
        {
            // Do not re-create Dispose clean-up code here.
            // Calling Dispose(false) is optimal for readability and maintainability.
            Dispose(false);
        }
		//--------------------------------------------------------------------------------------
        #endregion Constructor / Destructor

        #region PopupDisquesMenu
		//--------------------------------------------------------------------------------------
		private void mnuProprietes_Click(object sender, EventArgs e)
		{
			// Acts only when exactly one entry is selected and that entry is a drive or a
			// bookmark; FTP and other types are ignored.
			if (disque.CountItemSelected() == 1)
			{
				TDisques disk = disque.GetItemSelected()[0];
				if (disk._type == (int) TTypeDisques.Disque || disk._type == (int) TTypeDisques.Favoris)
				{
					try
					{
						ArrayList liste = new ArrayList();

						liste.Add(disk._path);

						_copy.Proprietes(disk._path);
					}
					catch (Exception ex)
					{
	                    // Any failure from the properties call is shown as the translated
	                    // "ErrorUnknown" text followed by the exception message.
	                    FMessageBox.Show(_param._trad.Get("ErrorUnknown") + " " + ex.Message, _param.delayMessage, MessageBoxIcon.Error);
					}
				}
			}
		}
		//--------------------------------------------------------------------------------------
		private void mnuFtpEdit_Click(object sender, EventArgs e)
		{
			if (disque.CountItemSelected() == 1)
			{
				TDisques disk = disque.GetItemSelected()[0];
				if (disk._type == (int) TTypeDisques.Ftp)
				{
					// Opens the dialog on the selected entry's FTP settings. Parameters are then
					// saved and the list refreshed, whatever the dialog returns.
					FFtpConfiguration frm = new FFtpConfiguration(_param, disk._ftp);
					frm.ShowDialog();
					frm.Dispose();
					frm = null;
					_param.Save("");
					disque.ListAff(false);
				}
			}
		}
		//--------------------------------------------------------------------------------------
		private void mnuConnectLan_Click(object sender, EventArgs e)
		{
			// The network drive dialog is owned by the main form handle; the refresh after it lets
			// newly mapped drives appear.
			_copy.ConnectNetworkDrive(_param.mainFormHandle);
			disque.ListAff(false);
		}
		//--------------------------------------------------------------------------------------
		private void mnuDisconnectLan_Click(object sender, EventArgs e)
		{
			// The refresh is there so that a drive disconnected in the dialog leaves the list.
			_copy.DisconnectNetworkDrive(_param.mainFormHandle);
			disque.ListAff(false);
		}
		//--------------------------------------------------------------------------------------
		private void mnuFtpAdd_Click(object sender, EventArgs e)
		{
			// Passing null instead of an existing FTP entry opens the dialog for a new one. Save
			// and refresh follow the same way as for editing.
			FFtpConfiguration frm = new FFtpConfiguration(_param, null);
			frm.ShowDialog();
			frm.Dispose();
			frm = null;
			_param.Save("");
			disque.ListAff(false);
		}
		//--------------------------------------------------------------------------------------
		private void mnuFtpDel_Click(object sender, EventArgs e)
		{
			if (disque.CountItemSelected() == 1)
			{
				TDisques _diskSelected = disque.GetItemSelected()[0];
				if (_diskSelected._type == (int) TTypeDisques.Ftp)
				{
					_param.FtpDelete(_diskSelected._ftp);
					_param.Save("");
				}
			}
			// This refresh runs even when the selection was not a single FTP entry, in which case
			// nothing was deleted.
			disque.ListAff(false);
		}
		//--------------------------------------------------------------------------------------
		private void mnuOpenNewTab_Click(object sender, EventArgs e)
		{
			if (disque.CountItemSelected() == 1)
			{
				TDisques _diskSelected = disque.GetItemSelected()[0];
				if (_diskSelected._type == (int) TTypeDisques.Disque || _diskSelected._type == (int) TTypeDisques.Favoris)
				{
					// The tab title is the last path segment, so "D:\Docs" gives "Docs". A root
					// such as "C:\" has no file name, so the empty result falls back to the full
					// path "C:\".
					string title = System.IO.Path.GetFileName(_diskSelected._path);
					if (title.Length == 0)
					{
						title = _diskSelected._path;
					}

					// The tab is added before SetPath, which goes to whichever list _param.lvActif
					// holds at that moment.
					_param.tabActif.OngletAdd(title, CFileList.TOnglet.Disque, true);
					_param.lvActif.SetPath(_diskSelected._path, true);
				}
			}
		}
		//--------------------------------------------------------------------------------------
		private void UsbUnplug_Click(object sender, EventArgs e)
		{
            try
            {
                // Starts the Windows "Safely Remove Hardware" applet through rundll32 with the
                // shell's Control_RunDLL entry; any launch error is ignored.
                ProcessStartInfo psi = new ProcessStartInfo("RunDll32.exe");
                psi.Arguments = "shell32.dll,Control_RunDLL hotplug.dll";
                psi.UseShellExecute = true;
                psi.WindowStyle = ProcessWindowStyle.Normal;
                Process.Start(psi);
            }
            catch
            {
            }
		}
		//--------------------------------------------------------------------------------------
		private void mnuFormatter_Click(object sender, EventArgs e)
		{
			if (disque.CountItemSelected() == 1)
			{
				TDisques _diskSelected = disque.GetItemSelected()[0];
				if (_diskSelected._type == (int) TTypeDisques.Disque)
				{
					try
					{
						// Takes the upper-cased drive letter of the path root. Subtracting 65, the
						// code of 'A', gives the zero-based drive index SHFormatDrive expects:
						// "c:\temp" gives 'C', which is 67, and 67 - 65 = 2.
						string disk = System.IO.Path.GetPathRoot(_diskSelected._path).Substring(0, 1).ToUpper(System.Globalization.CultureInfo.CurrentCulture);
						uint ndisk = Convert.ToUInt32(disk[0]) - 65;

						// Exceptions, for example from Substring on a path with an empty root, are
						// swallowed, so the menu item does nothing for them.
						DravolixWinApi.SHFormatDrive((int)_param.mainFormHandle, ndisk, 0, 0);
					}
					catch
					{
					}
				}
			}
		}
		//--------------------------------------------------------------------------------------
		private void miContracter_Click(object sender, EventArgs e)
		{
			TreeView tree = control as TreeView;
			if (tree != null && tree.SelectedNode != null)
			{
				// With ignoreChildren set to false, the selected node and all its descendants are
				// collapsed.
				tree.SelectedNode.Collapse(false);
			}
		}
		private void mnuActualise_Click(object sender, EventArgs e)
		{
			// Refresh passes false to ListAff; the "show all drives" item below passes true.
			disque.ListAff(false);
		}
		private void mnuAfficheAll_Click(object sender, EventArgs e)
		{
			disque.ListAff(true);
		}
		//--------------------------------------------------------------------------------------
		private void mnuFavorisReloc_Click(object sender, EventArgs e)
		{
			if (disque.CountItemSelected() == 1)
			{
				TDisques _diskSelected = disque.GetItemSelected()[0];
				if (_diskSelected._type == (int) TTypeDisques.Favoris)
				{
					FolderBrowserDialog folder = new FolderBrowserDialog();
					// The folder dialog is owned by the main form. The bookmark is repointed from
					// its old path to the chosen folder, and the list is refreshed only when the
					// user confirms.
					if (folder.ShowDialog(_param._mainFrm) == DialogResult.OK)
					{
						_param.FavorisUpdate(_diskSelected._path, folder.SelectedPath);
						disque.ListAff(false);
					}
					folder.Dispose();
					folder = null;
				}
			}
		}
		//--------------------------------------------------------------------------------------
		private void mnuFavorisDel_Click(object sender, EventArgs e)
		{
			if (disque.CountItemSelected() == 1)
			{
				TDisques _diskSelected = disque.GetItemSelected()[0];
				if (_diskSelected._type == (int) TTypeDisques.Favoris)
				{
					// The bookmark is removed by its path, parameters are saved, then the list is
					// redrawn.
					_param.FavorisDelete(_diskSelected._path);
					_param.Save("");
					disque.ListAff(false);
				}
			}
		}
		//--------------------------------------------------------------------------------------
		private void mnuFavorisAdd_Click(object sender, EventArgs e)
		{
			FolderBrowserDialog folder = new FolderBrowserDialog();
			folder.ShowNewFolderButton = true;
			if (folder.ShowDialog()== DialogResult.OK)
			{
				// The bookmark is named after its folder: "D:\Docs\Work" gives "Work". A drive root
				// has no name, so FavorisAdd names it by its path.
				_param.FavorisAdd(System.IO.Path.GetFileName(folder.SelectedPath), folder.SelectedPath);
				_param.Save("");
				disque.ListAff(false);
			}
		}
		//--------------------------------------------------------------------------------------
		private ContextMenu PopupDisqueBuild()
		{
			// Built anew on every right click so that its items match the selection at that
			// moment: common items come first, then the items for the selected type, then refresh
			// and, in a tree, collapse.
			ContextMenu menu = new ContextMenu();
			MenuItem item = null;

			// *********** Menu afficher tous les disques
			item = new MenuItem(_param._trad.Get("mnuDisqueAfficherLecteurs"));
			item.Click += new EventHandler(mnuAfficheAll_Click);
			menu.MenuItems.Add(item);

			// *********** Menu Favoris Add
			item = new MenuItem(_param._trad.Get("mnuDisqueAjouterFavoris"));
			item.Click += new EventHandler(mnuFavorisAdd_Click);
			menu.MenuItems.Add(item);

			// *********** Menu FTP Add
			item = new MenuItem(_param._trad.Get("mnuDisqueAjouterFtp"));
			item.Click += new EventHandler(mnuFtpAdd_Click);
			menu.MenuItems.Add(item);

			// *********** Menu separator
			item = new MenuItem("-");
			// A MenuItem whose text is "-" is drawn by WinForms as a separator line.
			menu.MenuItems.Add(item);

			// *********** Menu Connexion
			item = new MenuItem(_param._trad.Get("mnuDisqueConnectDrive"));
			item.Click += new EventHandler(mnuConnectLan_Click);
			menu.MenuItems.Add(item);

			// *********** Menu Deconnexion
			item = new MenuItem(_param._trad.Get("mnuDisqueDisconnectDrive"));
			item.Click += new EventHandler(mnuDisconnectLan_Click);
			menu.MenuItems.Add(item);

			// *********** Menu USB Deconnexion
			item = new MenuItem(_param._trad.Get("mnuUsbDisconnectDrive"));
			item.Click += new EventHandler(UsbUnplug_Click);
			menu.MenuItems.Add(item);

			// *********** Pour un disque
			if (disque.CountItemSelected() == 1)
			{
				TDisques _diskSelected = disque.GetItemSelected()[0];
				if (_diskSelected != null)
				{
					// *********** Menu separator
					item = new MenuItem("-");
					menu.MenuItems.Add(item);

					// Network, plugin and mobile device entries pass none of these tests, so for
					// them only the separator is added.
					if (_diskSelected._type == (int) TTypeDisques.Disque || _diskSelected._type == (int) TTypeDisques.Ftp || _diskSelected._type == (int) TTypeDisques.Favoris)
					{
						// *********** Specifique aux disques
						if (_diskSelected._type == (int) TTypeDisques.Disque)
						{
							// *********** Menu Edit Open new tab
							item = new MenuItem(_param._trad.Get("mnuOpenNewTab"));
							item.Click += new EventHandler(mnuOpenNewTab_Click);
							menu.MenuItems.Add(item);

							// *********** Menu propriete
							item = new MenuItem(_param._trad.Get("miProprietes"));
							item.Click += new EventHandler(mnuProprietes_Click);
							menu.MenuItems.Add(item);

							// *********** Menu Formatter
							item = new MenuItem(_param._trad.Get("mnuDisqueFormat"));
							item.Click += new EventHandler(mnuFormatter_Click);
							menu.MenuItems.Add(item);
						}
							// *********** Specifique aux Ftp
						else if (_diskSelected._type == (int) TTypeDisques.Ftp)
						{
							// *********** Menu Edit
							item = new MenuItem(_param._trad.Get("mnuDisqueEditFtp"));
							item.Click += new EventHandler(mnuFtpEdit_Click);
							menu.MenuItems.Add(item);

							// *********** Menu Delete
							item = new MenuItem(_param._trad.Get("mnuDisqueSupprimerFtp"));
							item.Click += new EventHandler(mnuFtpDel_Click);
							menu.MenuItems.Add(item);
						}
							// *********** Specifique aux Favoris
						else if (_diskSelected._type == (int) TTypeDisques.Favoris)
						{
							// *********** Menu Edit Open new tab
							item = new MenuItem(_param._trad.Get("mnuOpenNewTab"));
							item.Click += new EventHandler(mnuOpenNewTab_Click);
							menu.MenuItems.Add(item);

							// *********** Menu Reloc favoris
							item = new MenuItem(_param._trad.Get("mnuDisqueRelocFavoris"));
							item.Click += new EventHandler(mnuFavorisReloc_Click);
							menu.MenuItems.Add(item);

							// *********** Menu delete favoris
							item = new MenuItem(_param._trad.Get("mnuDisqueSupprimerFavoris"));
							item.Click += new EventHandler(mnuFavorisDel_Click);
							menu.MenuItems.Add(item);

							// *********** Menu propriete
							item = new MenuItem(_param._trad.Get("miProprietes"));
							item.Click += new EventHandler(mnuProprietes_Click);
							menu.MenuItems.Add(item);
						}
					}
				}
			}

			// *********** Menu separator
			item = new MenuItem("-");
			menu.MenuItems.Add(item);

			// *********** Menu actualiser
			item = new MenuItem(_param._trad.Get("mnuDisqueActualiser"));
			item.Click += new EventHandler(mnuActualise_Click);
			menu.MenuItems.Add(item);

			// *********** contracte tout sauf le noeud selectionné
			if (control as TreeView != null)
			{
				if (disque.CountItemSelected() == 1)
				{
					TDisques _diskSelected = disque.GetItemSelected()[0];
					if (_diskSelected != null && _diskSelected._type == (int)CDisquesList.TTypeDisques.Disque)
					{
						item = new MenuItem(_param._trad.Get("contracter"));
						item.Click += new EventHandler(miContracter_Click);
						menu.MenuItems.Add(item);
					}
				}
			}
			return menu;
		}
		//--------------------------------------------------------------------------------------
		#endregion PopupDisquesMenu

		#region Methods
		public delegate void ClearListCallback();
		public delegate void UpdateMobileImageIndexCallback(string icon);
		public delegate void GetSelectItemCallback(string drive);

		/// <summary>
		/// Stored as a plain int in TDisques._type, so every comparison in this class casts the
		/// enum to int, or the int back to the enum.
		/// </summary>
		public enum TTypeDisques : int
		{
			Disque = 0,
			Favoris = 1,
			Ftp = 2,
			Reseau = 3,
			Plugin = 4,
			MobileDevice = 5,
		}

		/// <summary>
		/// pos is relative to the inner control, because the menu is shown on the control returned
		/// by disque.GetControl(). A null menu is ignored.
		/// </summary>
		public void Popup(ContextMenu menu, Point pos)
		{
			if (menu == null)
			{
				return;
			}
			menu.Show(disque.GetControl(), pos);
		}
		public void ListAff(bool affAll)
		{
			disque.ListAff(affAll);
		}
		//--------------------------------------------------------------------------------------
		public void ClearList()
		{
			disque.ClearList();
		}
		// **********  Device Notify
		private void notify_DeviceRemoveComplete(object sender, DeviceNotifyEventArgs e)
		{
			// Each removed volume letter becomes a root path, for example "E" becomes "E:\". The
			// list is passed with false here and with true on arrival.
			List<string> list = new List<string>();
			foreach (string _letter in e.Volumes)
			{
				list.Add(_letter + ":\\");
			}
			disque.UpdateList(list, false);
		}
		//------------------------------------------------------------------------------------------
		private void notify_DeviceArrival(object sender, DeviceNotifyEventArgs e)
		{
			List<string> list = new List<string>();
			foreach (string _letter in e.Volumes)
			{
				list.Add(_letter + ":\\");
			}
			disque.UpdateList(list, true);
		}
		//------------------------------------------------------------------------------------------
		public void SelectItem(string lecteur, bool tabdoubleclick)
		{
			// A null or empty drive is ignored. A ListView selects it at once, while a TreeView
			// selects it only when tabdoubleclick is true.
			if (string.IsNullOrEmpty(lecteur))
			{
				return;
			}
			if (this.Control as ListView != null)
			{
				disque.SelectItem(lecteur);
			}
			else if (tabdoubleclick == true)
			{
				disque.SelectItem(lecteur);
			}
		}
		public int TimerInterval
		{
			get
			{
                return _timerAlerte.Interval;
			}
			set
			{
				// WinForms Timer.Interval rejects values below 1, so zero or negative values are
				// replaced by 10 ms instead of throwing.
				if (value <= 0)
				{
					value = 10;
				}
				_timerAlerte.Interval = value;
			}
		}
		void _timerAlerte_Tick(object sender, EventArgs e)
		{
			// A disqueAlertePercent of 0 or less turns the low-space check off, although the timer
			// keeps ticking.
			if (_param.disqueAlertePercent > 0)
			{
				DisqueAlerte();
			}
		}
		public void DisqueAlerte()
		{
			if (control as ListView != null)
			{
				// Every ListView item's Tag is cast to TDisques directly, so each item must carry
				// one. Tree nodes are type-checked instead.
				foreach (ListViewItem item in ((ListView)control).Items)
					item.BackColor = CouleurAlerte((TDisques)item.Tag, item.BackColor);
			}
			else
			{
				// The drives sit directly under the group nodes; their expanded folders are left alone.
				foreach (TreeNode groupe in ((TreeView)control).Nodes)
					foreach (TreeNode node in groupe.Nodes)
						if (node.Tag is TDisques)
							node.BackColor = CouleurAlerte((TDisques)node.Tag, node.BackColor);
			}
		}
		private Color CouleurAlerte(TDisques itemCDisques, Color couleur)
		{
			// Only drive entries are checked, and the A:\ and B:\ paths are skipped; the
			// comparison ignores case, so "a:\" is skipped too.
			if (itemCDisques._type == (int)TTypeDisques.Disque && (string.Compare(itemCDisques._path, @"A:\", true) != 0 && string.Compare(itemCDisques._path, @"B:\", true) != 0))
			{
				CWinApi.TVolInfo ldInfo = new CWinApi.TVolInfo();
				ldInfo.lecteur = Path.GetPathRoot(itemCDisques._path);
				try
				{
					// Volumes whose file system is CDFS or UDF are left out, along with any volume
					// whose information cannot be read.
					if (CWinApi.GetDiskAllInfos(ref ldInfo) && ldInfo.format != "CDFS" && ldInfo.format != "UDF")
					{
						Color alerte = disque.EspaceFaible(_param.disqueAlertePercent, ldInfo.lpFreeBytesAvailable, ldInfo.lpTotalNumberOfBytes);
						// EspaceFaible gets the threshold percentage and the free and total byte
						// counts. Color.Transparent means no alert, and the item is then reset to
						// the control's background so that an earlier alert colour is cleared.
						return alerte == Color.Transparent ? control.BackColor : alerte;
					}
				}
				catch { }
			}
			// Entries that are not checked, and checks that fail or throw, keep the colour they
			// already had.
			return couleur;
		}
		//------------------------------------------------------------------------------------------
		private void disque_MouseClick(object sender, MouseEventArgs e, bool doubleClic)
		{
			// Everything below is inside count > 0, so a click with nothing selected, including a
			// right click, does nothing.
			int count = disque.CountItemSelected();
			TDisques data = null;
			if (count > 0)
			{
				data = disque.GetItemSelected()[0];
				// A double click raises the selection only when diskDoubleClicSelection is on, and
				// returns in every case so that the single-click branches do not run as well.
				if(doubleClic)
				{
					if(_param.diskDoubleClicSelection)
					{
                		bf(this, data, false);						
					}
					return;
				}

	            // A single left click raises the selection only when double-click selection is
	            // off. A middle click raises it with openAsNewTab set to true.
	            if (e.Button == MouseButtons.Left && _param.diskDoubleClicSelection == false)
	            {
					if (data != null && bf != null)
					{
                		bf(this, data, false);
					}
					return;
	            }
	            else if (e.Button == MouseButtons.Middle)
	            {
	                if (data != null && bf != null)
	                {
	                    bf(this, data, true);
	                    return;
	                }
	            }
	            else if (e.Button == MouseButtons.Right)
	            {
	                Point offsetPoint = new Point(e.X, e.Y);
					// Shift with a right click on a single drive or bookmark opens the Windows
					// shell menu for its path. Shift on an FTP or other entry, and any click
					// without Shift, opens this class's own menu.
					if (count == 1 && (Control.ModifierKeys & Keys.Shift) != 0) // Verif la touche SHIFT
					{
						CDisquesList.TTypeDisques type;
						type = (CDisquesList.TTypeDisques)data._type;
						if (type == CDisquesList.TTypeDisques.Disque || type == CDisquesList.TTypeDisques.Favoris)
						{
					 		// The shell menu needs screen coordinates, while Popup below takes the
					 		// point relative to the control.
					 		Point p = control.PointToScreen(offsetPoint); 
					 		DravolixFileContextMenu.ShowContextMenu(_param.mainFormHandle, data._path, p, ref FMain.icontextMenu);
							return;
						}
						// menu spécifique pour le Ftp
						ContextMenu menu = PopupDisqueBuild();
						Popup(menu, offsetPoint);
					 }
					else
					{
						ContextMenu menu = PopupDisqueBuild();
						Popup(menu, offsetPoint);
					}
	            }
	        }
		}
		//--------------------------------------------------------------
		private void disque_OnSelectedItem(object sender, TDisques disque, bool openAsNewTab)
		{
			// The inner list's sender is passed on unchanged here, whereas the mouse paths above
			// pass this as the sender.
			if(bf != null)
			{
				bf(sender, disque, openAsNewTab);
			}
		}
		private void UpdateMobileImageIndex(string icon)
		{
			disque.UpdateMobileImageIndex(icon);
		}
		private void mobile_OnActivesyncDisconnect()
		{
			// The icon is changed only when _param.LvIconeAff is on. Any exception from the update
			// is swallowed, so a failed icon change is silent.
			if (_param.LvIconeAff)
			{
				try
				{
					UpdateMobileImageIndex(":pdaRouge:");
				}
				catch
				{
				}
			}
		}
		private void mobile_OnActivesyncConnect()
		{
			if (_param.LvIconeAff)
			{
				try
				{
					UpdateMobileImageIndex(":pda2:");
				}
				catch
				{
				}
			}
		}
		public void RefreshBookmark()
		{
			disque.RefreshBookmark();
		}
		/// <summary>
		/// Returns null unless exactly one entry is selected.
		/// </summary>
		public TDisques GetSelectedDisque()
		{
			TDisques item = null;
			if (disque.CountItemSelected() == 1)
			{
				item = disque.GetItemSelected()[0];
			}
			return item;
		}
		public TDisques GetBookmarkByIndex(int index)
		{
			return disque.GetBookmarkByIndex(index);
		}
		public TDisques GetNextDrive()
		{
			return disque.GetNextDrive();
		}
		public TDisques GetPreviousDrive()
		{
			return disque.GetPreviousDrive();
		}

		#endregion methods
	}
    /// <summary>
    /// One entry of the list. Each constructor sets _type and only the field that goes with it, so
    /// _path stays "" for network, FTP and plugin entries, and the other fields stay at their
    /// defaults.
    /// </summary>
    public class TDisques
	{
		/// <summary>
		/// Holds a TTypeDisques value as an int.
		/// </summary>
		public int _type;
		public string _path = "";
		public CParamFtp _ftp;
		public DravolixPluginInterface.IDravolixPluginDriveList _plugin;
		public NETRESOURCE resssourceNetwork;
        public string tooltips = "";

		public TDisques(int type, string path)
		{
			_type = type;
			_path = path;
		}
		public TDisques(int type, NETRESOURCE resssourceNetwork)
		{
			_type = type;
			this.resssourceNetwork = resssourceNetwork;
		}
		public TDisques(int type, CParamFtp ftp)
		{
			_type = type;
			_ftp = ftp;
		}
		public TDisques(int type, IDravolixPluginDriveList plugin)
		{
			_type = type;
			_plugin = plugin;
		}
	}
}
