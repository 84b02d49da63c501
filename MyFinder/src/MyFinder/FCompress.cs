/*
 * A progress window that zips files and folders, or extracts zip, rar, ace and cab archives, on a
 * BackgroundWorker so the form stays responsive. Compress or Uncompress resets the labels, shows
 * the form and hands the worker an object array whose slots worker_DoWork unpacks to choose the
 * routine. The worker threads report through the Set* helpers, which marshal onto the UI thread,
 * and poll CancellationPending, which Cancel or closing the form sets. When the worker ends, the
 * form closes if tbErreur is empty and otherwise grows to show the error.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Threading;



namespace MyFinder
{
	/// <summary>
	/// Description résumée de Compression.
	/// </summary>
	public partial class FCompress : Form
    {
        public enum TypeAction { Compress, Uncompress };
        public enum TypeArchive { Zip, Rar, Ace, Cab };

        #region Declaration des variables

        /// <summary>
        /// Taken when the form is built, so the elapsed time shown by timer1_Tick counts from
        /// construction, not from the start of the job.
        /// </summary>
        DateTime tsStart = DateTime.Now;
        private System.ComponentModel.IContainer components;
        private Panel panel1;
        private ProgressBar pgBar;
        private Label lbProgress;
        private Label lbArchive;
        private Button btAnnuler;
        private PictureBox pictureBox1;
        private Panel panel2;
        private TextBox tbErreur;
        private System.Windows.Forms.Timer timer1;
        private Panel panel3;
        private Label lbDuree;

        private BackgroundWorker worker;

        #endregion

        #region Constructeur et Dispose

        /// <summary>
		/// Constructeur
		/// </summary>
		public FCompress(CParam param)
		{
            InitializeComponent();

            // Cancellation is only cooperative: the work methods poll CancellationPending, and no
            // progress reporting is enabled because the Set* helpers update the controls directly.
            worker = new System.ComponentModel.BackgroundWorker();
            worker.WorkerSupportsCancellation = true;
            worker.DoWork += new System.ComponentModel.DoWorkEventHandler(worker_DoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);

            // Started here so the icon animation and elapsed-time label run before any job is
            // launched.
            timer1.Enabled = true;
		}

        /// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #endregion

        #region Méthodes du thread

        void worker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Expected layout: [0] item list, [1] archive path, [2] TypeAction, [3] TypeArchive,
            // and for Uncompress [4] the destination folder.
            object[] parameters = e.Argument as object[];
            if (parameters.Length < 4)
                return;

            ArrayList items = (ArrayList)parameters[0];
            string archive = (string)parameters[1];
            TypeAction action = (TypeAction)parameters[2];
            TypeArchive typearchive = (TypeArchive)parameters[3];
            switch (action)
            {
                case TypeAction.Compress:
                    // An empty list skips zipping, so the worker ends at once and the completion
                    // handler closes the form.
                    if(items.Count > 0)
                        CompressZip(items, archive);
                    break;
                case TypeAction.Uncompress:
                    string destination = (string)parameters[4];
                    switch (typearchive)
                    {
                        case TypeArchive.Zip:
                            Unzip(items, archive, destination);
                            break;
                        case TypeArchive.Rar:
                            Unrar(items, archive, destination);
                            break;
                        case TypeArchive.Ace:
                            Unace(items, archive, destination);
                            break;
                        case TypeArchive.Cab:
                            Uncab(items, archive, destination);
                            break;
                    }
                    break;
            }
            
        }

        /// <summary>
        /// Runs on the UI thread after DoWork returns, so it can touch the controls directly. An
        /// empty error box means success; otherwise the error panel is shown and the form stays
        /// open.
        /// </summary>
        void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            timer1.Enabled = false;
            if (String.IsNullOrEmpty(tbErreur.Text))
            {
                this.Close();
            }
            else
            {
                ShowError(true);
            }

        }

        /// <summary>
        /// Méthode de compression
        /// </summary>
        /// <param name="items">Les items à compresser</param>
        /// <param name="archive">Le nom de l'archive</param>
        void CompressZip(ArrayList items, string archive)
        {
            ICSharpCode.SharpZipLib.Zip.ZipOutputStream ZipStream = null;

            try
            {
                // SetLevel(9) asks SharpZipLib for its highest compression.
                ZipStream = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(File.Create(archive));
                ZipStream.SetLevel(9);

                // Entry names are built relative to the archive's own folder, so an item in the
                // same folder as the archive lands at the root of the zip.
                string racine = Path.GetDirectoryName(archive);
                foreach (string item in items)
                {
                    // The bar advances once per top-level item, before the cancel check; Compress
                    // set Maximum to items.Count, so three items fill a bar of 3.
                    SetProgressInc();
                    if (worker.CancellationPending)
                        break;

                    SetProgressLabel(Path.GetFileName(item));


                    // Anything that is not an existing directory is treated as a file; a path that
                    // does not exist fails in File.OpenRead and the exception lands in the catch
                    // below.
                    if (!Directory.Exists(item))
                    {
                        ZipFiles(item, ZipStream, racine);
                    }
                    else
                    {
                        ZipDir(item, ZipStream, racine);
                    }
                }
            }
            catch (Exception ex)
            {
                SetError(ex.Message);
            }
            finally
            {
                if (ZipStream != null)
                {
                    // Finish writes the zip's closing directory so the archive stays readable even
                    // after a cancel or an error mid-loop.
                    ZipStream.Finish();
                    ZipStream.Dispose();
                }
            }
        }

        /// <summary>
        /// Recursive: writes a directory entry first, then recurses into subfolders, then adds the
        /// files, checking for cancellation before each step.
        /// </summary>
        void ZipDir(string path, ICSharpCode.SharpZipLib.Zip.ZipOutputStream ZipStream, string racine)
        {
            if (worker.CancellationPending)
                return;

            // The trailing backslash makes TransformDirectory treat the path as a folder, so the
            // entry is stored as a directory.
            if (!path.EndsWith(@"\"))
                path += @"\";

            ICSharpCode.SharpZipLib.Zip.ZipNameTransform zipNameTransform = new ICSharpCode.SharpZipLib.Zip.ZipNameTransform(racine);
            string entryName = path;
            entryName = zipNameTransform.TransformDirectory(entryName);
            ICSharpCode.SharpZipLib.Zip.ZipEntry entry = new ICSharpCode.SharpZipLib.Zip.ZipEntry(entryName);
            ZipStream.PutNextEntry(entry);

            foreach (string dir in Directory.GetDirectories(path))
            {
                if (worker.CancellationPending)
                    return;

                ZipDir(dir, ZipStream, racine);
            }

            foreach (string file in Directory.GetFiles(path))
            {
                if (worker.CancellationPending)
                    break;

                ZipFiles(file, ZipStream, racine);
            }
        }

        /// <summary>
        /// Reads the whole file into one buffer sized to its length, then writes it as a single
        /// entry named relative to racine.
        /// </summary>
        void ZipFiles(string file, ICSharpCode.SharpZipLib.Zip.ZipOutputStream ZipStream, string racine)
        {
            if (worker.CancellationPending)
                return;

            SetProgressLabel(Path.GetFileName(file));

            ICSharpCode.SharpZipLib.Zip.ZipNameTransform zipNameTransform = new ICSharpCode.SharpZipLib.Zip.ZipNameTransform(racine);
            using (FileStream fs = File.OpenRead(file))
            {
                byte[] buffer = new byte[fs.Length];
                fs.Read(buffer, 0, buffer.Length);
                ICSharpCode.SharpZipLib.Zip.ZipEntry entry = new ICSharpCode.SharpZipLib.Zip.ZipEntry(zipNameTransform.TransformFile(file));
                ZipStream.PutNextEntry(entry);
                ZipStream.Write(buffer, 0, buffer.Length);
            }

        }

        /// <summary>
        /// Uses SharpZipLib's FastZip; the items list is not used here, and the empty file filter
        /// is passed as the third ExtractZip argument.
        /// </summary>
        void Unzip(ArrayList items, string archive, string destination)
        {
            ICSharpCode.SharpZipLib.Zip.FastZipEvents events = new ICSharpCode.SharpZipLib.Zip.FastZipEvents();
            events.ProcessFile += new ICSharpCode.SharpZipLib.Core.ProcessFileHandler(zip_ProcessFile);
            events.Progress += new ICSharpCode.SharpZipLib.Core.ProgressHandler(zip_progress);
            events.ProgressInterval = TimeSpan.FromSeconds(1);

            // The bar is reset to a 0–100 scale because zip_progress reports percentages.
            SetProgressMax(100);
            SetProgress(0);

            ICSharpCode.SharpZipLib.Zip.FastZip fast = new ICSharpCode.SharpZipLib.Zip.FastZip(events);
            fast.CreateEmptyDirectories = true;
            try
            {
                fast.RestoreAttributesOnExtract = true;
                fast.RestoreDateTimeOnExtract = true;
                fast.ExtractZip(archive, destination, "");
            }
            catch (Exception ex)
            {
                SetError(ex.Message);
            }
        }

        /// <summary>
        /// Setting ContinueRunning to false is how a cancel request reaches FastZip between files.
        /// </summary>
        void zip_ProcessFile(object sender, ICSharpCode.SharpZipLib.Core.ScanEventArgs e)
        {
            SetProgressLabel(Path.GetFileName(e.Name));
            e.ContinueRunning = !worker.CancellationPending;
        }

        /// <summary>
        /// Called at most about once a second (ProgressInterval); the percentage is rounded to an
        /// int for the bar.
        /// </summary>
        void zip_progress(object sender, ICSharpCode.SharpZipLib.Core.ProgressEventArgs e)
        {
            SetProgress(Convert.ToInt32(e.PercentComplete));
            e.ContinueRunning = !worker.CancellationPending;
        }



        /// <summary>
        /// Extraction goes entry by entry: ReadHeader advances to the next file and Extract writes
        /// it to DestinationPath. A failing entry is recorded and skipped so the rest still
        /// extract, while a failure in Open or ReadHeader ends the loop via the outer catch.
        /// </summary>
        void Unrar(ArrayList items, string archive, string destination)
        {
            using (CUnrar unrar = new CUnrar())
            {
                unrar.MissingVolume += new MissingVolumeHandler(unrar_MissingVolume);
                unrar.ExtractionProgress += new ExtractionProgressHandler(unrar_ExtractionProgress);
                unrar.PasswordRequired += new PasswordRequiredHandler(unrar_PasswordRequired);

                unrar.DestinationPath = destination;

                SetProgressMax(100);
                SetProgress(0);

                try
                {
                    unrar.Open(archive, CUnrar.OpenMode.Extract);
                    while (unrar.ReadHeader())
                    {
                        try
                        {
                            unrar.Extract();
                        }
                        catch(System.IO.IOException ex)
                        {
                            // SetError replaces the text rather than appending, so only the last
                            // error survives to be shown.
                            SetError("Une erreur s'est produite dans : " + unrar.CurrentFile.FileName + " : \r\n" + ex.Message);
                            unrar.Skip();
                        }
                        catch (Exception ex)
                        {
                            SetError("Une erreur s'est produite dans : " + unrar.CurrentFile.FileName + " : \r\n" + ex.Message);
                            unrar.Skip();
                        }
                    }
                }
                catch (Exception ex)
                {
                    SetError(ex.Message);
                }
            }
        }

        void unrar_MissingVolume(object sender, MissingVolumeEventArgs e)
        {
            // OK lets extraction go on once the volume is inserted; Cancel stops it.
            e.ContinueOperation = MessageBox.Show(this, "Veuillez insérer le volume " + e.VolumeName,
                "MyFinder", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK;
        }

        void unrar_ExtractionProgress(object sender, ExtractionProgressEventArgs e)
        {
            SetProgressLabel(Path.GetFileName(e.FileName));
            SetProgress(Convert.ToInt32(e.PercentComplete));
            // Setting ContinueOperation to false is how a cancel request stops the rar extraction.
            e.ContinueOperation = !worker.CancellationPending;
        }

        void unrar_PasswordRequired(object sender, PasswordRequiredEventArgs e)
        {
            CUnrar obj = (CUnrar)sender;
            // Prompts with the archive name without extension; on OK the typed password is handed
            // back and extraction continues, otherwise it is stopped.
            FInputDialog frmInput = new FInputDialog("Mot de passe", Path.GetFileNameWithoutExtension(obj.ArchivePathName), "");
            if (frmInput.ShowDialog() == DialogResult.OK)
            {
                e.Password = frmInput._text;
                e.ContinueOperation = true;
            }
            else
            {
                e.ContinueOperation = false;
            }
            frmInput.Dispose();
        }

        void Unace(ArrayList items, string archive, string destination)
        {
            try
            {
                // Extraction runs only if the DLL initialises; AceDone in the finally block runs
                // either way, including after a failed init.
                if (AceDllWrapped.AceWrap.CallAceInitDll()) // Init DLL function
                {
                    AceDllWrapped.AceWrap.CallAceExtract(archive, "*.*", destination, 0); // Call Extract Dll Functions
                }
            }
            catch (Exception ex)
            {
                SetError(ex.Message);
            }
            finally
            {
                AceDllWrapped.AceWrap.AceDone();
            }
        }

        void Uncab(ArrayList items, string archive, string destination)
        {
            try
            {
                CabLib.Extract extract = new CabLib.Extract();
                extract.evBeforeCopyFile += new CabLib.Extract.delBeforeCopyFile(extract_evBeforeCopyFile);
                extract.ExtractFile(archive, destination);
            }
            catch (Exception ex)
            {
                SetError(ex.Message);
            }
        }

        /// <summary>
        /// Shows the file about to be copied and returns false once cancellation is pending.
        /// </summary>
        bool extract_evBeforeCopyFile(CabLib.Extract.kCabinetFileInfo pk_Info)
        {
            SetProgressLabel(pk_Info.s_File);
            return !worker.CancellationPending;
        }
        #endregion

        #region Interface publique

        /// <summary>
        /// Compression
        /// </summary>
        /// <param name="items">Les items à compresser</param>
        /// <param name="archive">Le nom de l'archive</param>
        public void Compress(ArrayList items, string archive)
        {
            // Resets the form before showing it, because an earlier run may have left an error, a
            // label or a shown error panel.
            SetTitle("Compression");
            SetError("");
            ShowError(false);

            SetProgressLabel("");
            SetProgress(0);
            SetProgressMax(items.Count);
            SetArchiveName(Path.GetFileName(archive));

            this.Show();

            // Four slots only: worker_DoWork reads no destination for Compress.
            worker.RunWorkerAsync(new object[]{items, archive, TypeAction.Compress, TypeArchive.Zip});

        }

        /// <summary>
        /// Décompression
        /// </summary>
        /// <param name="archive">Le nom de l'archive</param>
        /// <param name="destination">Le chemin de décompression</param>
        public void Uncompress(string archive, string destination)
        {
            SetTitle("Décompression");
            SetError("");
            ShowError(false);
            SetProgressLabel("");
            SetProgress(0);
            SetArchiveName(Path.GetFileName(archive));

            this.Show();

            // Zip is the fallback, so an unrecognised extension is extracted as a zip; comparison
            // is on the lower-cased extension, so ".RAR" matches ".rar".
            TypeArchive ta = TypeArchive.Zip;
            string extension = Path.GetExtension(archive).ToLower();
            switch (extension)
            {
                case ".zip":
                    ta = TypeArchive.Zip;
                    break;
                case ".cab":
                    ta = TypeArchive.Cab;
                    break;
                case ".rar":
                    ta = TypeArchive.Rar;
                    break;
                case ".ace":
                    ta = TypeArchive.Ace;
                    break;
            }

            // An empty item list is passed because none of the extract routines use it.
            worker.RunWorkerAsync(new object[]{new ArrayList(), archive, TypeAction.Uncompress, ta, destination});
            
        }

        /// <summary>
        /// Générer le nom de l'archive
        /// </summary>
        /// <param name="items">La liste des items</param>
        /// <returns>Le nom de l'archive</returns>
        public string GenerateArchiveName(ArrayList items)
        {
            #region GenerateArchiveName
            // Names the zip after the first item in that item's folder and adds a counter while
            // the name is taken. Example: items[0] = C:\data\report.txt gives C:\data\report.zip;
            // if that exists, C:\data\report (1).zip, then (2), and so on. A null or empty list
            // returns "".
            int i = 1;
            string archive = "";
            if (items != null && items.Count > 0)
            {
                archive = items[0].ToString();
                string filename = Path.GetFileNameWithoutExtension(archive);
                string dir = Path.GetDirectoryName(archive);
                archive = Path.Combine(dir, filename + ".zip");

                while (File.Exists(archive))
                {
                    archive = Path.Combine(dir, filename + " (" + i.ToString() + ").zip");
                    i += 1;
                }
            }

            return archive;
            #endregion
        }

        #endregion

        #region Interface privée

        private void SetPicture(TypeAction action)
        {
            switch (action)
            {
                case TypeAction.Compress:
                    pictureBox1.Image = menuIcon.compress;
                    break;
                default:
                    pictureBox1.Image = menuIcon.unzip;
                    break;
            }
        }

       
        /// <summary>
        /// The two fixed form heights keep the main panel the same size: the 44-pixel error panel
        /// adds roughly that much to the window (150 to 192).
        /// </summary>
        private void ShowError(bool show)
        {
            panel2.Visible = show;
            if (show)
            {
              
                panel2.Height = 44;
                Height = 192;
            }
            else
            {
                panel2.Height = 0;
                Height = 150;
            }
        }

        #region SetError, SetProgress, SetTitle, SetArchiveName

        /// <summary>
        /// The callbacks below follow one pattern: when called from the worker thread,
        /// InvokeRequired is true and the method re-invokes itself on the UI thread with the same
        /// argument, since WinForms controls may only be changed from the thread that created them.
        /// </summary>
        delegate void SetItemTextCallback(string texte, int col);

        delegate void SetErrorCallback(string error);
        private void SetError(string error)
        {
            if (this.tbErreur.InvokeRequired)
            {
                SetErrorCallback d = new SetErrorCallback(SetError);
                this.Invoke(d, new object[] { error });
            }
            else
            {
                tbErreur.Text = error;
            }
        }

        delegate void SetProgressBarCallback(int value);
        private void SetProgress(int valeur)
        {
            if (this.pgBar.InvokeRequired)
            {
                SetProgressBarCallback d = new SetProgressBarCallback(SetProgress);
                this.Invoke(d, new object[] { valeur });
            }
            else
            {
                pgBar.Value = valeur;
            }
        }

        delegate void SetProgressBarMaxCallback(int value);
        private void SetProgressMax(int valeur)
        {
            if (this.pgBar.InvokeRequired)
            {
                SetProgressBarMaxCallback d = new SetProgressBarMaxCallback(SetProgressMax);
                this.Invoke(d, new object[] { valeur });
            }
            else
            {
                pgBar.Maximum = valeur;
            }
        }

        delegate void SetProgressBarIncCallback();
        /// <summary>
        /// Wraps back to Minimum past Maximum: with Maximum 3 and Value 3, the next call gives 4
        /// &gt; 3, so the bar returns to 0.
        /// </summary>
        private void SetProgressInc()
        {
            if (this.pgBar.InvokeRequired)
            {
                SetProgressBarIncCallback d = new SetProgressBarIncCallback(SetProgressInc);
                this.Invoke(d);
            }
            else
            {
                int val = pgBar.Value + 1;
                if (val > pgBar.Maximum)
                {
                    val = pgBar.Minimum;
                }
                pgBar.Value = val;
            }
        }

        delegate void SetProgressLabelCallback(string label);
        private void SetProgressLabel(string label)
        {
            if (this.lbProgress.InvokeRequired)
            {
                SetProgressLabelCallback d = new SetProgressLabelCallback(SetProgressLabel);
                this.Invoke(d, new object[] { label });
            }
            else
            {
                lbProgress.Text = label;
            }
        }

        /// <summary>
        /// Unlike the helpers above, these write the controls directly, so they must be called from
        /// the UI thread, as Compress and Uncompress do.
        /// </summary>
        private void SetTitle(string title)
        {
            Text = title;
        }

        private void SetArchiveName(string archiveName)
        {
            lbArchive.Text = archiveName;
        }

        #endregion

        #endregion

        #region Evenements

        /// <summary>
        /// Cancel works by closing the form; FCompress_FormClosing then requests cancellation and
        /// waits for the worker.
        /// </summary>
        private void btAnnuler_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion

        /// <summary>
        /// Asks the worker to stop and waits for it, pumping messages meanwhile: the worker's
        /// Invoke calls need the UI thread to process them, so a plain blocking wait would hang.
        /// Also runs when RunWorkerCompleted closes the form, where IsBusy is already false.
        /// </summary>
        private void FCompress_FormClosing(object sender, FormClosingEventArgs e)
        {
                worker.CancelAsync();
                while (worker.IsBusy)
                {
                    Application.DoEvents();
                }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Moves the icon between Left 6 and 8 on each one-second tick to make it jiggle while
            // work runs.
            if (pictureBox1.Left == 6)
            {
                pictureBox1.Left = 8;
                pictureBox1.Top = 6;
            }
            else
            {
                pictureBox1.Left = 6;
                pictureBox1.Top = 6;
            }
            TimeSpan ts = DateTime.Now - tsStart;
            lbDuree.Text = CConversion.GetDuree(ts.TotalSeconds);
        }

	}
}
