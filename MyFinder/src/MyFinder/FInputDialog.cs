/*
 * Modal text prompt built in code, with a label, a text box preset to the default, and OK and
 * Annuler buttons. _text starts as the default and only the OK click handler overwrites it, so
 * after Cancel or Escape it still holds the default rather than what was typed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MyFinder
{
    /// <summary>
    /// Saisie d'un texte : libellé, titre et valeur par défaut. Le texte saisi est dans _text après OK.
    /// </summary>
    public class FInputDialog : Form
    {
        public string _text;
        private Label labLibelle;
        private TextBox tbTexte;
        private Button btOk;
        private Button btAnnuler;

        public FInputDialog(string libelle, string titre, string defaut)
        {
            this.Text = titre;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ShowInTaskbar = false;
            this.ClientSize = new Size(320, 100);

            labLibelle = new Label();
            labLibelle.Location = new Point(12, 12);
            labLibelle.Size = new Size(296, 16);
            labLibelle.Text = libelle;

            tbTexte = new TextBox();
            tbTexte.Location = new Point(12, 32);
            tbTexte.Size = new Size(296, 20);
            tbTexte.Text = defaut;

            btOk = new Button();
            btOk.Text = "OK";
            btOk.DialogResult = DialogResult.OK;
            btOk.Location = new Point(152, 66);
            // The Click handler runs before the button's DialogResult closes the form, so _text is
            // set in time; Enter also reaches it, because AcceptButton performs a click.
            btOk.Click += new EventHandler(btOk_Click);

            btAnnuler = new Button();
            btAnnuler.Text = "Annuler";
            btAnnuler.DialogResult = DialogResult.Cancel;
            btAnnuler.Location = new Point(233, 66);

            this.Controls.Add(labLibelle);
            this.Controls.Add(tbTexte);
            this.Controls.Add(btOk);
            this.Controls.Add(btAnnuler);
            this.AcceptButton = btOk;
            this.CancelButton = btAnnuler;
            _text = defaut;
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            _text = tbTexte.Text;
        }
    }
}
