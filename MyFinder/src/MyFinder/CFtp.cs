using IxlaTra.Fichier;
using IxlaTra.Ftp;
using MyFinder.interfaces;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace MyFinder
{
	/// <summary>
	/// Backend of the FTP tabs, on the server of the tab's CParamFtp through DravolixFtp. Paths are
	/// full URLs ("ftp://serveur/dossier"). The listing is read on a background worker and the rows
	/// are added on the list view's thread. Copy, paste and the transfers between panes go through
	/// the base class and FCopy, with the tab's CParamFtp.
	/// </summary>
	public class CFtp : CFilesystem
	{
		private DelegateListviewUpdated evntListviewUpdated;
		public override event DelegateListviewUpdated ListviewUpdated
		{
			add { evntListviewUpdated += value; }
			remove { evntListviewUpdated -= value; }
		}

		private DelegateSetPath evntSetPath;
		public override event DelegateSetPath EventSetPath
		{
			add { evntSetPath += value; }
			remove { evntSetPath -= value; }
		}

		private CParamFtp _paramFtp;
		private DravolixFtp ftp;
		private BackgroundWorker worker = new BackgroundWorker();

		public DravolixFtp Ftp
		{
			get { return ftp; }
		}

		public CFtp(CContentType contentType, CStat stat,
		  DravolixFileInfoIcon iconListSmall, DravolixFileInfoIcon iconListLarge,
		  CListCol lcol, CParam param,
		  CFileCopy copy, CList clist, CApercuEx apercu, CParamFtp paramFtp)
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
			this._paramFtp = paramFtp;

			// An empty stored password is asked for, as FCopy does for each transfer.
			if (string.IsNullOrEmpty(paramFtp.motdepasse))
			{
				FInputDialog fi = new FInputDialog(param._trad.Get("password"), param._trad.Get("labFolderGroupFtp"), "");
				if (fi.ShowDialog() == DialogResult.OK)
					paramFtp.motdepassetemp = fi._text;
				fi.Dispose();
			}
			else
				paramFtp.motdepassetemp = paramFtp.motdepasse;
			this.ftp = new DravolixFtp(paramFtp.serveur, paramFtp.login, paramFtp.motdepassetemp, paramFtp.enableSSL, paramFtp.modePassif, true);
			this.worker.DoWork += new DoWorkEventHandler(this.worker_DoWork);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.worker != null)
			{
				// Stop waits for the worker, so it has to run before the worker is disposed. A
				// Dispose run meanwhile by Stop's DoEvents may have released it already.
				this.Stop();
				if (this.worker != null)
					this.worker.Dispose();
				this.worker = null;
			}
		}

		public override bool SetPath(string path)
		{
			try
			{
				Stop();
				worker.RunWorkerAsync(path);
				evntListviewUpdated(_clist.Listview);
			}
			catch { }
			return true;
		}

		/// <summary>
		/// The server is read on the worker thread; the rows are then built on the list view's
		/// thread through Invoke, which holds the worker until they are all in.
		/// </summary>
		private void worker_DoWork(object sender, DoWorkEventArgs e)
		{
			string path = e.Argument.ToString();
			bool ok = ftp.ftpGetList(path);
			try
			{
				GetItemInDirectory(path, ok);
			}
			catch { }
		}

		private delegate void GetDirectoriesCallback(string path, bool ok);

		public void GetItemInDirectory(string path, bool ok)
		{
			if (_clist.Listview.InvokeRequired)
			{
				_clist.Listview.Invoke(new GetDirectoriesCallback(GetItemInDirectory), new object[] { path, ok });
				return;
			}
			// A tab that changed type meanwhile is disposing this backend: its list takes no rows.
			if (_clist._type != CFileList.TOnglet.Ftp)
				return;
			try
			{
				_clist.ClearListView();
				_clist.Listview.BeginUpdate();
				_clist.SortStop();
				CreateUpItem(path);
				foreach (FtpFileInfo fi in ftp.GetListObject())
				{
					// Folders are never filtered. Files that fail the filter are skipped when
					// hideFilter is set, and otherwise shown in filterColor.
					bool filtered = fi.isFile && !_clist.TestFilter(fi.nom);
					if (!_param.hideFilter || !filtered)
						FileAdd(fi, filtered);
				}
			}
			finally
			{
				_clist.SortStart();
				_clist.Listview.EndUpdate();
			}
			_stat.TexteGet();
			_clist.RestoreSelection(path);
			if (!ok)
				FMessageBox.Show(ftp.GetError(), _param.delayMessage, MessageBoxIcon.Error);
			// Raised on the list view's thread once the listing is shown.
			if (evntSetPath != null)
				evntSetPath(path, false);
		}

		/// <summary>
		/// The ".." row leads to the parent folder, or to My Computer ("**") from the server's
		/// root.
		/// </summary>
		private void CreateUpItem(string path)
		{
			if (!_param._showFolderUp)
				return;
			ListViewItem lvi = new ListViewItem("..");
			_clist.SubitemCreate(lvi);
			if (_param.LvIconeAff)
				lvi.ImageIndex = _iconListSmall.GetIcon(Application.StartupPath, DravolixFileInfoIcon.IconSize.Small, true);
			TFIC ffi = new TFIC();
			ffi.dossier = true;
			ffi.upItem = true;
			ffi.path = GetParent(path);
			if (ffi.path.Length == 0)
				ffi.path = "**";
			lvi.Tag = ffi;
			_clist.Listview.Items.Add(lvi);
		}

		private void FileAdd(FtpFileInfo fi, bool filtered)
		{
			TFIC ffi = new TFIC();
			ffi.dossier = fi.isDir;
			ffi.path = fi.cheminComplet;
			ffi.taille = fi.Size;
			ffi.ext = fi.isDir ? "" : Path.GetExtension(fi.nom).ToUpper();
			ffi.dmodif = fi.dateModif;
			ffi.ftpobject = fi;
			ffi.ftpParam = _paramFtp;

			ListViewItem item = new ListViewItem(fi.nom);
			_clist.SubitemCreate(item);
			item.Tag = ffi;
			item.ForeColor = filtered ? _param.filterColor : (fi.isDir ? _param.attribColor.aFolder : Color.Black);
			string ext = ffi.ext.ToLower();
			if (ext.Length > 0)
				item.BackColor = _param.ExtColorGetFromExt(ext);
			if (_param.LvIconeAff)
				item.ImageIndex = _iconListSmall.GetIcon(fi.isDir ? Application.StartupPath : "*" + ext, DravolixFileInfoIcon.IconSize.Small, true);

			for (int i = 0; i < _clist.Listview.Columns.Count; i++)
			{
				try
				{
					// The column Tag has the form "FIELD$options".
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
							item.SubItems[i].Text = fi.nom;
							break;
						case "TAILLE":
							item.SubItems[i].Text = fi.isDir ? "" : CConversion.TailleFormat(fi.Size, options);
							break;
						case "TYPE":
							string type = _contentType.GetMIMEType(ext);
							if (type.Length == 0 && ext.Length > 0)
								type = _param._trad.Get("mgDocument") + " " + ext.Substring(1).ToUpper();
							item.SubItems[i].Text = type;
							break;
						case "MODIFDATE":
							item.SubItems[i].Text = CConversion.GetDateRelative(fi.dateModif, options, _param);
							break;
						case "ATTRIBS":
							item.SubItems[i].Text = fi.attributs;
							break;
					}
				}
				catch { }
			}
			_clist.Listview.Items.Add(item);
			if (fi.isDir)
				_stat.StatDirAdd(0);
			else
				_stat.StatFicAdd(fi.Size);
		}

		public void Stop()
		{
			// A request to the server cannot be cut short, so this waits for it to end. DoEvents
			// may run a Dispose that sets worker to null meanwhile.
			while (worker != null && worker.IsBusy)
				Application.DoEvents();
		}

		public override bool Sort(int colonne, SortOrder sens)
		{
			return false;
		}

		/// <summary>
		/// Parent folder URL, or "" at the server's root.
		/// </summary>
		public override string GetParent(string path)
		{
			string url = DravolixFtp.AddSlashes(ftp.BuildUrl(path));
			return url == ftp.AbsoluteUri() ? "" : ftp.DirectoryParent(url, true);
		}

		public override string Combine(string path, string path2)
		{
			return DravolixFtp.Combine(path, path2);
		}

		public override string GetRootPath()
		{
			return ftp.AbsoluteUri();
		}

		public override bool DirectoryExists(string path)
		{
			return ftp.ftpDirectoryExists(path);
		}

		/// <summary>
		/// The tab shows the folder's name, or the connection's name at the server's root.
		/// </summary>
		public override string SetOngletName(string libelle)
		{
			string ret = DravolixFtp.GetFileName(libelle.TrimEnd('/'));
			if (GetParent(libelle).Length == 0)
				ret = _paramFtp.nom;
			if (ret.Length > _param.ongletTexteLongueurMax)
				ret = ret.Substring(0, _param.ongletTexteLongueurMax);
			return ret;
		}

		/// <summary>
		/// newPath is the bare new name; the server renames within the item's folder.
		/// </summary>
		public override bool Rename(string oldPath, string newPath)
		{
			bool ret = ftp.ftpRename(oldPath, newPath);
			if (ret)
				_clist.RefreshList();
			else
				FMessageBox.Show(ftp.GetError(), _param.delayMessage, MessageBoxIcon.Error);
			return ret;
		}

		/// <summary>
		/// Deletes the entries of lfic on the server, folders with their content, after
		/// confirmation.
		/// </summary>
		public override bool Supprime(ArrayList lfic, bool poubelle)
		{
			bool r = true;
			if (lfic.Count > 0 && MessageBox.Show(_param._trad.Get("mgConfirmeDelete"), "", MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				foreach (string s in lfic)
					r &= ftp.IsDirectory(s) ? ftp.ftpDeleteDirFile(s) : ftp.ftpDeleteFile(s);
				if (!r)
					FMessageBox.Show(ftp.GetError(), _param.delayMessage, MessageBoxIcon.Error);
				_clist.RefreshList();
			}
			return r;
		}

		/// <summary>
		/// Creates the folder nom in path, "nom (1)", "nom (2)"... when it exists. Returns "" on
		/// failure.
		/// </summary>
		public override string DirNew(string path, string nom)
		{
			string s = DravolixFtp.Combine(path, nom);
			int k = 0;
			while (ftp.ftpDirectoryExists(s))
			{
				k++;
				s = DravolixFtp.Combine(path, nom + " (" + k.ToString() + ")");
			}
			if (ftp.ftpCreateDir(s))
			{
				_lasCreated = s;
				_clist.RefreshList();
			}
			else
			{
				FMessageBox.Show(ftp.GetError(), _param.delayMessage, MessageBoxIcon.Error);
				s = "";
			}
			return s;
		}

		/// <summary>
		/// Empties the selected folders on the server, keeping their subfolders, after
		/// confirmation.
		/// </summary>
		public override void ViderDossier()
		{
			ArrayList l = _clist.GetArrayListOfFolderSel();
			if (l.Count > 0 && MessageBox.Show(_param._trad.Get("mgConfirmClearFolder"), "", MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				foreach (string s in l)
					ftp.ftpClearDir(s);
				_clist.RefreshList();
			}
		}

		/// <summary>
		/// A file is downloaded to the temp folder and opened from there.
		/// </summary>
		public override void DoubleClic(object sender, ListViewItem item)
		{
			TFIC ffi = (TFIC)item.Tag;
			string f = Path.Combine(CParam.TempFolderGet(), ffi.ftpobject.nom);
			if (ftp.ftpDownload(ffi.path, f, false))
				_copy.Execute(f);
			else
				FMessageBox.Show(ftp.GetError(), _param.delayMessage, MessageBoxIcon.Error);
		}
	}
}
