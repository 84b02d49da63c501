/*
 * Keeps three in-memory lists of distinct names (albums, genres and artists) in one DataSet,
 * persisted as id3db.xml in the configuration folder given by CParam. The constructor builds the
 * empty tables. Callers add names through the Add methods, fill ComboBoxes sorted by name, and
 * load or save the whole set with LoadData and SaveData. Each table has a single "nom" column, and
 * adding a name already present does nothing.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Security.Permissions;
using System.Data;

namespace MyFinder
{
    public class Id3Bdd : IDisposable
    {
        private DataSet dset;
        public DataTable tableGenre;
        public DataTable tableAlbum;
        public DataTable tableArtiste;
        string dbFile = "";
        
        #region Dispose

        public Id3Bdd(CParam param)
        {
            dbFile = Path.Combine(param.GetConfigPath(), "id3db.xml");
            InitDb();
        }

        /// <summary>
        /// Méthode utilisée pour disposer explicitement les variables. 
        /// Des cas comme FileStream possèdent une méthode Dispose pour libérer les ressources 
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // A finalizer call passes false and touches nothing; only an explicit Dispose frees
            // the DataSet and tables. Nulling the fields makes a second Dispose a no-op, but any
            // other method called afterwards throws NullReferenceException.
            if (disposing)
            {
                // Libérer les ressources managées 
                if (dset != null) dset.Dispose();
                if (tableAlbum != null) tableAlbum.Dispose();
                if (tableGenre != null) tableGenre.Dispose();
                if (tableArtiste != null) tableArtiste.Dispose();

                dset = null;
                tableAlbum = null;
                tableGenre = null;
                tableArtiste = null;
            }
        }

        ~Id3Bdd()
        {
            Dispose(false);
        }

        #endregion      

        /// <summary>
        /// ReadXml matches file elements to these table and column names, so renaming any of them
        /// changes what LoadData fills.
        /// </summary>
        private void InitDb()
        {
            dset = new DataSet("id3db");
            dset.Locale = System.Globalization.CultureInfo.CurrentCulture;

            tableAlbum = dset.Tables.Add("Album");
            tableGenre = dset.Tables.Add("Genre");
            tableArtiste = dset.Tables.Add("Artiste");

            tableAlbum.Columns.Add("nom");
            tableArtiste.Columns.Add("nom");
            tableGenre.Columns.Add("nom");
        }

        public void ClearAll()
        {
            tableAlbum.Rows.Clear();
            tableArtiste.Rows.Clear();
            tableGenre.Rows.Clear();
        }

        public void AddGenre(string nom)
        {
            AddRow(nom, tableGenre);
        }

        public void AddArtiste(string nom)
        {
            AddRow(nom, tableArtiste);
        }

        public void AddAlbum(string nom)
        {
            AddRow(nom, tableAlbum);
        }

        static void AddRow(string nom, DataTable table)
        {
            // Doubling single quotes escapes the name for the Select filter, e.g. O'Brien becomes
            // 'O''Brien'; a null name throws here. The table's CaseSensitive defaults to false, so
            // "Rock" and "rock" count as the same name.
            string filtre = nom.Replace("'", "''");
            if (table.Select("nom = '" + filtre + "'", "").Length == 0)
            {
                DataRow r = table.NewRow();
                r["nom"] = nom;
                table.Rows.Add(r);
            }
        }

        public void BuildComboGenre(ComboBox combo)
        {
            BuildCombo(combo, tableGenre);
        }

        public void BuildComboAlbum(ComboBox combo)
        {
            BuildCombo(combo, tableAlbum);
        }

        public void BuildComboArtiste(ComboBox combo)
        {
            BuildCombo(combo, tableArtiste);
        }

        static void BuildCombo(ComboBox combo, DataTable table)
        {
            // The typed text is saved because clearing the items can reset it; it is restored only
            // when it was non-empty.
            string t = combo.Text;

            combo.Items.Clear();

            // An empty filter selects every row, sorted by nom ascending.
            foreach (DataRow row in table.Select("", "nom ASC"))
            {
                combo.Items.Add(row["nom"]);
            }

            if (t.Length > 0)
            {
                combo.Text = t;
            }
        }

        public void LoadData()
        {
            // Any read error is swallowed, so a missing or unreadable file leaves the tables as
            // they were. Rows read are added without the duplicate check AddRow performs.
            if (File.Exists(dbFile))
            {
                try
                {
                    dset.ReadXml(dbFile);
                }
                catch
                {

                }
            }
        }

        public void SaveData()
        {
            // A failed write is ignored, and the caller gets no sign that nothing was saved.
            try
            {
                dset.WriteXml(dbFile);
            }
            catch
            {

            }
        }
    }
}
