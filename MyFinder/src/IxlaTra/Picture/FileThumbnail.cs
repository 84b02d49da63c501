using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

namespace IxlaTra.Picture
{
    /// <summary>
    /// Miniature d'un fichier : pour une image, l'image réduite à la taille demandée (proportions
    /// gardées, jamais agrandie). Pour un autre fichier Thumbnail est null.
    /// </summary>
    public class FileThumbnail
    {
        private static readonly string[] extImage = { ".bmp", ".gif", ".jpg", ".jpeg", ".jpe", ".png", ".tif", ".tiff", ".ico", ".emf", ".wmf" };
        private Bitmap thumbnail;

        public FileThumbnail(string fileName, int width, int height)
        {
            if (Array.IndexOf(extImage, Path.GetExtension(fileName).ToLowerInvariant()) < 0)
                return;

            // lecture par un flux pour ne pas garder le fichier verrouillé
            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (Image img = Image.FromStream(fs))
                thumbnail = Reduire(img, new Size(width, height), false);
        }

        /// <summary>
        /// Image réduite pour tenir dans le cadre (proportions gardées, jamais agrandie) : à sa
        /// taille, ou centrée sur un fond transparent de la taille du cadre.
        /// </summary>
        internal static Bitmap Reduire(Image img, Size cadre, bool centrer)
        {
            double ratio = Math.Min(1.0, Math.Min((double)cadre.Width / img.Width, (double)cadre.Height / img.Height));
            int w = Math.Max(1, (int)(img.Width * ratio));
            int h = Math.Max(1, (int)(img.Height * ratio));
            Bitmap bmp = centrer ? new Bitmap(cadre.Width, cadre.Height) : new Bitmap(w, h);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(img, centrer ? (cadre.Width - w) / 2 : 0, centrer ? (cadre.Height - h) / 2 : 0, w, h);
            }
            return bmp;
        }

        public Bitmap Thumbnail
        {
            get { return thumbnail; }
        }
    }
}
