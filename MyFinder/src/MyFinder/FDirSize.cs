/*
 * Shows a small progress window while folder sizes are worked out on a BackgroundWorker, either on
 * the local disk or through the Pocket PC link. DirSize is the public entry: it resets the window,
 * shows it and starts the worker. The worker looks up each path's list row, totals the folder
 * bytes recursively, and writes the new size into the row's TFIC tag and its size column. Every
 * control update from the worker goes through a setter that re-invokes itself on the UI thread.
 * The running byte total in tailleActu is shared with a one-second timer that shows elapsed time
 * and size until the worker finishes, fails or is cancelled.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using IxlaTra.Mobile;

namespace MyFinder
{
    public class FDirSize : Form
    {
        public enum TypeSystem
        {
            pocketPc,
            windows
        }

        /// <summary>
        /// Each delegate matches a setter below, so that setter can pass itself to Invoke when it
        /// is called from the worker thread.
        /// </summary>
        private delegate void SetFolderNameLabelCallback(string valeur);

        private delegate void SetProgressBarCallback(int value);

        private delegate void SetProgressBarIncCallback();

        private delegate void SetProgressBarMaxCallback(int value);

        private delegate void SetProgressLabelCallback(string label, long taille);

        private delegate void SetErrorCallback(string error);

        private delegate void FindPathCallback(ListView listview, string text);

        private delegate void SetItemTextCallback(ListView listview, ListViewItem item, string texte, int col);

        private BackgroundWorker worker;

        /// <summary>
        /// Row whose TFIC path matches the folder being measured, or null if none matches;
        /// FindByPath sets it on the UI thread and the worker loop reads it right after.
        /// </summary>
        private ListViewItem itemActu;

        private CParam param;

        /// <summary>
        /// Running byte count for the current top-level folder: the worker adds to it file by file
        /// and the timer reads it each tick to show progress.
        /// </summary>
        private long tailleActu;

        private IContainer components;

        private Timer timer1;

        private TextBox tbErreur;

        private Label lbDuree;

        private Panel panel3;

        private PictureBox pictureBox1;

        private Panel panel1;

        private ProgressBar pgBar;

        private Label lbProgress;

        private Label lbFolderName;

        private Button btAnnuler;

        private Panel panel2;

        private Label lbTaille;

        /// <summary>
        /// Set when the form is built, not when DirSize runs, so the elapsed time shown also counts
        /// any delay between the two.
        /// </summary>
        private DateTime tsStart = DateTime.Now;

        public FDirSize(CParam param)
        {
            InitializeComponent();
            this.param = param;
            worker = new BackgroundWorker();
            worker.WorkerSupportsCancellation = true;
            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
            lbDuree.Text = CConversion.TailleFormat(0, "");
            timer1.Enabled = true;
        }

        /// <summary>
        /// Unpacks the argument array in the order DirSize builds it. With fewer than five entries
        /// it returns at once, and the completed handler then closes the form, since no error was
        /// set.
        /// </summary>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            object[] myParam = (object[])e.Argument;
            if (myParam.Length < 5)
            {
                return;
            }
            ArrayList items = (ArrayList)myParam[0];
            ListView lview = (ListView)myParam[1];
            TypeSystem type = (TypeSystem)myParam[2];
            CListCol lcol = (CListCol)myParam[3];
            CStat stat = (CStat)myParam[4];
            switch (type)
            {
                case TypeSystem.windows:
                    DirLenght(items, lview, lcol, stat);
                    break;
                case TypeSystem.pocketPc:
                    DravolixPocketPc mobile = new DravolixPocketPc(false);
                    MobileDirLenght(items, lview, lcol, stat, mobile);
                    break;
            }
        }

        /// <summary>
        /// With no error text the window closes itself; otherwise it stays open with the error box
        /// enlarged, so the user sees the last message and closes it with the button.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            timer1.Enabled = false;
            if (string.IsNullOrEmpty(tbErreur.Text))
            {
                Close();
                return;
            }
            ShowError(true);
        }

        /// <summary>
        /// Stops at the next folder boundary on cancellation; a folder cut off mid-scan is not
        /// written to its row.
        /// </summary>
        private void DirLenght(ArrayList items, ListView lview, CListCol lcol, CStat stat)
        {
            foreach (string pathName in items)
            {
                if (worker.CancellationPending)
                {
                    break;
                }
                SetFolderName(Path.GetFileName(pathName));
                SetProgressInc();
                FindByPath(lview, pathName);
                if (itemActu != null)
                {
                    // Reset so the timer counts from zero for this folder; the recursion raises it
                    // file by file, and then it is replaced by the exact total returned.
                    tailleActu = 0;
                    tailleActu = GetDirectoryLenght(pathName);
                    if (worker.CancellationPending)
                    {
                        break;
                    }
                    // StatDirAdd gets both the new size and the size held in the tag, so it must
                    // run before the tag is overwritten and the old value lost.
                    TFIC tfic = (TFIC)itemActu.Tag;
                    stat.StatDirAdd(tailleActu, tfic.taille);
                    tfic.taille = tailleActu;
                    itemActu.Tag = tfic;
                    // A column's Tag holds a code, with an optional format after a '$'. "TAILLE$x"
                    // splits into code "TAILLE" and format "x", while "TAILLE" alone gets an empty
                    // format. Every column whose code is TAILLE gets the formatted size.
                    for(int i = 0; i < lview.Columns.Count; i++)
                    {
                        //Colonne à modifier
                        string code = lview.Columns[i].Tag.ToString();
                        string format = "";
                        if (code.IndexOf("$") >= 0)
                        {
                            format = code.Substring(code.IndexOf("$") + 1);
                            code = code.Substring(0, code.IndexOf("$"));
                        }
                        if (code == "TAILLE")
                        {
                            SetItemText(lview, itemActu, CConversion.TailleFormat(tailleActu, format), i);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds subfolder totals first, through recursion, then the lengths of the files in this
        /// folder. Cancellation makes every level return 0. An exception stops this folder's scan,
        /// replaces the error text and still returns the partial sum, which is then cached when the
        /// cache option is on.
        /// </summary>
        private long GetDirectoryLenght(string path)
        {
            if (worker.CancellationPending)
            {
                return 0;
            }
            long taille = 0;
            try
            {
                foreach (string dirName in Directory.GetDirectories(path))
                {
                    if (worker.CancellationPending)
                    {
                        return 0;
                    }
                    SetProgressLabel(Path.GetFileName(dirName), taille);
                    taille = taille + GetDirectoryLenght(dirName);
                }
                foreach (string fileName in Directory.GetFiles(path))
                {
                    if (worker.CancellationPending)
                    {
                        return 0;
                    }
                    FileInfo fileInfo = new FileInfo(fileName);
                    taille = taille + fileInfo.Length;
                    // Only file lengths feed the live counter; subfolder totals are not added
                    // again here, because their files were already counted during the recursion.
                    tailleActu = tailleActu + fileInfo.Length;
                }
            }
            catch (Exception exception)
            {
                SetError(exception.Message);
            }
            if (param.userFolderSizeCache)
            {
                FMain.folderSizeCache.Add(path, taille);
            }
            return taille;
        }

        /// <summary>
        /// Mobile counterpart of DirLenght, with the same per-row update. It takes the folder size
        /// from the device listing instead of the local file system.
        /// </summary>
        private void MobileDirLenght(ArrayList items, ListView lview, CListCol lcol, CStat stat, DravolixPocketPc mobile)
        {
            foreach (string pathName in items)
            {
                if (worker.CancellationPending)
                {
                    return;
                }
                SetFolderName(Path.GetFileName(pathName));
                SetProgressInc();
                FindByPath(lview, pathName);
                if (itemActu != null)
                {
                    tailleActu = 0;
                    tailleActu = GetMobileDirectoryLenght(pathName, mobile);
                    if (worker.CancellationPending)
                    {
                        return;
                    }
                    TFIC tfic = (TFIC)itemActu.Tag;
                    stat.StatDirAdd(tailleActu, tfic.taille);
                    tfic.taille = tailleActu;
                    itemActu.Tag = tfic;
                    for (int i = 0; i < lview.Columns.Count; i++)
                    {
                        //Colonne à modifier
                        string code = lview.Columns[i].Tag.ToString();
                        string format = "";
                        if (code.IndexOf("$") >= 0)
                        {
                            format = code.Substring(code.IndexOf("$") + 1);
                            code = code.Substring(0, code.IndexOf("$"));
                        }
                        if (code == "TAILLE")
                        {
                            SetItemText(lview, itemActu, CConversion.TailleFormat(tailleActu, format), i);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lists the device folder once: folder entries recurse and file entries add their size
        /// both to the folder sum and to the live counter. Errors and caching work as in
        /// GetDirectoryLenght.
        /// </summary>
        private long GetMobileDirectoryLenght(string path, DravolixPocketPc mobile)
        {
            if (worker.CancellationPending)
            {
                return 0;
            }
            long taille = 0;
            try
            {
                SetProgressLabel(Path.GetFileName(path), tailleActu);
                foreach (DravolixPocketPc.TItemData itemData in mobile.GetItem(path, ""))
                {
                    if (itemData.isFolder)
                    {
                        taille = taille + GetMobileDirectoryLenght(itemData.pathName, mobile);
                    }
                    else
                    {
                        taille = taille + itemData.size;
                        tailleActu = tailleActu + itemData.size;
                    }
                }
            }
            catch (Exception exception)
            {
                SetError(exception.Message);
            }
            if (param.userFolderSizeCache)
            {
                FMain.folderSizeCache.Add(path, taille);
            }
            return taille;
        }

        /// <summary>
        /// Runs on the UI thread and matches paths case-insensitively, keeping the first match. Any
        /// exception, such as a Tag that is not a TFIC, is swallowed. If it is thrown during the
        /// scan, itemActu stays null and that path is skipped.
        /// </summary>
        private void FindByPath(ListView listview, string nom)
        {
            try
            {

                if (listview != null)
                {
                    if (listview.InvokeRequired)
                    {
                        FindPathCallback d = new FindPathCallback(FindByPath);
                        base.Invoke(d, new object[] { listview, nom });
                    }
                    else
                    {
                        itemActu = null;
                        for (int i = 0; i < listview.Items.Count; i++)
                        {
                            ListViewItem item = listview.Items[i];
                            TFIC tag = (TFIC)item.Tag;
                            if (string.Compare(tag.path, nom, true) == 0)
                            {
                                itemActu = item;
                                break;
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Marshals to the UI thread, then sets the text of the given column's subitem; a null item
        /// is ignored.
        /// </summary>
        private void SetItemText(ListView listview, ListViewItem item, string texte, int col)
        {
            if (listview.InvokeRequired)
            {
                SetItemTextCallback d = new SetItemTextCallback(SetItemText);
                base.Invoke(d, new object[] { listview, item, texte, col });
                return;
            }
            if (item != null)
            {
                item.SubItems[col].Text = texte;
            }
        }

        /// <summary>
        /// Must be called on the UI thread. The bar maximum is the number of top-level items, so it
        /// advances one step per folder and not per file. The array order here must match the casts
        /// in worker_DoWork.
        /// </summary>
        public void DirSize(ArrayList items, ListView listview, TypeSystem type, CListCol lcol, CStat stat)
        {
            SetTitle("Calcul de la taille");
            SetError("");
            ShowError(false);
            SetProgressLabel("", 0);
            SetProgress(0);
            SetProgressMax(items.Count);
            base.Show();
            worker.RunWorkerAsync(new object[] { items, listview, type, lcol, stat });
        }

        /// <summary>
        /// The error panel docks at the bottom with height zero when hidden; showing it gives it 44
        /// pixels and makes the form 42 pixels taller.
        /// </summary>
        private void ShowError(bool show)
        {
            panel2.Visible = show;
            if (show)
            {
                panel2.Height = 44;
                this.Height = 192;
            }
            else
            {
                panel2.Height = 0;
                this.Height = 150;
            }
        }

        /// <summary>
        /// Replaces the error text rather than appending to it, so only the last error is kept; an
        /// empty string means success to worker_RunWorkerCompleted.
        /// </summary>
        private void SetError(string error)
        {

            if (tbErreur.InvokeRequired)
            {
                SetErrorCallback d = new SetErrorCallback(SetError);
                base.Invoke(d, new object[] { error });
                return;
            }
            tbErreur.Text = error;
        }

        private void SetProgress(int valeur)
        {
            if (pgBar.InvokeRequired)
            {
                SetProgressBarCallback d = new SetProgressBarCallback(SetProgress);
                base.Invoke(d, new object[] { valeur });
                return;
            }
            pgBar.Value = valeur;
        }

        private void SetProgressMax(int valeur)
        {
            if (pgBar.InvokeRequired)
            {
                SetProgressBarMaxCallback d = new SetProgressBarMaxCallback(SetProgressMax);
                base.Invoke(d, new object[] { valeur });
                return;
            }
            pgBar.Maximum = valeur;
        }

        /// <summary>
        /// Wraps past the maximum back to the minimum. With Maximum 3 and Value 3, newValue 4
        /// exceeds 3, so the bar resets to Minimum.
        /// </summary>
        private void SetProgressInc()
        {
            if (pgBar.InvokeRequired)
            {
                SetProgressBarIncCallback d = new SetProgressBarIncCallback(SetProgressInc);
                base.Invoke(d);
                return;
            }
            int newValue = pgBar.Value + 1;
            if (newValue > pgBar.Maximum)
            {
                newValue = pgBar.Minimum;
            }
            pgBar.Value = newValue;
        }

        /// <summary>
        /// The size argument keeps the callback signature but only the label text is shown.
        /// </summary>
        private void SetProgressLabel(string label, long taille)
        {
            if (lbProgress.InvokeRequired)
            {
                SetProgressLabelCallback d = new SetProgressLabelCallback(SetProgressLabel);
                base.Invoke(d, new object[] { label, taille });
                return;
            }
            lbProgress.Text = label;
        }

        private void SetTitle(string title)
        {
            this.Text = title;
        }

        private void SetFolderName(string folderName)
        {
            if (lbProgress.InvokeRequired)
            {
                SetFolderNameLabelCallback d = new SetFolderNameLabelCallback(SetFolderName);
                base.Invoke(d, new object[] { folderName });
                return;
            }
            lbFolderName.Text = folderName;
        }

        private void btAnnuler_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Invoke from the worker blocks until the UI thread runs it, so this loop pumps messages
        /// with DoEvents instead of waiting blindly; otherwise the worker and UI thread could block
        /// each other. The loop ends once the worker sees the cancellation and returns.
        /// </summary>
        private void FDirsize_FormClosing(object sender, FormClosingEventArgs e)
        {
            worker.CancelAsync();
            while (worker.IsBusy)
            {
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Moves the icon between Left 6 and 8 once a second as a simple animation. The first tick
        /// moves it from its designer position 3 to 6. It then refreshes elapsed time and the
        /// current byte total.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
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
            TimeSpan diff = DateTime.Now - tsStart;
            lbDuree.Text = CConversion.GetDuree(diff.TotalSeconds);
            lbTaille.Text = CConversion.TailleFormat(tailleActu, "");
        }

        /// <summary>
        /// Disposes the designer container, which owns the timer, before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls. The timer interval is 1000 ms, and the error panel starts at height
        /// zero until ShowError enlarges it. The form closing event is wired to
        /// FDirsize_FormClosing, so any close cancels the worker.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FDirSize));
            this.timer1 = new Timer(this.components);
            this.tbErreur = new TextBox();
            this.lbDuree = new Label();
            this.panel3 = new Panel();
            this.pictureBox1 = new PictureBox();
            this.panel1 = new Panel();
            this.lbFolderName = new Label();
            this.lbProgress = new Label();
            this.pgBar = new ProgressBar();
            this.btAnnuler = new Button();
            this.panel2 = new Panel();
            this.lbTaille = new Label();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            // 
            // tbErreur
            // 
            this.tbErreur.Dock = DockStyle.Fill;
            this.tbErreur.Location = new Point(0, 0);
            this.tbErreur.Multiline = true;
            this.tbErreur.Name = "tbErreur";
            this.tbErreur.ReadOnly = true;
            this.tbErreur.Size = new Size(322, 0);
            this.tbErreur.TabIndex = 0;
            // 
            // lbDuree
            // 
            this.lbDuree.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lbDuree.Location = new Point(241, 32);
            this.lbDuree.Name = "lbDuree";
            this.lbDuree.Size = new Size(73, 17);
            this.lbDuree.TabIndex = 6;
            this.lbDuree.Text = "00:00";
            this.lbDuree.TextAlign = ContentAlignment.MiddleRight;
            // 
            // panel3
            // 
            this.panel3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.panel3.BackColor = Color.DarkOrange;
            this.panel3.Location = new Point(4, 25);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(308, 2);
            this.panel3.TabIndex = 5;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = menuIcon.GetFolderSize;
            this.pictureBox1.Location = new Point(3, 6);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(28, 16);
            this.pictureBox1.TabIndex = 4;
            this.pictureBox1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lbTaille);
            this.panel1.Controls.Add(this.lbFolderName);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Controls.Add(this.lbProgress);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.pgBar);
            this.panel1.Controls.Add(this.lbDuree);
            this.panel1.Controls.Add(this.btAnnuler);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new Padding(1);
            this.panel1.Size = new Size(322, 107);
            this.panel1.TabIndex = 2;
            // 
            // lbFolderName
            // 
            this.lbFolderName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lbFolderName.Font = new Font("Verdana", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lbFolderName.Location = new Point(36, 5);
            this.lbFolderName.Name = "lbFolderName";
            this.lbFolderName.Size = new Size(197, 17);
            this.lbFolderName.TabIndex = 1;
            this.lbFolderName.Text = "Fichier archive";
            this.lbFolderName.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lbProgress
            // 
            this.lbProgress.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lbProgress.Location = new Point(7, 32);
            this.lbProgress.Name = "lbProgress";
            this.lbProgress.Size = new Size(226, 17);
            this.lbProgress.TabIndex = 2;
            this.lbProgress.Text = "Progression";
            this.lbProgress.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // pgBar
            // 
            this.pgBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.pgBar.Location = new Point(4, 51);
            this.pgBar.Name = "pgBar";
            this.pgBar.Size = new Size(313, 22);
            this.pgBar.TabIndex = 3;
            // 
            // btAnnuler
            // 
            this.btAnnuler.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btAnnuler.Location = new Point(108, 77);
            this.btAnnuler.Name = "btAnnuler";
            this.btAnnuler.Size = new Size(86, 27);
            this.btAnnuler.TabIndex = 0;
            this.btAnnuler.Text = "Annuler";
            this.btAnnuler.UseVisualStyleBackColor = true;
            this.btAnnuler.Click += new EventHandler(this.btAnnuler_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tbErreur);
            this.panel2.Dock = DockStyle.Bottom;
            this.panel2.Location = new Point(0, 107);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(322, 0);
            this.panel2.TabIndex = 3;
            // 
            // lbTaille
            // 
            this.lbTaille.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lbTaille.Location = new Point(241, 5);
            this.lbTaille.Name = "lbTaille";
            this.lbTaille.Size = new Size(73, 17);
            this.lbTaille.TabIndex = 7;
            this.lbTaille.Text = "0";
            this.lbTaille.TextAlign = ContentAlignment.MiddleRight;
            // 
            // FDirSize
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(322, 107);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FDirSize";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Calcul";
            this.FormClosing += new FormClosingEventHandler(this.FDirsize_FormClosing);
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
