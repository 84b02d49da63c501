/*
 * Describes one file-system item (a file or folder) with its path, extension, size, timestamps and
 * optional FTP and network fields. The constructors copy these from a FileInfo or a TItemData,
 * setting size and extension to zero and empty for folders. Setting ItemPath refreshes the extra
 * DravolixFileInfo details.
 */
using System;
using System.Web;
using System.IO;
using IxlaTra.Fichier;
using static IxlaTra.Mobile.DravolixPocketPc;
using IxlaTra.Ftp;

namespace MyFinder
{
    public class TFIC : IDisposable
    {
        public bool dossier;
        public bool compresse;
        public double taille;
        public DateTime dcreat;
        public DateTime dmodif;
        public DateTime daccess;
        public FtpFileInfo ftpobject;
        public CParamFtp ftpParam;
        public ServerEnum.NETRESOURCE netressource;
        public bool upItem;
        public bool networkCrawl;
        public string path = "";
        public string ext = "";
        public DravolixFileInfo finfo = new DravolixFileInfo();

		public TFIC()
		{
		}
		public TFIC(FileInfo finfo)
		{
            path = finfo.FullName;
			// Folder status comes from Directory.Exists, so Length is read only for files;
			// FileInfo.Length throws for a directory.
			dossier = Directory.Exists(finfo.FullName);
			taille = !dossier ? finfo.Length : 0;
			ext        =     !dossier ? finfo.Extension      : "";
			dmodif     = finfo.LastWriteTime;
            dcreat     = finfo.CreationTime;
            daccess    = finfo.LastAccessTime;
			compresse  = false;
			netressource = null;
			ftpobject = null;
            ftpParam = null;
            // Only this constructor fills finfo. The TItemData constructor leaves it at its
            // default until ItemPath is set.
            this.finfo.PopulateInfo(finfo.FullName);
            // For example, ".txt" becomes ".TXT". The TItemData constructor keeps the original
            // case.
            ext = ext.ToUpper();
		}

        public TFIC(TItemData finfo)
        {
            path = finfo.pathName;
            dossier = finfo.isFolder;
            // GetExtension keeps the leading dot and returns an empty string when the name has
            // none.
            ext = !dossier ? Path.GetExtension(finfo.name) : "";
            taille = !dossier ? finfo.size : 0;
            dmodif = finfo.modifDate;
            dcreat = finfo.creatDate;
            daccess = finfo.lastAccessDate;
            compresse = false;
            netressource =null;
            ftpobject = null;
            ftpParam = null;
        }

        #region geteur seteur
        public string ItemPath
        {
            get { return path; }
            set 
            { 
                this.path = value;
                // Writing the path field directly skips this refresh of finfo.
                if(finfo != null) finfo.PopulateInfo(path);
            }

        }
        #endregion geteur seteur

        #region zone dispose
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Holds nothing to release. Dispose passes true and the finalizer passes false.
        /// </summary>
        protected void Dispose(bool disposing)
        {
        }

        ~TFIC()
        {
            Dispose(false);
        }
        #endregion zone dispose

        public override string ToString()
        {
            return path;
        }
    }
}
