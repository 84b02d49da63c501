// Stand-in for CabLib (the cabinet library FCompress extracts .cab files with): reads the
// cabinet file format itself and extracts the files of uncompressed folders (compression type
// "none") for real; a folder compressed with MSZIP, Quantum or LZX stops with an error. Before
// each file evBeforeCopyFile is raised; when it returns false the file is not written.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace CabLib
{
	public class Extract
	{
		public class kCabinetFileInfo
		{
			/// <summary>
			/// The file's path inside the cabinet.
			/// </summary>
			public string s_File;
		}

		public delegate bool delBeforeCopyFile(kCabinetFileInfo k_Info);

		public event delBeforeCopyFile evBeforeCopyFile;

		public void ExtractFile(string s_CabFile, string s_TargetDir)
		{
			using (BinaryReader r = new BinaryReader(File.OpenRead(s_CabFile)))
			{
				// CFHEADER
				if (Encoding.ASCII.GetString(r.ReadBytes(4)) != "MSCF")
					throw new InvalidDataException(s_CabFile + " : ce n'est pas un fichier CAB.");
				r.BaseStream.Position = 16;
				uint coffFiles = r.ReadUInt32();
				r.BaseStream.Position = 26;
				int cFolders = r.ReadUInt16();
				int cFiles = r.ReadUInt16();
				int flags = r.ReadUInt16();
				r.BaseStream.Position = 36;
				int cbCFFolder = 0, cbCFData = 0;
				if ((flags & 4) != 0)
				{
					int cbCFHeader = r.ReadUInt16();
					cbCFFolder = r.ReadByte();
					cbCFData = r.ReadByte();
					r.BaseStream.Position += cbCFHeader;
				}
				if ((flags & 1) != 0) { Chaine(r); Chaine(r); }
				if ((flags & 2) != 0) { Chaine(r); Chaine(r); }

				// CFFOLDER: where each folder's data blocks start, how many, how compressed
				long[] debut = new long[cFolders];
				int[] nbBlocs = new int[cFolders];
				int[] compression = new int[cFolders];
				for (int i = 0; i < cFolders; i++)
				{
					debut[i] = r.ReadUInt32();
					nbBlocs[i] = r.ReadUInt16();
					compression[i] = r.ReadUInt16() & 0x0F;
					r.BaseStream.Position += cbCFFolder;
				}

				// CFFILE
				r.BaseStream.Position = coffFiles;
				for (int i = 0; i < cFiles; i++)
				{
					uint taille = r.ReadUInt32();
					uint offset = r.ReadUInt32();
					int iFolder = r.ReadUInt16();
					int date = r.ReadUInt16();
					int heure = r.ReadUInt16();
					int attribs = r.ReadUInt16();
					byte[] octets = Chaine(r);
					string nom = ((attribs & 0x80) != 0 ? Encoding.UTF8 : Encoding.Default).GetString(octets);
					long suivant = r.BaseStream.Position;

					// Files continued from or to another cabinet of a set are not in this one whole.
					if (iFolder >= cFolders)
						continue;
					if (compression[iFolder] != 0)
						throw new NotSupportedException(nom + " : compression CAB non prise en charge.");

					kCabinetFileInfo info = new kCabinetFileInfo();
					info.s_File = nom;
					if (evBeforeCopyFile == null || evBeforeCopyFile(info))
					{
						string cible = Path.Combine(s_TargetDir, nom.Replace('\\', Path.DirectorySeparatorChar));
						Directory.CreateDirectory(Path.GetDirectoryName(cible));
						using (FileStream sortie = new FileStream(cible, FileMode.Create, FileAccess.Write))
						{
							Copie(r, debut[iFolder], nbBlocs[iFolder], cbCFData, offset, taille, sortie);
						}
						try
						{
							File.SetLastWriteTime(cible, new DateTime(1980 + (date >> 9), (date >> 5) & 0x0F, date & 0x1F,
								heure >> 11, (heure >> 5) & 0x3F, (heure & 0x1F) * 2));
						}
						catch (ArgumentOutOfRangeException) { }
					}
					r.BaseStream.Position = suivant;
				}
			}
		}

		/// <summary>
		/// Copies taille bytes from offset in the folder's uncompressed data, which is its CFDATA
		/// blocks one after the other.
		/// </summary>
		private static void Copie(BinaryReader r, long debut, int nbBlocs, int cbCFData, long offset, long taille, Stream sortie)
		{
			long position = 0;
			r.BaseStream.Position = debut;
			for (int b = 0; b < nbBlocs && taille > 0; b++)
			{
				r.ReadUInt32();
				int cbData = r.ReadUInt16();
				r.ReadUInt16();
				r.BaseStream.Position += cbCFData;
				long donnees = r.BaseStream.Position;
				if (offset < position + cbData)
				{
					long depuis = Math.Max(offset - position, 0);
					int n = (int)Math.Min(cbData - depuis, taille);
					r.BaseStream.Position = donnees + depuis;
					sortie.Write(r.ReadBytes(n), 0, n);
					offset += n;
					taille -= n;
				}
				position += cbData;
				r.BaseStream.Position = donnees + cbData;
			}
		}

		private static byte[] Chaine(BinaryReader r)
		{
			List<byte> octets = new List<byte>();
			byte b;
			while ((b = r.ReadByte()) != 0)
				octets.Add(b);
			return octets.ToArray();
		}
	}
}
