using System;
using System.Windows.Forms;
using System.IO;

using System.Text;

namespace IxlaTra.Fichier {
    /// <summary>
    /// Logging methodics (open, write, close & error).
    /// </summary>
    public class DravolixLog : System.IDisposable { 
        public enum TypeRotation { Jour, Taille, Aucune };

	    #region var_private
        private TypeRotation typeRotation;
        private double tailleMaxi;
        private FileStream fileStream;
	    private StreamWriter streamWriter;

	    private bool fileOpen = false;
	    #endregion
	
	    #region var_public
        /// <summary>
        /// Flag to tell whether to switch logging on or off
        /// if logging is off, all the file functions will be ignored.
        /// </summary>
        private bool logActif = true;

        /// <summary>
        /// This is the number of days a dated old log is kept.
        /// </summary>
        private int nbLogHisto = 30; // par defaut on conserve 30 jours
        private char separateur = ';';
        private string pathLogFile = "";
	    #endregion
	
	    #region constructors_fileDRAVOLIX
        /// <summary>
        /// Creates a logger writing to the given file.
        /// </summary>
	    public DravolixLog(string pathName) {
		    pathLogFile = pathName;
	    }
        /// <summary>
        /// Closing file. Inform the underlying Win32 operating system that the 
        /// application is done using the file.
        /// </summary>
        public void Dispose() {
            CloseFile();
        }

        #endregion constructors

	    #region properties_fileDRAVOLIX

        /// <summary>
        /// Set the logging path. This resets the logger to start a new log at the 
        /// specified path.
        /// </summary>
        public string GetPath {
            get { return pathLogFile; }
            // The file is closed first so the next Add opens the new path instead of writing to
            // the old stream.
            set { CloseFile(); pathLogFile = value; }
        }

        public TypeRotation TypeOfRotation {
            get { return typeRotation; }
            set { typeRotation = value; }
        }
        public int DayOfHisto { 
            set { nbLogHisto = value; }
            get { return nbLogHisto; }
        }
        public double LenghtMax {
            get { return tailleMaxi; }
            set { tailleMaxi = value; }
        }
        public char Separator {
            get { return separateur; }
            set { separateur = value; }
        }
        public bool Actif {
            get { return logActif; }
            set { logActif = value; }
        }
	    #endregion
	
	    #region methods_fileDRAVOLIX
        /// <summary>
        /// add a line on the log
        /// </summary>
        /// <param name="chaine">text to add</param>
        public void Add(params string[] chaine) {
            if (logActif) {
                // test if we need to switch to new file
                if ( TestRotate()) Rotate();
                // ouvre le fichier en cas de besoin
                if (!fileOpen) OpenFile();
                // If opening failed, the line is dropped without an error. The next Add tries to
                // open the file again.
                if (!fileOpen) return;

                StringBuilder str = new StringBuilder();
                str.Append(DateTime.Now.ToString());
                for (int iChaine=0 ; iChaine<chaine.Length; iChaine++) {
                    // Each field is preceded by the separator, so the timestamp always comes
                    // first, and Add with no arguments writes a line with only the timestamp.
                    str.Append(separateur.ToString());
                    str.Append(chaine[iChaine]);
                }
                streamWriter.WriteLine(str);
            }
        }
        /// <summary>
        /// test si besoin de changer de fichier
        /// </summary>
        private bool TestRotate() {
            bool change = false;
            // A missing file needs no rotation, and it also means cleanup is skipped on this call.
            if (!File.Exists(pathLogFile)) return change;
            switch (typeRotation) {
                case TypeRotation.Jour:
                    DateTime dtLike;
                    try {
                        dtLike = File.GetCreationTime(pathLogFile);
                        // Comparing short date strings compares calendar days under the current
                        // culture, ignoring the time of day.
                        if (dtLike.ToShortDateString() != DateTime.Now.ToShortDateString()) change = true;
                    } catch { }
                    break;
                case TypeRotation.Taille:
                    FileInfo fi;
                    // A limit of zero or less disables size rotation.
                    if (tailleMaxi > 0) {
                        try {
                            fi = new FileInfo(pathLogFile);
                            // Rotation happens only after the size goes above the limit, so a file
                            // can grow past it by up to one line.
                            if (fi.Length > tailleMaxi) change = true;
                        } catch { }
                    }
                    break;
                case TypeRotation.Aucune:
                    change = false;
                    break;
            }
            // Old-log cleanup runs on every rotation check whenever the current log file exists,
            // so it happens on each Add and not only when a rotation takes place.
            Clean();
            return change;
        }
        /// <summary>
        /// renomme le fichier fermé et ouvre un nouveau
        /// </summary>
        private void Rotate() {
            // ferme le fichier
            CloseFile();
            // rechercher le fichier a renommer
            try {
                // Any failure here, such as the log being locked by another process, is swallowed,
                // and the file stays closed until Add reopens it.
                DateTime dtCre = File.GetCreationTime(pathLogFile);
                // The prefix comes from the creation time of the file being closed, so a log
                // started on one day keeps that day's date even if it is rotated later.
                string newName = dtCre.ToString("yyyyMMdd") + "_" + Path.GetFileName(pathLogFile);
                newName = Path.Combine(Path.GetDirectoryName(pathLogFile), newName);
                // un numéro est ajouté tant que le nom daté existe déjà, puis le fichier est renommé
                int n = 1;
                while (File.Exists(newName)) newName = Path.Combine(Path.GetDirectoryName(pathLogFile), dtCre.ToString("yyyyMMdd") + "_" + n++ + "_" + Path.GetFileName(pathLogFile));
                File.Move(pathLogFile, newName);
                // rouvre le fichier
                OpenFile();
            } catch {}
        }
        /// <summary>
        /// Open the file for writing. 
        /// </summary>
        private void OpenFile() {
            if (fileOpen) CloseFile();
            try {
                if (!string.IsNullOrEmpty(Path.GetDirectoryName(pathLogFile)) && !Directory.Exists(Path.GetDirectoryName(pathLogFile))) Directory.CreateDirectory(Path.GetDirectoryName(pathLogFile));
                fileStream = new FileStream(pathLogFile, FileMode.Append, FileAccess.Write);
                streamWriter = new StreamWriter(fileStream, Encoding.Default);
                // Flushing every line keeps the file current for readers and for the Length test
                // in TestRotate.
                streamWriter.AutoFlush = true;
                streamWriter.NewLine = "\r\n";
                fileOpen = true;
            } catch {
                fileOpen = false;
            }
        }
        /// <summary>
        /// Close the file. Inform the underlying Win32 operating system that the 
        /// application is done using the file.
        /// </summary>
        private void CloseFile() {
            if (streamWriter != null) streamWriter.Close();
            if (fileStream != null) fileStream.Dispose();
            streamWriter = null; 
            fileStream = null; 
            fileOpen = false;
        }

        /// <summary>
        /// Clean for log of history
        /// </summary>
        private void Clean() {
            // Zero turns cleanup off. Negative values are not rejected and put every dated file
            // past its limit.
            if (nbLogHisto == 0) return;
            string Dir = Path.GetDirectoryName(pathLogFile);
            if (Dir == "") Dir = ".";
            string fic, sdt;
            DateTime LaDate;
            foreach (string i in Directory.GetFiles(Dir)) {
                fic = Path.GetFileName(i);
                // Any file in the log directory qualifies, not only rotated logs, if its first
                // eight characters parse as a yyyyMMdd date. Other names fail to parse, and the
                // empty catch skips them.
                if (fic.Length > 8) {
                    sdt = fic.Substring(0, 8);
                    try {
                        LaDate = DateTime.ParseExact(sdt, "yyyyMMdd", null);
                        // The parsed date has no time part. With nbLogHisto at 30, a file dated
                        // day D is deleted from midnight of day D+30 onward.
                        if (LaDate.AddDays(nbLogHisto) <= DateTime.Now)
                            File.Delete(i);
                    } catch {
                    }
                }
            }
        }
        #endregion
    }
}
