/*
 * Splits one file into numbered part files of a chosen byte size, writes a small descriptor next
 * to them, and can join such parts back into one file. The three-argument constructor takes the
 * source path and destination folder. The Fractionner button turns the typed size and unit into
 * bytes, then calls Decomposer. Recomposer is public and works from a part path alone, needing
 * only the shared param for its error messages. Both methods report problems in message boxes and
 * return false instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using IxlaTra.Toolbox;    

namespace MyFinder
{
    public class FSpit : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btParcourir;
        private System.Windows.Forms.ComboBox cbTaille;
        private System.Windows.Forms.TextBox tbDossierDestination;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label lbFichierSource;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btValider;
        private System.Windows.Forms.Button btAnnuler;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.TextBox tbTaille;

        /// <summary>
        /// Used only by Recomposer, to pull the filename= and part= values out of the descriptor
        /// text.
        /// </summary>
        private IxlaTra.Toolbox.DravolixToolBox toolbox = new IxlaTra.Toolbox.DravolixToolBox();
        private string fichierSource = "";
        /// <summary>
        /// Set by the constructor, by the browse button, and again from the text box just before
        /// splitting.
        /// </summary>
        private string dossierDestination = "";
        /// <summary>
        /// Supplies the skin, the translated message texts and the message delay used in the error
        /// paths of both methods.
        /// </summary>
        CParam param;

        public FSpit()
        {
        }

        /// <summary>
        /// InitializeComponent must run first, because the following lines write into the controls
        /// it creates. An empty folder falls back to the source file's own directory, and the size
        /// defaults to 1 Mo.
        /// </summary>
        public FSpit(CParam param,string fichierSource,string dossier)
        {
            InitializeComponent();
            this.fichierSource = fichierSource;
            this.dossierDestination = dossier;
            this.param = param;

            lbFichierSource.Text = System.IO.Path.GetFileName(fichierSource);
            if (dossierDestination.Length == 0) dossierDestination = Path.GetDirectoryName(fichierSource);
            tbDossierDestination.Text = dossierDestination;
            tbTaille.Text = "1";
            cbTaille.Text = "Mo";
            param.skin.SkinApply(this);
        }

        #region Fonction

        /// <summary>
        /// Succeeds only when 0 &lt; taille &lt; source length. For example, a 6,000,000-byte file
        /// with taille 2,500,000 gives parts .000 and .001 of 2,500,000 bytes, a part .002 of
        /// 1,000,000 bytes, and part=3 in the descriptor. Returns true only once the descriptor is
        /// written.
        /// </summary>
        public bool Decomposer(Int64 taille)
        {
            bool bRes = false;
            // Upper bound on each read and write, so a large part is copied in chunks rather than
            // loaded whole.
            Int32 octLirenIEcrire = 64400;

            if (File.Exists(this.fichierSource))
            {
                if (!Directory.Exists(this.dossierDestination)) Directory.CreateDirectory(this.dossierDestination);
                FileStream filestreamSrc = null;
                FileStream filestreamDest = null;
                BinaryReader binaryreader = null;
                BinaryWriter binarywriter = null;
                StreamWriter streamwriter = null;
                string nomFichier = Path.GetFileNameWithoutExtension(this.fichierSource);

                try
                {
                    filestreamSrc = new System.IO.FileStream(this.fichierSource, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    binaryreader = new System.IO.BinaryReader(filestreamSrc);

                    int numFichier = 0;
                    Int64 geByteEcrit = 0;
                    if (taille < filestreamSrc.Length && taille > 0)
                    {
                        do
                        {
                            // Part names are the folder, the base name without extension, and a
                            // number padded to at least three digits, e.g. report.000; part 1000
                            // becomes report.1000.
                            string nomCompletNouveauFichier = Path.Combine(this.dossierDestination, nomFichier) + "." + numFichier.ToString("000");
                            // An old part of the same name is removed so that FileMode.CreateNew
                            // on the next line does not throw.
                            if (File.Exists(nomCompletNouveauFichier))
                                File.Delete(nomCompletNouveauFichier);

                            filestreamDest = new System.IO.FileStream(nomCompletNouveauFichier, System.IO.FileMode.CreateNew);
                            binarywriter = new System.IO.BinaryWriter(filestreamDest);

                            octLirenIEcrire = 64400;
                            // Parts smaller than a chunk read at most taille bytes; the cast
                            // cannot overflow because taille is below 64400 here.
                            if (octLirenIEcrire > taille) octLirenIEcrire = (Int32)taille;

                            Int64 geByteEcritDansFichierCourant = 0;
                            while (geByteEcrit < filestreamSrc.Length && geByteEcritDansFichierCourant < taille)
                            {
                                // Reading min(chunk, room left) keeps every part at exactly taille
                                // bytes except the last. The counters add the actual length
                                // returned, which is shorter at end of file.
                                byte[] octRead = binaryreader.ReadBytes((Int32)Math.Min(octLirenIEcrire, taille - geByteEcritDansFichierCourant)); 
                                binarywriter.Write(octRead);
                                geByteEcrit += octRead.LongLength;
                                geByteEcritDansFichierCourant += octRead.LongLength;
                            }

                            binarywriter.Close();
                            filestreamDest.Close();
                            numFichier++;
                        } while (geByteEcrit < filestreamSrc.Length);

                        //Crée un fichier de descripteur
                        string noPath =  Path.Combine(this.dossierDestination, nomFichier);
                        // The descriptor is the base name plus .crc in the destination folder;
                        // Recomposer reads its filename= and part= lines back.
                        streamwriter = new StreamWriter(noPath + ".crc", false);
                        streamwriter.WriteLine("splitter=MyFinder");
                        streamwriter.WriteLine("filename=" + Path.GetFileName(this.fichierSource));
                        streamwriter.WriteLine("part=" + numFichier);
                        streamwriter.Close();
                        bRes = true;
                    }
                    else
                    {
                        FMessageBox.Show(param._trad.Get("MsgValidSize"), param.delayMessage, MessageBoxIcon.Warning);
                        bRes = false;
                    }
                }
                catch (Exception err)
                {
                    FMessageBox.Show(param._trad.Get("ErrorUnknown") + " " + err.Message, param.delayMessage, MessageBoxIcon.Error);
                    bRes = false;
                }
                finally
                {
                    // Part writers are closed inside the loop, so only the reader, the source
                    // stream and the descriptor writer are released here.
                    if (binaryreader != null) binaryreader.Close();
                    if (filestreamSrc != null) filestreamSrc.Close();
                    if (streamwriter != null) streamwriter.Close();
                }
            }
            else
            {
                MessageBox.Show("Veuillez saisir un fichier valide.", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                bRes = false;
            }
            return bRes;
        }

        /// <summary>
        /// The path's directory and name without extension locate everything. Selecting
        /// C:\d\report.000 looks for C:\d\report.crc and parts C:\d\report.000, .001 and so on. The
        /// output goes to C:\d\report.ukn unless the descriptor names the file.
        /// </summary>
        public bool Recomposer(string fichier)
        {
            bool bRes = false;

            FileStream filestreamDest = null;
            FileStream filestreamSrc = null;
            BinaryReader binaryreader = null;
            BinaryWriter binarywriter = null;
            Int32 octLirenIEcrire = 64400;

            try
            {
                // True means go ahead and write the output; it turns false only when the user
                // refuses to replace an existing file.
                bool bDeleteFile = true;
                string nomCrc = Path.Combine(Path.GetDirectoryName(fichier), Path.GetFileNameWithoutExtension(fichier) + ".crc");
                string nomSansExt = Path.Combine(Path.GetDirectoryName(fichier), Path.GetFileNameWithoutExtension(fichier));

                string nomFichierDest = Path.Combine(Path.GetDirectoryName(fichier), Path.GetFileNameWithoutExtension(fichier) + ".ukn");
                // Without a .crc (-1), the parts found in a row are joined; with one, the parts it
                // counts, and a missing one ends in the error message.
                int nbPart = -1;

                if (File.Exists(nomCrc))
                {
                    string info_recompose = File.ReadAllText(nomCrc);
                    // GetFileName keeps only the stored name, so the output always lands beside
                    // the parts. TrimEnd('\r') drops the carriage return that WriteLine can leave
                    // before the newline.
                    nomFichierDest = Path.Combine(Path.GetDirectoryName(fichier),
                        Path.GetFileName(toolbox.GetItemInParamString(info_recompose, "filename=", "\n").TrimEnd('\r')));
                    // A missing or non-numeric part= value makes Convert throw, which the catch
                    // below turns into an error message.
                    nbPart = Convert.ToInt32(toolbox.GetItemInParamString(info_recompose, "part=", "\n").TrimEnd('\r'));
                }

                if (File.Exists(nomFichierDest))
                {
                    if (MessageBox.Show("Le fichier à reconstituer existe déjà. Voulez-vous le remplacer?", "",
                       MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        File.Delete(nomFichierDest);
                        bDeleteFile = true;
                    }
                    else
                        bDeleteFile = false;
                }

                if (bDeleteFile)
                {
                    int numFichier = 0;
                    // The output file is new at this point, because it was just deleted or never
                    // existed; otherwise CreateNew would throw.
                    filestreamDest = new System.IO.FileStream(nomFichierDest, System.IO.FileMode.CreateNew);
                    binarywriter = new System.IO.BinaryWriter(filestreamDest);
                    // With part=3, parts .000 to .002 are read, and an absent one throws. With no
                    // descriptor, reading stops at the first number that has no file.
                    while (nbPart < 0 ? File.Exists(nomSansExt + "." + numFichier.ToString("000")) : numFichier < nbPart)
                    {
                        filestreamSrc = new System.IO.FileStream(nomSansExt + "." + numFichier.ToString("000"), System.IO.FileMode.Open, System.IO.FileAccess.Read);
                        binaryreader = new System.IO.BinaryReader(filestreamSrc);

                        octLirenIEcrire = 64400;
                        Int64 geByteEcritDansFichierCourant = 0;
                        // The counter grows by the chunk size, not by the bytes read. For a
                        // 150,000-byte part the reads give 64400, 64400 and 21200 bytes, and the
                        // counter reaches 193200, which ends the loop.
                        while (geByteEcritDansFichierCourant < filestreamSrc.Length)
                        {
                            binarywriter.Write(binaryreader.ReadBytes(octLirenIEcrire));
                            geByteEcritDansFichierCourant += octLirenIEcrire;
                        }

                        binaryreader.Close();
                        filestreamSrc.Close();
                        numFichier++;
                    }

                    binarywriter.Close();
                    filestreamDest.Close();

                    // Shown only when writing took place; refusing the overwrite returns false
                    // with no message.
                    MessageBox.Show("La reconstitution a réussie.", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    bRes = true;
                }
            }
            catch (Exception err)
            {
                FMessageBox.Show(param._trad.Get("ErrorUnknown") + " : " + err.Message, param.delayMessage, MessageBoxIcon.Error);
                bRes = false;
            }
            finally
            {
                // Closes whatever an exception left open; closing an already closed stream again
                // does nothing.
                if (filestreamSrc != null) filestreamSrc.Close();
                if (filestreamDest != null) filestreamDest.Close();
                if (binaryreader != null) binaryreader.Close();
                if (binarywriter != null) binarywriter.Close();
            }
            return bRes;
        }
        #endregion
        
        #region Button

        private void btAnnuler_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Convert.ToInt32 rejects non-numeric or out-of-range text with a message. The unit then
        /// scales the value in Int64, so 5 Ko gives 5120 and 2 Go gives 2,147,483,648; Octets
        /// leaves it unchanged.
        /// </summary>
        private void btValider_Click(object sender, System.EventArgs e)
        {
            Int64 taille = 0;
            try
            {
                taille = Convert.ToInt32(tbTaille.Text);
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("La taille n'est pas valide.");
                return;
            }
            if (cbTaille.Text == "Mo")
                taille = taille * 1024 * 1024;
            else
                if (cbTaille.Text == "Ko")
                    taille = taille * 1024;
                else
                    if (cbTaille.Text == "Go")
                        taille = taille * 1024 * 1024 * 1024;

            try
            {
                // Copying the text box here means a path typed by hand, not only one browsed to,
                // is used for the split.
                this.dossierDestination = tbDossierDestination.Text;
                if (this.Decomposer(taille))
                {
                    System.Windows.Forms.MessageBox.Show("Le fractionnement s'est déroulé avec succés.");
                    // The form closes only after a successful split, so the user can correct the
                    // size or folder and try again.
                    this.Close();
                }
            }
            catch (Exception err)
            {
                FMessageBox.Show(param._trad.Get("ErrorUnknown") + " " + err.Message, param.delayMessage, MessageBoxIcon.Error);
            }
        }

        private void btParcourir_Click(object sender, System.EventArgs e)
        {
            // The dialog opens at the current destination so browsing starts from there.
            this.folderBrowserDialog1.SelectedPath = this.dossierDestination;
            if (this.folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                this.dossierDestination = this.folderBrowserDialog1.SelectedPath;
                tbDossierDestination.Text = this.dossierDestination;
            }
        }

        #endregion

        /// <summary>
        /// Builds the layout. cbTaille is a DropDownList, so its text is always one of Octets, Ko,
        /// Mo or Go, or the "Mo" set by the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FSpit));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tbDossierDestination = new System.Windows.Forms.TextBox();
            this.btParcourir = new System.Windows.Forms.Button();
            this.cbTaille = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lbFichierSource = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.tbTaille = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.btValider = new System.Windows.Forms.Button();
            this.btAnnuler = new System.Windows.Forms.Button();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tbDossierDestination);
            this.groupBox1.Controls.Add(this.btParcourir);
            this.groupBox1.Location = new System.Drawing.Point(7, 51);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(278, 50);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Dossier destination :";
            // 
            // tbDossierDestination
            // 
            this.tbDossierDestination.Location = new System.Drawing.Point(6, 19);
            this.tbDossierDestination.Name = "tbDossierDestination";
            this.tbDossierDestination.Size = new System.Drawing.Size(233, 20);
            this.tbDossierDestination.TabIndex = 0;
            // 
            // btParcourir
            // 
            this.btParcourir.BackgroundImage = global::MyFinder.Properties.Resources.loupe;
            this.btParcourir.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btParcourir.Location = new System.Drawing.Point(245, 17);
            this.btParcourir.Name = "btParcourir";
            this.btParcourir.Size = new System.Drawing.Size(27, 23);
            this.btParcourir.TabIndex = 2;
            this.btParcourir.UseVisualStyleBackColor = true;
            this.btParcourir.Click += new System.EventHandler(this.btParcourir_Click);
            // 
            // cbTaille
            // 
            this.cbTaille.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTaille.FormattingEnabled = true;
            this.cbTaille.Items.AddRange(new object[] {
            "Octets",
            "Ko",
            "Mo",
            "Go"});
            this.cbTaille.Location = new System.Drawing.Point(196, 16);
            this.cbTaille.Name = "cbTaille";
            this.cbTaille.Size = new System.Drawing.Size(77, 21);
            this.cbTaille.TabIndex = 3;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lbFichierSource);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.Location = new System.Drawing.Point(4, 4);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(284, 38);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Fichier à découper :";
            // 
            // lbFichierSource
            // 
            this.lbFichierSource.Location = new System.Drawing.Point(6, 16);
            this.lbFichierSource.Name = "lbFichierSource";
            this.lbFichierSource.Size = new System.Drawing.Size(272, 19);
            this.lbFichierSource.TabIndex = 6;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.tbTaille);
            this.groupBox3.Controls.Add(this.cbTaille);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Location = new System.Drawing.Point(4, 107);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(284, 55);
            this.groupBox3.TabIndex = 6;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Paramètres :";
            // 
            // tbTaille
            // 
            this.tbTaille.Location = new System.Drawing.Point(98, 16);
            this.tbTaille.Name = "tbTaille";
            this.tbTaille.Size = new System.Drawing.Size(92, 20);
            this.tbTaille.TabIndex = 7;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(6, 19);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(95, 19);
            this.label3.TabIndex = 6;
            this.label3.Text = "Taille par fichier :";
            // 
            // btValider
            // 
            this.btValider.Location = new System.Drawing.Point(7, 168);
            this.btValider.Name = "btValider";
            this.btValider.Size = new System.Drawing.Size(88, 28);
            this.btValider.TabIndex = 7;
            this.btValider.Text = "Fractionner";
            this.btValider.UseVisualStyleBackColor = true;
            this.btValider.Click += new System.EventHandler(this.btValider_Click);
            // 
            // btAnnuler
            // 
            this.btAnnuler.Location = new System.Drawing.Point(200, 168);
            this.btAnnuler.Name = "btAnnuler";
            this.btAnnuler.Size = new System.Drawing.Size(88, 28);
            this.btAnnuler.TabIndex = 8;
            this.btAnnuler.Text = "Annuler";
            this.btAnnuler.UseVisualStyleBackColor = true;
            this.btAnnuler.Click += new System.EventHandler(this.btAnnuler_Click);
            // 
            // FSpit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 202);
            this.Controls.Add(this.btAnnuler);
            this.Controls.Add(this.btValider);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FSpit";
            this.Padding = new System.Windows.Forms.Padding(4);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Spliter";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Releases the components container only on explicit disposal, then lets the base Form
        /// release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

    }
}
