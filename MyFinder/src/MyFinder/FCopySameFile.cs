/*
 * Asks what to do when a copy target already exists, for disk, FTP, archive and mobile sources or
 * targets. Each ShowMe overload turns its two items into a path, a formatted size and a
 * modification date. Afficher then shows the dialog modally and returns the DialogResult of the
 * button pressed: Yes, No or Retry. When called from another thread, Afficher first moves itself
 * onto the owner's thread before it touches any control. Closing a modal form hides it without
 * disposing it, so one instance can be shown again and its checkbox state carries over to later
 * calls.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using IxlaTra.Ftp;
using IxlaTra.Mobile;

namespace MyFinder
{
    /// <summary>
    /// Demande quoi faire quand le fichier de destination existe déjà : remplacer (Yes), ne pas
    /// remplacer (No) ou reprendre le fichier (Retry, seulement pour un téléchargement FTP).
    /// GetAlwaysDoThatAction indique si la réponse vaut pour les fichiers suivants.
    /// </summary>
    public class FCopySameFile : Form
    {
        /// <summary>
        /// Serves both as the dialog's parent and as the thread to marshal onto; it may be null.
        /// </summary>
        private FCopy owner;
        private Label labQuestion;
        private Label labSource;
        private Label labDestination;
        private CheckBox ckToujours;
        private Button btRemplacer;
        private Button btNePasRemplacer;
        private Button btReprendre;

        public FCopySameFile(CParam param, FCopy owner)
        {
            this.owner = owner;

            this.Text = Application.ProductName;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ShowInTaskbar = false;
            this.ClientSize = new Size(440, 190);

            labQuestion = new Label();
            labQuestion.Location = new Point(12, 12);
            labQuestion.Size = new Size(416, 18);
            labQuestion.Text = "Le fichier existe déjà. Voulez-vous remplacer le fichier existant :";

            labDestination = new Label();
            labDestination.Location = new Point(12, 36);
            labDestination.Size = new Size(416, 44);

            labSource = new Label();
            labSource.Location = new Point(12, 84);
            labSource.Size = new Size(416, 44);

            ckToujours = new CheckBox();
            ckToujours.Location = new Point(12, 130);
            ckToujours.Size = new Size(416, 20);
            ckToujours.Text = "Faire de même pour les fichiers suivants";

            btRemplacer = new Button();
            btRemplacer.Text = "Remplacer";
            btRemplacer.DialogResult = DialogResult.Yes;
            btRemplacer.Location = new Point(110, 158);
            btRemplacer.Size = new Size(100, 23);

            btNePasRemplacer = new Button();
            btNePasRemplacer.Text = "Ne pas remplacer";
            btNePasRemplacer.DialogResult = DialogResult.No;
            btNePasRemplacer.Location = new Point(218, 158);
            btNePasRemplacer.Size = new Size(100, 23);

            btReprendre = new Button();
            btReprendre.Text = "Reprendre";
            btReprendre.DialogResult = DialogResult.Retry;
            btReprendre.Location = new Point(326, 158);
            btReprendre.Size = new Size(100, 23);
            // Hidden by default; only the TFIC overload sets it, and its last setting stays for
            // later calls on the same instance.
            btReprendre.Visible = false;

            this.Controls.Add(labQuestion);
            this.Controls.Add(labDestination);
            this.Controls.Add(labSource);
            this.Controls.Add(ckToujours);
            this.Controls.Add(btRemplacer);
            this.Controls.Add(btNePasRemplacer);
            this.Controls.Add(btReprendre);
            // Enter answers Yes (Remplacer) and Escape answers No (Ne pas remplacer).
            this.AcceptButton = btRemplacer;
            this.CancelButton = btNePasRemplacer;
        }

        private static string Description(string path, double taille, DateTime date)
        {
            return path + "\n" + CConversion.TailleFormat(taille, "") + " - " + date.ToString();
        }

        private static string DescriptionDisque(string path)
        {
            FileInfo f = new FileInfo(path);
            // f.Exists guards Length, which throws for a missing file, so a missing file shows a
            // size of 0; LastWriteTime does not throw and is shown as it is.
            return Description(path, f.Exists ? f.Length : 0, f.LastWriteTime);
        }

        /// <summary>
        /// La copie tourne dans un thread de travail : la fenêtre est montrée dans le thread de FCopy.
        /// </summary>
        private DialogResult Afficher(string source, string destination)
        {
            // Invoke blocks the worker until the user answers and returns the boxed DialogResult;
            // the re-entered call runs on the UI thread and goes on below.
            if (owner != null && owner.InvokeRequired)
                return (DialogResult)owner.Invoke(new Func<string, string, DialogResult>(Afficher), source, destination);

            labSource.Text = "par celui-ci :\n" + source;
            labDestination.Text = destination;
            // If the owner is hidden, the dialog is shown with no owner window, so CenterParent
            // has nothing to centre on.
            if (owner != null && owner.Visible)
                return this.ShowDialog(owner);
            return this.ShowDialog();
        }

        /// <summary>disque vers disque</summary>
        public DialogResult ShowMe(string fileSource, string fileDest)
        {
            return Afficher(DescriptionDisque(fileSource), DescriptionDisque(fileDest));
        }

        /// <summary>disque vers FTP</summary>
        public DialogResult ShowMe(string fileSource, FtpFileInfo fileDest)
        {
            return Afficher(DescriptionDisque(fileSource), Description(fileDest.cheminComplet, fileDest.Size, fileDest.dateModif));
        }

        /// <summary>FTP ou archive vers disque : un téléchargement FTP peut être repris</summary>
        public DialogResult ShowMe(TFIC fileSource, string fileDest)
        {
            btReprendre.Visible = fileSource.ftpobject != null;
            return Afficher(Description(fileSource.path, fileSource.taille, fileSource.dmodif), DescriptionDisque(fileDest));
        }

        /// <summary>disque vers appareil mobile</summary>
        public DialogResult ShowMe(string fileSource, DravolixPocketPc.TItemData fileDest)
        {
            return Afficher(DescriptionDisque(fileSource), Description(fileDest.pathName, fileDest.size, fileDest.modifDate));
        }

        /// <summary>appareil mobile vers disque</summary>
        public DialogResult ShowMe(DravolixPocketPc.TItemData fileSource, string fileDest)
        {
            return Afficher(Description(fileSource.pathName, fileSource.size, fileSource.modifDate), DescriptionDisque(fileDest));
        }

        public bool GetAlwaysDoThatAction()
        {
            // Still readable after the dialog closes, because closing a modal form only hides it.
            return ckToujours.Checked;
        }
    }
}
