/*
 * Holds one FTP entry's name, paths, size, attributes, kind flags and modification date as public
 * fields, with no logic of its own.
 */
using System;

namespace IxlaTra.Ftp
{
    /// <summary>
    /// Classe des infos des fichiers FTP
    /// </summary>
    public class FtpFileInfo
    {
        public string nom;
        public string chemin;
        public string cheminComplet;
        public long Size;
        public string attributs;
        /// <summary>
        /// Nothing in this class keeps isFile and isDir exclusive, so both may be true or both
        /// false.
        /// </summary>
        public bool isFile;
        public bool isDir;
        public DateTime dateModif;
        public string dateModifStr;
        public string adressechemin;
    }
}
