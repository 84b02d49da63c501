/*
 * Modal error dialog for copies, built in code with one of two layouts chosen by the constructor.
 * The private constructor sets up the window and the Cancel button shared by both. The single-file
 * constructor adds a message label and a Retry button that becomes the accept button, while the
 * table constructor relabels Cancel as OK and lists each key with its value.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace MyFinder
{
    /// <summary>
    /// Erreur de copie. Avec un fichier : Réessayer (Retry) ou Annuler (Cancel).
    /// Avec une table fichier -> erreur : la liste des erreurs de la copie.
    /// </summary>
    public class FCopyError : Form
    {
        private Label labMessage;
        private ListView lvErreurs;
        private Button btReessayer;
        private Button btAnnuler;

        private FCopyError()
        {
            this.Text = Application.ProductName;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ShowInTaskbar = false;

            btAnnuler = new Button();
            btAnnuler.Text = "Annuler";
            btAnnuler.DialogResult = DialogResult.Cancel;
            this.Controls.Add(btAnnuler);
            this.CancelButton = btAnnuler;
        }

        /// <summary>
        /// The caller gets Retry or Cancel; Enter maps to Retry and Escape to Cancel.
        /// </summary>
        public FCopyError(string fichier, string erreur) : this()
        {
            this.ClientSize = new Size(400, 110);

            labMessage = new Label();
            labMessage.Location = new Point(12, 12);
            labMessage.Size = new Size(376, 56);
            labMessage.Text = fichier + " :\n" + erreur;

            btReessayer = new Button();
            btReessayer.Text = "Réessayer";
            btReessayer.DialogResult = DialogResult.Retry;
            btReessayer.Location = new Point(232, 76);

            btAnnuler.Location = new Point(313, 76);

            this.Controls.Add(labMessage);
            this.Controls.Add(btReessayer);
            this.AcceptButton = btReessayer;
        }

        public FCopyError(Hashtable erreurs) : this()
        {
            this.ClientSize = new Size(500, 260);
            // The button keeps DialogResult.Cancel even though it reads OK, so callers see Cancel
            // whichever way the list is closed.
            btAnnuler.Text = "OK";
            btAnnuler.Location = new Point(413, 228);

            lvErreurs = new ListView();
            lvErreurs.Location = new Point(12, 12);
            lvErreurs.Size = new Size(476, 208);
            lvErreurs.View = View.Details;
            lvErreurs.FullRowSelect = true;
            lvErreurs.Columns.Add("Fichier", 220);
            lvErreurs.Columns.Add("Erreur", 250);
            // A Hashtable does not keep insertion order, so the rows can appear in any order.
            foreach (DictionaryEntry de in erreurs)
            {
                ListViewItem item = new ListViewItem(de.Key.ToString());
                // A null error value shows as an empty cell.
                item.SubItems.Add(de.Value == null ? "" : de.Value.ToString());
                lvErreurs.Items.Add(item);
            }
            this.Controls.Add(lvErreurs);
        }
    }
}
