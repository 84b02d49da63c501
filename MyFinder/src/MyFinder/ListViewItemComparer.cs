/*
 * Orders the rows of the file list when a ListView is sorted. The constructor records the sort
 * column and direction and sets each column header's icon to mark the sorted column and its
 * direction. Compare then ranks two rows using the TFIC object stored in each item's Tag and the
 * sort key stored in the sorted column's Tag. The ".." entry and folders stay ahead of other rows
 * in either direction, and so do favorite extensions on a name sort, because the direction flip is
 * applied only to the per-column result.
 */
using System;
using System.Windows.Forms;
using System.Collections;

namespace MyFinder
{
    /// <summary>
    /// Classe gérant le tri des listes de fichiers de la vue 
    /// </summary>
    class ListViewItemComparer : IComparer
    {
        private int col;
        private SortOrder sens;
        private bool lvDossierTriIndep;
        private ListViewXP lv;
        private CParam param;
        public ListViewItemComparer()
        {
            // Only column 0 is set here; no header icons are changed.
            col = 0;
            lvDossierTriIndep = true;
        }
        public ListViewItemComparer(int column, SortOrder sens, bool lvDossierTriIndep, ListViewXP lv, CParam param)
        {
            this.param = param;
            col = column;
            this.sens = sens;
            this.lvDossierTriIndep = lvDossierTriIndep;
            this.lv = lv;
            // Only the header whose Index matches the sort column gets the ascending or descending
            // icon, and every other header is reset to the neutral icon.
            foreach (ColumnHeader c in this.lv.Columns)
            {
                if (c.Index == col)
                    c.ImageIndex = sens == SortOrder.Ascending ? CList.IconSortAsc : CList.IconSortDesc;
                else
                    c.ImageIndex = CList.IconSortNone;
            }
        }
        public int Compare(object x, object y)
        {
            int c = 0;
            ListViewItem lvix = (ListViewItem)x;
            ListViewItem lviy = (ListViewItem)y;
            // Items not attached to a ListView leave c at 0, so they compare as equal.
            ListView lv = lvix.ListView;
            // The parent entry ranks first in either direction because these returns skip the
            // direction flip.
            if (lvix.Text == "..")
                return -1;
            if (lviy.Text == "..")
                return 1;
            if (lv != null)
            {
                TFIC tx = (TFIC)lvix.Tag;
                TFIC ty = (TFIC)lviy.Tag;
                // Folder ordering is decided here and is never inverted, so folders stay on top in
                // descending order too.
                if (tx.dossier && !ty.dossier)
                    c = -1;
                else if (!tx.dossier && ty.dossier)
                    c = 1;
                else if (tx.dossier && ty.compresse)
                    c = -1;
                else if (tx.compresse && ty.dossier)
                    c = 1;
                else if (lv.Columns.Count > col && lv.Columns[col].Tag != null)
                {
                    string scrit = lv.Columns[col].Tag.ToString();
                    // Tri des fichiers favoris toujours en 1er
                    if (scrit == "NAME")
                    {
                        // An empty extension is never counted as a favorite.
                        Boolean isFavX = tx.ext.Length > 0 ? param.extFavorites.Contains(tx.ext) : false;
                        Boolean isFavY = ty.ext.Length > 0 ? param.extFavorites.Contains(ty.ext) : false;
                        if (isFavX && isFavY != false || (!isFavX && !isFavY))
                            c = StringLogicalComparer.Compare(((ListViewItem)x).SubItems[col].Text, ((ListViewItem)y).SubItems[col].Text);
                        else if (isFavX && !isFavY)
                            c = sens != SortOrder.Ascending ? 1 : -1;
                        else
                            c = sens != SortOrder.Ascending ? -1 : 1;
                    }
                    else
                    {
                        // Keys are matched by prefix, so any Tag that starts with "TAILLE" sorts
                        // by size.
                        if (scrit.StartsWith("TAILLE"))
                        {
                            // Equal sizes or dates leave c at 0.
                            if(tx.taille>ty.taille)
                                c = 1;
                            else if (tx.taille < ty.taille) c = -1;
                        }
                        else if (scrit.StartsWith("MODIFDATE"))
                        {
                            if(tx.dmodif.CompareTo(ty.dmodif)>0)
                                c = 1;
                            else if (tx.dmodif.CompareTo(ty.dmodif) < 0) c = -1;
                        }
                        else if (scrit.StartsWith("CREATEDATE"))
                        {
                            if (tx.dcreat.CompareTo(ty.dcreat) > 0)
                                c = 1;
                            else if (tx.dcreat.CompareTo(ty.dcreat) < 0) c = -1;
                        }
                        else if (scrit.StartsWith("LASTACCESS"))
                        {
                            if (tx.daccess.CompareTo(ty.daccess) > 0)
                                c = 1;
                            else if (tx.daccess.CompareTo(ty.daccess) < 0) c = -1;
                        }
                        else
                            c = StringLogicalComparer.Compare(((ListViewItem)x).SubItems[col].Text, ((ListViewItem)y).SubItems[col].Text);
                    }

                    // Inverting here reverses only the column-based result, so descending order
                    // mirrors ascending order.
                    if (sens != SortOrder.Ascending)
                        c *= -1;
                }
            }
            return c;
        }
    }
}
