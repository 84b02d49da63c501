/*
 * Reads and caches details about one file at a time: name, size, dates, attributes, shell property
 * columns and EXIF photo tags. A caller sets the current path with PopulateInfo, then asks GetInfo
 * or GetInfoDouble for a value by InfoFic kind or column number. Each value is fetched once, from
 * System.IO, the Windows shell or EXIF metadata, and kept in a 60-slot list until the next
 * PopulateInfo clears it. The shell objects, FileInfo and EXIF reader are created on first need
 * and shared by lookups for the current path.
 */
using System;
using System.Collections;
using System.IO;
using Shell32;
namespace IxlaTra.Fichier
{
	public class DravolixFileInfo
	{
		/// <summary>
		/// Each value is both the slot index in lInfo and, for shell lookups, the column number
		/// passed to GetDetailsOf; the highest, 48, fits the 60 slots.
		/// </summary>
		public enum InfoFic : int
		{
			//INFO.BASE

            Name = 0,
			Size = 1,
			Type = 2,
			DateModified = 3,
			DateCreated = 4,
			DateAccessed = 5,
			Attributs = 6,
			Status = 7,
			Owner = 8,
			//INFO.DIVERS
			Author = 9,
			Title = 10,
			Subject = 11,
			Category = 12,
			Pages = 13,
			Comments = 14,
			Copyright = 15,
			//INFO.AUDIO
			Artist = 16,
			AlbumTitle = 17,
			Year = 18,
			TrackNumber = 19,
			Genre = 20,
			Duration = 21,
			BitRate = 22,
			Protected = 23,
			//INFO.VIDEO
			CameraModel = 24,
			DatePictureTaken = 25,
			Dimensions = 26,
			NotUsed1 = 27,
			NotUsed2 = 28,
			NotUsed3 = 29,
			//INFO.Delphi
			Company = 30,
			Description = 31,
			FileVersion = 32,
			ProductName = 33,
			ProductVersion = 34,
			Keywords = 35,
			Path = 36,
			ExifFlash = 37,
			ExifOrientation = 38,
			ExifContraste = 39,
			ExifLuminosité = 40,
			ExifCompression = 41,
			ExifZoom = 42,
			ExifTempsExposition = 43,
			ExifModeExposition = 44,
			ExifFocale = 45,
			ExifModele = 46,
			ExifSaturation = 47,
            Extension=48
		}
		private string item;
		/// <summary>
		/// When true, non-EXIF kinds go to the shell instead of System.IO; Set and the folder-item
		/// PopulateInfo turn it on, and nothing in this class turns it off.
		/// </summary>
		public bool folderItemMethod;

        private Shell32.ShellClass shell;
        private Shell32.Folder shellFolder;
        private Shell32.FolderItem shellItem;
        /// <summary>
        /// "" means not yet looked up, "$*" means looked up but empty, anything else is the cached
        /// value.
        /// </summary>
        private ArrayList lInfo = new ArrayList(60);
		private Exif.ExifMetadata exif;
		private System.IO.FileInfo fileinfo;

        public DravolixFileInfo()
        {
            // ArrayList only allows assigning indexes below Count, so all 60 slots are added here
            // and later loops only reset them.
            for (int c = 0; c < lInfo.Capacity; c++)
            {
                lInfo.Add("");
            }
        }

        public void Set()
		{
			this.folderItemMethod = true;
		}

        /// <summary>
        /// Clears every slot and drops the EXIF reader and FileInfo so they are rebuilt for the new
        /// path; shellItem is kept but is re-parsed by the shell lookups once its Path differs from
        /// item.
        /// </summary>
        public void PopulateInfo(string item)
		{
			for (int c = 0; c < this.lInfo.Capacity; c++)
			{
				lInfo[c] = "";
			}
			this.item = item;

            if (exif != null)
            {
                exif = null;
            }
            if (fileinfo != null)
            {
                fileinfo = null;
            }
        }
        /// <summary>
        /// The given item is reused by the shell lookups while its Path matches item; they fetch
        /// the folder again themselves.
        /// </summary>
        public void PopulateInfo(Shell32.Folder shellFolder, Shell32.FolderItem shellItem)
        {
            folderItemMethod = true;
            this.shellFolder = shellFolder;
            this.shellItem = shellItem;

            for (int c = 0; c < lInfo.Count; c++)
            {
                lInfo[c] = "";
            }
            this.item = shellItem.Path;

            if (exif != null)
            {
                exif = null;
            }

        }
		private string AddInfoToList(int index, string valeur)
		{
			//
			//	Cette petite astuce permet de modifier l'état d'un élément du tableau.
			//	Normalement, si le contenu du noeud est vide, il affiche une cellule vide...
			//  en lui affectant un caractère quelconque, il ne considere plus ce noeud comme vide.
			//
			if (valeur.Length == 0)
				valeur = "$*";

			// Storing the marker instead of "" stops an empty result from being looked up again;
			// GetInfo returns it as "" and GetInfoDouble as 0.
			lInfo[index] = valeur;
			return valeur;
		}
		public string GetInfo(InfoFic type)
		{
			// An uncached value is first looked up by kind (file system, shell or EXIF). What that
			// leaves unknown is then asked of the shell by column number.
			if (lInfo[(int)type].ToString().Length == 0)
			{
				// Errors are swallowed; the slot stays empty, and GetInfo(int) below then tries
				// the shell by column number.
				try
				{
					SetInfo(type);
				}
				catch { }
			}
			// For Owner in System.IO mode, SetInfoFromSystem stores nothing, so this call asks the
			// shell for column 8.
			return GetInfo(((int)type));
		}

		/// <summary>
		/// Called directly, a missing value is only looked up through the shell column, never
		/// through System.IO or EXIF.
		/// </summary>
		public string GetInfo(int columnIndex)
		{
			string value = lInfo[columnIndex].ToString();

			if (value.Length == 0)
			{
				//	si l'info est inexistante, il faut la chercher
				try
                {
                    value = SetInfo(columnIndex);
                }
				catch { }
			}
			else if (value == "$*")
			{
				value = "";
			}

			return value;
		}

		/// <summary>
		/// An empty result and any text Convert.ToInt64 rejects, such as a date, both give 0;
		/// "1024" gives 1024. Unlike GetInfo, there is no second try by column number.
		/// </summary>
		public long GetInfoDouble(InfoFic type)
		{
			long valeur = 0;

            string value = lInfo[(int)type].ToString();

			try
			{
                if (value.Length == 0)
                {
                    //	si l'info est inexistante, il faut la chercher
                    value = SetInfo(type);
                }

				if (value == "$*")
				{
					value =  "0";
				}
			}

			catch { }
			try
			{
				valeur = System.Convert.ToInt64(value);
			}
			catch { }
			
			return valeur;
		}
		/// <summary>
		/// Always goes to the shell, whatever folderItemMethod says.
		/// </summary>
		private string SetInfo(int type)
		{
			string valeur = "";

			valeur = SetInfoFromShell(type);

			return valeur;
		}
		private string SetInfo(InfoFic type)
		{
			string value = "";

			// These eleven kinds are read from EXIF in either mode.
			if (type == InfoFic.ExifCompression || type == InfoFic.ExifContraste || type == InfoFic.ExifFlash
				|| type == InfoFic.ExifFocale || type == InfoFic.ExifLuminosité || type == InfoFic.ExifModeExposition
				|| type == InfoFic.ExifModele || type == InfoFic.ExifOrientation || type == InfoFic.ExifSaturation
				|| type == InfoFic.ExifTempsExposition || type == InfoFic.ExifZoom)
			{
				value = SetInfoFromExif(type);
			}
			else if (this.folderItemMethod)
			{
				value = SetInfoFromShell(type);
			}
			else
			{
				value = SetInfoFromSystem(type);
			}

			return value;
		}

		private string SetInfoFromShell(Int32 type)
		{
			string valeur = "";

			string currentFolder = this.item;

			if (this.shell == null)
			{
				shell = new Shell32.ShellClass();
			}
			shellFolder = shell.NameSpace(Path.GetDirectoryName(item));

			// Nothing is cached here, so a later call tries again.
			if (shellFolder == null)
				return "";

			if (shellItem == null || (shellItem.Path != item))
			{
				shellItem = shellFolder.ParseName(Path.GetFileName(item));
			}

			// Column 0 of a file the shell cannot parse falls back to the file name taken from the
			// path.
			if (shellItem == null && type == 0)
			{
				valeur = SetInfoFromSystem(InfoFic.Name);
			}
			else
			{
				valeur = shellFolder.GetDetailsOf((object) shellItem, (int) type);
			}
			AddInfoToList(type, valeur);

			return valeur;
		}
		private string SetInfoFromShell(InfoFic type)
		{
			string valeur = "";

			if (this.shell == null)
			{
				shell = new Shell32.ShellClass();
			}

			shellFolder = shell.NameSpace(Path.GetDirectoryName(item));

			if (shellItem == null || (shellItem.Path != item))
			{
				shellItem = shellFolder.ParseName(Path.GetFileName(item));
			}

            switch (type)
            {
                case DravolixFileInfo.InfoFic.Size:
                    // FolderItem.Size keeps Size as plain numeric text, which GetInfoDouble can
                    // convert; other kinds use the shell's display text.
                    valeur = shellItem.Size.ToString();
                    break;
                case DravolixFileInfo.InfoFic.Name:
                    valeur = shellItem.Name;
                    break;
                default:
                    valeur = shellFolder.GetDetailsOf((object)shellItem, (int)type);
                    break;
            }
			AddInfoToList((int)type, valeur);

			return valeur;
		}
        private string SetInfoFromSystem(InfoFic type)
		{
			string valeur = "";

			if (this.fileinfo == null)
			{
				fileinfo = new System.IO.FileInfo(item);
			}

			switch (type)
			{
				case InfoFic.Name:
                    // For "C:\Photos\cat.jpg": Name "cat.jpg", Extension ".jpg", Path "C:\Photos".
                    valeur = AddInfoToList((int)type, Path.GetFileName(item));
                    break;
				case InfoFic.Extension:
                    valeur = AddInfoToList((int)type, Path.GetExtension(item));
                    break;

				case InfoFic.DateAccessed:
                    // DateTime.ToString formats with the current culture.
                    valeur = AddInfoToList((int)type, fileinfo.LastAccessTime.ToString());
                    break;
				case InfoFic.DateCreated:
                    valeur = AddInfoToList((int)type, fileinfo.CreationTime.ToString());
                    break;
				case InfoFic.DateModified:
                    valeur = AddInfoToList((int)type, fileinfo.LastWriteTime.ToString());
                    break;

				case InfoFic.Path:
                    valeur = AddInfoToList((int)type, Path.GetDirectoryName(item));
                    break;
				case InfoFic.Size:

					if (fileinfo.Exists)
					{
                        valeur = AddInfoToList((int)type, fileinfo.Length.ToString());
					}
					else
					{
						// A missing file is cached as empty rather than zero, so GetInfo gives ""
						// and GetInfoDouble 0.
						valeur = AddInfoToList((int)type, "$*");
					}
					break;

				case InfoFic.Attributs:
                    valeur = AddInfoToList((int)type, GetAttributs());
                    break;

				// Type and every kind without a case store nothing, leaving GetInfo(InfoFic) to
				// ask the shell by column number.
				case InfoFic.Type:
                    break;
			}
			return valeur;
		}

		/// <summary>
		/// One letter per set flag in the fixed order A, C, R, S, H, E, F: a read-only, hidden,
		/// archived file gives "ARH", no such flag gives "".
		/// </summary>
		private string GetAttributs( )
		{
			var attributes = "";

				if((fileinfo.Attributes & FileAttributes.Archive) > 0)
					attributes += "A";

				if (( fileinfo.Attributes& FileAttributes.Compressed) > 0)
					attributes += "C";

				if ((fileinfo.Attributes & FileAttributes.ReadOnly) > 0)
					attributes += "R";

                if ((fileinfo.Attributes & FileAttributes.System) > 0)
                    attributes += "S";

                if ((fileinfo.Attributes & FileAttributes.Hidden) > 0)
					attributes += "H";

                if ((fileinfo.Attributes & FileAttributes.Encrypted) > 0)
                    attributes += "E";

                if ((fileinfo.Attributes & FileAttributes.Directory) > 0)
                    attributes += "F";

            return attributes;
        }
		private string SetInfoFromExif(InfoFic type)
		{
			string valeur = "";

			// Built once per path and shared by all EXIF kinds.
			if (this.exif == null)
			{
				this.exif = new Exif.ExifMetadata(this.item);
			}
			
			switch (type)
			{
				case InfoFic.ExifCompression:
					valeur = this.exif.Compression.DisplayValue;
					break;
				case InfoFic.ExifContraste:
					valeur = this.exif.Contrast.DisplayValue;
					break;
				case InfoFic.ExifFlash:
					valeur = exif.Flash.DisplayValue;
					break;
				case InfoFic.ExifFocale:
					valeur = exif.FocalLength.DisplayValue;
					break;
				case InfoFic.ExifLuminosité:
					valeur = exif.BrightnessValue.DisplayValue;
					break;
				case InfoFic.ExifModeExposition:
					valeur = exif.ExposureMode.DisplayValue;
					break;
				case InfoFic.ExifModele:
					valeur = exif.Model.DisplayValue;
					break;
				case InfoFic.ExifOrientation:
					valeur = exif.Orientation.DisplayValue;
					break;
				case InfoFic.ExifSaturation:
					valeur = exif.Saturation.DisplayValue;
					break;
				case InfoFic.ExifTempsExposition:
					valeur = exif.ExposureTime.DisplayValue;
					break;
				case InfoFic.ExifZoom:
					valeur = exif.DigitalZoomRatio.DisplayValue;
					break;
				default:
					break;	
			}
			// A null DisplayValue becomes "", which AddInfoToList caches as "$*".
			if (valeur == null)
			{
				valeur = "";
			}
			AddInfoToList((Int32)type, valeur);
			return valeur;
		}

		/// <summary>
		/// Resolves a path through its parent folder's namespace; it uses shell without creating
		/// it, so a shell lookup must have run first.
		/// </summary>
		private Shell32.FolderItem GetFolderItem(string path)
		{
			Shell32.Folder oFolder = shell.NameSpace(System.IO.Path.GetDirectoryName(path));
			Shell32.FolderItem oFolderItem = oFolder.ParseName(System.IO.Path.GetFileName(path));
			return oFolderItem;
		}
	}
}
