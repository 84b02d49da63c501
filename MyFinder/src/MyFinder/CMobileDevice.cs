/*
 * Shows a mobile device's file system in the shared file list and handles listing, rename, create,
 * delete, copy and editing for it. SetPath cancels any running listing through Stop and starts the
 * background worker, whose DoWork calls GetItemInDirectory. That method re-invokes itself on the
 * listview's thread, refills the list through FileAdd and GetUpdateListViewItem, and worker_DoWork
 * then raises EventSetPath. Operations that hand files to desktop programs (open with, edit, send
 * to, mail) first copy the selection into the temp folder with FCopy. Edit records each temp copy,
 * and a FileSystemWatcher on the temp folder offers to copy a changed copy back to its device
 * path.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using IxlaTra.Fichier;
using System.Threading;
using System.IO;
using MyFinder.interfaces;
using IxlaTra.Mobile;
using Win32Mapi;
using ICSharpCode.SharpZipLib.Zip;
using MyFinder.Properties;
using System.ComponentModel;
using System.Drawing;
using System.Collections;


namespace MyFinder
{
	/// <summary>
	/// Device-side backend of the file list, talking to the handheld through DravolixPocketPc. Listing
	/// starts on a background worker, but every listview change is marshalled onto the listview's
	/// UI thread.
	/// </summary>
	public class CMobileDevice : CFilesystem
	{
		/// <summary>
		/// Backing delegate for ListviewUpdated. SetPath invokes it right after starting the
		/// background listing.
		/// </summary>
		private DelegateListviewUpdated evntListviewUpdated;
		public override event DelegateListviewUpdated ListviewUpdated
		{
			add
			{
				this.evntListviewUpdated = (DelegateListviewUpdated)System.Delegate.Combine(this.evntListviewUpdated, value);
			}
			remove
			{
				this.evntListviewUpdated = (DelegateListviewUpdated)System.Delegate.Remove(this.evntListviewUpdated, value);
			}
		}

		/// <summary>
		/// Backing delegate for EventSetPath. worker_DoWork raises it with the listed path and
		/// false once listing ends, even when listing threw, and only if a handler is attached.
		/// </summary>
		private DelegateSetPath evntSetPath;
		public override event DelegateSetPath EventSetPath
		{
			add
			{
				this.evntSetPath = (DelegateSetPath)System.Delegate.Combine(this.evntSetPath, value);
			}
			remove
			{
				this.evntSetPath = (DelegateSetPath)System.Delegate.Remove(this.evntSetPath, value);
			}
		}

		/// <summary>
		/// Single device connection used by every operation here. It is also handed to FCopy and to
		/// the preview, so those reach the same device. Dispose releases it.
		/// </summary>
		private DravolixPocketPc mobile = new DravolixPocketPc(false);
		/// <summary>
		/// Runs worker_DoWork with the path as its argument. Stop waits until both workers are
		/// idle.
		/// </summary>
		private System.ComponentModel.BackgroundWorker worker = new System.ComponentModel.BackgroundWorker();
		private System.ComponentModel.BackgroundWorker workerAssistant = new System.ComponentModel.BackgroundWorker();
		/// <summary>
		/// Cleared by Stop each time a listing is cancelled.
		/// </summary>
		private CFileUpdateInfo fileUpdateInfo = new CFileUpdateInfo();
		/// <summary>
		/// lEditSource, lEditFtp and lEditLastTime are parallel lists. Index i holds the temp copy
		/// path, the device path and the time of the last upload prompt (first the time editing
		/// began). spy_Changed finds the index by temp path.
		/// </summary>
		private System.Collections.ArrayList lEditSource = new System.Collections.ArrayList();
		private System.Collections.ArrayList lEditFtp = new System.Collections.ArrayList();
		private List<System.DateTime> lEditLastTime = new List<System.DateTime>();
		/// <summary>
		/// Set by FileAdd when a listed folder has no cached size. While it is set,
		/// GetItemInDirectory does not store the folder's total in the size cache, so a partial sum
		/// is never cached.
		/// </summary>
		private bool isFolderWithoutSize;

		public CMobileDevice()
		{
		}

		/// <summary>
		/// Stores the shared collaborators inherited from CFilesystem, wires the worker to
		/// worker_DoWork with cancellation enabled, and starts watching the temp folder through
		/// SpyInit.
		/// </summary>
		public CMobileDevice(CContentType contentType, CStat stat,
		  DravolixFileInfoIcon iconListSmall, DravolixFileInfoIcon iconListLarge,
		  CListCol lcol, CParam param,
		  CFileCopy copy, CList clist, CApercuEx apercu)
		{
			this._clist = clist;
			this._param = param;
			this._iconListSmall = iconListSmall;
			this._iconListLarge = iconListLarge;
			this._stat = stat;
			this._histoPath = new ArrayList();
			this._contentType = new CContentType();
			this._lcol = lcol;
			this._apercu = apercu;
			this._copy = copy;

			this.worker.WorkerSupportsCancellation = true;
			this.worker.DoWork += new DoWorkEventHandler(this.worker_DoWork);
			this.SpyInit();
		}

		/// <summary>
		/// Clear all resources.
		/// </summary>
		public override void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Clear all resources.
		/// </summary>
		/// <param name="disposing">If true, called by user.
		/// If false, called bby GC.</param>
		protected override void Dispose(bool disposing)
		{
			// Managed resources are released only on the disposing path; the finalizer path does
			// nothing. Stop runs before the worker is disposed so no listing is still running, and
			// any exception during cleanup is swallowed.
			if (disposing)
			{
				try
				{
					if (this.mobile != null)
					{
						this.mobile.Dispose();
					}
					if (this.worker != null)
					{
						this.Stop();
						this.worker.Dispose();
					}
					if (this.workerAssistant != null)
					{
						this.workerAssistant.Dispose();
					}
				}
				catch
				{ }
			}
		}

		~CMobileDevice()
		{ Dispose(false); }

		public override string GetParent(string path)
		{
			return Path.GetDirectoryName(path);
		}
		public override string Combine(string path, string path2)
		{
			return DravolixPocketPc.Combine(path, path2);
		}

		public override string GetRootPath()
		{
			return "/";
		}

		/// <summary>
		/// newPath is a bare name joined to the old item's directory; for example "\My
		/// Documents\a.txt" with "b.txt" becomes "\My Documents\b.txt". On success a visible item
		/// is refreshed in place by passing its existing ListViewItem to FileAdd. Errors show a
		/// message box and return false.
		/// </summary>
		public override bool Rename(string oldPath, string newPath)
		{
			bool ret = false;
			try
			{
				string dd = Path.GetDirectoryName(oldPath);
				newPath = Path.Combine(dd, newPath);
				if (mobile.Rename(oldPath, newPath))
				{
					ret = true;
					ListViewItem lvi = _clist.FindByPath(oldPath);
					if (lvi != null)
					{
						DravolixPocketPc.TItemData itemdata = mobile.GetItem(newPath);
						FileAdd(itemdata, lvi, itemdata.isFolder, false, false);
					}
				}
			}
			catch (Exception ex) { FMessageBox.Show(_param._trad.Get("ErrorUnknown") + " " + ex.Message, _param.delayMessage, MessageBoxIcon.Error); }
			return ret;
		}

		/// <summary>
		/// Tab caption: the last path segment, cut to ongletTexteLongueurMax characters. The root
		/// "/" gives an empty file name and so becomes the translated device label.
		/// </summary>
		public override string SetOngletName(string libelle)
		{
			string ret = "";
			ret = Path.GetFileName(libelle);
			if (ret == null)
				ret = libelle;

			if (ret.Length > _param.ongletTexteLongueurMax)
				ret = ret.Substring(0, _param.ongletTexteLongueurMax);

			if (ret == "/" || ret.Length == 0)
				ret = _param._trad.Get("mgAppareilMobile");

			return ret;
		}

		/// <summary>
		/// Pairs the source recorded earlier by some Copy call with this device folder as
		/// destination.
		/// </summary>
		public override void Paste(string path, bool move)
		{
			_param.copyDestination = new FCopy.TCopyInfoDestination(CFileList.TOnglet.MobileDevice, path, null, null, mobile);
			FCopy c = new FCopy(_param);
			c.StartCopy(_param.copySource, _param.copyDestination);
		}

		/// <summary>
		/// A null list means the current selection. The source is only recorded in
		/// _param.copySource; nothing moves until Paste.
		/// </summary>
		public override void Copy(ArrayList lfic, bool deplacement)
		{
			if (lfic == null)
				lfic = _clist.GetArrayListOfTagItemSel;
			_param.copySource = new FCopy.TCopyInfoSource(CFileList.TOnglet.MobileDevice, deplacement, lfic, this.fpczip, null, mobile);

			Clipboard.Clear();
		}

		/// <summary>
		/// Stop must come first because RunWorkerAsync throws while the worker is still busy. Any
		/// exception is swallowed and the result is always true.
		/// </summary>
		public override bool SetPath(string path)
		{
			try
			{
				Stop();
				worker.RunWorkerAsync(path);
				workerAssistant.RunWorkerAsync();
				evntListviewUpdated(_clist.Listview);
				_clist.SortStart();
			}
			catch { }

			return true;
		}

		/// <summary>
		/// ext is stored upper-case by GetUpdateListViewItem, so device executables and cabinets
		/// match ".EXE" and ".CAB" and are run on the device. Any other file is copied to a random
		/// temp name that keeps its extension and opened on the desktop.
		/// </summary>
		public override void DoubleClic(object sender, ListViewItem item)
		{
			try
			{
				TFIC ffi = (TFIC)item.Tag;
				if (Path.GetExtension(ffi.ext) == ".EXE" ||
					Path.GetExtension(ffi.ext) == ".CAB")
				{
					mobile.ExecuteProgram(ffi.path, null);
				}
				else
				{
					string f = Path.Combine(
					  CParam.TempFolderGet(),
					  Path.GetFileNameWithoutExtension(Path.GetRandomFileName()) + ffi.ext);
					if (mobile.CopyFileFromPDA(ffi.path, f, false))
					{
						CFileCopy FCopy = new CFileCopy(_param._mainFrm.Handle, _param);
						FCopy.Execute(f);
					}
					else
						FMessageBox.Show(mobile.ErrorDescription, _param.delayMessage);
				}
			}
			catch (Exception ex) { FMessageBox.Show(_param._trad.Get("ErrorUnknown") + " " + ex.Message, _param.delayMessage, MessageBoxIcon.Error); }
		}

		/// <summary>
		/// Goes to the parent folder. An empty parent becomes "\", and a null parent (already at
		/// the root) or an unchanged path leaves the list where it is.
		/// </summary>
		public override void Remonte(string path)
		{
			if (path.Length > 0)
			{
				string p = Path.GetDirectoryName(path);
				if (p != null)
				{
					if (p.Length == 0)
						p = "\\";
					if (!p.Equals(path))
						_clist.SetPath(p, true);
				}
			}
		}

		/// <summary>
		/// Previews only when the path still exists on the device, as file or folder.
		/// </summary>
		public override void Preview(TFIC fic)
		{
			if (fic.path.Length > 0)
				if (mobile.FileExist(fic.path) || mobile.DirectoryExist(fic.path))
					_apercu.ApercuFromMobile(fic, mobile);
		}

		public override void ShowProperties(string fic) { }

		/// <summary>
		/// Copies the selection into the temp folder, then opens each copy, found by its file name
		/// there, with the open-with dialog.
		/// </summary>
		public override void OpenWith(string fic)
		{
			ArrayList l = _clist.GetArrayListOfTagItemSel;
			FCopy.TCopyInfoSource source = new FCopy.TCopyInfoSource(_clist._type, false, l, null, null, mobile);
			FCopy.TCopyInfoDestination dest = new FCopy.TCopyInfoDestination(CFileList.TOnglet.Disque, CParam.TempFolderGet(), null, null);

			using (FCopy c = new FCopy(_param))
			{
				if (c.StartCopy(source, dest, true))
				{
					foreach (TFIC t in l)
					{
						string temp = Path.Combine(CParam.TempFolderGet(), Path.GetFileName(t.path));
						_copy.OuvrirAvec(temp);
					}
				}
			}
		}

		/// <summary>
		/// After copying to temp, each copy is renamed to a random name before the editor opens it.
		/// Only copies the editor accepted are tracked for spy_Changed, together with their device
		/// path and the current time.
		/// </summary>
		public override void Edit(string ficsel)
		{
			ArrayList l = _clist.GetArrayListOfTagItemSel;
			FCopy.TCopyInfoSource source = new FCopy.TCopyInfoSource(_clist._type, false, l, null, null, mobile);
			FCopy.TCopyInfoDestination dest = new FCopy.TCopyInfoDestination(CFileList.TOnglet.Disque, CParam.TempFolderGet(), null, null);

			using (FCopy c = new FCopy(_param))
			{
				if (c.StartCopy(source, dest, true))
				{
					foreach (TFIC t in l)
					{
						string temp = Path.Combine(CParam.TempFolderGet(), Path.GetFileName(t.path));
						string ntemp = Path.Combine(CParam.TempFolderGet(), Path.GetRandomFileName());
						File.Move(temp, ntemp);

						if (_copy.Editer(ntemp))
						{
							lEditSource.Add(ntemp);
							lEditFtp.Add(t.path);
							lEditLastTime.Add(System.DateTime.Now);
						}
					}
				}
			}
		}

		/// <summary>
		/// The argument only gates the call; the items copied to the desktop are the current list
		/// selection.
		/// </summary>
		public override void SendToDesktop(ArrayList lpath)
		{
			if (lpath.Count > 0)
			{
				string rep = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);

				lpath = _clist.GetArrayListOfTagItemSel;
				FCopy.TCopyInfoSource source = new FCopy.TCopyInfoSource(_clist._type, false, lpath, null, null, mobile);
				FCopy.TCopyInfoDestination dest = new FCopy.TCopyInfoDestination(CFileList.TOnglet.Disque, rep, null, null);
				FCopy c = new FCopy(_param);
				c.StartCopy(source, dest, false);
			}
		}

		/// <summary>
		/// Confirmation is asked only when something is selected; each selected folder is emptied
		/// on the device.
		/// </summary>
		public override void ViderDossier()
		{
			ArrayList l = _clist.GetArrayListOfItemSel(true);
			if (l.Count > 0 && MessageBox.Show(_param._trad.Get("mgConfirmClearFolder"), "", MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				foreach (string s in l)
					mobile.ClearDirectory(s);
			}
		}

		public override void Prompt(string path)
		{ }

		public override bool DirectoryExists(string path)
		{
			return mobile.DirectoryExist(path);
		}

		/// <summary>
		/// Picks a free name by suffixing a counter: if "New" exists, it tries "New (1)", then "New
		/// (2)", and so on. On success the folder is added to the list, selected and scrolled into
		/// view, and its path is returned; on failure "" is returned.
		/// </summary>
		public override string DirNew(string path, string nom)
		{
			string s = "";
			int k = 0;
			s = DravolixPocketPc.Combine(path, nom);
			while (mobile.DirectoryExist(s))
			{
				k++;
				s = DravolixPocketPc.Combine(path, nom + " (" + k.ToString() + ")");
			}
			if (mobile.CreateDirectory(s))
			{
				_lasCreated = s;
				DravolixPocketPc.TItemData i = mobile.GetItem(s);
				this.FileAdd(i, null, i.isFolder, false, false);

				ListViewItem lvi = _clist.FindByPath(i.pathName);
				if (lvi != null)
				{
					_clist.LvSelectNone();
					lvi.Selected = true;
					lvi.EnsureVisible();
				}
			}
			else
				s = "";

			return s;
		}

		/// <summary>
		/// The extension is split at the last dot only when that dot is not the first character, so
		/// "a.txt" becomes "a (1).txt" while ".profile" gets the counter after the whole name.
		/// CreateFile signals success with a value of zero or more; any exception also yields "".
		/// </summary>
		public override string FileNew(string path, string nom)
		{
			string s = "";
			string e = "";
			if (nom.LastIndexOf(".") > 0)
			{
				e = nom.Substring(nom.LastIndexOf("."));
				nom = nom.Substring(0, nom.LastIndexOf("."));
			}
			int k = 0;
			s = DravolixPocketPc.Combine(path, nom + e);
			while (mobile.FileExist(s))
			{
				k++;
				s = DravolixPocketPc.Combine(path, nom + " (" + k.ToString() + ")" + e);
			}

			try
			{
				if (mobile.CreateFile(s, false) >= 0)
				{
					_lasCreated = s;
					DravolixPocketPc.TItemData i = mobile.GetItem(s);
					this.FileAdd(i, null, i.isFolder, false, false);

					ListViewItem lvi = _clist.FindByPath(i.pathName);
					if (lvi != null)
					{
						_clist.LvSelectNone();
						lvi.Selected = true;
						lvi.EnsureVisible();
					}
				}
				else
					s = "";
			}
			catch { s = ""; }

			return s;
		}

		/// <summary>
		/// The shortcut is created beside the target, with the same base name and a .lnk extension.
		/// </summary>
		public override void ShortcutCreate(string fichier)
		{
			string p = DravolixPocketPc.Combine(Path.GetDirectoryName(fichier), Path.GetFileNameWithoutExtension(fichier) + ".lnk");
			mobile.CreateDeviceShortcut(p, fichier);
		}

		/// <summary>
		/// Works on the listview selection, not on lfic, and skips the ".." item. A successful
		/// delete nulls the item's Tag as a mark. The second loop removes marked items and restarts
		/// at 0 because removal shifts the selected indices. Returns true only if every delete
		/// succeeded, and also when the user declines.
		/// </summary>
		public override bool Supprime(ArrayList lfic, bool poubelle)
		{
			bool r = true, s = true;
			if (MessageBox.Show(_param._trad.Get("mgConfirmeDelete"), "", MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				for (int y = 0; y < _clist.Listview.SelectedCount; y++)
					if (_clist.Listview.selectedItems[y].Text != "..")
					{
						TFIC fic = (TFIC)_clist.Listview.selectedItems[y].Tag;
						if (fic.dossier)
						{
							s = mobile.DeleteDirectory(fic.path);
							if (s)
								_clist.Listview.selectedItems[y].Tag = null;
							else
								FMessageBox.Show(mobile.ErrorDescription, _param.delayMessage);
							r &= s;
						}
						else
						{
							s = mobile.DeleteFile(fic.path);
							if (s)
								_clist.Listview.selectedItems[y].Tag = null;
							else
								FMessageBox.Show(mobile.ErrorDescription, _param.delayMessage);
							r &= s;
						}
					}

				int i = 0;
				while (i < _clist.Listview.SelectedCount)
				{
					if (_clist.Listview.selectedItems[i].Tag == null)
					{
						_clist.Listview.selectedItems[i].Remove();
						i = 0;
					}
					else
						i++;
				}
			}
			return r;
		}

		/// <summary>
		/// Folder sizes are computed by FDirSize in its pocketPc mode and written into the listview
		/// columns.
		/// </summary>
		public override void DirLenght(ArrayList lpath)
		{
			FDirSize fds = new FDirSize(_param);
			fds.DirSize(lpath, _clist.Listview, FDirSize.TypeSystem.pocketPc, _lcol, _stat);
		}

		/// <summary>
		/// Each selected item is copied to temp, then its temp copy is passed to the base SendTo.
		/// </summary>
		public override void SendTo(string app, string nom)
		{
			ArrayList l = _clist.GetArrayListOfTagItemSel;
			if (l.Count > 0)
			{
				FCopy.TCopyInfoSource source = new FCopy.TCopyInfoSource(_clist._type, false, l, null, null, mobile);
				FCopy.TCopyInfoDestination dest = new FCopy.TCopyInfoDestination(CFileList.TOnglet.Disque, CParam.TempFolderGet(), null, null);

				using (FCopy c = new FCopy(_param))
				{
					if (c.StartCopy(source, dest, true))
					{
						foreach (TFIC t in l)
						{
							string temp = Path.Combine(CParam.TempFolderGet(), Path.GetFileName(t.path));
							base.SendTo(app, temp);
						}
					}
				}
			}
		}

		/// <summary>
		/// An existing file is treated as a program and receives the temp copies; an existing
		/// folder receives a direct copy; any other value does nothing.
		/// </summary>
		public override void EnvoyerVers(string app)
		{
			if (!string.IsNullOrEmpty(app))
			{
				if (File.Exists(app))
					SendTo(app, "");
				else
				{
					if (Directory.Exists(app))
					{
						ArrayList l = _clist.GetArrayListOfTagItemSel;
						FCopy.TCopyInfoSource source = new FCopy.TCopyInfoSource(_clist._type, false, l, null, null, mobile);
						FCopy.TCopyInfoDestination dest = new FCopy.TCopyInfoDestination(CFileList.TOnglet.Disque, app, null, null);
						FCopy c = new FCopy(_param);
						c.StartCopy(source, dest, false);
					}
				}
			}
		}

		/// <summary>
		/// Returns silently when MAPI logon fails. Temp copies of the selection are attached and
		/// sent in one message; logoff happens only after a successful copy.
		/// </summary>
		public override void EnvoyerVersMail()
		{
			Mapi Mapi = new Mapi();
			if (!Mapi.Logon(System.IntPtr.Zero))
			{
				return;
			}

			ArrayList l = _clist.GetArrayListOfTagItemSel;
			if (l.Count > 0)
			{
				FCopy.TCopyInfoSource source = new FCopy.TCopyInfoSource(_clist._type, false, l, null, null, mobile);
				FCopy.TCopyInfoDestination dest = new FCopy.TCopyInfoDestination(CFileList.TOnglet.Disque, CParam.TempFolderGet(), null, null);

				using (FCopy c = new FCopy(_param))
				{
					if (c.StartCopy(source, dest, true))
					{
						foreach (TFIC t in l)
						{
							string temp = Path.Combine(CParam.TempFolderGet(), Path.GetFileName(t.path));
							Mapi.Attach(temp);
						}

						Mapi.Send("", "", false);
						Mapi.Logoff();
					}
				}
			}
			Mapi = null;
		}

		/// <summary>
		/// Adds or refreshes one row under a lock on the listview. With a null item a new row is
		/// appended and its size added to the stats. With an existing item, the stats are adjusted
		/// by passing both the new and the previous size. Folder sizes come from the cache when
		/// enabled; a negative cache value means unknown, counts as 0 and sets isFolderWithoutSize.
		/// Rows failing the filter are drawn in filterColor.
		/// </summary>
		private long FileAdd(DravolixPocketPc.TItemData data, ListViewItem item, bool isFolder, bool shortView, bool filtered)
		{
			bool addItem = false;
			bool update = true;
			long ret = 0;
			long tailleStatExclu = 0;
			TFIC ffi = new TFIC();
			ffi.taille = 0;
			Color c = Color.Black;
			if (isFolder)
				c = _param.attribColor.aFolder;

			if (update)
			{
				Monitor.Enter(_clist.Listview);
				if (item == null)
				{
					item = new ListViewItem("");
					_clist.SubitemCreate(item);
					addItem = true;
				}
				else
				{
					addItem = false;
					ffi = (TFIC)item.Tag;
				}

				item.ForeColor = c;
				if (filtered)
					item.ForeColor = _param.filterColor;

				if (isFolder && _param.userFolderSizeCache)
				{
					tailleStatExclu = FMain.folderSizeCache.Get(data.pathName);
					if (tailleStatExclu < 0)
					{
						tailleStatExclu = 0;
						isFolderWithoutSize = true;
					}
				}
				else
					tailleStatExclu = data.size;
				item.SubItems[0].Text = data.name;

				if (update)
				{
					// Stored lower-case here; GetUpdateListViewItem replaces it with the
					// upper-case form.
					string ext = Path.GetExtension(data.pathName).ToLower();
					if (addItem)
						ffi = new TFIC();
					else
					{
						if (isFolder)
							_stat.StatDirAdd(tailleStatExclu, ffi.taille);
						else
							_stat.StatFicAdd(tailleStatExclu, ffi.taille);
					}

					ffi.dossier = isFolder;
					ffi.path = data.pathName;
					ffi.taille = tailleStatExclu;
					ffi.ext = ext;
					ffi.daccess = data.lastAccessDate;
					ffi.dmodif = data.modifDate;
					ffi.dcreat = data.creatDate;
					ffi.compresse = false;
					ffi.ftpobject = null;
					ffi.netressource = null;
					ffi.ftpParam = null;

					item.Tag = ffi;

					if (addItem)
					{
						_clist.Listview.Items.Insert(_clist.Listview.Items.Count, item);
						if (isFolder)
							_stat.StatDirAdd(tailleStatExclu);
						else
							_stat.StatFicAdd(tailleStatExclu);
					}

					GetUpdateListViewItem(data, item, null);
				}
				Monitor.Exit(_clist.Listview);
			}
			return ret;
		}

		/// <summary>
		/// Permet de créer l'item permettant de remonter
		/// </summary>
		/// <param name="path">Chemin du ".."</param>
		private void CreateUpItem(string path)
		{
			if (_param._showFolderUp)
			{
				// A parent that exists and differs from path gives a ".." row pointing at it. A
				// null parent, at the root, gives a ".." row tagged "**" with the computer icon.
				string s = Path.GetDirectoryName(path);
				if (s != null)
				{
					if (!s.Equals(path))
					{
						ListViewItem lvi = new ListViewItem("..");
						_clist.SubitemCreate(lvi);
						if (_param.LvIconeAff)
						{
							if (_clist.GetApercuMode())
								lvi.ImageIndex = _iconListLarge.GetIcon(Application.StartupPath, DravolixFileInfoIcon.IconSize.User, false, false, 0, 0, true);
							else
								lvi.ImageIndex = _iconListSmall.GetIcon(Application.StartupPath, DravolixFileInfoIcon.IconSize.Small, true);
						}

						TFIC ffi = new TFIC();
						ffi.dossier = true;
						ffi.ext = "";
						ffi.path = s;
						lvi.Tag = ffi;

						_clist.Listview.Items.Add(lvi);
					}
				}
				else
				{
					ListViewItem lvi = new ListViewItem("..");
					_clist.SubitemCreate(lvi);
					if (_param.LvIconeAff)
					{
						if (_clist.GetApercuMode())
							lvi.ImageIndex = _iconListLarge.GetIcon("**MYCOMPUTER**", DravolixFileInfoIcon.IconSize.User, false, false, 0, 0, true);
						else
							lvi.ImageIndex = _iconListSmall.GetIcon("**MYCOMPUTER**", DravolixFileInfoIcon.IconSize.Small, true);
					}

					TFIC ffi = new TFIC();
					ffi.dossier = true;
					ffi.ext = "";
					ffi.path = "**";
					lvi.Tag = ffi;

					_clist.Listview.Items.Add(lvi);
				}
			}
		}

		public void GetItemInDirectory(string path)
		{
			// The worker thread lands here; Invoke blocks it until the UI thread has filled the
			// list.
			if (_clist.Listview.InvokeRequired)
			{
				var d = new GetDirectoriesCallback(GetItemInDirectory);
				_clist.Listview.Invoke(d, new object[] { path });
			}
			else
			{
				try
				{
					this.isFolderWithoutSize = false;
					_clist.ClearListView();
					_clist.Listview.BeginUpdate();
					_clist.SortStop();

					CreateUpItem(path);

					// Folders are always added. A file matching the filter is added normally; a
					// non-matching file is still added, in filter colour, unless hideFilter is
					// set.
					foreach (var fs in mobile.GetItem(path, ""))
					{
						if (fs.isFolder)
							FileAdd(fs, null, fs.isFolder, false, false);
						else
						{
							bool filtered = _clist.TestFilter(fs.name);
							if (!this._param.hideFilter || filtered)
								FileAdd(fs, null, fs.isFolder, false, !filtered);
						}
					}
				}
				finally
				{
					// Sorting and redraw are restored in finally so a device error cannot leave
					// the list frozen.
					_clist.SortStart();
					_clist.Listview.EndUpdate();
				}
				_stat.TexteGet();

				// The total is cached only when every listed folder had a known size.
				if (!this.isFolderWithoutSize)
					FMain.folderSizeCache.Add(path, _stat.TailleComplete);

				_clist.RestoreSelection(path);
			}
		}

		private delegate void GetDirectoriesCallback(string path);

		/// <summary>
		/// Exceptions from listing are swallowed so EventSetPath is still raised for the requested
		/// path.
		/// </summary>
		private void worker_DoWork(object sender, DoWorkEventArgs e)
		{
			string path = e.Argument.ToString();
			try
			{
				GetItemInDirectory(path);
			}
			catch { }
			if (evntSetPath != null)
			{
				evntSetPath(path, false);
			}
		}

		private delegate void UpdateListViewItemCallback(int colonneIndex, string valeur, ListViewItem item);
		/// <summary>
		/// Marshals to the UI thread. Column index -1 means set the icon, with valeur as the icon
		/// key (120 by 120 in preview mode); any other index sets that subitem's text.
		/// </summary>
		private void UpdateListViewItem(int colonneIndex, string valeur, ListViewItem item)
		{
			if (_clist.Listview.InvokeRequired)
			{
				var d = new UpdateListViewItemCallback(UpdateListViewItem);
				_clist.Listview.Invoke(d, new object[] { colonneIndex, valeur, item });
			}
			else
			{
				if (colonneIndex == -1 && item != null)
				{
					if (_clist.GetApercuMode())
						item.ImageIndex = _iconListLarge.GetIcon(valeur, DravolixFileInfoIcon.IconSize.User, false, false, 120, 120, true);
					else
						item.ImageIndex = _iconListSmall.GetIcon(valeur, DravolixFileInfoIcon.IconSize.Small, false, false, 0, 0, true);
				}
				else
				{
					if (item != null && colonneIndex >= 0 && item.SubItems.Count >= colonneIndex)
					{
						try
						{
							item.SubItems[colonneIndex].Text = valeur;
						}
						catch { }
					}
				}
			}
		}

		/// <summary>
		/// Rebuilds the Tag and every column from device data. Column tags take the form
		/// "FIELD$options"; for "TAILLE$x", typefield is "TAILLE" and options is "x". Folder icons
		/// use Application.StartupPath as the key, and file icons use "*" plus the extension, such
		/// as "*.txt". Each column has its own try so one failing column does not stop the rest,
		/// and unknown fields are left untouched.
		/// </summary>
		private void GetUpdateListViewItem(DravolixPocketPc.TItemData data, ListViewItem item, DravolixFileInfo finfo)
		{
			TFIC ffi = (TFIC)item.Tag;
			double tailleStatInclus;
			if (ffi.dossier && _param.userFolderSizeCache)
			{
				tailleStatInclus = FMain.folderSizeCache.Get(data.pathName);
				if (tailleStatInclus < 0)
					tailleStatInclus = 0;
			}
			else
				tailleStatInclus = data.size;
			ffi.taille = tailleStatInclus;
			ffi.ext = Path.GetExtension(data.name).ToUpper();
			ffi.daccess = data.lastAccessDate;
			ffi.dmodif = data.modifDate;
			ffi.dcreat = data.creatDate;

			item.Tag = ffi;

			string ext = ffi.ext.ToLower();
			if (ext.Length > 0)
				item.BackColor = _param.ExtColorGetFromExt(ext);

			try
			{
				if (_param.LvIconeAff)
				{
					if (ffi.dossier)
						UpdateListViewItem(-1, Application.StartupPath, item);
					else
						UpdateListViewItem(-1, "*" + ext, item);
				}
			}
			catch { }

			for (int i = 0; i < _clist.Listview.Columns.Count; i++)
			{
				try
				{
					string typefield = _clist.Listview.Columns[i].Tag.ToString();
					string options = "";
					if (typefield.IndexOf("$") >= 0)
					{
						options = typefield.Substring(typefield.IndexOf("$") + 1);
						typefield = typefield.Substring(0, typefield.IndexOf("$"));
					}

					switch (typefield)
					{
						case "NAME":
							UpdateListViewItem(i, data.name, item);
							break;
						case "TAILLE":
							// A folder whose size is 0 (unknown or empty) shows a blank size
							// rather than zero.
							UpdateListViewItem(i, tailleStatInclus == 0 && ffi.dossier ? "" : CConversion.TailleFormat(tailleStatInclus, options), item);
							break;
						case "TYPE":
							string type = _contentType.GetMIMEType(ext);
							// Without a MIME type, the caption is built from the extension: ".txt"
							// gives the translated document label followed by "TXT".
							if (type.Length == 0 && ext.Length > 0)
							{
								string st;
								if (ffi.dossier)
									st = _param._trad.Get("mgDossier") + " " + ext.Substring(1).ToUpper();
								else
									st = _param._trad.Get("mgDocument") + " " + ext.Substring(1).ToUpper();
								type = st;
							}
							UpdateListViewItem(i, type, item);
							break;
						case "LASTACCESS":
							UpdateListViewItem(i, CConversion.GetDateRelative(data.lastAccessDate, options, _param), item);
							break;
						case "CREATEDATE":
							UpdateListViewItem(i, CConversion.GetDateRelative(data.creatDate, options, _param), item);
							break;
						case "MODIFDATE":
							UpdateListViewItem(i, CConversion.GetDateRelative(data.modifDate, options, _param), item);
							break;
					}
				}
				catch { }
			}
		}

		/// <summary>
		/// Waits for both workers while pumping messages. The worker's Invoke needs the UI thread,
		/// so a blocking wait on the UI thread would never end.
		/// </summary>
		public void Stop()
		{
			try
			{
				worker.CancelAsync();
				fileUpdateInfo.Clear();
				worker.CancelAsync();
				while (worker.IsBusy || workerAssistant.IsBusy) { Application.DoEvents(); };
			}
			catch { }
		}

		/// <summary>
		/// Searches the local disk using the name as a pattern. Exactly one match returns that
		/// entry's full path as stored on disk; otherwise the bare name is returned.
		/// </summary>
		public string CorrectDirectoryInfoName(DirectoryInfo fi)
		{
			string ret = "";
			string[] s = Directory.GetDirectories(fi.Parent.FullName, fi.Name);
			if (s.Length == 1)
			{
				ret = s[0];
			}
			else
				ret = fi.Name;
			return ret;
		}

		/// <summary>
		/// Same lookup as CorrectDirectoryInfoName, for a file within its directory.
		/// </summary>
		public string CorrectFileInfoName(FileInfo fi)
		{
			string ret = "";
			string[] s = Directory.GetFiles(fi.DirectoryName, fi.Name);
			if (s.Length == 1)
			{
				ret = s[0];
			}
			else
				ret = fi.Name;
			return ret;
		}

		/// <summary>
		/// Always false; this backend provides no sort of its own.
		/// </summary>
		public override bool Sort(int colonne, SortOrder sens)
		{
			return false;
		}

		//
		//----- spy ---------
		//
		private System.IO.FileSystemWatcher spy;
		/// <summary>
		/// Watches only the top level of the temp folder, for last-write changes, where Edit places
		/// its copies.
		/// </summary>
		public void SpyInit()
		{
			spy = new FileSystemWatcher(CParam.TempFolderGet());
			spy.EnableRaisingEvents = true;
			spy.IncludeSubdirectories = false;
			spy.NotifyFilter = NotifyFilters.LastWrite;
			spy.Changed += new FileSystemEventHandler(this.spy_Changed);
		}
		
		/// <summary>
		/// Turns off event raising on the given watcher.
		/// </summary>
		private void Fct_FileWatchStop(System.IO.FileSystemWatcher fileWatch)
		{
			fileWatch.EnableRaisingEvents = false;
		}
		
		/// <summary>
		/// Runs on the watcher's thread and reacts only to temp copies tracked by Edit. Events
		/// within 3 seconds of the last prompt are ignored, because one save can raise several
		/// Changed events. For example, an event 10 s after editing began prompts, and one 1 s
		/// later is dropped. On Yes the copy is written back to its device path.
		/// </summary>
		private void spy_Changed(object sender, FileSystemEventArgs e)
		{
			int i = lEditSource.IndexOf(e.FullPath);
			if (i >= 0)
			{
				string fps = lEditFtp[i].ToString();
				string fs = lEditSource[i].ToString();
				DateTime d = lEditLastTime[i];
				TimeSpan tp = DateTime.Now - d;
				if (tp.TotalSeconds > 3)
				{
					lEditLastTime[i] = DateTime.Now;
					if (MessageBox.Show("Le fichier " + Path.GetFileName(fps) + " a été modifié. Voulez-vous le chargé sur l'appareil mobile ?", "MyFinder", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						if (!mobile.CopyFileToPDA(fs, fps, false))
							FMessageBox.Show(mobile.ErrorDescription, _param.delayMessage);
					}
				}
			}
		}

		public void SpySet(string path)
		{ }
	}
}
