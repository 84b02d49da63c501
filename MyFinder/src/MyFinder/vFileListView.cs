/*
 * Names the file list's columns by integer, in five groups; the values line up with the column
 * numbers that the Shell32 folder's GetDetailsOf reads.
 */
using System;

namespace MyFinder
{
    /// <summary>
    /// Types de colonnes de la liste des fichiers. Les valeurs suivent les numéros de
    /// DravolixFileInfo.InfoFic (colonnes du shell), la valeur est donc aussi l'index de l'info.
    /// </summary>
    public static class vFileListView
    {
        //INFO.BASE
        public const int COL_NOM = 0;
        /// <summary>
        /// The Shell32 folder shows this column in Ko, rounded up: 1500 bytes is 1500 / 1024 =
        /// 1.46, so "2 Ko".
        /// </summary>
        public const int COL_TAILLE = 1;
        public const int COL_TYPE = 2;
        public const int COL_MODIF = 3;
        public const int COL_CREAT = 4;
        public const int COL_ACCES = 5;
        public const int COL_ATTR = 6;
        /// <summary>
        /// The Shell32 folder answers columns 7 and 8 with an empty text.
        /// </summary>
        public const int COL_ETAT = 7;
        public const int COL_PROPRIETAIRE = 8;
        //INFO.DIVERS
        public const int COL_AUTEUR = 9;
        public const int COL_TITRE = 10;
        public const int COL_OBJET = 11;
        public const int COL_CATEGORIE = 12;
        public const int COL_PAGES = 13;
        public const int COL_COMMENTAIRES = 14;
        public const int COL_COPYRIGHT = 15;
        //INFO.AUDIO
        public const int COL_ARTISTE = 16;
        public const int COL_ALBUM = 17;
        public const int COL_ANNEE = 18;
        public const int COL_PISTE = 19;
        public const int COL_GENRE = 20;
        /// <summary>
        /// Value 21 is skipped, so no constant names the duration column that the Shell32 folder
        /// fills at that index.
        /// </summary>
        public const int COL_DEBIT = 22;
        public const int COL_PROTEGE = 23;
        //INFO.VIDEO
        public const int COL_MODELE_APPAREIL = 24;
        public const int COL_DATE_PHOTO = 25;
        public const int COL_DIMENSIONS = 26;
        public const int COL_NOM_EPISODE = 27;
        public const int COL_TAILLE_ECHANTILLON = 28;
        public const int COL_TAUX_ECHANTILLONAGE = 29;
        //INFO.Delphi
        public const int COL_DESCRIPTION = 31;
        /// <summary>
        /// Value 30 is skipped; the Shell32 folder knows only columns 0 to 26, so 31 to 34 come
        /// back empty, titles included.
        /// </summary>
        public const int COL_VERSION_FICHIER = 32;
        public const int COL_NOM_PRODUIT = 33;
        public const int COL_VERSION_PRODUIT = 34;
    }
}
