/*
 * Fills a two-column name/value ListView with the properties of one file. The data can come from a
 * TFIC record, from the Windows shell's detail columns (plus EXIF fields for .jpg/.tif files),
 * from an item on a mobile device, or from the first path in a list. The constructor sets up the
 * columns once. Each LoadFiche overload then clears the rows and appends new ones through AddLine,
 * which drops empty values unless param.ficheAfficheEmpty is set.
 */
using System;
using System.IO;

namespace MyFinder
{
    public class CFiche
    {
        System.Windows.Forms.ListView lv;
        Shell32.ShellClass shell;
        CParam param;
        /// <summary>
        /// Filled in parallel with lColumnIndex by LoadFiche(string): entry k of each list comes
        /// from the same shell column k, and entries are appended on every call.
        /// </summary>
        System.Collections.ArrayList lColumnName; // Nom des différentes colonnes
        System.Collections.ArrayList lColumnIndex; // Index des différentes colonnes
        IxlaTra.Fichier.DravolixFileInfo fileInfo = new IxlaTra.Fichier.DravolixFileInfo();

        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="lv"></param>
        /// <param name="param"></param>
        public CFiche(System.Windows.Forms.ListView lv,CParam param)
        {
            this.lv = lv;
            this.param = param;
            shell = new Shell32.ShellClass();
            lColumnIndex = new System.Collections.ArrayList();
            lColumnName = new System.Collections.ArrayList();
            // Must run after lv is assigned, since it configures the columns of that ListView.
            InitFiche();
        }

        /// <summary>
        /// Permet de vider les fiches
        /// </summary>
        public void Clear()
        {
            // A null ListView is tolerated here and in every loader, which then add no rows.
            if (lv != null)
            {
                lv.Items.Clear();
            }
        }

        /// <summary>
        /// Initialisation des propriétés
        /// </summary>
        private void InitFiche()
        {
            if (lv != null) 
            {
                // Removing existing columns first keeps the view at exactly the two Nom/Valeur
                // columns, even if it was already set up.
                lv.Columns.Clear();
                lv.Columns.Add("Nom", 100, System.Windows.Forms.HorizontalAlignment.Left);
                lv.Columns.Add("Valeur", 300, System.Windows.Forms.HorizontalAlignment.Left);
                lv.GridLines = true;
            }
        }

        /// <summary>
        /// Chargement de la fiche
        /// </summary>
        /// <param name="fic"></param>
        /// <returns></returns>
        public bool LoadFiche(TFIC fic)
        {
            // Stays false only when there is no ListView; otherwise all five rows are attempted
            // and true is returned.
            bool b = false;
            if (lv != null)
            {
                Clear();
                AddLine("Nom", Path.GetFileName(fic.path));
                AddLine("Taille", CConversion.TailleFormat2(fic.taille, "dynamique"));
                AddLine("Date de création", fic.dcreat.ToString());
                AddLine("Date de modification", fic.dmodif.ToString());
                AddLine("Date d'accès", fic.daccess.ToString());
                b = true;
            }
            return b;
        }

        /// <summary>
        /// Chargement de la fiche
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public bool LoadFiche(string file)
        {
            if (lv != null) 
            {
                Clear();
                // A path that exists neither as a file nor as a folder still clears the view, then
                // returns false.
                if (File.Exists(file) || Directory.Exists(file))
                {
                    // The item is resolved through its parent folder's shell namespace because the
                    // detail columns are read per folder.
                    // A drive root has no parent folder, so it is resolved through the computer
                    // namespace instead.
                    string dossierParent = Path.GetDirectoryName(file);
                    // For example, "C:\\" gives a null parent, so it is resolved in the drives
                    // namespace with ParseName("C:\\"), while "C:\\a\\b.txt" uses folder "C:\\a"
                    // and item "b.txt".
                    Shell32.Folder folder = (dossierParent != null) ? shell.NameSpace(dossierParent) : shell.NameSpace((int)Shell32.ShellSpecialFolderConstants.ssfDRIVES);
                    Shell32.FolderItem fi = folder.ParseName((dossierParent != null) ? Path.GetFileName(file) : file);
                    // Probes a fixed 50 detail columns. GetDetailsOf on the folder returns the
                    // column header, and on the item it returns that item's value. Rows with an
                    // empty header are always skipped by AddLine.
                    for (int i = 0; i < 50; i++)
                    {
                        string columname = folder.GetDetailsOf(folder, i);
                        string columvalue = folder.GetDetailsOf(fi, i);
                        lColumnName.Add(columname);
                        lColumnIndex.Add(i); 
                        AddLine(columname, columvalue);
                    }
                    // The extension test is case-sensitive, so "photo.JPG" gets no EXIF rows.
                    if (Path.GetExtension(file) == ".jpg" || Path.GetExtension(file) == ".tif")
                    {
                        fileInfo.PopulateInfo(folder, fi);
                        AddLine("Flash", fileInfo.GetInfo(IxlaTra.Fichier.DravolixFileInfo.InfoFic.ExifFlash));
                        AddLine("Orientation", fileInfo.GetInfo(IxlaTra.Fichier.DravolixFileInfo.InfoFic.ExifOrientation));
                        AddLine("Contraste", fileInfo.GetInfo(IxlaTra.Fichier.DravolixFileInfo.InfoFic.ExifContraste));
                        AddLine("Luminosité", fileInfo.GetInfo(IxlaTra.Fichier.DravolixFileInfo.InfoFic.ExifLuminosité));
                        AddLine("Compression", fileInfo.GetInfo(IxlaTra.Fichier.DravolixFileInfo.InfoFic.ExifCompression));
                        AddLine("Zoom", fileInfo.GetInfo(IxlaTra.Fichier.DravolixFileInfo.InfoFic.ExifZoom));
                        AddLine("Temps d'exposition", fileInfo.GetInfo(IxlaTra.Fichier.DravolixFileInfo.InfoFic.ExifTempsExposition));
                        AddLine("Mode d'exposition", fileInfo.GetInfo(IxlaTra.Fichier.DravolixFileInfo.InfoFic.ExifModeExposition));
                        AddLine("Focale", fileInfo.GetInfo(IxlaTra.Fichier.DravolixFileInfo.InfoFic.ExifFocale));
                        AddLine("Modèle", fileInfo.GetInfo(IxlaTra.Fichier.DravolixFileInfo.InfoFic.ExifModele));
                        AddLine("Saturation", fileInfo.GetInfo(IxlaTra.Fichier.DravolixFileInfo.InfoFic.ExifSaturation));
                    }

                    return true;
                }
            
            }

            return false;
        }

        /// <summary>
        /// Chargement de la fiche mobile
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public bool LoadFiche(string file, IxlaTra.Mobile.DravolixPocketPc pocket)
        {
            // Stays true even when the guard fails and no rows are written.
            bool resultat = true;

            if ((lv != null) && (pocket != null) && (file != null) && (file.Length > 0))
            {
                Clear();
                IxlaTra.Mobile.DravolixPocketPc.TItemData d = pocket.GetItem(file);
                AddLine("Nom", Path.GetFileName(file));
                // Folders get no size row; name and dates are shown for both files and folders.
                if (!d.isFolder)
                {
                    AddLine("Taille", CConversion.TailleFormat2(d.size,"dynamique"));
                }
                AddLine("Date de création", d.creatDate.ToString());
                AddLine("Date de modification", d.modifDate.ToString());
                AddLine("Date d'accès", d.lastAccessDate.ToString());
            }

            return resultat;
        }

        /// <summary>
        /// Chargement de la fiche
        /// </summary>
        /// <param name="lfile"></param>
        /// <returns></returns>
        public bool LoadFiche(System.Collections.ArrayList lfile)
        {
            // Never changes. The result of LoadFiche(file) is not used, so this overload returns
            // false whichever path runs.
            bool b = false;

            if (lfile == null || lfile.Count == 0)
                return b;

            // Only the first element of the list is shown; the other entries are ignored.
            if (lfile[0] != null)
            {
                // Converts a non-string entry to text with the current culture before treating it
                // as a path.
                string file = Convert.ToString(lfile[0], System.Globalization.CultureInfo.CurrentCulture);
                LoadFiche(file);
            }

            return b;
        }

        /// <summary>
        /// Permet d'ajouter une ligne à la fiche
        /// </summary>
        /// <param name="libelle"></param>
        /// <param name="valeur"></param>
        private void AddLine(string libelle,string valeur)
        {
            // Null is treated like an empty string, so it follows the same rule as an empty value.
            if (valeur == null) { valeur = ""; }
            // A row is added when the value is non-empty, or when empty values are configured to
            // be shown and a ListView exists.
            if ((valeur.Length>0) || ((param.ficheAfficheEmpty)&&(lv!=null)))
            {
                // An empty label never produces a row, whatever the value.
                if (libelle.Length > 0) {
                    System.Windows.Forms.ListViewItem lvi = lv.Items.Add(libelle);
                    lvi.SubItems.Add(valeur);           
                }
            }
        }

        /// <summary>
        /// Permet de récupérer l'élément du dossier
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private Shell32.FolderItem GetFolderItem(string path)
        {
            // Resolves the item through its parent folder's namespace, the same way
            // LoadFiche(string) handles non-root paths.
            Shell32.Folder folder = shell.NameSpace(Path.GetDirectoryName(path));
            Shell32.FolderItem fi = folder.ParseName(Path.GetFileName(path));
            return fi;            
        }
     }
}
