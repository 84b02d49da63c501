// Stand-in for the link to a Windows Mobile / Pocket PC device (RAPI over ActiveSync, rapi.dll),
// which can't be had here. The device's storage is a folder named by the appSettings key
// "mobileDeviceFolder" of MyFinder's App.config; with no folder set (or a missing folder) there
// is no device: listings are empty and operations fail with ErrorDescription set.
// Device paths are rooted at the separator ("\My Documents\a.txt"); either separator is accepted.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace IxlaTra.Mobile
{
    /// <summary>
    /// Maps each device path through Local onto the configured folder and performs the operation
    /// with System.IO; a failure is caught and its message kept in ErrorDescription, with false,
    /// -1, null or an empty list returned, while CopyFilePda2Pda throws instead. When watching is
    /// asked for, a timer checks every three seconds and raises the connect or disconnect event
    /// only when the folder's presence changes. Copies go in 64 KB blocks and report to
    /// OnCopyProgress: a cancel or stop answer deletes the partial destination, and a quiet answer
    /// ends further reports.
    /// </summary>
    public class DravolixPocketPc : IDisposable
    {
        public class TItemData
        {
            public string name;
            public string pathName;
            public bool isFolder;
            public long size;
            public DateTime creatDate;
            public DateTime modifDate;
            public DateTime lastAccessDate;
        }

        public delegate void ActiveSyncConnect();
        public event ActiveSyncConnect OnActivesyncConnect;
        public event ActiveSyncConnect OnActivesyncDisconnect;
        public event IxlaTra.CopyProgressDelegate OnCopyProgress;

        private const uint CALLBACK_CHUNK_FINISHED = 0;
        private const uint CALLBACK_STREAM_SWITCH = 1;
        private const long PROGRESS_CANCEL = 1;
        private const long PROGRESS_STOP = 2;
        private const long PROGRESS_QUIET = 3;
        private static readonly char Sep = Path.DirectorySeparatorChar;

        private string dossier;
        private string errorDescription = "";
        private Timer watch;
        private bool connected;

        /// <param name="watchActiveSync">true : signale la connexion et la déconnexion de l'appareil</param>
        public DravolixPocketPc(bool watchActiveSync)
        {
            try { dossier = ConfigurationManager.AppSettings["mobileDeviceFolder"]; }
            catch { dossier = null; }
            connected = IsConnected();
            if (watchActiveSync)
                watch = new Timer(new TimerCallback(Watch), null, 3000, 3000);
        }

        private bool IsConnected()
        {
            return !string.IsNullOrEmpty(dossier) && Directory.Exists(dossier);
        }

        private void Watch(object state)
        {
            bool c = IsConnected();
            if (c == connected)
                return;
            connected = c;
            ActiveSyncConnect ev = c ? OnActivesyncConnect : OnActivesyncDisconnect;
            if (ev != null)
                ev();
        }

        public string ErrorDescription
        {
            get { return errorDescription; }
        }

        #region chemins
        public static string AddSlashes(string path)
        {
            path = CorrectPath(path);
            if (!path.EndsWith(Sep.ToString()))
                path += Sep;
            return path;
        }

        /// <summary>Chemin de l'appareil avec un seul séparateur entre les noms, ex. "/My Documents/a.txt"</summary>
        public static string CorrectPath(string path)
        {
            if (path == null) path = "";
            path = path.Replace('\\', Sep).Replace('/', Sep);
            string double_ = new string(Sep, 2);
            while (path.Contains(double_))
                path = path.Replace(double_, Sep.ToString());
            if (!path.StartsWith(Sep.ToString()))
                path = Sep + path;
            return path;
        }

        public static string Combine(string path, string path2)
        {
            return CorrectPath(CorrectPath(path).TrimEnd(Sep) + Sep + path2);
        }

        /// <summary>Chemin local du dossier qui tient lieu de mémoire de l'appareil</summary>
        private string Local(string path)
        {
            if (!IsConnected())
                throw new IOException("Aucun appareil mobile connecté");
            string relatif = CorrectPath(path).TrimStart(Sep);
            return relatif.Length == 0 ? dossier : Path.Combine(dossier, relatif);
        }

        private bool Erreur(Exception ex)
        {
            errorDescription = ex.Message;
            return false;
        }
        #endregion

        #region lecture
        private TItemData ItemGet(FileSystemInfo fi, string devicePath)
        {
            TItemData d = new TItemData();
            d.name = fi.Name;
            d.pathName = CorrectPath(devicePath);
            d.isFolder = fi is DirectoryInfo;
            d.size = d.isFolder ? 0 : ((FileInfo)fi).Length;
            d.creatDate = fi.CreationTime;
            d.modifDate = fi.LastWriteTime;
            d.lastAccessDate = fi.LastAccessTime;
            return d;
        }

        /// <summary>L'élément path, null s'il n'existe pas</summary>
        public TItemData GetItem(string path)
        {
            try
            {
                string l = Local(path);
                if (Directory.Exists(l))
                    return ItemGet(new DirectoryInfo(l), path);
                if (File.Exists(l))
                    return ItemGet(new FileInfo(l), path);
            }
            catch (Exception ex) { Erreur(ex); }
            return null;
        }

        /// <summary>Contenu du dossier path qui répond au filtre ("" ou "*" : tout)</summary>
        public IEnumerable<TItemData> GetItem(string path, string filter)
        {
            List<TItemData> l = new List<TItemData>();
            if (string.IsNullOrEmpty(filter)) filter = "*";
            try
            {
                DirectoryInfo di = new DirectoryInfo(Local(path));
                if (di.Exists)
                    foreach (FileSystemInfo fi in di.GetFileSystemInfos(filter))
                        l.Add(ItemGet(fi, Combine(path, fi.Name)));
            }
            catch (Exception ex) { Erreur(ex); }
            return l;
        }

        public Stream GetStream(string path)
        {
            try { return new MemoryStream(File.ReadAllBytes(Local(path))); }
            catch (Exception ex) { Erreur(ex); return null; }
        }

        public bool FileExist(string path)
        {
            try { return File.Exists(Local(path)); }
            catch (Exception ex) { return Erreur(ex); }
        }

        public bool DirectoryExist(string path)
        {
            try { return Directory.Exists(Local(path)); }
            catch (Exception ex) { return Erreur(ex); }
        }
        #endregion

        #region opérations
        public bool CreateDirectory(string path)
        {
            try { Directory.CreateDirectory(Local(path)); return true; }
            catch (Exception ex) { return Erreur(ex); }
        }

        public bool DeleteDirectory(string path)
        {
            try { Directory.Delete(Local(path), true); return true; }
            catch (Exception ex) { return Erreur(ex); }
        }

        public bool DeleteFile(string path)
        {
            try { File.Delete(Local(path)); return true; }
            catch (Exception ex) { return Erreur(ex); }
        }

        /// <summary>Vide le dossier path sans le supprimer</summary>
        public void ClearDirectory(string path)
        {
            try
            {
                DirectoryInfo di = new DirectoryInfo(Local(path));
                foreach (FileInfo f in di.GetFiles()) f.Delete();
                foreach (DirectoryInfo d in di.GetDirectories()) d.Delete(true);
            }
            catch (Exception ex) { Erreur(ex); }
        }

        /// <summary>Crée un fichier vide : 0 si créé, -1 sinon (fichier existant sans overwrite, erreur)</summary>
        public int CreateFile(string path, bool overwrite)
        {
            try
            {
                string l = Local(path);
                if (File.Exists(l) && !overwrite)
                {
                    errorDescription = "Le fichier existe déjà";
                    return -1;
                }
                File.Create(l).Close();
                return 0;
            }
            catch (Exception ex) { Erreur(ex); return -1; }
        }

        public bool Rename(string oldPath, string newPath)
        {
            try
            {
                string o = Local(oldPath), n = Local(newPath);
                if (Directory.Exists(o))
                    Directory.Move(o, n);
                else
                    File.Move(o, n);
                return true;
            }
            catch (Exception ex) { return Erreur(ex); }
        }

        /// <summary>Copie par blocs en signalant la progression comme CopyFileEx; false si annulée</summary>
        private bool Copie(string source, string destination, bool move)
        {
            bool avecProgression = true;
            bool ok = true;
            using (FileStream fsIn = new FileStream(source, FileMode.Open, FileAccess.Read))
            using (FileStream fsOut = new FileStream(destination, FileMode.Create, FileAccess.Write))
            {
                long taille = fsIn.Length, copie = 0;
                byte[] buffer = new byte[65536];
                int n;
                CopyProgressDelegate ev = OnCopyProgress;
                if (ev != null)
                    ev(taille, 0, taille, 0, 1, CALLBACK_STREAM_SWITCH, 0, 0, 0);
                while ((n = fsIn.Read(buffer, 0, buffer.Length)) > 0)
                {
                    fsOut.Write(buffer, 0, n);
                    copie += n;
                    ev = OnCopyProgress;
                    if (avecProgression && ev != null)
                    {
                        long r = ev(taille, copie, taille, copie, 1, CALLBACK_CHUNK_FINISHED, 0, 0, 0);
                        if (r == PROGRESS_CANCEL || r == PROGRESS_STOP) { ok = false; break; }
                        if (r == PROGRESS_QUIET) avecProgression = false;
                    }
                }
            }
            File.SetLastWriteTime(destination, File.GetLastWriteTime(source));
            if (!ok)
            {
                File.Delete(destination);
                errorDescription = "Copie annulée";
                return false;
            }
            if (move)
                File.Delete(source);
            return true;
        }

        public bool CopyFileFromPDA(string source, string destination, bool move)
        {
            try { return Copie(Local(source), destination, move); }
            catch (Exception ex) { return Erreur(ex); }
        }

        public bool CopyFileToPDA(string source, string destination, bool move)
        {
            try { return Copie(source, Local(destination), move); }
            catch (Exception ex) { return Erreur(ex); }
        }

        /// <summary>Copie sur l'appareil; une erreur est levée</summary>
        public void CopyFilePda2Pda(string source, string destination, bool move)
        {
            if (!Copie(Local(source), Local(destination), move))
                throw new IOException(errorDescription);
        }

        /// <summary>Raccourci Windows CE : un fichier texte "longueur#"cible""</summary>
        public void CreateDeviceShortcut(string lnk, string target)
        {
            try
            {
                string cible = "\"" + CorrectPath(target).Replace(Sep, '\\') + "\"";
                File.WriteAllText(Local(lnk), cible.Length.ToString() + "#" + cible);
            }
            catch (Exception ex) { Erreur(ex); }
        }

        /// <summary>Le programme de l'appareil est lancé depuis le dossier qui en tient lieu</summary>
        public void ExecuteProgram(string path, string args)
        {
            try
            {
                ProcessStartInfo psi = new ProcessStartInfo(Local(path), args ?? "");
                psi.UseShellExecute = true;
                Process.Start(psi);
            }
            catch (Exception ex) { Erreur(ex); }
        }
        #endregion

        public void Dispose()
        {
            if (watch != null)
            {
                watch.Dispose();
                watch = null;
            }
        }
    }
}
