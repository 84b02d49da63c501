/*
 * Compares two TFIC list entries so that a virtual list view can be sorted. The constructor stores
 * the sort column, the direction and the list view, and marks each column header with a sort icon.
 * Sort applies fixed precedence rules first: same object, nulls, the ".." row, and folders before
 * files. After that it compares by the column whose header Tag names a key: name, size, one of
 * three dates, or a numeric file-info field. Only the column comparison is reversed for descending
 * order, and every result is clamped to -1, 0 or 1.
 */
namespace MyFinder
{
    /// <summary>
    /// This class sorts out the item in the ListViewVirtual
    /// </summary>
    public class ListViewVirtualSort
    {
        private int col;
        private System.Windows.Forms.SortOrder sens;
        private bool lvDossierTriIndep;
        private ListViewXP lv;
        private CParam param;

        /// <summary>
        /// Sets the default column and independant sorting of the folders
        /// </summary>
        public ListViewVirtualSort()
        {
            col = 0;
            lvDossierTriIndep = true;
        }

        /// <summary>
        /// Sets the properties of the column,order, and independant sorting of the folders
        /// </summary>
        /// <param name="column">The column number</param>
        /// <param name="sens">Indicates ascending/descenfding sorting </param>
        /// <param name="lvDossierTriIndep">Independant sorting of the folders</param>
        /// <param name="lv">The ListViewVirtual</param>
        /// <param name="param">The params</param>
        public ListViewVirtualSort(int column, System.Windows.Forms.SortOrder sens, bool lvDossierTriIndep, ListViewXP lv, CParam param)
        {
            this.param = param;
            col = column;
            this.sens = sens;
            this.lvDossierTriIndep = lvDossierTriIndep;
            this.lv = lv;
            foreach (System.Windows.Forms.ColumnHeader c in this.lv.Columns)
            {
                // The sorted column gets an ascending or descending icon and every other header
                // gets IconSortNone; e.g. column 2 descending puts IconSortDesc on header 2 only.
                c.ImageIndex = c.Index == col ? (sens == System.Windows.Forms.SortOrder.Ascending ? CList.IconSortAsc : CList.IconSortDesc) : CList.IconSortNone;
            }
        }

        /// <summary>
        /// Sorts the items
        /// </summary>
        /// <param name="ficX">item1</param>
        /// <param name="ficY">item2</param>
        /// <returns>item1-item2</returns>
        public int Sort(TFIC ficX, TFIC ficY)
        {
            int result = 0;
            try
            {
                // Reference equality: the same entry compared with itself is 0.
                if (ficX == ficY) return 0;

                // A null entry sorts before a non-null one. This rule, the ".." rule and the
                // folder rules below are never reversed by sens, so they hold in both directions.
                if (ficX == null)
                {
                    if (ficY == null) result = 0; else result = -1;
                }
                else if (ficY == null) result = 1;
                else
                {
                    // The ".." entry comes first whatever the column or direction.
                    if (ficX.upItem == true) return -1;
                    if (ficY.upItem == true) return 1;
                    if (ficX.dossier == true && ficY.dossier == false) result = -1;
                    else
                        if (ficX.dossier == false && ficY.dossier == true) result = 1;
                        else
                            if (ficX.dossier == true && ficY.compresse == true) result = -1;
                            else
                                if (ficX.compresse == true && ficY.dossier == true) result = 1;
                                else
                                    if (lv.Columns.Count > col)
                                    {
                                        if (lv.Columns[col].Tag != null)
                                        {
                                            // This local col holds the header tag text and hides
                                            // the field; this.col is the column index.
                                            string col = lv.Columns[this.col].Tag.ToString();

                                            if (col == "NAME")
                                            {
                                                // An extension is a favourite when it appears in
                                                // param.extFavorites; an empty extension never is.
                                                bool isFavorite = (ficX.ext.Length > 0 ? param.extFavorites.Contains(ficX.ext) : false);
                                                bool isFavoriteY = (ficY.ext.Length > 0 ? param.extFavorites.Contains(ficY.ext) : false);

                                                if ((isFavorite && isFavoriteY) || (!isFavorite && !isFavoriteY))
                                                {
                                                    // Compares the full path, not only the file name.
                                                    result = StringLogicalComparer.Compare(ficX.path, ficY.path);
                                                }
                                                else if (isFavorite && !isFavoriteY)
                                                {
                                                    // Favourite before non-favourite: ascending gives
                                                    // -1, descending gives 1, which the reversal below
                                                    // turns back into -1, so favourites stay first in
                                                    // both directions.
                                                    result = (sens == System.Windows.Forms.SortOrder.Ascending ? -1 : 1);
                                                }
                                                else
                                                {
                                                    result = (sens == System.Windows.Forms.SortOrder.Ascending ? 1 : -1);
                                                }
                                            }
                                            else
                                                if (col.StartsWith("TAILLE"))
                                                {
                                                    // Compares the sizes instead of subtracting them, so
                                                    // large sizes cannot overflow the int result.
                                                    if (ficX.taille > ficY.taille) result = 1; else if (ficX.taille < ficY.taille) result = -1;
                                                }
                                                else
                                                    if (col.StartsWith("MODIFDATE"))
                                                    {
                                                        // Entries with DateTime.MinValue dates, such as
                                                        // network rows, compare equal to each other and
                                                        // before any real date.
                                                        result = ficX.dmodif.CompareTo(ficY.dmodif);
                                                    }
                                                    else
                                                        if (col.StartsWith("CREATEDATE"))
                                                        {
                                                            result = ficX.dcreat.CompareTo(ficY.dcreat);
                                                        }
                                                        else
                                                            if (col.StartsWith("LASTACCESS"))
                                                            {
                                                                result = ficX.daccess.CompareTo(ficY.daccess);
                                                            }
                                                            else
                                                            {
                                                                int n = 0;
                                                                // A numeric tag is cast to InfoFic. A tag that is
                                                                // neither a known key nor a number leaves result at
                                                                // 0.
                                                                if (int.TryParse(col, out n) == true)
                                                                {
                                                                    string strColX = "";
                                                                    string strColY = "";
                                                                    // An entry with no finfo compares as an empty
                                                                    // string.
                                                                    if (ficX.finfo != null) strColX = ficX.finfo.GetInfo((IxlaTra.Fichier.DravolixFileInfo.InfoFic)n);
                                                                    if (ficY.finfo != null) strColY = ficY.finfo.GetInfo((IxlaTra.Fichier.DravolixFileInfo.InfoFic)n);

                                                                    result = StringLogicalComparer.Compare(strColX, strColY);
                                                                }
                                                            }
                                            // Only the column comparison is flipped here; the
                                            // precedence results above returned or were set
                                            // outside this block.
                                            if (sens != System.Windows.Forms.SortOrder.Ascending) result *= -1;
                                        }
                                    }
                }

                // StringLogicalComparer and CompareTo may return values beyond ±1; callers get
                // only -1, 0 or 1.
                if (result < -1) result = -1;
                if (result > 1) result = 1;
            }
            catch { }
            // Any exception inside the try is swallowed and returns the result reached so far,
            // usually 0.
            return result;
        }
    }
}
