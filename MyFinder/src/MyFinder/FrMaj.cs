/*
 * A fixed-size dialog, centered on screen, that shows a read-only header line above a message box,
 * with one button to close and one to open the address held in url. The constructor builds the
 * controls, then passes the form to the translation and skin objects from the CParam. Callers set
 * Message and url after construction and before the user clicks.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using ICSharpCode.SharpZipLib.Zip;

namespace MyFinder
{
    public class FrMaj : Form
    {
        /// <summary>
        /// Bouton Fermer
        /// </summary>
        private Button ObjMajBtn_Fermer;

        /// <summary>
        /// Texte message
        /// </summary>
        public RichTextBox ObjRt_Texte;
        private GroupBox groupBox1;
        public RichTextBox rtMessage;
        private Button btMajVisite;
        /// <summary>
        /// Address for the visit button; it stays empty until a caller assigns it.
        /// </summary>
        public string url = "";

        /// <summary>
        /// Variable du concepteur requise.
        /// </summary>
        private Container components;

        /// <summary>
        /// Constructeur
        /// </summary>
        public FrMaj(CParam param)
        {
            // Runs first so that every control exists when the form is handed to the translation
            // and skin calls.
            this.InitializeComponent();
            param._trad.TraducApply(this);
            param.skin.SkinApply(this);
        }

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only InitializeComponent's shown code could assign components and it does not, so
            // this branch runs only if components is set elsewhere.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Constructeur du DWS.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrMaj));
            this.ObjMajBtn_Fermer = new System.Windows.Forms.Button();
            this.ObjRt_Texte = new System.Windows.Forms.RichTextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rtMessage = new System.Windows.Forms.RichTextBox();
            this.btMajVisite = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ObjMajBtn_Fermer
            // 
            this.ObjMajBtn_Fermer.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.ObjMajBtn_Fermer.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ObjMajBtn_Fermer.Location = new System.Drawing.Point(299, 151);
            this.ObjMajBtn_Fermer.Name = "ObjMajBtn_Fermer";
            this.ObjMajBtn_Fermer.Size = new System.Drawing.Size(81, 24);
            this.ObjMajBtn_Fermer.TabIndex = 2;
            this.ObjMajBtn_Fermer.Text = "Fermer";
            this.ObjMajBtn_Fermer.Click += new System.EventHandler(this.ObjBtn_Fermer_Click);
            
            // 
            // ObjRt_Texte
            // 
            this.ObjRt_Texte.BorderStyle = BorderStyle.None;
            this.ObjRt_Texte.Cursor = Cursors.Default;
            this.ObjRt_Texte.Dock = DockStyle.Top;
            this.ObjRt_Texte.Location = new System.Drawing.Point(3, 16);
            this.ObjRt_Texte.Name = "ObjRt_Texte";
            this.ObjRt_Texte.ReadOnly = true;
            this.ObjRt_Texte.ScrollBars = RichTextBoxScrollBars.None;
            this.ObjRt_Texte.Size = new System.Drawing.Size(380, 32);
            this.ObjRt_Texte.TabIndex = 3;
            this.ObjRt_Texte.Text = "";
            
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rtMessage);
            this.groupBox1.Controls.Add(this.btMajVisite);
            this.groupBox1.Controls.Add(this.ObjMajBtn_Fermer);
            this.groupBox1.Controls.Add(this.ObjRt_Texte);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(4, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(386, 179);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            // 
            // rtMessage
            // 
            this.rtMessage.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.rtMessage.BorderStyle = BorderStyle.None;
            this.rtMessage.Location = new System.Drawing.Point(7, 56);
            this.rtMessage.Name = "rtMessage";
            this.rtMessage.Size = new System.Drawing.Size(372, 89);
            this.rtMessage.TabIndex = 6;
            this.rtMessage.Text = "";
            // 
            // btMajVisite
            // 
            this.btMajVisite.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.btMajVisite.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btMajVisite.Location = new System.Drawing.Point(6, 152);
            this.btMajVisite.Name = "btMajVisite";
            this.btMajVisite.Size = new System.Drawing.Size(93, 24);
            this.btMajVisite.TabIndex = 5;
            this.btMajVisite.Text = "Visiter le site";
            this.btMajVisite.Click += new System.EventHandler(this.btVisite_Click);
            // 
            // FrMaj
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(394, 187);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrMaj";
            this.Padding = new System.Windows.Forms.Padding(4);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MyFinder";
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// pour passer le message
        /// </summary>
        public string Message { set { rtMessage.Text = value; } }

        /// <summary>
        /// Fermer le DWS
        /// </summary>
        private void ObjBtn_Fermer_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void ObjLab_Site_Click(object sender, EventArgs e)
        {

        }

        private void ObjLab_Site_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            
        }

        private void btVisite_Click(object sender, EventArgs e)
        {
            // Reads url at click time, so a value set after the form opens is still used.
            Process.Start(url);
        }
    }
}
