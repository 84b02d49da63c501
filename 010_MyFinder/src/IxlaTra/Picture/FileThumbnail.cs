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
            {
                double ratio = Math.Min(1.0, Math.Min((double)width / img.Width, (double)height / img.Height));
                int w = Math.Max(1, (int)(img.Width * ratio));
                int h = Math.Max(1, (int)(img.Height * ratio));
                thumbnail = new Bitmap(w, h);
                using (Graphics g = Graphics.FromImage(thumbnail))
                {
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    g.DrawImage(img, 0, 0, w, h);
                }
            }
        }

        public Bitmap Thumbnail
        {
            get { return thumbnail; }
        }
    }
}
