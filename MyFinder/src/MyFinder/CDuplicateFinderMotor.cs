/*
 * Scans a list of folders on a BackgroundWorker, hashing the non-empty files whose names pass a
 * filter, and then reports the groups of files that share a hash. Start runs worker_DoWork, which
 * resets the shared lists and walks each folder depth-first through ExploreFolder, adding each
 * path and its hash to two parallel lists. ProgressChanged passes the current folder and count to
 * OnProgress. When the worker finishes, RunWorkerCompleted either starts a pending restart or
 * calls ClearNonDuplicate, which raises OnDuplicateFileFound for each group and then
 * OnWorkCompleted. Folders must be set before Start.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections;
using IxlaTra.Fichier;
using IxlaTra;
using System.IO;
using System.Text.RegularExpressions;

namespace MyFinder
{
    public class CDuplicateFinderMotor
    {
        public delegate void DuplicateFileFound(object sender, string hash, List<string> duplicateFile);
        private DuplicateFileFound onDuplicateFileFound;
        public event DuplicateFileFound OnDuplicateFileFound
        {
            add { onDuplicateFileFound += value; }
            remove { onDuplicateFileFound -= value; }
        }

        public delegate void ProgressCallback(object sender, string folder, int nbFile);
        private ProgressCallback onProgress;
        public event ProgressCallback OnProgress
        {
            add { onProgress += value; }
            remove { onProgress -= value; }
        }

        public delegate void WorkerCompletedCallback(Object sender);
        private WorkerCompletedCallback onWorkCompleted;
        public event WorkerCompletedCallback OnWorkCompleted
        {
            add { onWorkCompleted += value; }
            remove { onWorkCompleted -= value; }
        }

        /// <summary>
        /// lfile and lfileHash are parallel lists, with entry k of lfileHash holding the hash of
        /// entry k of lfile, so every add or remove must touch both lists at the same index.
        /// </summary>
        private List<string> lfile;
        private List<string> lfileHash;
        private Hashtable htDuplicateFile;
        /// <summary>
        /// Folder currently being explored; the worker writes it and the progress handler reads it.
        /// </summary>
        string folderActu = "";

        List<string> folders;
        DravolixFileMd5Sha hasher;
        String filter = "";
        public String Filter
        {
            get { return filter; }
            set { filter = value; }
        }

        private int nbFileAnalysed;

        private BackgroundWorker worker;
        /// <summary>
        /// Set when Start is called during a run, so that the completion handler starts a new run
        /// instead of reporting results.
        /// </summary>
        private bool restartPending;

        public void Folders(List<String> folders)
        {
            this.folders = folders;
        }

        public CDuplicateFinderMotor()
        {
            lfile = new List<string>();
            lfileHash = new List<string>();
            htDuplicateFile = new Hashtable();
            hasher = new DravolixFileMd5Sha();
            worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
            worker.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
        }

        /// <summary>
        /// Runs on the worker thread and discards the results of any earlier run before it walks
        /// the folders in list order.
        /// </summary>
        void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            htDuplicateFile.Clear();
            lfile.Clear();
            lfileHash.Clear();
            nbFileAnalysed = 0;
            foreach (string folder in folders)
            {
                ExploreFolder(folder);
            }
        }

        void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (onProgress!=null)
            {
                onProgress(this, folderActu, nbFileAnalysed);
            }
        }

        /// <summary>
        /// This also runs after a cancelled run that was not restarted, so the files hashed before
        /// Stop are still grouped and reported.
        /// </summary>
        void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (restartPending)
            {
                restartPending = false;
                worker.RunWorkerAsync();
                return;
            }
            ClearNonDuplicate();
            if (onWorkCompleted!=null)
            {
                onWorkCompleted(this);
            }
        }

        public void Stop()
        {
            restartPending = false;
            worker.CancelAsync();
        }
        /// <summary>
        /// Stop clears restartPending, so the flag must be set after calling it; the new run starts
        /// only when the cancelled one completes.
        /// </summary>
        public void Start()
        {
            if (worker.IsBusy)
            {
                Stop();
                restartPending = true;
                return;
            }
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Recursive and depth-first: the files of a folder are handled before its subfolders.
        /// Cancellation is checked before each file and each subfolder, so a stop takes effect
        /// between items. A folder whose listing throws UnauthorizedAccessException is skipped with
        /// its whole subtree; other exceptions are not caught here.
        /// </summary>
        private void ExploreFolder(string folder)
        {
            folderActu = folder;
            worker.ReportProgress(0);
            if (worker.CancellationPending) return;
            string[] files;
            string[] subFolders;
            try
            {
                files = Directory.GetFiles(folder);
                subFolders = Directory.GetDirectories(folder);
            }
            catch (UnauthorizedAccessException)
            {
                return;
            }
            foreach (string file in files)
            {
                if (worker.CancellationPending) return;
                FileInfo fInfo = new FileInfo(file);
                // Empty files are never hashed, so they never appear in a group.
                if (fInfo != null && fInfo.Length > 0)
                {
                    string fileName = Path.GetFileName(file);
                    if (TestFilter(file, filter) == true)
                    {
                        string hash = GetHash(file);
                        if (hash.Length > 0) SaveHashFile(file, hash);
                    }
                }
            }

            foreach (string folderSub in subFolders)
            {
                if (worker.CancellationPending) break;
                ExploreFolder(folderSub);
            }
        }


        private string GetHash(string file)
        {
            string hash = hasher.GetMD5Hash(file);
            // The "ERROR" result is turned into an empty hash; the caller does not record such files.
            if (hash == "ERROR")
            {
                hash = "";
            }
            return hash;
        }
        private void SaveHashFile(string file, string hash)
        {
            lfile.Add(file);
            lfileHash.Add(hash);
            // Counts only the files that were recorded, and this count is the number sent with
            // each progress report.
            nbFileAnalysed++;
        }


        /// <summary>
        /// Builds each group from the first remaining entry, moving every later entry with the same
        /// hash into lsame and removing it from both lists, and then removes the first entry. For
        /// the hashes A,B,A,C,B, A groups entries 0 and 2, B groups the two Bs, and C is alone and
        /// raises nothing. The cost grows with the square of the file count.
        /// </summary>
        private void ClearNonDuplicate()
        {
            List<string> lsame = new List<string>();
            int i = 0;
            while (lfile.Count > 0)
            {
                lsame.Clear();
                int j = i + 1;
                while (j < lfile.Count)
                {
                    if (lfileHash[i] == lfileHash[j])
                    {
                        if (lsame.Count == 0) lsame.Add(lfile[i]);
                        lsame.Add(lfile[j]);
                        lfile.RemoveAt(j);
                        lfileHash.RemoveAt(j);
                    }
                    else ++j;
                }
                // lsame is one list object that is cleared and reused for the next group, so a
                // handler that keeps it should copy it.
                if (onDuplicateFileFound!=null && lsame.Count>1) onDuplicateFileFound(this, lfileHash[i], lsame);
                lfile.RemoveAt(0);
                lfileHash.RemoveAt(0);
            }
        }

        /// <summary>
        /// A filter that starts with ^ is used as it stands as a case-insensitive regex. Any other
        /// filter is a ;-separated list of wildcard patterns, and a &gt; anywhere in a part marks
        /// that part as an exclusion.
        /// </summary>
        public Boolean TestFilter(string nom, string filtres)
        {
            if (filtres.Length == 0 || filtres == "*.*")
                return true;

            RegexOptions options = RegexOptions.IgnoreCase;
            if (filtres.StartsWith("^"))
            {
                Regex reg = new Regex(filtres, options);
                if (reg.IsMatch(nom)) return true;
            }
            else
            {
                Boolean retour = false;
                Boolean hasInclude = false;
                foreach (string part in filtres.Split(';'))
                {
                    string nompart = part;
                    Boolean Exclus = nompart.IndexOf(">") >= 0;
                    nompart = nompart.Replace(">", "");
                    // Escape turns * and ? into \* and \?, which are then replaced by .* and ., so
                    // *.txt becomes ^.*\.txt$ and has to match the whole string.
                    string rfiltes = "^" + Regex.Escape(nompart).Replace("\\*", ".*").Replace("\\?", ".") + "$";
                    Regex reg = new Regex(rfiltes, options);
                    Boolean retp = reg.IsMatch(nom);
                    // Any matching exclusion rejects the file; otherwise one matching included
                    // pattern, or having no included pattern, accepts it. For "*.txt;>*old*", "a.txt" is accepted and
                    // "old.txt" is rejected.
                    if (!Exclus) hasInclude = true;
                    if (retp) { if (Exclus) return false; retour = true; }
                }
                return retour || !hasInclude;
            }
            return false;
        }
    }
}
