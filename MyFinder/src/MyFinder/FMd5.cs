/*
 * Lets the user pick MD5, CRC32 and SHA1 checksums for a list of file paths passed in by the
 * caller, then writes them to text files beside those files. The constructor keeps the list and
 * applies the skin from CParam. Générer runs Genere and then closes the form, while Annuler only
 * closes it. Genere hashes each path through DravolixFileMd5Sha. Depending on the separate-file
 * checkbox, it either writes one small file per input and algorithm, or appends every line to one
 * shared file per algorithm, which it closes after the loop.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using IxlaTra.Fichier;

namespace MyFinder
{
    public class FMd5 : System.Windows.Forms.Form
    {
        private CheckBox ckCrc32;
        private CheckBox ckMd5;
        private Button btGenerer;
        private Button btAnnuler;
        private CheckBox ckFicSepare;
        private Panel panel1;
        private Panel panel2;
        private CheckBox ckSha1;
        /// <summary>
        /// Paths to hash, stored as given by the caller; Genere's foreach casts each element to
        /// string, so the list must hold only strings.
        /// </summary>
        public ArrayList lfile;

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.ckCrc32 = new System.Windows.Forms.CheckBox();
            this.ckMd5 = new System.Windows.Forms.CheckBox();
            this.btGenerer = new System.Windows.Forms.Button();
            this.btAnnuler = new System.Windows.Forms.Button();
            this.ckFicSepare = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.ckSha1 = new System.Windows.Forms.CheckBox();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ckCrc32
            // 
            this.ckCrc32.AutoSize = true;
            this.ckCrc32.Location = new System.Drawing.Point(3, 26);
            this.ckCrc32.Name = "ckCrc32";
            this.ckCrc32.Size = new System.Drawing.Size(60, 17);
            this.ckCrc32.TabIndex = 0;
            this.ckCrc32.Text = "CRC32";
            this.ckCrc32.UseVisualStyleBackColor = true;
            // 
            // ckMd5
            // 
            this.ckMd5.AutoSize = true;
            this.ckMd5.Checked = true;
            this.ckMd5.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckMd5.Location = new System.Drawing.Point(3, 3);
            this.ckMd5.Name = "ckMd5";
            this.ckMd5.Size = new System.Drawing.Size(49, 17);
            this.ckMd5.TabIndex = 1;
            this.ckMd5.Text = "MD5";
            this.ckMd5.UseVisualStyleBackColor = true;
            // 
            // btGenerer
            // 
            this.btGenerer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btGenerer.Location = new System.Drawing.Point(244, 6);
            this.btGenerer.Name = "btGenerer";
            this.btGenerer.Size = new System.Drawing.Size(108, 27);
            this.btGenerer.TabIndex = 2;
            this.btGenerer.Text = "Générer";
            this.btGenerer.UseVisualStyleBackColor = true;
            this.btGenerer.Click += new System.EventHandler(this.btGenerer_Click);
            // 
            // btAnnuler
            // 
            this.btAnnuler.Location = new System.Drawing.Point(3, 6);
            this.btAnnuler.Name = "btAnnuler";
            this.btAnnuler.Size = new System.Drawing.Size(108, 27);
            this.btAnnuler.TabIndex = 3;
            this.btAnnuler.Text = "Annuler";
            this.btAnnuler.UseVisualStyleBackColor = true;
            this.btAnnuler.Click += new System.EventHandler(this.btAnnuler_Click);
            // 
            // ckFicSepare
            // 
            this.ckFicSepare.AutoSize = true;
            this.ckFicSepare.Location = new System.Drawing.Point(3, 72);
            this.ckFicSepare.Name = "ckFicSepare";
            this.ckFicSepare.Size = new System.Drawing.Size(172, 17);
            this.ckFicSepare.TabIndex = 4;
            this.ckFicSepare.Text = "Crée un CRC séparé par fichier";
            this.ckFicSepare.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btGenerer);
            this.panel1.Controls.Add(this.btAnnuler);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(4, 100);
            this.panel1.Name = "pnPlugins";
            this.panel1.Size = new System.Drawing.Size(355, 37);
            this.panel1.TabIndex = 5;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.ckSha1);
            this.panel2.Controls.Add(this.ckFicSepare);
            this.panel2.Controls.Add(this.ckCrc32);
            this.panel2.Controls.Add(this.ckMd5);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(4, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(355, 96);
            this.panel2.TabIndex = 6;
            // 
            // ckSha1
            // 
            this.ckSha1.AutoSize = true;
            this.ckSha1.Location = new System.Drawing.Point(3, 49);
            this.ckSha1.Name = "ckSha1";
            this.ckSha1.Size = new System.Drawing.Size(54, 17);
            this.ckSha1.TabIndex = 5;
            this.ckSha1.Text = "SHA1";
            this.ckSha1.UseVisualStyleBackColor = true;
            // 
            // FMd5
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(363, 141);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FMd5";
            this.Padding = new System.Windows.Forms.Padding(4);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Contrôle CRC";
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private IContainer components;

        public FMd5(CParam param, ArrayList lfile)
        {
            // Builds the controls first, so they exist when the skin is applied to the form.
            InitializeComponent();
            this.lfile = lfile;
            param.skin.SkinApply(this);
        }

        private void Genere()
        {
            DravolixFileMd5Sha md5 = new DravolixFileMd5Sha();
            StreamWriter wmd5 = null;
            StreamWriter wsha = null;
            StreamWriter wcrc32 = null;
            // Each file is handled inside its own try, so a read or write error shows a message
            // box naming the file and the loop moves on to the next path.
            foreach (string fic in lfile)
            {
                string result_md5 = "";
                string result_sha = "";
                // Defaults stay in place for unchecked algorithms; they are never written, because
                // each write below is guarded by the same checkbox.
                uint crc32 = 0;
                try
                {
                    if (ckMd5.Checked)
                    {
                        result_md5 = md5.GetMD5Hash(fic);
                    }
                    if (ckCrc32.Checked)
                    {
                        crc32 = md5.GetCrc32(fic);
                    }
                    if (ckSha1.Checked)
                    {
                        result_sha = md5.GetSHA1Hash(fic);
                    }

                    // Separate mode replaces the input's extension, so C:\music\song.mp3 yields
                    // C:\music\song.md5 holding "<hash> *song.mp3"; StreamWriter(path) overwrites
                    // any existing file of that name.
                    if (ckFicSepare.Checked)
                    {
                        if (ckMd5.Checked)
                        {
                            wmd5 = new StreamWriter(Path.Combine(Path.GetDirectoryName(fic), Path.GetFileNameWithoutExtension(fic)+".md5"));
                            wmd5.WriteLine(result_md5+" *"+Path.GetFileName(fic));
                            wmd5.Close();
                            wmd5 = null;
                        }
                        if (ckCrc32.Checked)
                        {
                            wcrc32 = new StreamWriter(Path.Combine(Path.GetDirectoryName(fic), Path.GetFileNameWithoutExtension(fic)+".crc"));
                            // WriteLine(uint) writes the CRC as a decimal number, not hexadecimal.
                            wcrc32.WriteLine(crc32);
                            wcrc32.Close();
                            wcrc32 = null;
                        }
                        if (ckSha1.Checked)
                        {
                            // Goes through the wcrc32 variable, which is closed and set back to
                            // null straight after, so no writer stays open between files in this
                            // branch.
                            wcrc32 = new StreamWriter(Path.Combine(Path.GetDirectoryName(fic), Path.GetFileNameWithoutExtension(fic) + ".sha"));
                            wcrc32.WriteLine(result_sha);
                            wcrc32.Close();
                            wcrc32 = null;
                        }
                    }
                    else
                    {
                        if (ckMd5.Checked)
                        {
                            // Shared mode opens each writer lazily on the first file that gets
                            // here and names it after that file in that file's folder; for a\x.mp3
                            // then b\y.mp3, both MD5 lines land in a\x.md5.
                            if (wmd5 == null)
                            {
                                wmd5 = new StreamWriter(Path.Combine(Path.GetDirectoryName(fic), Path.GetFileNameWithoutExtension(fic)+".md5"));
                            }
                            // Lines carry only the bare file name after " *", not the path, so a
                            // shared file mixing folders does not record where each file lives.
                            wmd5.WriteLine(result_md5 + " *" + Path.GetFileName(fic));
                        }
                        if (ckCrc32.Checked)
                        {
                            if (wcrc32 == null)
                            {
                                wcrc32 = new StreamWriter(Path.Combine(Path.GetDirectoryName(fic), Path.GetFileNameWithoutExtension(fic) + ".crc"));
                            }
                            // CRC and SHA lines hold only the checksum, with no file name, so in
                            // shared mode their order in the output follows lfile.
                            wcrc32.WriteLine(crc32);
                        }
                        if (ckSha1.Checked)
                        {
                            if (wsha == null)
                            {
                                wsha = new StreamWriter(Path.Combine(Path.GetDirectoryName(fic), Path.GetFileNameWithoutExtension(fic) + ".sha"));
                            }
                            wsha.WriteLine(result_sha);
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Erreur sur le fichier " + Path.GetFileName(fic) + " : " + ex.Message);
                }
            }

            // Closing flushes the buffered shared-mode lines to disk; a writer left open here
            // could lose its last lines.
            if (wmd5 != null)
            {
                wmd5.Close();
                wmd5 = null;
            }
            if (wcrc32 != null)
            {
                wcrc32.Close();
                wcrc32 = null;
            }
            if (wsha != null)
            {
                wsha.Close();
                wsha = null;
            }
        }

        private void btAnnuler_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void btGenerer_Click(object sender, EventArgs e)
        {
            // Hashing runs synchronously on the UI thread, and the form closes once every file is
            // processed, whether or not errors were shown.
            Genere();
            this.Close();
        }
    }
}
