using System;
using System.Collections;
using System.IO;
using System.Drawing;
using ICSharpCode.SharpZipLib.Zip;

namespace IxlaTra.Fichier
{
	/// <summary>
	/// Gere l'affichage du contenu d'une archive zip
	/// </summary>
	public class DravolixZip : IDisposable
	{
		#region CopyFileEx
		// CopyProgressRoutine return values
		public const Int32 PROGRESS_CONTINUE = 0;
		public const Int32 PROGRESS_CANCEL = 1;
		public const Int32 PROGRESS_STOP = 2;
		public const Int32 PROGRESS_QUIET = 3;

		// CopyFileEx flags
		public const Int32 COPY_FILE_FAIL_IF_EXISTS = 0x00000001;
		public const Int32 COPY_FILE_RESTARTABLE = 0x00000002;

		// CopyProgressRoutine dwCallbackReason
		public const Int32 CALLBACK_CHUNK_FINISHED = 0x00000000;
		public const Int32 CALLBACK_STREAM_SWITCH = 0x00000001;
		#endregion

		#region MoveFileEx
		// MoveFileEx flags
		public const Int32 MOVEFILE_REPLACE_EXISTING = 0x00000001;
		public const Int32 MOVEFILE_COPY_ALLOWED = 0x00000002;
		public const Int32 MOVEFILE_DELAY_UNTIL_REBOOT = 0x00000004;
		public const Int32 MOVEFILE_WRITE_THROUGH = 0x00000008;
		public const Int32 MOVEFILE_CREATE_HARDLINK = 0x00000010;
		public const Int32 MOVEFILE_FAIL_IF_NOT_TRACKABLE = 0x00000020;
		#endregion

		#region event
		/// <summary>
		/// Evenement copy progress pour affichage progressBar
		/// </summary>
		public event CopyProgressDelegate OnCopyProgress;
		#endregion

		private String zipPath;
		/// <summary>
		/// Held open from construction until Dispose; every method below reads this one archive.
		/// </summary>
		private ICSharpCode.SharpZipLib.Zip.ZipFile zipfile;
		/// <summary>
		/// First path segment of the archive, used as the placeholder name when nothing lies at the
		/// top level.
		/// </summary>
		private string rootFolder;
		/// <summary>
		/// Last path passed to GetDirectories, in backslash form.
		/// </summary>
		private string currentFolder;

		/// <summary>
		/// Extrait du fichier zip les informations des fichiers
		/// </summary>
		public struct FileZipInfo
		{
			public string Name;
			public string Path;
			public bool IsDirectory;
			public bool IsFile;
			public long Size;
			public long CompressedSize;
			public DateTime Datetime;
			public string Ratio;
            public long Index;
		    /// <summary>
		    /// Constructor
		    /// </summary>
		    /// <param name="entry"></param>
		    /// <param name="chemin"></param>
		    /// <param name="name"></param>
			public FileZipInfo(ZipEntry entry, string chemin, string name)
			{
				Name = name;
				Path = chemin;
				IsDirectory = entry.IsDirectory;
				IsFile = entry.IsFile;
				Size = entry.Size;
				CompressedSize = entry.CompressedSize;
				Datetime = entry.DateTime;
			    Index = entry.ZipFileIndex;
				//calcul du ratio de compression
				long c=0;
				// Whole percentage saved, truncated: Size 1000 and CompressedSize 333 give 100 -
				// 33 = "67%". Size 0 gives "0%", and an entry that grew gives a negative value.
				if(Size>0)c = 100-((CompressedSize*100)/Size);
				Ratio = c.ToString()+"%";
			}
		    /// <summary>
		    /// Constructor, par defaut on indique que ce n'est pas un dossier valide 
		    /// </summary>
		    /// <param name="path"></param>
            public FileZipInfo(string path)
			{
				Name = path;
				Path = path;
				IsFile = false;
				IsDirectory = true;
				CompressedSize = 0;
				Size = 0;
				// Placeholder that is not in the archive; Index -1 means there is no entry to
				// extract.
				Index = -1;
				Ratio = "";
				Datetime = DateTime.MinValue;
			}

		}
#region Constructor, Destructor, Init
		//=====================================================================
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="zipPath">Fichier zip à analyser</param>
		public DravolixZip(String zipPath)
		{
			this.zipPath = zipPath;
			// Opens the archive at once, so a missing or invalid file throws here.
			zipfile = new ZipFile(this.zipPath);
		}


		//=====================================================================
		/// <summary>
		/// Dispose
		/// </summary>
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
			if (zipfile != null)
			{
				// After Dispose, the other methods cannot be used because zipfile is null.
				zipfile.Close();
				zipfile = null;
			}
		}

		~DravolixZip()
		{
			Dispose(false);
		}
#endregion


		/// <summary>
		/// Recupere si le chemin indiqué correspond au premier dossier d'une archive
		/// </summary>
		/// <param name="chemin"></param>
		public void GetRootFolder(string chemin)
		{
			// For example, "docs/a/b.txt" gives "docs", and a name with no '/' gives "".
			int i = chemin.IndexOf("/");
			if (i < 0)
			{
				rootFolder = "";
				return;
			}
			rootFolder = chemin.Substring(0, 
				chemin.IndexOf("/"));
		}


		//=====================================================================
		/// <summary>
		/// Retourne un tableau de DravolixZip.FileZipInfo
		/// </summary>
		/// <param name="path">Dossier parent</param>
		/// <returns></returns>
		public ArrayList GetDirectories(string path)
		{
			ArrayList dirs = new ArrayList();
			string chemin, nom, pathparent;
			foreach (ZipEntry l in zipfile)
			{
				// rootFolder comes from the first entry containing '/'; top-level entries leave it
				// empty, so the next entry is tried.
				if (string.IsNullOrEmpty(rootFolder))
				{
					GetRootFolder(l.Name);
				}
				
				chemin = CleanUpZipPath(l.Name);
				nom = Path.GetFileName(chemin);
				// path must use the same backslash form with no trailing separator, e.g.
				// "docs\sub", and "" means the top level. Only direct children match.
				pathparent = Path.GetDirectoryName(chemin);

				if (pathparent == path)
				{
					dirs.Add(new FileZipInfo(l, chemin, nom));
				}
			}
			//le dossier parent n'a pas d'élément et nous sommes à la racine alors 
			//on ajoute un element
			//correspond généralement au premier dossier de l'archive
			if (dirs.Count == 0 && path.Length == 0)
			{
				// For example, an archive holding only "docs/a.txt" with no "docs/" entry has
				// nothing at the top level, so a "docs" placeholder is listed.
				dirs.Add(new FileZipInfo(rootFolder));
			}
            currentFolder = path;
            
			return dirs;
		}

		/// <summary>
		/// Calcul du dossier parent
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public string GetParentFolder(string path)
		{
			// The root (empty or the zip file itself) has no parent inside the archive; a top-level
			// folder has the root, named by the zip file, as parent.
			if (path.Length == 0 || path == zipPath) return path;
			string parent = Path.GetDirectoryName(path);
			if (parent.Length == 0) parent = zipPath;
		    return parent;
		}

		/// <summary>
		/// Retourne le dossier courant
		/// </summary>
		/// <returns></returns>
		public string GetCurrentDirectory()
		{
            return currentFolder;
		}

		/// <summary>
		/// Rectifie le chemin poour retourver un chemin normal
		/// </summary>
		/// <param name="chemin"></param>
		/// <returns></returns>
		private string CleanUpZipPath(string chemin)
		{
			//retourne un chemin comprehensible
			chemin = chemin.Replace('/', '\\');
			// Only one trailing separator is removed: "docs/sub/" becomes "docs\sub".
			if (chemin.EndsWith(@"\")) chemin = chemin.Substring(0, chemin.Length - 1);
			return chemin;
		}

		public bool IsRootFolder(string path)
		{
            return (path.Length == 0);
		}


		//=====================================================================
		/// <summary>
		/// extrait un fichier de l'archive dans un dossier indiqué
		/// </summary>
		/// <param name="zipIndex">Index de l'élément</param>
		/// <param name="pathTemp">Chemin du fichier à extraire</param>
		/// <returns></returns>
		public Boolean ExtractItemTo(Int64 zipIndex, string pathTemp)
		{
            bool r = true;
            //fichier source
            try
            {
                // The destination is created or truncated before the entry is opened, so a failed
                // extraction can leave an empty or partial file.
                using (FileStream fileDest = new FileStream(pathTemp, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    using (Stream fileRead = zipfile.GetInputStream(zipIndex))
                    {
                        byte[] buffer = new byte[zipfile.BufferSize];
                        int offset = 0;
                        int length = 1;
                        int progString = 0;
                        //progress
                        long fTotalFileSize = zipfile[(int)zipIndex].Size;
                        if (OnCopyProgress != null) OnCopyProgress(fTotalFileSize, 0, 0, 0, 0, CALLBACK_STREAM_SWITCH, 0, 0, 0);
                        while (length > 0)
                        {
                            offset = 0;
                            length = fileRead.Read(buffer, offset, buffer.Length);
                            progString += length;
                            if (length > 0)
                            {
                                fileDest.Write(buffer, 0, length);
                            }
                            //progress
                            if (OnCopyProgress != null && OnCopyProgress(fTotalFileSize, progString, 0, 0, 0, 0, 0, 0, 0) == PROGRESS_CANCEL) break;
                        }//while

                        fileDest.Flush();
                    }//using
                }//using
            }
            catch
            {
                r = false;
            }
            return r;
        }/*Function*/


		//=====================================================================
		/// <summary>
		/// extrait un fichier de l'archive dans un dossier indiqué
		/// </summary>
		/// <param name="pathFile"></param>
		/// <param name="pathTemp"></param>
		/// <returns></returns>
		public Boolean ExtractItemTo(string pathFile, string pathTemp)
		{
			ZipNameTransform zn = new ZipNameTransform();
			// Converts a Windows-style path to the archive's entry-name form, e.g. "docs\a.txt"
			// becomes "docs/a.txt".
			pathFile = zn.TransformFile(pathFile);
		    ZipEntry zee = zipfile.GetEntry(pathFile);
			if (zee == null) return false;
            return ExtractItemTo(zee.ZipFileIndex, pathTemp);
        }

        public System.IO.Stream ExtractItemToStream(string pathFile)
        {
            ZipNameTransform zn = new ZipNameTransform();
            pathFile = zn.TransformFile(pathFile);
            ZipEntry zee = zipfile.GetEntry(pathFile);
            // Null when the entry is missing or cannot be opened. The stream reads from the open
            // archive, so it must be read before Dispose, and the caller closes it.
            if (zee == null) return null;
            System.IO.Stream s = null;
            try
            {
                s = zipfile.GetInputStream(zee.ZipFileIndex);
            }
            catch
            { }
            return s;
        }

        public bool DeleteFile(string pathName)
        {
            bool r = false;
			try
			{
				ZipNameTransform zn = new ZipNameTransform();
				pathName = zn.TransformFile(pathName);
                // The update rewrites the archive; any exception during it makes the method return
                // false.
                zipfile.BeginUpdate();
                zipfile.Delete(pathName);
                zipfile.CommitUpdate();
				r = true;
			}
			catch
			{}

			return r;
        }
	}
}
