/*
 * Encrypts or decrypts a set of files into a destination folder on a BackgroundWorker, with the
 * mode fixed at construction. The caller fills the list through SetListOfFile, which expands
 * selected folders and records each file's path relative to its selection's parent folder. The
 * Valider button copies the destination and starts the worker with the key text. The worker passes
 * each file to Crypt or Decrypt, which rebuild that relative path under the destination. Progress
 * counts files, not percent, and Annuler stops the run before the next file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;
using IxlaTra.Fichier;

namespace MyFinder
{
    public partial class FCrypt : Form
    {
        #region Delegate Declarations
        // call the delegate to get access to the control
        // created via a different thread.
        private delegate void UpdateProgressCallback(int value);
        #endregion

        /// <summary>
        /// Picks the window and label texts, the default destination subfolder name, and whether
        /// each file goes through Crypt or Decrypt.
        /// </summary>
        public enum ModeCrypt { Crypter = 0, Decrypter = 1 };
        private CParam param;
        private List<string> listFile;
        private ModeCrypt mode;
        private BackgroundWorker worker;
        /// <summary>
        /// Copied from tbDestination when a run starts, so the worker thread reads this field
        /// rather than the text box.
        /// </summary>
        private string pathDestination;
        /// <summary>
        /// Path of each file of listFile below the folder of its selected item, kept under
        /// pathDestination so that files of the same name in different subfolders stay apart.
        /// </summary>
        private Dictionary<string, string> listNomDest = new Dictionary<string, string>();

        public FCrypt(ModeCrypt mode, CParam param)
        {
            InitializeComponent();
            this.mode = mode;
            this.param = param;
            this.listFile = new List<string>();

            // Stays disabled until SetListOfFile finds at least one file.
            btCryptoValider.Enabled = false;
            
            worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
            worker.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);

            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;

            param.skin.SkinApply(this);
            param._trad.TraducApply(this);
            // The mode-specific texts are assigned after TraducApply, so they are the ones shown
            // on these two controls.
            if (mode == ModeCrypt.Crypter)
                this.Text = param._trad.Get("FCrypt");
            else
                this.Text = param._trad.Get("FDecrypt");

            // SetListOfFile fills the %n and %s markers of this text; if they are absent, the
            // count is not shown.
            if (mode == ModeCrypt.Crypter)
                lbCrypterInfo.Text = param._trad.Get("lbCrypterInfoCrypt");
            else
                lbCrypterInfo.Text = param._trad.Get("lbCrypterInfoDeCrypt");

            lbTermine.Text = "";
        }

        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // ProgressPercentage carries a file count here. DoWork calls this handler itself on
            // the worker thread rather than through ReportProgress, which is why UpdateProgress
            // marshals to the UI thread.
            UpdateProgress(e.ProgressPercentage);
        }

        void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Fills the bar to its Maximum, the file count, whether the run ended normally, was
            // cancelled or stopped on a folder error.
            UpdateProgress(listFile.Count);
            btCryptoAnnuler.Enabled = false;
            lbTermine.Text = param._trad.Get("mgFinish");
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (e == null)
                return;
            if (e.Argument == null)
                return;

            // The argument is the key text from tbCle; an empty key still passes the null check
            // and is padded later.
            string cle = Convert.ToString(e.Argument);
            int i;

            try
            {
                // Creation des dossiers
                if (!System.IO.Directory.Exists(pathDestination))
                    System.IO.Directory.CreateDirectory(pathDestination);
            }
            catch (Exception ex)
            {
                // If the destination can't be created, no file is processed, yet completion still
                // runs and shows the finished text.
                FMessageBox.Show(param._trad.Get("ErrorUnknown") + " " + ex.Message, param.delayMessage, MessageBoxIcon.Error);
                return;
            }

            i = 0;
            foreach (string file in listFile)
            {
                // Cancellation is checked only between files, so a file already started is
                // finished first.
                if (worker.CancellationPending)
                    return;

                i++;
                // i runs from 1 to the file count, matching the Maximum set in
                // btCryptoValider_Click.
                worker_ProgressChanged(sender, new ProgressChangedEventArgs(i, null));
                if (mode == ModeCrypt.Crypter)
                {
                    try
                    {
                        Crypt(file, cle);
                    }
                    catch (Exception ex)
                    {
                        // A failing file is reported and the loop goes on with the next one.
                        FMessageBox.Show(param._trad.Get("ErrorUnknown") + " " + ex.Message, param.delayMessage, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    try
                    {
                        Decrypt(file, cle);
                    }
                    catch (Exception ex)
                    {
                        FMessageBox.Show(param._trad.Get("ErrorUnknown") + " " + ex.Message, param.delayMessage, MessageBoxIcon.Error);
                    }
                }
            }
        }

        private void UpdateProgress(int value)
        {
            // Invoke blocks the worker until the UI thread has set the value, which must lie
            // between 0 and the bar's Maximum.
            if (pgProgress.InvokeRequired)
            {
                UpdateProgressCallback update = new UpdateProgressCallback(UpdateProgress);
                pgProgress.Invoke(update, new object[] { value });
            }
            else
            {
                pgProgress.Value = value;
            }
        }

        public void SetListOfFile(ArrayList list)
        {
            if (list == null)
                return;

            // Each call replaces the previous list and its relative names.
            listFile.Clear();
            listNomDest.Clear();

            foreach(TFIC item in list)
            {
                // premier marks where this item's files begin, so only those get this item's
                // relative names below.
                int premier = listFile.Count;
                if (item.dossier)
                {
                    // Only the first item sets the default destination, a "Crypt" or "Decrypt"
                    // folder beside it. Assigning the text fires tbDestination_TextChanged while
                    // the list may still be empty, so the button state is set again after the
                    // loop.
                    if (tbDestination.Text.Length == 0)
                        tbDestination.Text = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(item.path), mode == ModeCrypt.Crypter ? "Crypt" : "Decrypt");

                    ExploreFolder(item.path);
                }
                else
                {
                    if (tbDestination.Text.Length == 0)
                        tbDestination.Text = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(item.path), mode == ModeCrypt.Crypter ? "Crypt" : "Decrypt");

                    listFile.Add(item.path);
                }
                // For the folder item D:\A\Photos and its file D:\A\Photos\Sub\x.jpg, the parent
                // D:\A is 4 characters long, which leaves \Photos\Sub\x.jpg, trimmed to
                // Photos\Sub\x.jpg. A selected file D:\A\y.txt maps to y.txt.
                for (int i = premier; i < listFile.Count; i++)
                    listNomDest[listFile[i]] = listFile[i].Substring(System.IO.Path.GetDirectoryName(item.path).Length).TrimStart('\\', '/');
            }
            btCryptoValider.Enabled = listFile.Count > 0;

            // The markers are replaced in place, so a later call finds them gone and leaves the
            // earlier count. With 3 files, %n becomes "3" and %s becomes "s"; with 1 file, %s
            // becomes empty.
            lbCrypterInfo.Text = lbCrypterInfo.Text.Replace("%n", listFile.Count.ToString());
            lbCrypterInfo.Text = lbCrypterInfo.Text.Replace("%s", listFile.Count < 2 ? "" : "s");
        }

        private void ExploreFolder(string folder)
        {
            // Subfolders are listed before the folder's own files. Errors from reading a folder
            // are not caught here and reach the caller of SetListOfFile.
            foreach (string chemin in System.IO.Directory.GetDirectories(folder))
            {
                ExploreFolder(chemin);
            }

            foreach (string file in System.IO.Directory.GetFiles(folder))
            {
                listFile.Add(file);
            }
        }

        private void FCrypt_Load(object sender, EventArgs e)
        {
            tbCle.Focus();
        }

        private void btCryptoValider_Click(object sender, EventArgs e)
        {
            // A click while a run is in progress is ignored.
            if (worker.IsBusy)
                return;

            lbTermine.Text = "";

            if (listFile.Count == 0)
            {
                btCryptoValider.Enabled = false;
                return;
            }

            if (tbDestination.Text.Length == 0)
            {
                btCryptoValider.Enabled = false;
                return;
            }

            btCryptoAnnuler.Enabled = true;

            pgProgress.Visible = true;
            pgProgress.Maximum = listFile.Count;
            pgProgress.Minimum = 0;
            pgProgress.Value = 0;

            pathDestination = tbDestination.Text;


            // The key text is passed as the worker argument, so later edits to tbCle do not affect
            // a running job.
            worker.RunWorkerAsync(tbCle.Text);
        }

        private void btCryptoAnnuler_Click(object sender, EventArgs e)
        {
            // Only requests a stop; DoWork sees it before the next file.
            worker.CancelAsync();
        }

        private void btParcourir_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fd = new FolderBrowserDialog();
            fd.ShowNewFolderButton = true;

            if (fd.ShowDialog() == DialogResult.OK)
            {
                tbDestination.Text = fd.SelectedPath;
            }
        }

        private void tbDestination_TextChanged(object sender, EventArgs e)
        {
            if (tbDestination.Text.Length > 0 && listFile.Count>0)
                btCryptoValider.Enabled = true;
            else
                btCryptoValider.Enabled = false;
        }

        private void Crypt(string file, string cle)
        {
            // Keys under 8 characters are padded with 'x', so "abc" becomes "abcxxxxx". tbCle's
            // MaxLength of 8 keeps typed keys at or under that length.
            if (cle.Length < 8)
                cle = cle.PadRight(8, 'x');

            // A selected file lands in pathDestination, and a selected folder lands there with its
            // subfolders, so files with the same name in different subfolders stay apart.
            string destFile = System.IO.Path.Combine(pathDestination, listNomDest[file]);

            // Matches when the destination is the selected item's own parent folder, since the
            // relative name then rebuilds the source path; such a file is skipped with a message.
            if (destFile == file)
            {
                MessageBox.Show(param._trad.Get("cryptoSameFile"));
                return;
            }

            // Creates the subfolders that the relative name carries before the output is written.
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(destFile));
            DravolixCrypto.EncryptFile(file, destFile, cle);
		}

        /// <summary>
        /// Uses the same mapping, padding and same-file guard as Crypt, with
        /// DravolixCrypto.DecryptFile in place of EncryptFile.
        /// </summary>
        private void Decrypt(string file, string cle)
        {
            if (cle.Length < 8)
                cle = cle.PadRight(8, 'x');

            string destFile = System.IO.Path.Combine(pathDestination, listNomDest[file]);

            if (destFile == file)
            {
                MessageBox.Show(param._trad.Get("cryptoSameFile"));
                return;
            }

            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(destFile));
            DravolixCrypto.DecryptFile(file, destFile, cle);
        }
    }
}
