/*
 * Runs a four-step wizard that checks for, downloads and installs a new version of the application
 * named in the settings. SetStep drives the steps. Step 2 reads the installed file's version, then
 * a BackgroundWorker reads an XML version descriptor and compares major, minor and build. Step 3
 * downloads the package with a WebClient into download.part in the startup folder. Step 4 closes
 * running instances, extracts the zip over that folder and restarts the application. The shared
 * versionInfo field carries the download URL from the check to the download, and Next is
 * re-enabled only when an asynchronous stage succeeds.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Xml;
using ICSharpCode.SharpZipLib;
using ICSharpCode.SharpZipLib.Zip;

namespace AutoUpdater
{
    public partial class FMain : Form
    {
        /// <summary>
        /// Current wizard step, 1 to 4. The buttons move it by one through SetStep, whose switch
        /// has no default, so an out-of-range value changes nothing.
        /// </summary>
        private int step = 1;

        /// <summary>
        /// Holds the values read from the first row of the version XML, plus the comparison result
        /// computed in worker_DoWork.
        /// </summary>
        private struct VersionInfo
        {
            public string urlInfo;
            public string urlVersionDownload;
            public string lastVersion;
            public int versionMajor;
            public int versionMinor;
            public int versionBuild;
            /// <summary>
            /// True only when the remote major.minor.build is strictly greater than the installed
            /// file version; equal versions give false.
            /// </summary>
            public bool newerVersionPresent;
            public string message;
        }

        /// <summary>
        /// worker_DoWork writes this field's members directly, and Download later reads
        /// urlVersionDownload from it, so step 3 needs a successful step 2 first.
        /// </summary>
        private VersionInfo versionInfo = new VersionInfo();
        /// <summary>
        /// Set by GetApplicationVersion before the worker starts; worker_DoWork compares against
        /// its FileMajorPart, FileMinorPart and FileBuildPart.
        /// </summary>
        private FileVersionInfo applicationVersionInfo;

        private string applicationName = "";

        public FMain(string[] args)
        {
            // The controls must exist before the settings text and step 1 are applied to them.
            InitializeComponent();
            lbTitle.Text = Properties.Settings.Default.title;
            applicationName = Properties.Settings.Default.applicationName;
            SetStep(1);
        }

        /// <summary>
        /// The parameter shadows the field, so each case assigns this.step explicitly. Each case
        /// sets the buttons and brings its panel to the front, since all four panels fill pnMiddle
        /// and are stacked. It then starts the step's work.
        /// </summary>
        private void SetStep(int step)
        {
            switch (step)
            {
                case 1:
                    btLeft.Enabled = false;
                    btRight.Enabled = true;
                    lbStep1Message.Text = "Utilisez cet assistant pour vérifier la disponibilité d'une mise à jour pour " + applicationName + ".";
                    pnStep1.BringToFront();
                    this.step = step;
                    break;
                case 2:
                    btLeft.Enabled = true;
                    btRight.Enabled = false;
                    pnStep2.BringToFront();
                    // If the installed file's version cannot be read, no request is made and Next
                    // stays disabled.
                    if (GetApplicationVersion())
                    {
                        GetInfo(Properties.Settings.Default.serveurUrl1);
                    }
                    else
                    {
                        lbStep2Message.Text = "Impossible de vérifier la version actuellement installée.";
                    }
                    this.step = step;
                    break;
                case 3:
                    btRight.Enabled = false;
                    btLeft.Enabled = true;
                    pnStep3.BringToFront();
                    this.step = step;
                    // The download runs asynchronously, and client_DownloadFileCompleted
                    // re-enables Next when it succeeds.
                    Download();
                    break;
                case 4:
                    btRight.Enabled = false;
                    btLeft.Enabled = false;
                    pnStep4.BringToFront();
                    // Runs synchronously on the UI thread, so the form does not respond while
                    // processes are waited on and the zip is extracted.
                    Install();
                    this.step = step;
                    break;
            }
        }

        /// <summary>
        /// Cancels any running download and version check, then removes download.part.
        /// DeleteTmpFile ignores a delete that fails.
        /// </summary>
        private void FMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (client != null)
            {
                client.CancelAsync();
                client.Dispose();
            }

            if (worker != null)
            {
                worker.CancelAsync();
                worker.Dispose();
            }

            string tmpFile = Path.Combine(Application.StartupPath, "download.part");
            DeleteTmpFile(tmpFile);

        }

        private void btRight_Click(object sender, EventArgs e)
        {
            // Moving forward into step 2 or 3 starts that step's asynchronous work again.
            SetStep(step + 1);
        }

        private void btLeft_Click(object sender, EventArgs e)
        {
            SetStep(step - 1);
        }

        private void btClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Does nothing if download.part is absent. Otherwise it asks each running process named
        /// after applicationFile, without its extension, to close, and waits up to 10000 ms for
        /// each. It then extracts the package over the startup folder, deletes it and calls Reboot.
        /// </summary>
        private void Install()
        {
            lbStep4.Text = "Mise à jour en cours...";
            string tmpFile = Path.Combine(Application.StartupPath, "download.part");
            if (File.Exists(tmpFile))
            {
                FastZip zipPackage = new FastZip();
                zipPackage.CreateEmptyDirectories = true;
                zipPackage.RestoreAttributesOnExtract = true;
                zipPackage.RestoreDateTimeOnExtract = true;
                foreach (Process process in Process.GetProcessesByName(Path.GetFileNameWithoutExtension(Properties.Settings.Default.applicationFile)))
                {
                    process.CloseMainWindow();
                    process.WaitForExit(10000);
                    process.Dispose();
                }
                // Overwrite.Always replaces existing files in the startup folder without any
                // confirmation, and the final true restores each entry's stored timestamps.
                zipPackage.ExtractZip(tmpFile, Application.StartupPath, FastZip.Overwrite.Always, null, "", "", true);
                DeleteTmpFile(tmpFile);
                Reboot();
                lbStep4.Text = applicationName + " a été mis à jour. Cliquez sur Fermer pour redémarrer " + applicationName;
            }
        }

        /// <summary>
        /// Redimarre l'application qu'on a mis a jour
        /// </summary>
        private void Reboot()
        {
            // Only the first matching process is asked to close, and CloseMainWindow returns
            // without waiting for it to exit.
            string name = Path.GetFileNameWithoutExtension(Properties.Settings.Default.applicationFile);
            Process[] processes = Process.GetProcessesByName(name);
            if (processes.Length > 0)
            {
                processes[0].CloseMainWindow();
                processes[0].Dispose();
            }

            // Starts the same file whose version GetApplicationVersion read. Close then raises
            // FMain_FormClosing.
            string file = Path.Combine(Application.StartupPath, Properties.Settings.Default.applicationFile);
            Process.Start(file);
            Close();
        }

        /// <summary>
        /// Best-effort removal: any exception from File.Delete is swallowed, so callers cannot tell
        /// whether the file is gone.
        /// </summary>
        private void DeleteTmpFile(string tmpFile)
        {
            if (File.Exists(tmpFile))
            {
                try
                {
                    File.Delete(tmpFile);
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Created lazily in Download, then disposed and set to null when the download completes,
        /// so each download uses a new instance.
        /// </summary>
        private WebClient client;
        private void Download()
        {
            // A download that is already in progress is not started a second time when the user
            // returns to step 3.
            if (client != null && client.IsBusy)
            {
                return;
            }
            if (client == null)
            {
                client = new WebClient();
                // Sends the current Windows user's credentials if the server asks for
                // authentication.
                client.UseDefaultCredentials = true;
                client.DownloadProgressChanged += client_DownloadProgressChanged;
                client.DownloadFileCompleted += client_DownloadFileCompleted;
            }

            string tmpFile = Path.Combine(Application.StartupPath, "download.part");
            // Removes any package left by an earlier attempt before downloading to the same path.
            DeleteTmpFile(tmpFile);
            // new Uri throws UriFormatException if urlVersionDownload is not an absolute URI.
            Uri url = new Uri(versionInfo.urlVersionDownload);

            lbProgressMessage.Text = "Téléchargement en cours depuis " + url.Host;
            client.DownloadFileAsync(url, tmpFile);
        }

        /// <summary>
        /// Next is enabled only on success; a cancelled download leaves the message unchanged, and
        /// an error shows its message.
        /// </summary>
        private void client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            client.Dispose();
            client = null;
            if (!e.Cancelled && e.Error == null)
            {
                btRight.Enabled = true;
                lbProgressMessage.Text = "Le fichier a été téléchargé. Cliquez sur Suivant pour installer la nouvelle version de " + applicationName + ".";
            }
            else if (e.Error != null)
            {
                lbProgressMessage.Text = e.Error.Message;
            }
        }

        private void client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // The percentage is capped at 100 because ProgressBar.Value throws outside its 0 to
            // 100 range.
            pgDownload.Value = e.ProgressPercentage > 100 ? 100 : e.ProgressPercentage;
            // The division is on long values before conversion to double, so 1536 bytes shows as 1
            // Ko. An unknown total of -1 shows as 0 Ko.
            double bytesIn = e.BytesReceived / 1024;
            double totalBytes = e.TotalBytesToReceive / 1024;
            lbServerUrl.Text = bytesIn + " Ko /" + totalBytes + " Ko";
        }

        /// <summary>
        /// Created once and reused. If a check is already running, GetInfo only resets the status
        /// text.
        /// </summary>
        private BackgroundWorker worker;
        private void GetInfo(string serverUrl)
        {
            if (worker == null)
            {
                worker = new BackgroundWorker();
                worker.WorkerSupportsCancellation = true;
                worker.WorkerReportsProgress = true;
                worker.DoWork += worker_DoWork;
                worker.RunWorkerCompleted += worker_RunWorkerCompleted;
            }

            lbStep2Message.Text = "Vérification de la disponibilité d'une nouvelle version.";
            if (worker.IsBusy)
            {
                return;
            }
            worker.RunWorkerAsync(serverUrl);
        }

        /// <summary>
        /// Runs off the UI thread. Six untyped columns are declared under the table "version" so
        /// that ReadXml fills them, and only the first row is used. Any failure, such as a network
        /// error, no rows or a non-numeric version field, sets the result to "ERROR".
        /// </summary>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            DataSet dataSet = null;
            DataTable dataTable = null;
            dataSet = new DataSet("autoUpdate");
            dataSet.Locale = System.Globalization.CultureInfo.CurrentCulture;
            string url = e.Argument.ToString();

            dataTable = dataSet.Tables.Add("version");
            dataTable.Columns.Add("majeure");
            dataTable.Columns.Add("mineure");
            dataTable.Columns.Add("build");
            dataTable.Columns.Add("urlInfos");
            dataTable.Columns.Add("urlDownload");
            dataTable.Columns.Add("message");

            try
            {
                XmlReaderSettings readerSettings = new XmlReaderSettings();
                // A document containing a DTD makes reading throw, which ends in "ERROR".
                readerSettings.DtdProcessing = DtdProcessing.Prohibit;
                using (XmlReader reader = XmlReader.Create(url, readerSettings))
                {
                    dataSet.ReadXml(reader);
                }
                versionInfo.urlInfo = dataTable.Rows[0]["urlInfos"].ToString();
                versionInfo.urlVersionDownload = dataTable.Rows[0]["urlDownload"].ToString();
                // Example: majeure 2, mineure 5 and build 13 give "2.5.13".
                versionInfo.lastVersion = dataTable.Rows[0]["majeure"].ToString() + "." + dataTable.Rows[0]["mineure"].ToString() + "." + dataTable.Rows[0]["build"].ToString();
                versionInfo.versionMajor = Convert.ToInt32(dataTable.Rows[0]["majeure"]);
                versionInfo.versionMinor = Convert.ToInt32(dataTable.Rows[0]["mineure"]);
                versionInfo.versionBuild = Convert.ToInt32(dataTable.Rows[0]["build"]);
                versionInfo.message = dataTable.Rows[0]["message"].ToString();

                // Major decides first, then minor, then build. Example: remote 2.5.13 against
                // installed 2.5.12 gives true; remote 2.4.99 against 2.5.0 gives false at the
                // minor step.
                if (versionInfo.versionMajor > applicationVersionInfo.FileMajorPart)
                {
                    versionInfo.newerVersionPresent = true;
                }
                else if (versionInfo.versionMajor < applicationVersionInfo.FileMajorPart)
                {
                    versionInfo.newerVersionPresent = false;
                }
                else if (versionInfo.versionMajor == applicationVersionInfo.FileMajorPart)
                {
                    if (versionInfo.versionMinor > applicationVersionInfo.FileMinorPart)
                    {
                        versionInfo.newerVersionPresent = true;
                    }
                    else if (versionInfo.versionMinor < applicationVersionInfo.FileMinorPart)
                    {
                        versionInfo.newerVersionPresent = false;
                    }
                    else if (versionInfo.versionMinor == applicationVersionInfo.FileMinorPart)
                    {
                        if (versionInfo.versionBuild > applicationVersionInfo.FileBuildPart)
                        {
                            versionInfo.newerVersionPresent = true;
                        }
                        else if (versionInfo.versionBuild < applicationVersionInfo.FileBuildPart)
                        {
                            versionInfo.newerVersionPresent = false;
                        }
                        else if (versionInfo.versionBuild == applicationVersionInfo.FileBuildPart)
                        {
                            versionInfo.newerVersionPresent = false;
                        }
                    }
                }

                // worker_RunWorkerCompleted compares against this string and "ERROR".
                e.Result = "OK";
            }
            catch
            {
                e.Result = "ERROR";
            }
            finally
            {
                if (dataSet != null) dataSet.Dispose();
                if (dataTable != null) dataTable.Dispose();
            }
        }

        /// <summary>
        /// Runs on the UI thread. When no newer version exists, Back is disabled too and Next stays
        /// disabled from SetStep, so only Close remains.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Result.ToString() == "ERROR")
            {
                lbStep2Message.Text = "Impossible de vérifier la disponibilité d'une nouvelle version de " + applicationName + ".";
            }
            else
            {
                if (versionInfo.newerVersionPresent)
                {
                    btRight.Enabled = true;
                    lbStep2Message.Text =  "Une nouvelle version est disponible. Vous pouvez la télécharger en cliquant sur le bouton Suivant." + "\r\n" + versionInfo.message;
                }
                else
                {
                    lbStep2Message.Text = "Vous utilisez déjà la dernière version de " + applicationName + ".";
                    btLeft.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Returns false when FileVersionInfo.GetVersionInfo throws, for example when the
        /// configured file is not in the startup folder.
        /// </summary>
        private bool GetApplicationVersion()
        {
            bool result = false;
            try
            {
                applicationVersionInfo = FileVersionInfo.GetVersionInfo(Path.Combine(Application.StartupPath, Properties.Settings.Default.applicationFile));
                result = true;
            }
            catch
            {

            }
            return result;
        }

    }
}
