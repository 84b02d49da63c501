/*
 * Keeps an ordered list of column type codes in _lcol and a parallel list of per-column format
 * strings in _lcolFormat, and turns them into ListView columns. Headers come from the translation
 * table in CParam, widths and alignments from built-in defaults. Each Tag is a code plus an
 * optional "$format" suffix. Methods taking a ListView act on that control when it is non-null and
 * on the stored lists when it is null. ListViewColSet rebuilds a ListView from the stored lists,
 * and Traduction expects the columns to have been built that way.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace MyFinder
{
    /// <summary>
    /// Index i of _lcol and index i of _lcolFormat describe the same column, so every add or remove
    /// changes both lists at the same position.
    /// </summary>
    public class CListCol
    {
        // liste des noms de colonnes
        public ArrayList _lcol;
        //liste des formats de colonnes
        public ArrayList _lcolFormat;
        //Parametres
        CParam _param;

        //default widthd
        private int ColonneWidthGet(int type)
        {
            // Any type not listed here, such as the shell property columns, gets 100.
            switch (type)
            {
                case vFileListView.COL_NOM: return 200;
                case vFileListView.COL_TAILLE: return 70;
                case vFileListView.COL_ACCES: return 120;
                case vFileListView.COL_MODIF: return 120;
                case vFileListView.COL_CREAT: return 120;
                default: return 100;
            }
        }
        //default alignement
        private HorizontalAlignment ColonneAlignementGet(int type)
        {
            // Only size and date columns are right-aligned; everything else, names included, is
            // left-aligned.
            switch (type)
            {
                case vFileListView.COL_TAILLE: return HorizontalAlignment.Right;
                case vFileListView.COL_ACCES: return HorizontalAlignment.Right;
                case vFileListView.COL_MODIF: return HorizontalAlignment.Right;
                case vFileListView.COL_CREAT: return HorizontalAlignment.Right;
                default: return HorizontalAlignment.Left;
            }
        }
        //entete par default
        public string ColonneTexteGet(int type)
        {
            // Each known type maps to a translation key looked up through _param._trad, so _param
            // must be set before headers are built.
            switch (type)
            {
                case vFileListView.COL_NOM: return _param._trad.Get("colNom");
                case vFileListView.COL_TAILLE: return _param._trad.Get("colTaille");
                case vFileListView.COL_ACCES: return _param._trad.Get("colDerAccess");
                case vFileListView.COL_CREAT: return _param._trad.Get("colDCreation");
                case vFileListView.COL_MODIF: return _param._trad.Get("colDModif");
                case vFileListView.COL_TYPE: return _param._trad.Get("colType");
                case vFileListView.COL_ATTR: return _param._trad.Get("colAttributs");
                case vFileListView.COL_ETAT: return _param._trad.Get("colEtat");
                case vFileListView.COL_PROPRIETAIRE: return _param._trad.Get("colProprietaire");

                case vFileListView.COL_AUTEUR: return _param._trad.Get("colAuteur"); ;
                case vFileListView.COL_TITRE: return _param._trad.Get("colTitre");
                case vFileListView.COL_OBJET: return _param._trad.Get("colObjet");
                case vFileListView.COL_CATEGORIE: return _param._trad.Get("colCategorie");
                case vFileListView.COL_PAGES: return _param._trad.Get("colPages");
                case vFileListView.COL_COMMENTAIRES: return _param._trad.Get("colCommentaires");
                case vFileListView.COL_COPYRIGHT: return _param._trad.Get("colCopyright");

                case vFileListView.COL_ARTISTE: return _param._trad.Get("colArtiste");
                case vFileListView.COL_ALBUM: return _param._trad.Get("colAlbum");
                case vFileListView.COL_ANNEE: return _param._trad.Get("colAnnee");
                case vFileListView.COL_PISTE: return _param._trad.Get("colPiste");
                case vFileListView.COL_GENRE: return _param._trad.Get("colGenre");

                case vFileListView.COL_DEBIT: return _param._trad.Get("colDebit");
                case vFileListView.COL_PROTEGE: return _param._trad.Get("colProtege");

                case vFileListView.COL_MODELE_APPAREIL: return _param._trad.Get("colModele");
                case vFileListView.COL_DATE_PHOTO: return _param._trad.Get("colDatePhoto");
                case vFileListView.COL_DIMENSIONS: return _param._trad.Get("colDimensions");

                case vFileListView.COL_NOM_EPISODE: return _param._trad.Get("colNomEpisode");
                case vFileListView.COL_DESCRIPTION: return _param._trad.Get("colDescription");

                case vFileListView.COL_TAILLE_ECHANTILLON: return _param._trad.Get("colTailleEchantillon");
                case vFileListView.COL_TAUX_ECHANTILLONAGE: return _param._trad.Get("colTauxEchantillonnage");

                case vFileListView.COL_VERSION_FICHIER: return _param._trad.Get("colVersionFichier");
                case vFileListView.COL_NOM_PRODUIT: return _param._trad.Get("colNomProduit");
                case vFileListView.COL_VERSION_PRODUIT: return _param._trad.Get("colVersionProduit");

                // An unknown type still gets a visible header, for example type 7 gives "non
                // traduit (7)".
                default: return "non traduit (" + type.ToString() + ")";
            }
        }

        //retourne le nombre de colonnes
        public int ColonneCount(ListView _lv)
        {
            // A live ListView takes priority, so its column count can differ from _lcol.Count if
            // the two were changed separately.
            if (_lv != null)
                return _lv.Columns.Count;

            return _lcol.Count;
        }


        //retourne la position d'une colonne
        private int ColonnePosGet(int type)
        {
            // pos starts at -1 and is incremented before each comparison, so the first element
            // matches at index 0. The first occurrence is returned if a type appears twice, and -1
            // means the type is absent.
            int pos = -1;
            foreach (int t in _lcol)
            {
                pos++;
                if (t == type)
                    return pos;
            }

            return -1;
        }

        //suppression d'une colonne
        public void ColonneDel(int pos, ListView _lv)
        {
            // An out-of-range position is silently ignored rather than throwing.
            if ( ( pos >= 0) && ( pos < _lcol.Count) )
            {
                _lcol.RemoveAt(pos);
                _lcolFormat.RemoveAt(pos);

                // The control is trimmed only if it actually has a column at that index, so a
                // ListView with fewer columns than the stored list is left untouched.
                if ((_lv != null) && (pos < _lv.Columns.Count))
                    _lv.Columns.RemoveAt(pos);
            }
        }

        //suppression d'une colonne sachant le type
        public void ColonneDelByType(int type, ListView _lv)
        {
            // Only the first column of that type is removed.
            int pos = ColonnePosGet(type);
            if (pos >= 0)
                ColonneDel(pos, _lv);
        }

        //code lu par les listes dans le Tag de la colonne, suivi de "$format" s'il y en a un
        private string ColonneTagGet(int type, string format)
        {
            string tag;
            // Core file properties get fixed text codes, and every other type is written as its
            // number. For example, shell column 42 gets the tag "42".
            switch (type)
            {
                case vFileListView.COL_NOM: tag = "NAME"; break;
                case vFileListView.COL_TAILLE: tag = "TAILLE"; break;
                case vFileListView.COL_TYPE: tag = "TYPE"; break;
                case vFileListView.COL_MODIF: tag = "MODIFDATE"; break;
                case vFileListView.COL_CREAT: tag = "CREATEDATE"; break;
                case vFileListView.COL_ACCES: tag = "LASTACCESS"; break;
                case vFileListView.COL_ATTR: tag = "ATTRIBS"; break;
                // les autres sont des colonnes du shell, lues par leur numéro
                default: tag = type.ToString(); break;
            }
            // A null or empty format leaves the bare code, otherwise it is appended after "$". For
            // example, COL_TAILLE with format "x" gives "TAILLE$x".
            return string.IsNullOrEmpty(format) ? tag : tag + "$" + format;
        }

        //ajout d'une colonne
        public void ColonneAdd(int type, string format, ListView _lv)
        {
            // With a ListView, only a visible column is created and the stored lists stay
            // unchanged. This lets ListViewColSet replay the lists without duplicating entries.
            if (_lv!=null)
                _lv.Columns.Add(ColonneTexteGet(type),
                    ColonneWidthGet(type),
                    ColonneAlignementGet(type)).Tag = ColonneTagGet(type, format);
            else
            {
                // Without a ListView, the column is only recorded. It appears on screen after a
                // later ListViewColSet call.
                _lcol.Add(type);
                _lcolFormat.Add(format);
            }
        }

        //mise a jour des titres apres traduction
        public void Traduction(ListView _lv)
        {
            for (int i = 0; i < _lcol.Count; i++)
            {
                // Column i of the control is assumed to hold _lcol[i], so the ListView needs at
                // least _lcol.Count columns in the stored order.
                _lv.Columns[i].Text = ColonneTexteGet((int)_lcol[i]);
            }
        }

        //applique la liste des colonnes a la ListView
        public void ListViewColSet(ListView _lv)
        {
            // All existing columns are dropped first, so the control ends up exactly matching the
            // stored lists in order.
            while (_lv.Columns.Count > 0)
                _lv.Columns.RemoveAt(0);

            for (int i = 0; i < _lcol.Count; i++)
            {
                // ColonneAdd is called with the ListView, so it adds visible columns and leaves
                // _lcol and _lcolFormat as they are.
                ColonneAdd((int)_lcol[i], _lcolFormat[i].ToString(), _lv);
            }
        }

        public CListCol(CParam param)
        {
            // The lists start empty, and columns are recorded by calling ColonneAdd without a
            // ListView.
            _lcol = new ArrayList();
            _lcolFormat = new ArrayList();
            _param = param;
        }

    }
}
