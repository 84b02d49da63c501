using System;
using System.Collections;

namespace MyFinder
{
    /// <summary>
    /// Permet de gérer le cache des dossiers.
    /// </summary>
    public class CFolderSizeCache
    {
        /// <summary>
        /// Maps a path string to its size. Keys are compared exactly, so differences in case or a
        /// trailing backslash count as separate entries.
        /// </summary>
        private Hashtable htCache = new Hashtable();

        public CFolderSizeCache() { }

        /// <summary>
        /// recherche un dossier dans le cache et retourne sa taille.
        /// </summary>
        /// <returns>
        /// -1 s'il n'y a pas de taille dans le cache.
        /// </returns>
        public long Get(String path)
        {
            // -1 marks "not cached", so a real size must never be stored as -1.
            if (Exists(path))
            {
                return (long)htCache[path];
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Ajoute un dossier et sa taille à partir de son chemin dans le cache.
        /// </summary>
        public void Add(String path, long taille)
        {
            // Adding an existing path replaces its size instead of throwing. A null path throws
            // ArgumentNullException from the Hashtable.
            if (Exists(path))
            {
                htCache[path] = taille;
            }
            else
            {
                htCache.Add(path, taille);
            }
        }

        /// <summary>
        /// Verifie si le chemin est dans le cache.
        /// </summary>
        public bool Exists(String path)
        {
            return htCache.ContainsKey(path);
        }
    }
}
