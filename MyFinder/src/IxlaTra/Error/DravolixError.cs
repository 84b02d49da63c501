/*
 * Builds in code a modal error window for one exception, with a title label, a read-only scrolling
 * detail box and a close button. The constructor stores the product name and version and lays out
 * the controls. ShowForm must come after it: it fills the label with the exception's message and
 * the box with its full text, then blocks until the window closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace IxlaTra.Error
{
    /// <summary>
    /// Fenêtre d'erreur pour une exception non gérée : produit, version et texte de l'exception.
    /// </summary>
    public class DravolixError : Form
    {
        private Label labTitre;
        private TextBox tbDetail;
        private Button btFermer;
        private string productName;
        private string productVersion;

        public DravolixError(string productName, string productVersion)
        {
            this.productName = productName;
            this.productVersion = productVersion;

            this.Text = productName + " " + productVersion;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.MinimizeBox = false;
            this.ClientSize = new Size(520, 320);
            this.Icon = SystemIcons.Error;

            labTitre = new Label();
            labTitre.Location = new Point(12, 12);
            labTitre.Size = new Size(496, 32);
            labTitre.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

            tbDetail = new TextBox();
            tbDetail.Location = new Point(12, 48);
            tbDetail.Size = new Size(496, 228);
            // Anchored on all four sides, the box grows with the window while the button stays in
            // the bottom right corner.
            tbDetail.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tbDetail.Multiline = true;
            tbDetail.ReadOnly = true;
            tbDetail.ScrollBars = ScrollBars.Both;
            tbDetail.WordWrap = false;

            btFermer = new Button();
            btFermer.Text = "Fermer";
            // With DialogResult OK, a click closes the modal window without any click handler.
            btFermer.DialogResult = DialogResult.OK;
            btFermer.Location = new Point(433, 286);
            btFermer.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            this.Controls.Add(labTitre);
            this.Controls.Add(tbDetail);
            this.Controls.Add(btFermer);
            this.AcceptButton = btFermer;
            // Enter and Escape both press the close button, so either key dismisses the window.
            this.CancelButton = btFermer;
            this.ActiveControl = btFermer;
        }

        /// <summary>
        /// Affiche l'erreur et attend la fermeture de la fenêtre.
        /// </summary>
        public void ShowForm(Exception ex)
        {
            labTitre.Text = productName + " " + productVersion + " : " + ex.Message;
            // First every CRLF becomes LF, then every LF becomes Environment.NewLine, so mixed
            // line endings in the exception text break lines the same way in the multiline box.
            tbDetail.Text = (productName + " " + productVersion + Environment.NewLine + ex.ToString()).Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
            this.ShowDialog();
        }
    }
}
