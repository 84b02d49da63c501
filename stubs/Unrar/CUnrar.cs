// Stand-in for the RAR reader that FCompress uses (CUnrar, a wrapper of the native unrar.dll,
// with its event args, delegates and RARFileInfo). Hands on to SharpCompress, which reads RAR
// archives (volumes included) and extracts their files for real; raises the events FCompress
// listens to: ExtractionProgress while a file is written, PasswordRequired for an encrypted
// archive or file, MissingVolume when the next volume of the archive is not there.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using SharpCompress.Archives;
using SharpCompress.Archives.Rar;
using SharpCompress.Readers;

namespace MyFinder
{
	public delegate void MissingVolumeHandler(object sender, MissingVolumeEventArgs e);
	public delegate void ExtractionProgressHandler(object sender, ExtractionProgressEventArgs e);
	public delegate void PasswordRequiredHandler(object sender, PasswordRequiredEventArgs e);

	public class MissingVolumeEventArgs : EventArgs
	{
		public string VolumeName;
		public bool ContinueOperation = false;

		public MissingVolumeEventArgs(string volumeName)
		{
			VolumeName = volumeName;
		}
	}

	public class ExtractionProgressEventArgs : EventArgs
	{
		public string FileName;
		public double PercentComplete;
		public bool ContinueOperation = true;
	}

	public class PasswordRequiredEventArgs : EventArgs
	{
		public string Password = "";
		public bool ContinueOperation = false;
	}

	public class RARFileInfo
	{
		public string FileName;
	}

	public class CUnrar : IDisposable
	{
		public enum OpenMode { Extract, List }

		public event MissingVolumeHandler MissingVolume;
		public event ExtractionProgressHandler ExtractionProgress;
		public event PasswordRequiredHandler PasswordRequired;

		public string DestinationPath = "";
		public string ArchivePathName = "";
		public RARFileInfo CurrentFile;

		private RarArchive archive;
		private List<RarArchiveEntry> entrees;
		private int index;
		private string password;
		private bool annule;

		public void Open(string archivePathName, OpenMode mode)
		{
			ArchivePathName = archivePathName;
			index = -1;
			annule = false;
			Ouvrir();
		}

		/// <summary>
		/// Opens the archive again (after a password or a volume was given) at the same entry.
		/// </summary>
		private void Ouvrir()
		{
			if (archive != null)
				archive.Dispose();
			ReaderOptions options = new ReaderOptions();
			options.Password = password;
			try
			{
				archive = RarArchive.Open(new FileInfo(ArchivePathName), options);
				entrees = archive.Entries.ToList();
			}
			catch (CryptographicException)
			{
				// Encrypted headers: nothing can be listed without the password.
				if (password != null || !DemandeMotDePasse())
					throw;
				Ouvrir();
			}
		}

		private bool DemandeMotDePasse()
		{
			PasswordRequiredEventArgs e = new PasswordRequiredEventArgs();
			if (PasswordRequired != null)
				PasswordRequired(this, e);
			if (e.ContinueOperation)
				password = e.Password;
			return e.ContinueOperation;
		}

		/// <summary>
		/// Moves to the next file of the archive; false at the end, or once the work was cancelled.
		/// </summary>
		public bool ReadHeader()
		{
			if (annule || ++index >= entrees.Count)
				return false;
			RarArchiveEntry entree = entrees[index];
			CurrentFile = new RARFileInfo();
			CurrentFile.FileName = entree.Key;
			if (entree.IsEncrypted && password == null)
			{
				if (!DemandeMotDePasse())
				{
					annule = true;
					return false;
				}
				Ouvrir();
			}
			return true;
		}

		public void Skip()
		{
		}

		/// <summary>
		/// Writes the current file under DestinationPath, keeping its folders.
		/// </summary>
		public void Extract()
		{
			RarArchiveEntry entree = entrees[index];
			string cible = Path.Combine(DestinationPath, entree.Key.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar));
			if (entree.IsDirectory)
			{
				Directory.CreateDirectory(cible);
				return;
			}
			// A file that goes on in a volume that is not there waits for it.
			while (!entree.IsComplete)
			{
				MissingVolumeEventArgs mv = new MissingVolumeEventArgs(VolumeSuivant());
				if (MissingVolume != null)
					MissingVolume(this, mv);
				if (!mv.ContinueOperation)
				{
					annule = true;
					return;
				}
				Ouvrir();
				entree = entrees[index];
			}

			Directory.CreateDirectory(Path.GetDirectoryName(cible));
			byte[] buffer = new byte[65536];
			long fait = 0;
			int lu;
			using (Stream entreeFlux = entree.OpenEntryStream())
			using (FileStream sortie = new FileStream(cible, FileMode.Create, FileAccess.Write))
			{
				while ((lu = entreeFlux.Read(buffer, 0, buffer.Length)) > 0)
				{
					sortie.Write(buffer, 0, lu);
					fait += lu;
					ExtractionProgressEventArgs e = new ExtractionProgressEventArgs();
					e.FileName = entree.Key;
					e.PercentComplete = entree.Size > 0 ? fait * 100.0 / entree.Size : 100;
					if (ExtractionProgress != null)
						ExtractionProgress(this, e);
					if (!e.ContinueOperation)
					{
						annule = true;
						break;
					}
				}
			}
			if (annule)
				File.Delete(cible);
			else if (entree.LastModifiedTime.HasValue)
				File.SetLastWriteTime(cible, entree.LastModifiedTime.Value);
		}

		/// <summary>
		/// Name of the volume after the last one found: x.part2.rar -> x.part3.rar, x.rar -> x.r00,
		/// x.r00 -> x.r01.
		/// </summary>
		private string VolumeSuivant()
		{
			string dernier = ArchivePathName;
			foreach (var v in archive.Volumes)
				if (v.FileName != null)
					dernier = v.FileName;
			Match m = Regex.Match(dernier, @"^(.*\.part)(\d+)(\.rar)$", RegexOptions.IgnoreCase);
			if (m.Success)
				return m.Groups[1].Value + (int.Parse(m.Groups[2].Value) + 1).ToString(new string('0', m.Groups[2].Length)) + m.Groups[3].Value;
			m = Regex.Match(dernier, @"^(.*\.r)(\d\d)$", RegexOptions.IgnoreCase);
			if (m.Success)
				return m.Groups[1].Value + (int.Parse(m.Groups[2].Value) + 1).ToString("00");
			return Path.ChangeExtension(dernier, ".r00");
		}

		public void Dispose()
		{
			if (archive != null)
				archive.Dispose();
			archive = null;
		}
	}
}
