// Stand-in for "Microsoft Shell Controls and Automation" (COM library Shell32): the shell
// namespace objects the program reads file details from. Works over the real file system:
// the detail columns follow IxlaTra.Fichier.DravolixFileInfo.InfoFic (0 Nom ... 26 Dimensions);
// columns 0 to 8 come from the file system, the media columns from the file's tags (TagLibSharp).
// GetDetailsOf with an item that is not a FolderItem (null, or the Folder) gives the column title.
using System;
using System.Collections;
using System.IO;

namespace Shell32
{
	/// <summary>
	/// The special folders the program asks for: ssfDRIVES is the computer, whose items are the drive roots.
	/// </summary>
	public enum ShellSpecialFolderConstants { ssfDRIVES = 17 }

	public interface Shell
	{
		Folder NameSpace(object dir);
	}

	public interface Folder
	{
		FolderItem ParseName(string name);
		string GetDetailsOf(object item, int col);
		FolderItems Items();
	}

	public interface FolderItems : IEnumerable
	{
	}

	public interface FolderItem
	{
		string Path { get; }
		string Name { get; }
		int Size { get; }
		object Parent { get; }
	}

	public class ShellClass : Shell
	{
		/// <summary>
		/// Null when the folder does not exist.
		/// </summary>
		public Folder NameSpace(object dir)
		{
			if (dir is int && (int)dir == (int)ShellSpecialFolderConstants.ssfDRIVES)
				return new Dossier("");
			string chemin = Convert.ToString(dir);
			if (chemin.Length == 0 || !Directory.Exists(chemin))
				return null;
			return new Dossier(chemin);
		}
	}

	class Dossier : Folder
	{
		static readonly string[] titres = {
			"Nom", "Taille", "Type", "Modifié le", "Créé le", "Dernier accès", "Attributs", "Statut", "Propriétaire",
			"Auteur", "Titre", "Objet", "Catégorie", "Pages", "Commentaires", "Copyright",
			"Artiste", "Titre de l'album", "Année", "N° de piste", "Genre", "Durée", "Débit binaire", "Protégé",
			"Modèle de l'appareil photo", "Date de prise de vue", "Dimensions" };

		internal readonly string chemin;

		public Dossier(string chemin)
		{
			this.chemin = chemin;
		}

		/// <summary>
		/// Null when no file or folder of that name is there.
		/// </summary>
		public FolderItem ParseName(string name)
		{
			string fic = System.IO.Path.Combine(chemin, name);
			FileSystemInfo info = Directory.Exists(fic) ? (FileSystemInfo)new DirectoryInfo(fic) : new FileInfo(fic);
			if (!info.Exists)
				return null;
			return new Element(this, info);
		}

		public FolderItems Items()
		{
			return new Elements(this);
		}

		public string GetDetailsOf(object item, int col)
		{
			Element e = item as Element;
			if (e == null)
				return (col >= 0 && col < titres.Length) ? titres[col] : "";
			return e.Detail(col);
		}
	}

	class Elements : FolderItems
	{
		private Dossier dossier;

		public Elements(Dossier dossier)
		{
			this.dossier = dossier;
		}

		public IEnumerator GetEnumerator()
		{
			ArrayList liste = new ArrayList();
			foreach (FileSystemInfo info in new DirectoryInfo(dossier.chemin).GetFileSystemInfos())
				liste.Add(new Element(dossier, info));
			return liste.GetEnumerator();
		}
	}

	class Element : FolderItem
	{
		private Dossier dossier;
		private FileSystemInfo info;
		private TagLib.File media;
		private bool mediaLu;

		public Element(Dossier dossier, FileSystemInfo info)
		{
			this.dossier = dossier;
			this.info = info;
		}

		public string Path { get { return info.FullName; } }
		public string Name { get { return info.Name; } }
		public int Size { get { FileInfo f = info as FileInfo; return f == null ? 0 : (int)f.Length; } }
		public object Parent { get { return dossier; } }

		internal string Detail(int col)
		{
			FileInfo f = info as FileInfo;
			switch (col)
			{
				case 0: return info.Name;
				case 1: return f == null ? "" : Math.Ceiling(f.Length / 1024.0).ToString("N0") + " Ko";
				case 2: return f == null ? "Dossier de fichiers" : (f.Extension.Length > 1 ? "Fichier " + f.Extension.Substring(1).ToUpper() : "Fichier");
				case 3: return info.LastWriteTime.ToString("g");
				case 4: return info.CreationTime.ToString("g");
				case 5: return info.LastAccessTime.ToString("g");
				case 6: return Attributs();
				case 7:
				case 8: return "";
			}

			// Columns 9 and above come from the tags of music, video and picture files.
			TagLib.File m = Media();
			if (m == null)
				return "";
			TagLib.Tag tag = m.Tag;
			switch (col)
			{
				case 9:
				case 16: return tag.JoinedPerformers ?? "";
				case 10: return tag.Title ?? "";
				case 14: return tag.Comment ?? "";
				case 15: return tag.Copyright ?? "";
				case 17: return tag.Album ?? "";
				case 18: return tag.Year > 0 ? tag.Year.ToString() : "";
				case 19: return tag.Track > 0 ? tag.Track.ToString() : "";
				case 20: return tag.JoinedGenres ?? "";
				case 21:
					TimeSpan d = m.Properties == null ? TimeSpan.Zero : m.Properties.Duration;
					return d > TimeSpan.Zero ? string.Format("{0}:{1:00}:{2:00}", (int)d.TotalHours, d.Minutes, d.Seconds) : "";
				case 22: return (m.Properties != null && m.Properties.AudioBitrate > 0) ? m.Properties.AudioBitrate + " Kbits/s" : "";
				case 24:
					TagLib.Image.ImageTag photo = tag as TagLib.Image.ImageTag;
					return photo == null ? "" : (photo.Model ?? "");
				case 25:
					TagLib.Image.ImageTag prise = tag as TagLib.Image.ImageTag;
					return (prise == null || prise.DateTime == null) ? "" : prise.DateTime.Value.ToString("g");
				case 26: return (m.Properties != null && m.Properties.PhotoWidth > 0) ? m.Properties.PhotoWidth + " x " + m.Properties.PhotoHeight : "";
			}
			return "";
		}

		private string Attributs()
		{
			string s = "";
			FileAttributes a = info.Attributes;
			if ((a & FileAttributes.ReadOnly) != 0) s += "R";
			if ((a & FileAttributes.Hidden) != 0) s += "H";
			if ((a & FileAttributes.System) != 0) s += "S";
			if ((a & FileAttributes.Archive) != 0) s += "A";
			if ((a & FileAttributes.Compressed) != 0) s += "C";
			if ((a & FileAttributes.Encrypted) != 0) s += "E";
			return s;
		}

		/// <summary>
		/// The file's tags, read once; null for folders and for files TagLib does not know.
		/// </summary>
		private TagLib.File Media()
		{
			if (!mediaLu)
			{
				mediaLu = true;
				try
				{
					if (info is FileInfo)
						media = TagLib.File.Create(info.FullName);
				}
				catch
				{
					media = null;
				}
			}
			return media;
		}
	}
}
