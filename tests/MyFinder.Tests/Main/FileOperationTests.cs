/*
 * Runs file operations through the main window on a fresh temporary tree: src/a.txt with a fixed
 * date, and an empty dst. xUnit builds this class, and so a new FMain and a new folder, for each
 * test. The constructor points the left list at src and the right list at dst, makes the left list
 * active and selects a.txt. Dispose closes the window, restores XDG_CONFIG_HOME and deletes the
 * tree.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MyFinder.interfaces;
using Xunit;
using static MyFinder.Tests.Attente;

namespace MyFinder.Tests
{
    /// <summary>
    /// File operations as the main window runs them through DoAction: the basket, copies and moves
    /// between the two panes, and Edition > Annuler.
    /// </summary>
    public class FileOperationTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "fileop_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Read before the constructor changes the variable, so Dispose can restore it.
        /// </summary>
        private readonly string ancien = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        private readonly FMain f;
        private readonly CList gauche, droite;

        public FileOperationTests()
        {
            Directory.CreateDirectory(Path.Combine(dir, "src"));
            Directory.CreateDirectory(Path.Combine(dir, "dst"));
            File.WriteAllText(Path.Combine(dir, "src", "a.txt"), "hello");
            // A fixed date that the move test reads back to show the moved file kept it.
            File.SetLastWriteTime(Path.Combine(dir, "src", "a.txt"), new DateTime(2015, 3, 4, 5, 6, 7));
            // Closing saves param.xml and panier.xml: into a temporary folder, not the user's ~/.config
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(dir, "config"));
            f = new FMain();
            f.Show();
            CFileList fl = Gauche(f);
            gauche = fl.GetListOngletActif();
            droite = fl.GetOtherPanel().GetListOngletActif();
            gauche.SetPath(Path.Combine(dir, "src"), true);
            droite.SetPath(Path.Combine(dir, "dst"), true);
            Attendre(() => Noms(gauche).Contains("a.txt;"));
            // The left list becomes the active one, as a click into it does
            gauche.lv_Enter(gauche.Listview, EventArgs.Empty);
            // Selects the row at the position a.txt holds in the name string, which relies on that
            // string following the row order.
            gauche.Listview.Items[Array.IndexOf(Noms(gauche).Split(';'), "a.txt")].Selected = true;
        }

        public void Dispose()
        {
            f.Close();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", ancien);
            // Failures are ignored, so a file still held open does not fail the test during
            // teardown.
            try { Directory.Delete(dir, true); } catch { }
        }

        [Fact]
        public void Panier_AddedFromTheSelection_ThenRemovedInTheBasketTab()
        {
            string a = Path.Combine(dir, "src", "a.txt");

            f.DoAction(ActionMenu.PanierAdd);
            // PanierAdd records the full path of the selected file.
            Assert.Equal(new[] { a }, FMain.panier.Items.Select(t => t.path));

            f.DoAction(ActionMenu.PanierAfficher);
            // PanierAfficher opens the basket in the left pane, so the active list is fetched
            // again rather than reused.
            CList panier = Gauche(f).GetListOngletActif();
            Attendre(() => Noms(panier) == "a.txt;");
            panier.lv_Enter(panier.Listview, EventArgs.Empty);
            panier.Listview.Items[0].Selected = true;
            f.DoAction(ActionMenu.PanierDel);

            Assert.Empty(FMain.panier.Items);
            Attendre(() => Noms(panier) == "");
            // Removing an entry from the basket leaves the file itself in place.
            Assert.True(File.Exists(a));
        }

        [Fact]
        public void Annuler_AfterACopyToTheOtherPane_RemovesTheCopy()
        {
            string copie = Path.Combine(dir, "dst", "a.txt");
            f.DoAction(ActionMenu.CopierListeDroite);
            // The copy window hands its record to the undo list when it closes
            Attendre(() => File.Exists(copie) && !Application.OpenForms.OfType<FCopy>().Any());

            // Undo deletes the copy in dst and leaves the source in src.
            f.DoAction(ActionMenu.Annuler);

            Assert.False(File.Exists(copie));
            Assert.True(File.Exists(Path.Combine(dir, "src", "a.txt")));
        }

        [Fact]
        public void Annuler_AfterACopyThatReplacedAFile_KeepsTheFile()
        {
            string copie = Path.Combine(dir, "dst", "a.txt");
            File.WriteAllText(copie, "old");
            // The copy window's Remplacer choice
            Gauche(f)._param._copyConfirmEcraserFichierExistant = 1;
            f.DoAction(ActionMenu.CopierListeDroite);
            Attendre(() => File.ReadAllText(copie) == "hello" && !Application.OpenForms.OfType<FCopy>().Any());

            f.DoAction(ActionMenu.Annuler);

            // dst/a.txt existed before the copy, so undo must not delete it; only its presence is
            // checked, not its content.
            Assert.True(File.Exists(copie));
        }

        [Fact]
        public void DeplacerListeDroite_MovedFileKeepsItsDate()
        {
            string deplace = Path.Combine(dir, "dst", "a.txt");
            f.DoAction(ActionMenu.DeplacerListeDroite);
            Attendre(() => File.Exists(deplace) && !Application.OpenForms.OfType<FCopy>().Any());

            Assert.False(File.Exists(Path.Combine(dir, "src", "a.txt")));
            // This is the date set in the constructor, read back from the moved file in dst.
            Assert.Equal(new DateTime(2015, 3, 4, 5, 6, 7), File.GetLastWriteTime(deplace));
        }
    }
}
