/*
 * A form that writes a tree listing of a folder's files and subfolders to a text or HTML file. A
 * click on Exporter copies the options into fields and asks for a destination through an
 * OpenFileDialog that accepts names of files that don't exist yet. Export then builds the whole
 * listing in a StringBuilder through the recursive ExportFolder, writes it in one go, and closes
 * the form. AddDecalage and GetNewLine choose indentation and line breaks for the selected format.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace MyFinder
{
    public class FolderExport : Form
    {
        enum TypeFormat { Html, Text }

        /// <summary>
        /// These fields are set from the controls at click time, and Export and its helpers read
        /// only these fields.
        /// </summary>
        bool exportFile;
        bool exportFolder;
        bool exploreSubFolder;
        string folder = "";
        string fileDest = "";
        TypeFormat format = TypeFormat.Text;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Panel panel1;
        private TextBox tbFolder;
        private Label lbDossier;
        private CheckBox ckExportSubFolder;
        private CheckBox ckExportFolder;
        private CheckBox ckExportFile;
        private Label lbFormat;
        private RadioButton rbFormatText;
        private RadioButton rbFormatHTML;
        private Button btExporter;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabel1;

        public FolderExport(string folder)
        {
            InitializeComponent();
            tbFolder.Text = folder;
        }

        private void btExporter_Click(object sender, EventArgs e)
        {
            folder = tbFolder.Text;
            exportFile = ckExportFile.Checked;
            exportFolder = ckExportFolder.Checked;
            exploreSubFolder = ckExportSubFolder.Checked;
            format = rbFormatHTML.Checked ? TypeFormat.Html : TypeFormat.Text;

            OpenFileDialog dialog = new OpenFileDialog();
            dialog.CheckFileExists = false;
            // The file filter matches the chosen format, and FilterIndex 1 selects that format's
            // filter instead of "All files".
            if (format == TypeFormat.Text)
                dialog.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
            else
                dialog.Filter = "Html files (*.htm)|*.htm|All files (*.*)|*.*";
            dialog.FilterIndex = 1;

            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                fileDest = dialog.FileName ;
                //exporter
                toolStripStatusLabel1.Text = "Traitement en cours";
                // DoEvents lets the status label repaint before the export runs on the UI thread.
                Application.DoEvents();
                Export();

                toolStripStatusLabel1.Text = "Traitement terminé.";
            }
        }

        private void Export()
        {
            // With an empty folder or destination, nothing is written and the form stays open,
            // because the return comes before Close.
            if (string.IsNullOrEmpty(folder))
                return;
            if (string.IsNullOrEmpty(fileDest))
                return;
            int decalage = 0;

            StringBuilder texte = new StringBuilder();
            // The header line is the directory part of the folder path. Decalage starts at 1, so
            // top-level entries get a bare "|-- " prefix.
            texte.Append(Path.GetDirectoryName(folder) + GetNewLine());
            decalage++;

            // An exception while walking the tree stops the listing at that point. Since the
            // header is always present, whatever was gathered is still written.
            try
            {
                ExportFolder(folder, texte, decalage);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "MyFinder", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            if (texte.Length > 0)
            {
                StreamWriter sw = null;
                // Passing false overwrites any existing file instead of appending to it.
                using (sw = new StreamWriter(fileDest, false, Encoding.Default))
                {
                    if (format == TypeFormat.Html)
                        sw.Write("<html><body>");
                    sw.Write(texte.ToString());
                    if (format == TypeFormat.Html)
                        sw.Write("</body></html>");
                    sw.Close();
                }
            }
            Close();
        }

        /// <summary>
        /// A folder's files are listed before its subfolders, and each subfolder line is followed
        /// by that subfolder's contents one level deeper. If folders are not exported, subfolders
        /// are never visited, even when exploring is on.
        /// </summary>
        private int ExportFolder(string folder, StringBuilder texte, int decalage)
        {
            string sd;
            if (exportFile)
                foreach (string f in Directory.GetFiles(folder))
                {
                    sd = AddDecalage(decalage);
                    sd += Path.GetFileName(f) + GetNewLine();
                    texte.Append(sd);
                }

            string sfd;
            if (exportFolder)
                foreach (string f in Directory.GetDirectories(folder))
                {
                    sfd = AddDecalage(decalage);
                    sfd += Path.GetFileName(f) + GetNewLine();
                    texte.Append(sfd);
                    //explore le dossier
                    if (exploreSubFolder)
                        ExportFolder(f, texte, decalage + 1);
                }
            return decalage;
        }

        /// <summary>
        /// Writes decalage minus 1 bars, then the branch marker. For example, decalage 3 in text
        /// gives "|   |   |-- ". HTML uses &amp;nbsp; because browsers collapse runs of spaces.
        /// </summary>
        private string AddDecalage(int decalage)
        {
            string s = "";
            if (format == TypeFormat.Text)
            {
                for (int i = 0; i < (decalage -1);i++)
                    s += "|   ";
                s += "|-- ";
            }
            else
            {
                for (int i = 0; i < (decalage - 1); i++)
                    s += "|&nbsp;&nbsp;&nbsp;";
                s += "|--&nbsp;";
            }
            return s;
        }
        /// <summary>
        /// HTML lines end with &lt;br/&gt; for display plus a newline so the source stays readable.
        /// </summary>
        private string GetNewLine()
        {
            if (format == TypeFormat.Html)
                return "<br/>\n";
            return Environment.NewLine;
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.btExporter = new System.Windows.Forms.Button();
            this.lbFormat = new System.Windows.Forms.Label();
            this.rbFormatText = new System.Windows.Forms.RadioButton();
            this.rbFormatHTML = new System.Windows.Forms.RadioButton();
            this.tbFolder = new System.Windows.Forms.TextBox();
            this.lbDossier = new System.Windows.Forms.Label();
            this.ckExportSubFolder = new System.Windows.Forms.CheckBox();
            this.ckExportFolder = new System.Windows.Forms.CheckBox();
            this.ckExportFile = new System.Windows.Forms.CheckBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.panel1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btExporter);
            this.panel1.Controls.Add(this.lbFormat);
            this.panel1.Controls.Add(this.rbFormatText);
            this.panel1.Controls.Add(this.rbFormatHTML);
            this.panel1.Controls.Add(this.tbFolder);
            this.panel1.Controls.Add(this.lbDossier);
            this.panel1.Controls.Add(this.ckExportSubFolder);
            this.panel1.Controls.Add(this.ckExportFolder);
            this.panel1.Controls.Add(this.ckExportFile);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(4, 4);
            this.panel1.Name = "pnPlugins";
            this.panel1.Padding = new System.Windows.Forms.Padding(4);
            this.panel1.Size = new System.Drawing.Size(284, 100);
            this.panel1.TabIndex = 0;
            // 
            // btExporter
            // 
            this.btExporter.Location = new System.Drawing.Point(220, 72);
            this.btExporter.Name = "btExporter";
            this.btExporter.Size = new System.Drawing.Size(60, 24);
            this.btExporter.TabIndex = 8;
            this.btExporter.Text = "Exporter";
            this.btExporter.UseVisualStyleBackColor = true;
            this.btExporter.Click += new System.EventHandler(this.btExporter_Click);
            // 
            // lbFormat
            // 
            this.lbFormat.AutoSize = true;
            this.lbFormat.Location = new System.Drawing.Point(8, 80);
            this.lbFormat.Name = "lbFormat";
            this.lbFormat.Size = new System.Drawing.Size(45, 13);
            this.lbFormat.TabIndex = 7;
            this.lbFormat.Text = "Format :";
            // 
            // rbFormatText
            // 
            this.rbFormatText.AutoSize = true;
            this.rbFormatText.Location = new System.Drawing.Point(124, 76);
            this.rbFormatText.Name = "rbFormatText";
            this.rbFormatText.Size = new System.Drawing.Size(52, 17);
            this.rbFormatText.TabIndex = 6;
            this.rbFormatText.Text = "Texte";
            this.rbFormatText.UseVisualStyleBackColor = true;
            // 
            // rbFormatHTML
            // 
            this.rbFormatHTML.AutoSize = true;
            this.rbFormatHTML.Checked = true;
            this.rbFormatHTML.Location = new System.Drawing.Point(64, 76);
            this.rbFormatHTML.Name = "rbFormatHTML";
            this.rbFormatHTML.Size = new System.Drawing.Size(55, 17);
            this.rbFormatHTML.TabIndex = 5;
            this.rbFormatHTML.TabStop = true;
            this.rbFormatHTML.Text = "HTML";
            this.rbFormatHTML.UseVisualStyleBackColor = true;
            // 
            // tbFolder
            // 
            this.tbFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.tbFolder.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.tbFolder.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.tbFolder.Location = new System.Drawing.Point(48, 4);
            this.tbFolder.Name = "tbFolder";
            this.tbFolder.Size = new System.Drawing.Size(228, 20);
            this.tbFolder.TabIndex = 4;
            // 
            // lbDossier
            // 
            this.lbDossier.AutoSize = true;
            this.lbDossier.Location = new System.Drawing.Point(4, 8);
            this.lbDossier.Name = "lbDossier";
            this.lbDossier.Size = new System.Drawing.Size(42, 13);
            this.lbDossier.TabIndex = 3;
            this.lbDossier.Text = "Dossier";
            // 
            // ckExportSubFolder
            // 
            this.ckExportSubFolder.AutoSize = true;
            this.ckExportSubFolder.Location = new System.Drawing.Point(8, 52);
            this.ckExportSubFolder.Name = "ckExportSubFolder";
            this.ckExportSubFolder.Size = new System.Drawing.Size(146, 17);
            this.ckExportSubFolder.TabIndex = 2;
            this.ckExportSubFolder.Text = "Explorer les sous-dossiers";
            this.ckExportSubFolder.UseVisualStyleBackColor = true;
            // 
            // ckExportFolder
            // 
            this.ckExportFolder.AutoSize = true;
            this.ckExportFolder.Checked = true;
            this.ckExportFolder.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckExportFolder.Location = new System.Drawing.Point(152, 32);
            this.ckExportFolder.Name = "ckExportFolder";
            this.ckExportFolder.Size = new System.Drawing.Size(122, 17);
            this.ckExportFolder.TabIndex = 1;
            this.ckExportFolder.Text = "Exporter les dossiers";
            this.ckExportFolder.UseVisualStyleBackColor = true;
            // 
            // ckExportFile
            // 
            this.ckExportFile.AutoSize = true;
            this.ckExportFile.Checked = true;
            this.ckExportFile.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckExportFile.Location = new System.Drawing.Point(8, 32);
            this.ckExportFile.Name = "ckExportFile";
            this.ckExportFile.Size = new System.Drawing.Size(117, 17);
            this.ckExportFile.TabIndex = 0;
            this.ckExportFile.Text = "Exporter les fichiers";
            this.ckExportFile.UseVisualStyleBackColor = true;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(4, 107);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(284, 22);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(0, 17);
            // 
            // FolderExport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 133);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FolderExport";
            this.Padding = new System.Windows.Forms.Padding(4);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FolderExport";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
