using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Data;
namespace IxlaTra.Fichier
{
    /// <summary>
    /// Gestion du stockage des fichiers en isolé (<see cref="IsolatedStorageFile"/>) 
    /// afin de ne pas avoir le probléme d'écriture dans le répertoire du disque racine 
    /// lors de l'installation du logiciel FPCSETUP
    /// </summary>
    /// <example>
    /// DravolixIsolatedStorage isolatedStogare=new DravolixIsolatedStorage();
    /// // transfert d'un fichier du dépot dans l'isolatedStorage
    /// isolatedStogare.Transfert(@"C:\Windows\explorer.exe", true);
    /// // transfert d'un DataSet dans l'isolatedStorage
    /// DataSet dataset=new DataSet();
    /// isolatedStogare.DataSetWrite(ref dataset, "test.xml");
    /// </example>
    public class DravolixIsolatedStorage
    {
        // représente le conteneur de stockage (utilisateur + domaine d'un assembly !)
        private IsolatedStorageFile storage;            
        public DravolixIsolatedStorage()
        {
            // A failure here is swallowed, so storage stays null and every later call that uses it
            // throws or returns null instead.
            try
            {
                // ouverture du conteneur pour l'utilisateur dans le domaine de l'assembly
                // cela implique l'utilisateur courant et l'application du storage !
                storage = IsolatedStorageFile.GetStore(
                            IsolatedStorageScope.User |
                            IsolatedStorageScope.Assembly, null, null);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Création d'un répertoire de travail dans IsolatedStorage
        /// </summary>
        public void CreateDirectory(string folder)
        {
            storage.CreateDirectory(folder);
        }
        /// <summary>
        /// Permet de créer un fichier en écriture ou de l'ouvrir s'il existe déjà en écriture
        /// </summary>
        public IsolatedStorageFileStream GetWriter(string fileName)
        {
            try
            {
                // OpenOrCreate does not truncate, so callers must set the length after writing;
                // null is returned on any failure.
                return new IsolatedStorageFileStream(fileName, FileMode.OpenOrCreate, storage);
            }
            catch
            {
            }
            return null;
        }
        /// <summary>
        /// Permet d'ouvrir un fichier en lecture seule
        /// </summary>
        public IsolatedStorageFileStream GetReader(string fileName)
        {
            try
            {
                return new IsolatedStorageFileStream(fileName, FileMode.Open, storage);
            }
            catch
            {
            }
            return null;
        }
        /// <summary>
        /// Permet de test si le fichier existe
        /// </summary>
        /// <param name="filename">chemin relatif d'un fichier</param>
        public bool Exist(string filename)
        {
            // GetFileNames takes a search pattern, so wildcards could match other names; the loop
            // then keeps only a case-insensitive exact match.
            string[] filenames = storage.GetFileNames(filename);
            if (filenames.Length==0)
                return false;
            foreach (string f in filenames)
            {
                if (String.Compare(f, filename, true) == 0)
                return true;
            }
            return false;
        }
        /// <summary>
        /// Permet de supprimer un fichier
        /// </summary>
        /// <param name="filename">chemin relatif d'un fichier</param>
        public void DeleteFile(string filename)
        {
            // Errors such as a missing file are ignored, so deleting twice is silent.
            try
            {
                storage.DeleteFile(filename);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Permet de supprimer un répertoire
        /// </summary>
        /// <param name="folder">le répertoire a supprimer</param>
        public void DeleteFolder(string folder)
        {
            // The directory must be empty for the delete to succeed; otherwise the error is
            // swallowed and it stays.
            try
            {
                storage.DeleteDirectory(folder);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Permet de copier un fichier du répertoire courant dans le coffre en respectant éventuellement
        /// le fait de ne pas copier s'il existe déjà
        /// </summary>
        /// <param name="source">Chemin d'un fichier</param>
        /// <param name="onlyIfNoExist">si vrai alors le fichier n'est pas copié s'il existe déjà dans le coffre</param>
        /// <returns>Renvoi vrai si le transfert a été réalisé</returns>
        public bool Transfert(string source, bool onlyIfNoExist)
        {
            bool flag=true;
            try
            {
                // Only the file name is kept, so the copy always lands at the root of the store,
                // and two sources with the same name overwrite each other.
                string filename = Path.GetFileName(source);
                // The second test only reads onlyIfNoExist again; in effect the copy runs unless
                // onlyIfNoExist is set and the file already exists.
                if (!onlyIfNoExist || (onlyIfNoExist && !Exist(filename)))
                {
                    // transfert du fichier
                    using (FileStream FiStreamToCrypt = File.OpenRead(source))
                    {
                        using (IsolatedStorageFileStream stream = GetWriter(filename))
                        {
                            // The source is copied byte for byte, so binary content stays as it is.
                            FiStreamToCrypt.CopyTo(stream);
                            // OpenOrCreate keeps the old bytes, so truncating at the write
                            // position drops any tail left from a longer previous file.
                            stream.SetLength(stream.Position);
                        }
                    }
                }
            }
            catch
            {
                // Any failure, including a null writer from GetWriter, is reported only as false.
                flag=false;
            }
            return flag;
        }
        /// <summary>
        /// Permet de récupérer un DataSet en XML à partir de l'isolatedstorage
        /// </summary>
        /// <param name="dataset">La référence du DataSet à reconstituer</param>
        /// <param name="file">Le chemin d'un fichier XML sauvegardé à partir d'un DataSet</param>
        public void DataSetRead(ref DataSet dataset, string file)
        {
            // GetReader returns null when the file is missing, so the failure shows up in ReadXml
            // rather than as a null return.
            using (IsolatedStorageFileStream orgstream = GetReader(file))
            {
                dataset.ReadXml(orgstream);
            }
        }
        /// <summary>
        /// Permet d'écrire sous forme de XML un DataSet dans un fichier dans l'isolatedstorage
        /// </summary>
        /// <param name="dataset">Le DataSet à écrire au format XML</param>
        /// <param name="file">Le chemin dans lequel on écrit le DataSet</param>
        public void DataSetWrite(ref DataSet dataset, string file)
        {
            // GetWriter returns null on failure, and WriteXml is called before the null check, so
            // a failed open surfaces as an exception here.
            using (IsolatedStorageFileStream orgstream = GetWriter(file))
            {
                dataset.WriteXml(orgstream);
                // Trims leftover bytes from an older, longer file, since GetWriter opens without
                // truncating.
                if (orgstream != null)
                    orgstream.SetLength(orgstream.Position);
            }
        }
    }
}
