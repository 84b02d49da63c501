using System;
using System.Collections.Generic;
using System.Collections;
using Shell32;
using System.Windows.Forms;

namespace MyFinder
{
    /// <summary>
    /// A named, ordered list of column identifiers, stored as a ';'-joined string. Labels for the
    /// columns come from the shell.
    /// </summary>
    public class CColonneModele
    {
        /// <summary>
        /// Pour l'utilisation de l'API d'affichage des noms de colonne
        /// </summary>
        private Shell32.Shell shell;
        private Shell32.Folder dossierActu;

        public string Nom
        {
            get { return nom; }
            set { nom = value; }
        }

        private string nom = "";
        private List<string> listColonne;

        public List<string> Colonnes
        {
            get { return this.listColonne; }
        }

        public int Count
        {
            get { return this.listColonne.Count; }
        }

        public CColonneModele()
        {
            this.listColonne = new List<string>();
        }

        /// <summary>
        /// Charge la liste des colonnes d'un modele sous forme de string en liste
        /// </summary>
        public void LoadFromString(string liste)
        {
            // Appends to the current list without clearing it. Splitting "" gives a single empty
            // entry.
            foreach (string token in liste.Split(';'))
            {
                this.listColonne.Add(token);
            }
        }

        /// <summary>
        /// Sauvegarde la liste des colonnes en un string
        /// </summary>
        public string SaveToString()
        {
            string listeColonne = "";
            foreach (string colonne in this.listColonne)
            {
                if (listeColonne.Length > 0)
                {
                    listeColonne += ";";
                }
                listeColonne += colonne;
            }

            return listeColonne;
        }

        /// <summary>
        /// Ajoute une colonne à la liste
        /// </summary>
        public void Add(string item)
        {
            this.listColonne.Add(item);
        }

        /// <summary>
        /// Ajoute une colonne à la liste avec position
        /// </summary>
        public void Add(string item, int index)
        {
            // The index must lie between 0 and Count, or List.Insert throws.
            this.listColonne.Insert(index, item);
        }

        public void Delete(int index)
        {
            this.listColonne.RemoveAt(index);
        }

        /// <summary>
        /// retourne la liste des colonnes tel que l'API le géeère par défaut
        /// </summary>
        public static Hashtable GetColonnesList()
        {
            Hashtable list = new Hashtable();
            Shell32.Shell shell = new Shell32.ShellClass();
            Shell32.Folder dossierActu = shell.NameSpace(Application.StartupPath);

            for (int i = 5; i < 50; i++)
            {
                string nomColonne = dossierActu.GetDetailsOf(dossierActu, i);
                if (!string.IsNullOrEmpty(nomColonne))
                {
                    list.Add(i, nomColonne);
                }
            }

            return list;
        }

        /// <summary>
        /// récupére le nom d'une colonne à partir de son index
        /// </summary>
        public string GetColumnLabel(int index)
        {
            // The shell and folder are created on first use and reused afterwards, always for the
            // startup folder.
            if (this.shell == null)
            {
                this.shell = new Shell32.ShellClass();
                this.dossierActu = shell.NameSpace(Application.StartupPath);
            }
            return dossierActu.GetDetailsOf(dossierActu, index);
        }

    }
}
