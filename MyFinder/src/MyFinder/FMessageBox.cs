/*
 * Modal, topmost message box with an optional system icon and an OK button, which can close itself
 * after a delay. The static Show methods build, show and dispose the form. The constructor maps
 * the MessageBoxIcon to a SystemIcons image and, for a positive delay, starts a WinForms timer
 * whose first tick closes the form with OK, so a timeout and a click give the same result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MyFinder
{
    /// <summary>
    /// Boîte de message qui se ferme seule au bout de "delai" secondes (CParam.delayMessage).
    /// </summary>
    public class FMessageBox : Form
    {
        private Label labMessage;
        private PictureBox pbIcone;
        private Button btOk;
        private Timer tmFermeture;

        private FMessageBox(string message, int delai, MessageBoxIcon icone)
        {
            this.Text = Application.ProductName;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.ClientSize = new Size(380, 110);

            pbIcone = new PictureBox();
            pbIcone.Location = new Point(12, 12);
            pbIcone.Size = new Size(32, 32);
            // Any icon other than the four mapped ones, such as None, leaves the picture box
            // empty.
            Icon ic = IconeGet(icone);
            if (ic != null)
                pbIcone.Image = ic.ToBitmap();

            labMessage = new Label();
            labMessage.Location = new Point(56, 12);
            labMessage.Size = new Size(312, 56);
            labMessage.Text = message;

            btOk = new Button();
            btOk.Text = "OK";
            btOk.DialogResult = DialogResult.OK;
            btOk.Location = new Point(293, 76);

            this.Controls.Add(pbIcone);
            this.Controls.Add(labMessage);
            this.Controls.Add(btOk);
            this.AcceptButton = btOk;

            //fermeture automatique
            if (delai > 0)
            {
                tmFermeture = new Timer();
                // The delay in seconds becomes milliseconds: 5 gives 5000. A zero or negative
                // delay creates no timer, so the box waits for the user.
                tmFermeture.Interval = delai * 1000;
                tmFermeture.Tick += new EventHandler(tmFermeture_Tick);
                tmFermeture.Start();
            }
        }

        private static Icon IconeGet(MessageBoxIcon icone)
        {
            switch (icone)
            {
                case MessageBoxIcon.Error: return SystemIcons.Error;
                case MessageBoxIcon.Warning: return SystemIcons.Warning;
                case MessageBoxIcon.Information: return SystemIcons.Information;
                case MessageBoxIcon.Question: return SystemIcons.Question;
                default: return null;
            }
        }

        private void tmFermeture_Tick(object sender, EventArgs e)
        {
            // Stopped first so that the tick cannot fire again while the form closes.
            tmFermeture.Stop();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            // The timer is null when no delay was given, hence the check.
            if (disposing && tmFermeture != null)
                tmFermeture.Dispose();
            base.Dispose(disposing);
        }

        public static DialogResult Show(string message, int delai)
        {
            return Show(message, delai, MessageBoxIcon.None);
        }

        public static DialogResult Show(string message, int delai, MessageBoxIcon icone)
        {
            using (FMessageBox f = new FMessageBox(message, delai, icone))
            {
                // Closing the box with the title bar's close button returns Cancel rather than OK.
                return f.ShowDialog();
            }
        }
    }
}
