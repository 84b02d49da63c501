/*
 * Shows a byte source as a hex dump drawn in OnPaint: each row gives an eight-digit hex offset, 16
 * bytes in hex with an extra gap after the eighth, and their printable ASCII. LoadFile either
 * remembers a path and its length, so that Lire opens the file again on each paint and reads only
 * the rows in view, or copies a whole stream into memory. Reinit sizes the scrollbar in rows after
 * each load. Scroll, resize and wheel events only move the scroll value or invalidate, and
 * painting works everything out from scroll.Value.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace MyFinder
{
    /// <summary>
    /// Aperçu hexadécimal : adresse, 16 octets en hexa et leur texte par ligne. Un fichier est lu
    /// à la demande (seules les lignes visibles), un flux est lu en entier dans LoadFile.
    /// </summary>
    public class DravolixHexaPreview : UserControl
    {
        private const int OCTETS_LIGNE = 16;
        private VScrollBar scroll;
        private string fichier;
        private byte[] donnees;
        private long longueur;

        public DravolixHexaPreview(Control parent)
        {
            this.Font = new Font(FontFamily.GenericMonospace, 9f);
            this.BackColor = SystemColors.Window;
            this.DoubleBuffered = true;
            this.ResizeRedraw = true;

            scroll = new VScrollBar();
            scroll.Dock = DockStyle.Right;
            scroll.ValueChanged += new EventHandler(scroll_ValueChanged);
            this.Controls.Add(scroll);

            this.Parent = parent;
            this.Dock = DockStyle.Fill;
        }

        public void LoadFile(string file)
        {
            fichier = file;
            donnees = null;
            longueur = new FileInfo(file).Length;
            Reinit();
        }

        public void LoadFile(Stream stream)
        {
            MemoryStream ms = new MemoryStream();
            // The stream is read from its current position to its end; it is not closed here, so
            // the caller keeps ownership.
            stream.CopyTo(ms);
            fichier = null;
            donnees = ms.ToArray();
            longueur = donnees.Length;
            Reinit();
        }

        private int LignesVisibles
        {
            get { return Math.Max(1, this.ClientSize.Height / this.Font.Height); }
        }

        private void Reinit()
        {
            // Rounds up to whole rows: 33 bytes give (33 + 15) / 16 = 3 rows, so Maximum is 2. It
            // is clamped to int range because the scrollbar holds an int.
            long lignes = (longueur + OCTETS_LIGNE - 1) / OCTETS_LIGNE;
            scroll.Value = 0;
            scroll.Maximum = (int)Math.Min(int.MaxValue - 1, Math.Max(0, lignes - 1));
            scroll.LargeChange = LignesVisibles;
            this.Invalidate();
        }

        private void scroll_ValueChanged(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (scroll != null)
                scroll.LargeChange = LignesVisibles;
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            // A standard wheel notch of 120 moves 3 rows; the clamp stops at Maximum - LargeChange
            // + 1, the highest value the thumb can reach by dragging.
            int v = scroll.Value - e.Delta / 40;
            scroll.Value = Math.Max(0, Math.Min(v, Math.Max(0, scroll.Maximum - scroll.LargeChange + 1)));
        }

        /// <summary>Octets à partir de debut (au plus nb)</summary>
        private byte[] Lire(long debut, int nb)
        {
            // Clamps the count to what remains: at debut 32 of a 40-byte source, a request for 48
            // gives 8.
            nb = (int)Math.Max(0, Math.Min(nb, longueur - debut));
            byte[] b = new byte[nb];
            if (donnees != null)
                Array.Copy(donnees, debut, b, 0, nb);
            else if (fichier != null)
            {
                // FileShare.ReadWrite lets the file be read while another process has it open for
                // writing.
                using (FileStream fs = new FileStream(fichier, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    fs.Seek(debut, SeekOrigin.Begin);
                    int lu = 0, n;
                    // Loops because Read may return fewer bytes than asked; if the file ends
                    // early, the rest of b stays zero.
                    while (lu < nb && (n = fs.Read(b, lu, nb - lu)) > 0)
                        lu += n;
                }
            }
            return b;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (longueur == 0)
                return;

            long debut = (long)scroll.Value * OCTETS_LIGNE;
            byte[] b;
            // Reads one row more than fits so that a partly visible last row is drawn; any read
            // error leaves the control blank for this paint.
            try { b = Lire(debut, (LignesVisibles + 1) * OCTETS_LIGNE); }
            catch { return; }

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < b.Length; i += OCTETS_LIGNE)
            {
                sb.Append((debut + i).ToString("X8")).Append("  ");
                StringBuilder texte = new StringBuilder();
                for (int j = 0; j < OCTETS_LIGNE; j++)
                {
                    if (i + j < b.Length)
                    {
                        sb.Append(b[i + j].ToString("X2")).Append(' ');
                        // Each byte is cast straight to a char, so only codes 32 to 126 are
                        // printed as themselves.
                        char c = (char)b[i + j];
                        texte.Append(c < 32 || c > 126 ? '.' : c);
                    }
                    else
                        sb.Append("   ");
                    if (j == 7) sb.Append(' ');
                }
                sb.Append(' ').Append(texte).Append('\n');
            }
            TextRenderer.DrawText(e.Graphics, sb.ToString(), this.Font, new Point(2, 0), this.ForeColor, TextFormatFlags.NoPrefix);
        }
    }
}
