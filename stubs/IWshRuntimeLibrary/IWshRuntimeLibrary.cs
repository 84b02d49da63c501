// Stand-in for "Windows Script Host Object Model" (COM library IWshRuntimeLibrary): creates and
// reads shortcut files. Save writes a Shell Link (.lnk) file: the header, then the description,
// the target as relative path and the icon location as Unicode strings. Reading takes the target
// from the link info (local base path) when there is one, else from the relative path.
using System;
using System.IO;
using System.Text;

namespace IWshRuntimeLibrary
{
	public interface IWshShortcut
	{
		string TargetPath { get; set; }
		string Description { get; set; }
		string IconLocation { get; set; }
		void Save();
	}

	public class WshShellClass
	{
		/// <summary>
		/// An existing shortcut file is loaded; otherwise the shortcut is empty until Save.
		/// </summary>
		public object CreateShortcut(string PathLink)
		{
			Raccourci r = new Raccourci(PathLink);
			if (File.Exists(PathLink))
				r.Lire();
			return r;
		}
	}

	class Raccourci : IWshShortcut
	{
		const int HasLinkTargetIDList = 0x1, HasLinkInfo = 0x2, HasName = 0x4, HasRelativePath = 0x8,
			HasWorkingDir = 0x10, HasArguments = 0x20, HasIconLocation = 0x40, IsUnicode = 0x80;
		static readonly Guid clsid = new Guid("00021401-0000-0000-C000-000000000046");

		private string fichier;

		public Raccourci(string fichier)
		{
			this.fichier = fichier;
			TargetPath = "";
			Description = "";
			IconLocation = "";
		}

		public string TargetPath { get; set; }
		public string Description { get; set; }
		public string IconLocation { get; set; }

		public void Save()
		{
			int flags = IsUnicode | HasRelativePath;
			if (Description.Length > 0) flags |= HasName;
			if (IconLocation.Length > 0) flags |= HasIconLocation;
			FileInfo cible = new FileInfo(TargetPath);

			using (BinaryWriter w = new BinaryWriter(File.Create(fichier)))
			{
				w.Write(0x4C);
				w.Write(clsid.ToByteArray());
				w.Write(flags);
				w.Write(cible.Exists ? (int)cible.Attributes : 0);
				w.Write(cible.Exists ? cible.CreationTime.ToFileTime() : 0L);
				w.Write(cible.Exists ? cible.LastAccessTime.ToFileTime() : 0L);
				w.Write(cible.Exists ? cible.LastWriteTime.ToFileTime() : 0L);
				w.Write(cible.Exists ? (int)cible.Length : 0);
				w.Write(0);				// icon index
				w.Write(1);				// SW_SHOWNORMAL
				w.Write((short)0);		// hot key
				w.Write(new byte[10]);	// reserved
				if (Description.Length > 0) Chaine(w, Description);
				Chaine(w, TargetPath);
				if (IconLocation.Length > 0) Chaine(w, IconLocation);
				w.Write(0);				// no extra data
			}
		}

		static void Chaine(BinaryWriter w, string s)
		{
			w.Write((short)s.Length);
			w.Write(Encoding.Unicode.GetBytes(s));
		}

		internal void Lire()
		{
			using (BinaryReader r = new BinaryReader(File.OpenRead(fichier)))
			{
				if (r.ReadInt32() != 0x4C)
					throw new InvalidDataException(fichier);
				r.BaseStream.Position = 0x14;
				int flags = r.ReadInt32();
				r.BaseStream.Position = 0x4C;
				if ((flags & HasLinkTargetIDList) != 0)
					r.BaseStream.Position += r.ReadInt16();
				string basePath = null;
				if ((flags & HasLinkInfo) != 0)
				{
					long debut = r.BaseStream.Position;
					int taille = r.ReadInt32();
					r.BaseStream.Position = debut + 8;
					int liFlags = r.ReadInt32();
					r.BaseStream.Position = debut + 16;
					int offBase = r.ReadInt32();
					if ((liFlags & 1) != 0)
					{
						r.BaseStream.Position = debut + offBase;
						StringBuilder sb = new StringBuilder();
						byte b;
						while ((b = r.ReadByte()) != 0) sb.Append((char)b);
						basePath = sb.ToString();
					}
					r.BaseStream.Position = debut + taille;
				}
				bool unicode = (flags & IsUnicode) != 0;
				if ((flags & HasName) != 0) Description = Chaine(r, unicode);
				string relatif = (flags & HasRelativePath) != 0 ? Chaine(r, unicode) : "";
				if ((flags & HasWorkingDir) != 0) Chaine(r, unicode);
				if ((flags & HasArguments) != 0) Chaine(r, unicode);
				if ((flags & HasIconLocation) != 0) IconLocation = Chaine(r, unicode);
				TargetPath = basePath ?? relatif;
			}
		}

		static string Chaine(BinaryReader r, bool unicode)
		{
			int n = r.ReadUInt16();
			return unicode ? Encoding.Unicode.GetString(r.ReadBytes(n * 2)) : Encoding.Default.GetString(r.ReadBytes(n));
		}
	}
}
