using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using IxlaTra.Picture;

namespace IxlaTra.Fichier
{
    /// <summary>
    /// Liste d'icônes d'une liste de fichiers : GetIcon rend l'index de l'icône d'un chemin, d'une
    /// extension ("*.ext") ou d'une clé spéciale (":ftp:", "**MYCOMPUTER**", "SortAsc"...). Une clé
    /// déjà vue (même extension, même chemin, même clé) rend le même index.
    /// Les icônes viennent de Icon.ExtractAssociatedIcon; un dossier ou un lecteur a une icône de
    /// dossier dessinée, une clé inconnue une icône vide.
    /// </summary>
    public class DravolixFileInfoIcon : IDisposable
    {
        public enum IconSize { Small, Large, User }

        public ImageList imageList;
        private bool ownImageList;
        //clé -> index dans imageList
        private Hashtable index = new Hashtable();

        public DravolixFileInfoIcon()
        {
            imageList = new ImageList();
            imageList.ColorDepth = ColorDepth.Depth32Bit;
            imageList.ImageSize = new Size(16, 16);
            ownImageList = true;
        }

        public DravolixFileInfoIcon(ImageList imageList)
        {
            this.imageList = imageList;
        }

        /// <summary>
        /// Clé de cache : "*.ext" en minuscules, sinon le chemin ou la clé tels quels.
        /// </summary>
        private static string Cle(string path, IconSize size)
        {
            string cle = path.StartsWith("*") ? path.ToLowerInvariant() : path;
            return size == IconSize.User ? "U" + cle : cle;
        }

        public int GetIcon(string path, IconSize size, bool useCache)
        {
            return GetIcon(path, size, false, false, 0, 0, useCache);
        }

        /// <summary>
        /// Index de l'icône de path dans imageList. En taille User, une image est rendue en miniature
        /// dans width x height (0 : la taille de la liste).
        /// </summary>
        public int GetIcon(string path, IconSize size, bool open, bool linkOverlay, int width, int height, bool useCache)
        {
            string cle = Cle(path, size);
            if (useCache && index.ContainsKey(cle))
                return (int)index[cle];

            Bitmap bmp = GetFileIcon(path, size, open, linkOverlay, width, height, useCache);
            imageList.Images.Add(bmp);
            int i = imageList.Images.Count - 1;
            index[cle] = i;
            return i;
        }

        /// <summary>
        /// Ajoute une image sous une clé et rend son index; une clé déjà présente garde son index et
        /// prend la nouvelle image.
        /// </summary>
        public int AddIcon(Image img, string key)
        {
            if (index.ContainsKey(key))
            {
                int i = (int)index[key];
                imageList.Images[i] = img;
                return i;
            }
            imageList.Images.Add(img);
            index[key] = imageList.Images.Count - 1;
            return imageList.Images.Count - 1;
        }

        /// <summary>
        /// Icône de path; un dossier ou une clé sans icône donne l'icône dessinée ou vide.
        /// </summary>
        public Icon GetFileIcon(string path, IconSize size, bool open, bool linkOverlay, int width, int height)
        {
            Icon ic = IconeGet(path, size);
            if (ic != null)
                return ic;
            using (Bitmap bmp = ImageGet(path, size, width, height, false))
                return Icon.FromHandle(bmp.GetHicon());
        }

        /// <summary>
        /// Image de l'icône de path à la taille demandée (Small 16, Large 32, User width x height).
        /// </summary>
        public Bitmap GetFileIcon(string path, IconSize size, bool open, bool linkOverlay, int width, int height, bool useCache)
        {
            return ImageGet(path, size, width, height, true);
        }

        /// <summary>
        /// chercherIcone false : IconeGet a déjà rendu null pour path, l'icône n'est pas relue.
        /// </summary>
        private Bitmap ImageGet(string path, IconSize size, int width, int height, bool chercherIcone)
        {
            Size cadre = TailleGet(size, width, height);

            if (size == IconSize.User && File.Exists(path))
            {
                Bitmap miniature = null;
                try { miniature = new FileThumbnail(path, cadre.Width, cadre.Height).Thumbnail; }
                catch { }
                if (miniature != null)
                    using (miniature)
                        return FileThumbnail.Reduire(miniature, cadre, true);
            }
            if (Directory.Exists(path))
                return IconeDossier(cadre);

            Icon ic = chercherIcone ? IconeGet(path, size) : null;
            if (ic != null)
            {
                using (Bitmap b = ic.ToBitmap())
                    return FileThumbnail.Reduire(b, cadre, true);
            }
            //clé spéciale non enregistrée ou fichier sans icône : icône vide
            return new Bitmap(cadre.Width, cadre.Height);
        }

        private Icon IconeGet(string path, IconSize size)
        {
            if (path == "**MYCOMPUTER**")
                return GetMyComputerIcon(size);
            if (path.StartsWith("*"))
                return IconeExtension(path.Substring(1));
            if (File.Exists(path))
            {
                try { return Icon.ExtractAssociatedIcon(path); }
                catch { }
            }
            return null;
        }

        public Icon GetMyComputerIcon(IconSize size)
        {
            return SystemIcons.WinLogo;
        }

        private Size TailleGet(IconSize size, int width, int height)
        {
            switch (size)
            {
                case IconSize.Small: return new Size(16, 16);
                case IconSize.Large: return new Size(32, 32);
                default:
                    if (width <= 0 || height <= 0)
                        return imageList.ImageSize;
                    return new Size(width, height);
            }
        }

        /// <summary>
        /// Icône associée à une extension, lue sur un fichier vide temporaire portant cette extension.
        /// </summary>
        private static Icon IconeExtension(string ext)
        {
            string temp = Path.Combine(Path.GetTempPath(), "icon" + Guid.NewGuid().ToString("N") + ext);
            try
            {
                File.WriteAllBytes(temp, new byte[0]);
                return Icon.ExtractAssociatedIcon(temp);
            }
            catch
            {
                return null;
            }
            finally
            {
                try { File.Delete(temp); }
                catch { }
            }
        }

        /// <summary>
        /// Dossier dessiné : un onglet et un corps jaunes.
        /// </summary>
        private static Bitmap IconeDossier(Size cadre)
        {
            int c = Math.Min(cadre.Width, cadre.Height);
            Bitmap bmp = new Bitmap(cadre.Width, cadre.Height);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                int x = (cadre.Width - c) / 2, y = (cadre.Height - c) / 2;
                g.FillRectangle(Brushes.Goldenrod, x + c / 16, y + c / 8, c * 6 / 16, c / 8 + 1);
                g.FillRectangle(Brushes.Gold, x + c / 16, y + c / 4, c * 14 / 16, c * 5 / 8);
                g.DrawRectangle(Pens.DarkGoldenrod, x + c / 16, y + c / 4, c * 14 / 16 - 1, c * 5 / 8 - 1);
            }
            return bmp;
        }

        public void Dispose()
        {
            index.Clear();
            if (ownImageList && imageList != null)
                imageList.Dispose();
        }
    }
}
