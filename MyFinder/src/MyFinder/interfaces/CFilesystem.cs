using System;
using System.Collections;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

using IxlaTra.Fichier;
using Win32Mapi;

namespace MyFinder.interfaces
{
	/// <summary>
	/// Base de tous les types d'onglet (disque, ftp, zip, poste de travail...).
	/// Les membres virtuels font le travail pour des fichiers locaux (disque) ; les dérivées
	/// les remplacent pour leur propre système de fichiers.
	/// </summary>
	public abstract class CFilesystem : IDisposable
	{
		public abstract event DelegateListviewUpdated ListviewUpdated;
		public abstract event DelegateSetPath EventSetPath;
		public event DelegateAction EventDoAction;

		protected CList _clist;
		protected CParam _param;
		protected DravolixFileInfoIcon _iconListSmall;
		protected DravolixFileInfoIcon _iconListLarge;
		public CStat _stat;
		protected ArrayList _histoPath;
		protected CContentType _contentType;
		protected CListCol _lcol;
		public CApercuEx _apercu;
		protected CFileCopy _copy;
		// archive ouverte, null sauf pour un onglet zip
		public DravolixZip fpczip;
		// mis à true par Echap pour arrêter un traitement en cours
		public bool userStop;
		// dernier dossier ou fichier créé par DirNew / FileNew
		protected string _lasCreated;

		public abstract bool SetPath(string path);
		/// <summary>
		/// false : CList trie avec le comparateur générique
		/// </summary>
		public abstract bool Sort(int colonne, SortOrder sens);

		public virtual void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
		}

		/// <summary>
		/// L'utilisateur a choisi une action que CList ne traite pas. Elle est exécutée ici par les
		/// membres virtuels ; une action inconnue est ignorée et jamais renvoyée vers le haut
		/// (CList -> CFileList -> fenêtre principale, qui la redonnerait ici).
		/// </summary>
		public virtual void DoAction(ActionMenu action)
		{
			switch (action)
			{
				case ActionMenu.Copier:
					Copy(null, false);
					break;
				case ActionMenu.Couper:
					Copy(null, true);
					break;
				case ActionMenu.Coller:
					Paste(_clist.GetPathActu(), _param.copySource.modeDeplacement);
					break;
				case ActionMenu.Supprimer:
					Supprime(_clist.GetArrayListOfItemSel(true), false);
					break;
				case ActionMenu.Poubelle:
					Supprime(_clist.GetArrayListOfItemSel(true), true);
					break;
				case ActionMenu.Propriétés:
					ShowProperties(_clist.GetPathOfFirstElementSel());
					break;
				case ActionMenu.OuvrirAvec:
					OpenWith(_clist.GetPathOfFirstElementSel());
					break;
				case ActionMenu.Editer:
					Edit(_clist.GetPathOfFirstElementSel());
					break;
				case ActionMenu.EnvoyerVersBureau:
					SendToDesktop(_clist.GetArrayListOfItemSel(true));
					break;
				case ActionMenu.EnvoyerVersMail:
					EnvoyerVersMail();
					break;
				case ActionMenu.ViderDossier:
					ViderDossier();
					break;
				case ActionMenu.Prompt:
					Prompt(_clist.GetPathActu());
					break;
				case ActionMenu.NouveauDossier:
					DirNew(_clist.GetPathActu(), _param._trad.Get("mgDossier"));
					break;
				case ActionMenu.NouveauFichier:
					FileNew(_clist.GetPathActu(), _param._trad.Get("mgDocument") + ".txt");
					break;
				case ActionMenu.Raccourcis:
					foreach (string s in _clist.GetArrayListOfItemSel(true))
						ShortcutCreate(s);
					break;
				case ActionMenu.CalculerTailleDossier:
					DirLenght(_clist.GetArrayListOfFolderSel());
					break;
				case ActionMenu.AllerDossierParent:
					Remonte(_clist.GetPathActu());
					break;
				case ActionMenu.Actualiser:
					_clist.RefreshList();
					break;
				case ActionMenu.Ouvrir:
					_clist.lv_DoubleClick(_clist.Listview, null);
					break;
				case ActionMenu.ToutSelectionner:
					_clist.LvSelectAll();
					break;
				case ActionMenu.SelectionInverse:
					_clist.LvSelectInvert();
					break;
			}
		}

		/// <summary>
		/// Les onglets de fichiers locaux (disque, à plat, recherche, panier...) copient comme le disque.
		/// </summary>
		private CFileList.TOnglet TypeCopie()
		{
			if ((_clist._type & (CFileList.TOnglet.Ftp | CFileList.TOnglet.Zip)) != 0)
				return _clist._type;
			return CFileList.TOnglet.Disque;
		}

		/// <summary>
		/// Mémorise la sélection (lfic null) ou lfic dans _param pour Paste. Des fichiers locaux
		/// vont aussi dans le presse-papier du système.
		/// </summary>
		public virtual void Copy(ArrayList lfic, bool deplacement)
		{
			if (lfic == null)
				lfic = _clist.GetArrayListOfTagItemSel;
			_param.copySource = new FCopy.TCopyInfoSource(TypeCopie(), deplacement, lfic, fpczip, _clist.Ftp);
			try
			{
				Clipboard.Clear();
				if (_param.copySource.typeObject == CFileList.TOnglet.Disque)
				{
					StringCollection sc = new StringCollection();
					foreach (TFIC t in lfic)
						sc.Add(t.path);
					Clipboard.SetFileDropList(sc);
				}
			}
			catch { }
		}

		/// <summary>
		/// Colle dans path ce que Copy a mémorisé ; si rien n'a été copié ici, les fichiers du
		/// presse-papier (copiés depuis l'explorateur).
		/// </summary>
		public virtual void Paste(string path, bool move)
		{
			FCopy.TCopyInfoSource source = _param.copySource;
			try
			{
				if (source.lContenu == null && Clipboard.ContainsFileDropList())
				{
					ArrayList l = new ArrayList();
					foreach (string f in Clipboard.GetFileDropList())
						l.Add(new TFIC(new FileInfo(f)));
					source = new FCopy.TCopyInfoSource(CFileList.TOnglet.Disque, move, l, null, null);
				}
			}
			catch { }
			if (source.lContenu == null)
				return;
			source.modeDeplacement = move;
			_param.copyDestination = new FCopy.TCopyInfoDestination(TypeCopie(), path, fpczip, _clist.Ftp);
			FCopy c = new FCopy(_param);
			c.StartCopy(source, _param.copyDestination);
		}

		/// <summary>
		/// newPath n'est que le nouveau nom, placé dans le dossier de l'ancien.
		/// </summary>
		public virtual bool Rename(string oldPath, string newPath)
		{
			newPath = Path.Combine(Path.GetDirectoryName(oldPath), newPath);
			if (CFileCopy.Rename(oldPath, newPath) != 0 || !(File.Exists(newPath) || Directory.Exists(newPath)))
				return false;
			// Une liste virtuelle est mise à jour par la surveillance du dossier
			if (!_clist.Listview.VirtualMode)
			{
				ListViewItem lvi = _clist.FindByPath(oldPath);
				if (lvi != null)
				{
					((TFIC)lvi.Tag).ItemPath = newPath;
					lvi.Text = Path.GetFileName(newPath);
				}
			}
			return true;
		}

		/// <summary>
		/// Supprime les chemins de lfic (à la corbeille si poubelle). Rend false si l'un d'eux existe
		/// encore.
		/// </summary>
		public virtual bool Supprime(ArrayList lfic, bool poubelle)
		{
			if (lfic.Count == 0)
				return false;
			_copy.Supprime(string.Join("\0", (string[])lfic.ToArray(typeof(string))), poubelle);
			bool r = true;
			foreach (string f in lfic)
			{
				if (File.Exists(f) || Directory.Exists(f))
					r = false;
				else if (!_clist.Listview.VirtualMode)
				{
					ListViewItem lvi = _clist.FindByPath(f);
					if (lvi != null)
						RemoveItem(lvi);
				}
			}
			return r;
		}

		/// <summary>
		/// Retire une ligne de la vue (rien n'est touché sur le disque). Une liste virtuelle ne
		/// peut pas retirer de ligne ici.
		/// </summary>
		public virtual void RemoveItem(ListViewItem item)
		{
			if (_clist.Listview.VirtualMode)
				return;
			TFIC t = item.Tag as TFIC;
			if (t != null)
			{
				if (t.dossier)
					_stat.StatDirDel(t.taille);
				else
					_stat.StatFicDel(t.taille);
			}
			item.Remove();
		}

		/// <summary>
		/// Nom de l'onglet : le nom du dossier, plus " (C)" si showDriveTab et pas à la racine.
		/// </summary>
		public virtual string SetOngletName(string libelle)
		{
			string nom = libelle;
			try
			{
				DirectoryInfo info = new DirectoryInfo(libelle);
				nom = info.Name;
				if (nom.Length > _param.ongletTexteLongueurMax)
					nom = nom.Substring(0, _param.ongletTexteLongueurMax);
				if (_param.showDriveTab && info.Name != info.Root.Name && info.Root.Name.Length >= 1)
					nom = nom + " (" + info.Root.Name.Substring(0, 1).ToUpper() + ")";
			}
			catch { }
			return nom;
		}

		/// <summary>
		/// Retourne le lecteur auquel appartient le répertoire courant
		/// </summary>
		public virtual string GetRootPath()
		{
			return Path.GetPathRoot(_clist.GetPathActu());
		}

		public virtual string GetParent(string path)
		{
			return Path.GetDirectoryName(path);
		}

		public virtual string Combine(string path, string path2)
		{
			return Path.Combine(path, path2);
		}

		/// <summary>
		/// Va au dossier parent ; depuis la racine, au poste de travail ("**").
		/// </summary>
		public virtual void Remonte(string path)
		{
			string p = GetParent(path);
			if (string.IsNullOrEmpty(p) || p.Equals(path))
				p = "**";
			if (!p.Equals(path))
				_clist.SetPath(p, true);
		}

		/// <summary>
		/// Colonnes de la liste selon la configuration (_lcol).
		/// </summary>
		public virtual bool ColumnInit(string typefs)
		{
			_lcol.ListViewColSet(_clist.Listview);
			return true;
		}

		public virtual void ColumnSaveToParam(string typefs)
		{
		}

		public virtual void ShowPopupColumn(int colonneIndex, Point position)
		{
		}

		/// <summary>
		/// Menu de la dérivée s'il y en a un, sinon, pour des fichiers locaux, le menu contextuel
		/// du shell sur la sélection (ou le dossier courant).
		/// </summary>
		public virtual void ShowPopup(object sender, Point pos)
		{
			ContextMenuStrip menu = PopupDisqueBuild();
			if (menu != null)
			{
				menu.Show(_clist.Listview, pos);
				return;
			}
			if ((_clist._type & CFileList.TOnglet.FileSystem) == 0)
				return;
			ArrayList l = _clist.GetArrayListOfItemSel(true);
			if (l.Count == 0)
				l.Add(_clist.GetPathActu());
			try
			{
				DravolixFileContextMenu.ShowContextMenu(_param.mainFormHandle, (string[])l.ToArray(typeof(string)), _clist.Listview.PointToScreen(pos), ref FMain.icontextMenu);
			}
			catch { }
		}

		public virtual ContextMenuStrip PopupDisqueBuild()
		{
			return null;
		}

		public virtual void KeyDown(object sender, KeyEventArgs e)
		{
		}

		/// <summary>
		/// Ouvre le fichier avec son programme ; une archive zip s'ouvre dans l'onglet, comme un dossier.
		/// </summary>
		public virtual void DoubleClic(object sender, ListViewItem item)
		{
			TFIC fic = (TFIC)item.Tag;
			if (fic.ext.Equals(".ZIP") && File.Exists(fic.path))
			{
				// SetListType libère cet objet : on ne passe plus que par la liste
				CList l = _clist;
				l.SetListType(CFileList.TOnglet.Zip, null);
				((CZip)l._clist).SetZipFile(fic.path);
				l.SetPath(fic.path, true);
			}
			else
				_copy.Execute(fic.path);
		}

		public virtual void Preview(TFIC fic)
		{
			if (fic.path.Length > 0)
				_apercu.Apercu(fic);
		}

		public virtual void ShowProperties(string fic)
		{
			_copy.Proprietes(fic);
		}

		public virtual void OpenWith(string fic)
		{
			_copy.OuvrirAvec(fic);
		}

		public virtual void Edit(string ficsel)
		{
			_copy.Editer(ficsel);
		}

		/// <summary>
		/// Un raccourci de chaque élément sur le bureau.
		/// </summary>
		public virtual void SendToDesktop(ArrayList lpath)
		{
			// Le bureau peut manquer : son chemin sans vérification (.NET rendrait ""), puis le dossier
			string rep = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory, Environment.SpecialFolderOption.DoNotVerify);
			Directory.CreateDirectory(rep);
			foreach (string s in lpath)
				_copy.Raccourci(s, rep);
		}

		/// <summary>
		/// Vide les dossiers sélectionnés, après confirmation.
		/// </summary>
		public virtual void ViderDossier()
		{
			ArrayList l = _clist.GetArrayListOfFolderSel();
			if (l.Count > 0 && MessageBox.Show(_param._trad.Get("mgConfirmClearFolder"), "", MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				foreach (string s in l)
				{
					string[] contenu = Directory.GetFileSystemEntries(s);
					if (contenu.Length > 0)
						_copy.Supprime(string.Join("\0", contenu));
				}
			}
		}

		/// <summary>
		/// Invite de commandes dans le dossier path.
		/// </summary>
		public virtual void Prompt(string path)
		{
			try
			{
				ProcessStartInfo si = new ProcessStartInfo(Environment.GetEnvironmentVariable("ComSpec") ?? "cmd.exe");
				si.WorkingDirectory = path;
				Process.Start(si);
			}
			catch (Exception ex) { FMessageBox.Show(_param._trad.Get("ErrorUnknown") + " " + ex.Message, _param.delayMessage, MessageBoxIcon.Error); }
		}

		public virtual bool DirectoryExists(string path)
		{
			return Directory.Exists(path);
		}

		/// <summary>
		/// Crée le dossier nom dans path, "nom (1)", "nom (2)"... s'il existe. Rend "" en cas d'échec.
		/// </summary>
		public virtual string DirNew(string path, string nom)
		{
			string s = Combine(path, nom);
			int k = 0;
			while (DirectoryExists(s) || File.Exists(s))
			{
				k++;
				s = Combine(path, nom + " (" + k.ToString() + ")");
			}
			try
			{
				Directory.CreateDirectory(s);
				_lasCreated = s;
			}
			catch (Exception ex)
			{
				FMessageBox.Show(_param._trad.Get("ErrorUnknown") + " " + ex.Message, _param.delayMessage, MessageBoxIcon.Error);
				s = "";
			}
			return s;
		}

		/// <summary>
		/// Crée un fichier vide, "a (1).txt"... s'il existe. Rend "" en cas d'échec.
		/// </summary>
		public virtual string FileNew(string path, string nom)
		{
			string e = Path.GetExtension(nom);
			nom = Path.GetFileNameWithoutExtension(nom);
			string s = Combine(path, nom + e);
			int k = 0;
			while (File.Exists(s) || DirectoryExists(s))
			{
				k++;
				s = Combine(path, nom + " (" + k.ToString() + ")" + e);
			}
			try
			{
				File.Create(s).Close();
				_lasCreated = s;
			}
			catch (Exception ex)
			{
				FMessageBox.Show(_param._trad.Get("ErrorUnknown") + " " + ex.Message, _param.delayMessage, MessageBoxIcon.Error);
				s = "";
			}
			return s;
		}

		public virtual void ShortcutCreate(string fichier)
		{
			_copy.Raccourci(fichier);
		}

		public virtual void DirLenght(ArrayList lpath)
		{
			FDirSize fds = new FDirSize(_param);
			fds.DirSize(lpath, _clist.Listview, FDirSize.TypeSystem.windows, _lcol, _stat);
		}

		/// <summary>
		/// Lance l'application app avec le fichier nom.
		/// </summary>
		public virtual void SendTo(string app, string nom)
		{
			_copy.Execute(app, "\"" + nom + "\"");
		}

		/// <summary>
		/// app est un programme (chaque élément lui est passé) ou un dossier (la sélection y est copiée).
		/// </summary>
		public virtual void EnvoyerVers(string app)
		{
			if (string.IsNullOrEmpty(app))
				return;
			if (File.Exists(app))
			{
				foreach (string s in _clist.GetArrayListOfItemSel(true))
					SendTo(app, s);
			}
			else if (Directory.Exists(app))
			{
				FCopy c = new FCopy(_param);
				c.StartCopy(new FCopy.TCopyInfoSource(TypeCopie(), false, _clist.GetArrayListOfTagItemSel, fpczip, _clist.Ftp),
					new FCopy.TCopyInfoDestination(CFileList.TOnglet.Disque, app, null, null));
			}
		}

		/// <summary>
		/// Un mail avec les fichiers sélectionnés en pièces jointes.
		/// </summary>
		public virtual void EnvoyerVersMail()
		{
			ArrayList l = _clist.GetArrayListOfItemSel(false);
			Mapi mapi = new Mapi();
			if (l.Count == 0 || !mapi.Logon(IntPtr.Zero))
				return;
			foreach (string s in l)
				mapi.Attach(s);
			mapi.Send("", "", false);
			mapi.Logoff();
		}

		/// <summary>
		/// Date lue dans un texte (DateTime.ToString ou détail du shell, qui peut contenir des
		/// marques de direction) ; DateTime.MinValue si vide ou illisible.
		/// </summary>
		public static DateTime ConvertStringToDateTime(string s)
		{
			DateTime d;
			if (s == null)
				return DateTime.MinValue;
			s = s.Replace("\u200E", "").Replace("\u200F", "").Replace("\u202A", "").Replace("\u202B", "").Replace("\u202C", "").Trim();
			if (DateTime.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.None, out d))
				return d;
			return DateTime.MinValue;
		}
	}
}
