/*
 * Keeps an in-memory list of TFIC entries, unique by case-insensitive path, and raises events when
 * entries are added or removed. The constructor fills the list from a file in the folder returned
 * by CParam.GetConfigPath, one path per line. Dispose writes the current list back to that same
 * file. Loading and adding both go through the same duplicate check.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;

namespace MyFinder
{
    public class CPanier : IDisposable
    {
        #region Délégue
        public delegate void ItemAddCallback(object sender, TFIC fic);
        public delegate void ItemRemoveCallback(object sender, TFIC fic);
        public delegate void ItemRenameCallback(object sender, TFIC ficnew, TFIC ficold);
        #endregion

        #region Event
        public event CPanier.ItemAddCallback OnItemAdded;
        public event CPanier.ItemRemoveCallback OnItemRemoved;
        public event CPanier.ItemRenameCallback OnItemRenamed;
        #endregion

        public int Count { get { return items.Count; } }
        /// <summary>
        /// Items returns this same list, so callers who change it directly skip the duplicate check
        /// and raise no events.
        /// </summary>
        private List<TFIC> items = new List<TFIC>();
        public List<TFIC> Items { get { return items; } }

        private CParam param;

        /// <summary>
        /// Any exception from Load, including one from a null param, is swallowed, which leaves the
        /// list empty or only partly filled.
        /// </summary>
        public CPanier(CParam param)
        {
            try
            {
                this.param = param;                
                Load();
            }
            catch {}            
        }

        /// <summary>
        /// Paths are compared ignoring case, so two entries that differ only in letter case count
        /// as the same item.
        /// </summary>
        private bool Exist(TFIC fic)
        {
            foreach (TFIC f in items)
            {
                if (string.Compare(f.path, fic.path, true) == 0)
                    return true;
            }
            return false;
        }

        public void AddItem(TFIC fic)
        {
            // A duplicate path is ignored without error and raises no event.
            if (!Exist(fic))
            {
                items.Add(fic);
                if (OnItemAdded != null)
                    OnItemAdded(this, fic);
            }
        }

        public void Delete(TFIC fic)
        {
            if (Exist(fic))
            {
                items.Remove(fic);
                if (OnItemRemoved != null)
                    OnItemRemoved(this, fic);
            }
        }

        public void Delete(string fic)
        {
            // The loop runs over a copy because Delete(TFIC) removes from items, and changing the
            // live list would break a foreach over it.
            foreach (TFIC f in items.ToArray())
            {
                if (string.Equals(f.path,fic, StringComparison.CurrentCultureIgnoreCase))
                    Delete(f);
            }
        }

        public void Rename(TFIC ficnew, TFIC ficold)
        {

        }

        /// <summary>
        /// Charge le panier
        /// </summary>
        public void Load()
        {
            string path = Path.Combine(param.GetConfigPath(), "panier.xml");
            // When the file is missing, the list is left as it is.
            if (!File.Exists(path)) return;

            using (StreamReader sr = new StreamReader(path, Encoding.Default))
            {
                // Peek returns -1 at the end of the stream, which ends the loop.
                while (sr.Peek() >= 0)
                {
                    string line = sr.ReadLine();
                    // A line that cannot become a FileInfo or TFIC is skipped without error, and
                    // the remaining lines still load.
                    try
                    {
                        FileInfo fi = new FileInfo(line);                        
                        TFIC f = new TFIC(fi);
                        AddItem(f);
                    }
                    catch
                    {

                    }
                }
            }
        }

        /// <summary>
        /// Enregistre le panier
        /// </summary>
        public void Save()
        {
            string path = Path.Combine(param.GetConfigPath(), "panier.xml");
            // Passing false overwrites the file, so it then holds only the current entries.
            using (StreamWriter sw = new StreamWriter(path, false, Encoding.Default))
            {
                foreach (TFIC f in Items)
                    sw.WriteLine(f.path);
            }
        }

        public void Dispose()
        {
            try
            {
                // Save failures are swallowed so that disposing never throws.
                Save();
            }
            catch { }
        }
    }
}
