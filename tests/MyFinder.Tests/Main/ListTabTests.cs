/*
 * Runs archive, folder size, flatten and copy jobs through FMain.DoAction on a small tree that the
 * constructor writes under a unique temporary folder, shown in the left pane's active list.
 * CompresseEtExplore chains compressing, refreshing and opening the zip in a new tab, and returns
 * that tab's list for later steps. Three tests remove read rights with chmod, and when running as
 * root they switch the effective user through libc so the denial takes effect; SansDroitSur
 * restores the rights and the user in finally. Waits on compress, copy or size jobs also require
 * the job's dialog to be closed, so the next step sees the finished result.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MyFinder.interfaces;
using Xunit;
using static MyFinder.Tests.Attente;

namespace MyFinder.Tests
{
    /// <summary>
    /// Jobs of the main window whose result shows in its lists: compress the selection and browse
    /// the zip in a tab, folder sizes, flatten a folder. The left pane lists a folder the test makes:
    /// docs\x.txt (2 bytes), docs\sub\y.txt (3 bytes), the empty hidden docs\sub\.cache and a.txt.
    /// </summary>
    public class ListTabTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "listtab" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Created with the instance, so each test has its own window; the constructor shows it.
        /// </summary>
        private readonly FMain f = new FMain();
        private readonly CFileList tab;
        private readonly CList l;

        public ListTabTests()
        {
            Directory.CreateDirectory(Path.Combine(dir, "docs", "sub"));
            File.WriteAllText(Path.Combine(dir, "docs", "x.txt"), "xx");
            File.WriteAllText(Path.Combine(dir, "docs", "sub", "y.txt"), "yyy");
            File.WriteAllText(Path.Combine(dir, "docs", "sub", ".cache"), "");   // hidden, and shown by default
            File.WriteAllText(Path.Combine(dir, "a.txt"), "a");
            f.Show();
            tab = Gauche(f);
            l = tab.GetListOngletActif();
            l.lv_Enter(null, null);   // the active list, as when the user clicks in it
            l.SetPath(dir, true);
            // The setup waits until the listing matches exactly: the parent entry, the folder,
            // then the file.
            Attendre(() => Noms(l) == "..;docs;a.txt;");
        }

        public void Dispose()
        {
            f.Close();
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Compresser on the named items of the left list, then Explorer l'archive on the zip made;
        /// gives the archive's list.
        /// </summary>
        private CList CompresseEtExplore(string zip, params string[] noms)
        {
            Selectionne(l, noms);
            f.DoAction(ActionMenu.Compresser);
            // Waits for the file and for the compress dialog to close, so the archive is complete
            // before it is listed.
            Attendre(() => File.Exists(Path.Combine(dir, zip)) && !Application.OpenForms.OfType<FCompress>().Any());
            // Refreshed explicitly so the new zip shows in the list before it is selected.
            l.RefreshList();
            Attendre(() => Noms(l).Contains(zip + ";"));
            Selectionne(l, zip);
            f.DoAction(ActionMenu.ExploreArchive);
            // Exploring opens a new tab and makes it active, so the active tab's list is the
            // archive's.
            return tab.GetListOngletActif();
        }

        [Fact]
        public void Compresser_ThenExploreArchive_ListsTheZipInANewTab()
        {
            CList z = CompresseEtExplore("docs.zip", "docs", "a.txt");   // named after the first selected item
            // The archive root has no .. entry, unlike a folder inside it.
            Attendre(() => Noms(z) == "docs;a.txt;");
            Assert.Equal(CFileList.TOnglet.Zip, z._type);

            Selectionne(z, "docs");
            z.DoAction(ActionMenu.Ouvrir);
            Attendre(() => Noms(z) == "..;sub;x.txt;");
            Assert.Equal("..;sub;x.txt;", Noms(z));

            Selectionne(z, "..");                   // back up to the archive's root
            z.DoAction(ActionMenu.Ouvrir);
            Attendre(() => Noms(z) == "docs;a.txt;");
            Assert.Equal("docs;a.txt;", Noms(z));
        }

        [Fact]
        public void ExploreArchive_CopyThenCloseTheTabAndOpenAnother_PasteExtractsTheEntry()
        {
            CList z = CompresseEtExplore("docs.zip", "docs", "a.txt");
            Attendre(() => Noms(z) == "docs;a.txt;");
            Selectionne(z, "a.txt");
            // The clipboard entry comes from docs.zip; the tab is then closed and a.zip opened,
            // and the paste must still extract a.txt.
            z.DoAction(ActionMenu.Copier);

            // The archive's tab closes and another archive opens before the paste
            f.DoAction(ActionMenu.FermerOnglet);
            // Closing the archive tab makes the original list l active again.
            Attendre(() => tab.GetListOngletActif() == l);
            CList y = CompresseEtExplore("a.zip", "a.txt");
            Attendre(() => Noms(y) == "a.txt;");

            string dst = Path.Combine(dir, "dst");
            Directory.CreateDirectory(dst);
            // The paste goes to the right pane's list, set on the empty folder dst.
            CList droite = tab.GetOtherPanel().GetListOngletActif();
            droite.SetPath(dst, true);
            droite.DoAction(ActionMenu.Coller);

            string copie = Path.Combine(dst, "a.txt");
            Attendre(() => File.Exists(copie) && !Application.OpenForms.OfType<FCopy>().Any());
            Assert.Equal("a", File.ReadAllText(copie));
        }

        [Fact]
        public void ExploreArchive_SortBySize_KeepsFilesOfTheSameSize()
        {
            Directory.CreateDirectory(Path.Combine(dir, "lot"));
            for (int i = 0; i < 20; i++)
                File.WriteAllText(Path.Combine(dir, "lot", "n" + i.ToString("00") + ".txt"), "n");
            l.RefreshList();
            Attendre(() => Noms(l).Contains("lot;"));
            CList z = CompresseEtExplore("lot.zip", "lot");
            Attendre(() => Noms(z) == "lot;");
            Selectionne(z, "lot");
            z.DoAction(ActionMenu.Ouvrir);
            Attendre(() => Noms(z).Contains("n19.txt;"));

            // A click on the size header: the zip's list sorts through ListViewItemComparer
            int taille = z.Listview.Columns.Cast<ColumnHeader>().First(c => c.Tag.ToString().StartsWith("TAILLE")).Index;
            typeof(ListView).GetMethod("OnColumnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(z.Listview, new object[] { new ColumnClickEventArgs(taille) });

            // Both sides are sorted by name, so this checks that no file is lost or doubled, not
            // the order the size sort gave.
            Assert.Equal(Enumerable.Range(0, 20).Select(i => "n" + i.ToString("00") + ".txt"), Noms(z).TrimEnd(';').Split(';').Where(n => n != "..").OrderBy(n => n));
        }

        [Fact]
        public void CalculerTailleDossier_ShowsTheSizeOfTheWholeTreeInTheFolderRow()
        {
            Selectionne(l, "docs");
            // Row 0 is .. and row 1 is docs; its size cell is empty before the job.
            Assert.Equal("", l.Listview.Items[1].SubItems[1].Text);

            f.DoAction(ActionMenu.CalculerTailleDossier);

            // 5 bytes in total: x.txt 2, y.txt 3 and .cache 0, summed over the whole tree.
            Attendre(() => l.Listview.Items[1].SubItems[1].Text == CConversion.TailleFormat(5, "") && !Application.OpenForms.OfType<FDirSize>().Any());
            Assert.Equal(CConversion.TailleFormat(5, ""), l.Listview.Items[1].SubItems[1].Text);
        }

        [Fact]
        public void Aplatir_ListsEveryFileAndFolderBelowTheFolderInANewTab()
        {
            Selectionne(l, "docs");
            f.DoAction(ActionMenu.Aplatir);
            CList p = tab.GetListOngletActif();

            Attendre(() => Noms(p).Contains("y.txt;"));
            Assert.Equal(CFileList.TOnglet.Aplat, p._type);
            // Files and folders at every depth, including .cache from sub, in one flat list plus
            // ..; sorted because the scan order is not fixed.
            Assert.Equal(new[] { "..", ".cache", "sub", "x.txt", "y.txt" }, Noms(p).TrimEnd(';').Split(';').OrderBy(n => n));
        }

        [DllImport("libc")]
        private static extern uint geteuid();

        [DllImport("libc")]
        private static extern int seteuid(uint euid);

        /// <summary>
        /// Makes the folders prives unreadable and runs job as the user nobody when the tests run
        /// as root, who opens any folder.
        /// </summary>
        private static void SansDroitSur(string[] prives, Action job)
        {
            foreach (string prive in prives)
            {
                Directory.CreateDirectory(prive);
                // Mode 000 removes all rights on the folder, and WaitForExit makes sure this
                // happens before job runs.
                Process.Start("chmod", "000 " + prive).WaitForExit();
            }
            // Only the effective uid is changed, so finally can set it back to 0.
            bool root = geteuid() == 0;
            try
            {
                if (root)
                    seteuid(65534);
                job();
            }
            finally
            {
                if (root)
                    seteuid(0);
                foreach (string prive in prives)
                    Process.Start("chmod", "755 " + prive).WaitForExit();
            }
        }

        [Fact]
        public void Aplatir_GoesOnPastAFolderItCannotRead()
        {
            // Two folders nobody may open, one beside sub and one in it: whichever the scan meets
            // first, the other one comes after it.
            SansDroitSur(new[] { Path.Combine(dir, "docs", "prive"), Path.Combine(dir, "docs", "sub", "prive") }, () =>
            {
                Selectionne(l, "docs");
                f.DoAction(ActionMenu.Aplatir);
                CList p = tab.GetListOngletActif();

                Attendre(() => Noms(p).Contains("x.txt;"));
                // Both unreadable folders are still listed, each once, beside the readable
                // content.
                Assert.Equal(new[] { "..", ".cache", "prive", "prive", "sub", "x.txt", "y.txt" }, Noms(p).TrimEnd(';').Split(';').OrderBy(n => n));
            });
        }

        [Fact]
        public void Copier_UnDossierQuiEnTientUnIllisible_FinitEtMontreLErreur()
        {
            string cible = Path.Combine(dir, "cible");
            Directory.CreateDirectory(cible);
            tab.GetOtherPanel().GetListOngletActif().SetPath(cible, true);
            string[] erreurs = null;
            Quand(x => x is FCopyError, d =>
            {
                // Column 1 of each error row is collected; at least one entry must name the
                // unreadable folder.
                erreurs = d.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).ToArray();
                d.Close();
            });

            // docs is copied while docs/prive cannot be read; the wait ends once the error dialog
            // has been read and the copy dialog is gone.
            SansDroitSur(new[] { Path.Combine(dir, "docs", "prive") }, () =>
            {
                Selectionne(l, "docs");
                f.DoAction(ActionMenu.CopierListeDroite);
                Attendre(() => erreurs != null && !Application.OpenForms.OfType<FCopy>().Any());
            });
            Assert.Contains(erreurs, e => e.Contains(Path.Combine(dir, "docs", "prive")));
        }
    }
}
