/*
 * The tests drive a real, shown FMain through DansFMain. DansFMain points XDG_CONFIG_HOME at a
 * temporary sibling folder and sets both panes to a fresh folder that always contains the empty
 * sub-folder "sous". DoAction opens search and duplicate tabs in either pane, so Onglet picks the
 * pane whose active tab has the wanted type. Background searches are awaited with Attendre, which
 * keeps pumping messages until the search button is enabled again and the expected rows are shown.
 * One test builds FRecherche alone, with the French messages loaded from the lang folder beside
 * the program's assembly.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using IxlaTra.Control;
using MyFinder.interfaces;
using Xunit;
using static MyFinder.Tests.Attente;

namespace MyFinder.Tests
{
    /// <summary>
    /// Search and duplicate tabs, the lock on a folder, column sizing and the path bar, in the main window.
    /// </summary>
    public class BrowseTests
    {
        /// <summary>
        /// Runs test on a shown FMain whose two panes list dir, with its settings in a temporary
        /// folder; the lists given are the two panes' active ones.
        /// </summary>
        private static void DansFMain(string dir, Action<FMain, CList[]> test)
        {
            // Kept so the finally block can restore the variable for the tests that follow.
            string ancien = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            // A sibling folder, dir + "_config", receives whatever the window saves.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", dir + "_config");
            FMain f = new FMain();
            try
            {
                // Show runs Load, which builds the panes that Gauche waits for.
                f.Show();
                CFileList gauche = Gauche(f);
                CList[] listes = { gauche.GetListOngletActif(), gauche.GetOtherPanel().GetListOngletActif() };
                foreach (CList l in listes)
                    l.SetPath(dir, true);
                // Both panes must show dir. The listing is never empty, because Dossier always
                // creates "sous".
                Attendre(() => listes.All(l => l.GetPathActu() == dir && l.Listview.Items.Count > 0));
                test(f, listes);
            }
            finally
            {
                // Closing saves settings, so the window closes before XDG_CONFIG_HOME is restored.
                // Both folders are removed even when the test throws.
                f.Close();
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", ancien);
                Directory.Delete(dir, true);
                if (Directory.Exists(dir + "_config")) Directory.Delete(dir + "_config", true);
            }
        }

        /// <summary>
        /// Gives a unique temporary folder that already holds an empty sub-folder named "sous".
        /// </summary>
        private static string Dossier()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "sous"));
            return dir;
        }

        /// <summary>
        /// The new tab of the given type, in whichever pane DoAction opened it.
        /// </summary>
        private static CList Onglet(CList[] listes, CFileList.TOnglet type)
        {
            // First throws if neither pane's active tab has the requested type.
            return listes.Select(l => l._filelist.GetListOngletActif()).First(l => l._type == type);
        }

        private static string Taille(ListViewItem item, ListView lv)
        {
            // The size column is found by its Tag rather than by a fixed index. Every column
            // checked before the match needs a non-null Tag, or ToString throws.
            return item.SubItems[lv.Columns.Cast<ColumnHeader>().First(c => c.Tag.ToString().StartsWith("TAILLE")).Index].Text;
        }

        [Fact]
        public void Recherche_ParNomPuisParContenu_MontreLesFichiersEtLeurTaille()
        {
            string dir = Dossier();
            File.WriteAllText(Path.Combine(dir, "aiguille.txt"), "du foin");
            File.WriteAllText(Path.Combine(dir, "sous", "botte.txt"), "une aiguille dans le foin");
            DansFMain(dir, (f, listes) =>
            {
                f.DoAction(ActionMenu.Recherche);
                // DoAction opened the search tab in one of the two panes.
                CList r = Onglet(listes, CFileList.TOnglet.Recherche);
                Func<string, Control> ctl = nom => r._page.Controls.Find(nom, true)[0];
                Button rechercher = (Button)ctl("btnRecRechercher");

                // By name (the folder of this tab, sub-folders included)
                ctl("tbNom").Text = "aig";
                rechercher.PerformClick();
                // The button is enabled again once the search is over. "aig" matches the name
                // aiguille.txt only, and "du foin" is 7 bytes.
                Attendre(() => rechercher.Enabled && r.Listview.Items.Count == 1);
                Assert.Equal("aiguille.txt;", Noms(r));
                Assert.Equal(CConversion.TailleFormat(7, ""), Taille(r.Listview.Items[0], r.Listview));

                // By content, in the sub-folder
                ((CheckBox)ctl("chkNom")).Checked = false;
                ((CheckBox)ctl("chkContient")).Checked = true;
                // Upper case against a file in lower case: this content search ignores case.
                ctl("tbContient").Text = "AIGUILLE";
                rechercher.PerformClick();
                Attendre(() => rechercher.Enabled && r.Listview.Items.Count == 1);
                Assert.Equal("botte.txt;", Noms(r));
                // "une aiguille dans le foin" is 3 + 1 + 8 + 1 + 4 + 1 + 2 + 1 + 4 = 25 bytes.
                Assert.Equal(CConversion.TailleFormat(25, ""), Taille(r.Listview.Items[0], r.Listview));
            });
        }

        [Fact]
        public void FRecherche_ParContenu_PasseUnFichierVerrouilleEtFouilleLesSousDossiers()
        {
            string dir = Dossier();
            File.WriteAllText(Path.Combine(dir, "verrou.txt"), "une aiguille");
            File.WriteAllText(Path.Combine(dir, "sous", "botte.txt"), "une aiguille dans le foin");
            CParam param = new CParam();   // with the messages the program shows, read beside MyFinder.exe
            // Loads the messages so the wait below can match the "search finished" text.
            param._trad.LoadFile(Path.Combine(Path.GetDirectoryName(typeof(FRecherche).Assembly.Location), "lang", "francais.txt"));
            FRecherche r = new FRecherche(dir, param);
            try
            {
                r.Show();
                r.chkNom.Checked = false;
                r.tbContient.Text = "aiguille";

                // verrou.txt is held open by another program that shares it with no one
                using (new FileStream(Path.Combine(dir, "verrou.txt"), FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                    // The search runs while the file is held with FileShare.None, so it cannot be
                    // read.
                    r.btnRecRechercher.PerformClick();
                    // The finished message must still appear, or Attendre fails after 30 s.
                    Attendre(() => r.sbResultat.Text == param._trad.Get("mgRechercheTermine"));
                }
                // verrou.txt holds the text but is left out because it could not be read.
                // botte.txt, in the sub-folder, is found.
                Assert.Equal("botte.txt", string.Join(";", r.lvResultat.Items.Cast<ListViewItem>().Select(i => i.Text)));
            }
            finally
            {
                r.Close();
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void Recherche_ChaqueProprieteGardeSonChoix()
        {
            DansFMain(Dossier(), (f, listes) =>
            {
                f.DoAction(ActionMenu.Recherche);
                CList r = Onglet(listes, CFileList.TOnglet.Recherche);
                ComboBox critere1 = Controle<ComboBox>(r._page, "cbRecCritere1");
                ComboBox critere2 = Controle<ComboBox>(r._page, "cbRecCritere2");

                // Changing the second criterion must leave the first one at its initial choice.
                critere2.SelectedIndex = 1;

                Assert.Equal(0, critere1.SelectedIndex);
                Assert.Equal(1, critere2.SelectedIndex);
            });
        }

        [Fact]
        public void Doublons_MontreLesFichiersDeMemeContenuEtLeurTaille()
        {
            string dir = Dossier();
            // 3000 bytes holding i mod 256. un.bin and deux.bin are the same. autre.bin has the
            // same size but differs at byte 10, so only a content comparison rules it out.
            byte[] contenu = Enumerable.Range(0, 3000).Select(i => (byte)i).ToArray();
            File.WriteAllBytes(Path.Combine(dir, "un.bin"), contenu);
            File.WriteAllBytes(Path.Combine(dir, "sous", "deux.bin"), contenu);
            contenu[10] = 99;
            File.WriteAllBytes(Path.Combine(dir, "autre.bin"), contenu);
            DansFMain(dir, (f, listes) =>
            {
                f.DoAction(ActionMenu.FichiersDupliques);
                CList d = Onglet(listes, CFileList.TOnglet.DuplicateFinder);
                ListView chemins = (ListView)d._page.Controls.Find("lvDisques", true)[0];
                // Checks the entry in the folder list whose Tag is the test folder, so that folder
                // gets scanned.
                chemins.Items.Cast<ListViewItem>().First(i => (string)i.Tag == dir).Checked = true;
                Button rechercher = (Button)d._page.Controls.Find("btnRecRechercher", true)[0];
                rechercher.PerformClick();
                Attendre(() => rechercher.Enabled && d.Listview.Items.Count == 2);
                // The result order is not fixed, so names are sorted before comparing.
                Assert.Equal(new[] { "deux.bin", "un.bin" }, Noms(d).TrimEnd(';').Split(';').OrderBy(n => n));
                foreach (ListViewItem item in d.Listview.Items)
                    Assert.Equal(CConversion.TailleFormat(3000, ""), Taille(item, d.Listview));

                File.WriteAllText(Path.Combine(dir, "un.txt"), "texte");
                File.WriteAllText(Path.Combine(dir, "sous", "deux.txt"), "texte");
                d._page.Controls.Find("tbNom", true)[0].Text = "*.txt;*.bin";   // each pattern keeps its own files
                rechercher.PerformClick();
                // Both new .txt files hold the same 5 bytes, which makes two pairs and four rows.
                Attendre(() => rechercher.Enabled && d.Listview.Items.Count == 4);
                Assert.Equal(new[] { "deux.bin", "deux.txt", "un.bin", "un.txt" }, Noms(d).TrimEnd(';').Split(';').OrderBy(n => n));
            });
        }

        [Fact]
        public void VerrouDescendant_GardeLesSousDossiers_EtOuvreLeResteDansUnNouvelOnglet()
        {
            string dir = Dossier();
            string sous = Path.Combine(dir, "sous");
            Directory.CreateDirectory(dir + "_ailleurs");
            File.WriteAllText(Path.Combine(sous, "a.txt"), "a");
            DansFMain(dir, (f, listes) =>
            {
                CList l = listes[0];
                // With the lock on, this tab stays on its folder and the folders below it.
                l.VerrouDescendant = true;
                // sous is below the current folder, so the same tab goes there and the pane keeps
                // one tab.
                l.SetPath(sous, true);
                Assert.Equal(sous, l.GetPathActu());
                Assert.Single(l._filelist.GetAllList());

                // A folder outside the lock leaves this tab on sous and opens a second tab in the
                // same pane.
                l.SetPath(dir + "_ailleurs", true);
                Assert.Equal(sous, l.GetPathActu());
                Assert.Equal(2, l._filelist.GetAllList().Count);
            });
            // The extra folder is outside dir, so DansFMain does not delete it.
            Directory.Delete(dir + "_ailleurs", true);
        }

        [Fact]
        public void RedimensionnerColonnes_DonneAuNomLaLargeurDuPlusLong()
        {
            string dir = Dossier();
            string nom = "un nom de fichier bien plus long que sa colonne.txt";
            File.WriteAllText(Path.Combine(dir, nom), "a");
            DansFMain(dir, (f, listes) =>
            {
                // Narrow first, then sized by the active list (one of the two panes)
                foreach (CList l in listes)
                    l.Listview.Columns[0].Width = 40;
                // Only the active list is resized, and it can be either pane, hence
                // Assert.Contains over both.
                f.DoAction(ActionMenu.RedimensionnerColonnes);
                Assert.Contains(listes, l => l.Listview.Columns[0].Width > TextRenderer.MeasureText(nom, l.Listview.Font).Width);
            });
        }

        [Fact]
        public void BarreDeChemin_UnDossierPrisSousLaRacine_SOuvre()
        {
            string dir = Dossier();
            DansFMain(dir, (f, listes) =>
            {
                // The root's breadcrumb, its drop-down filled as its arrow fills it (OnPopup)
                string racine = Path.GetPathRoot(dir);
                // The breadcrumb button whose Tag is the root path.
                ToolStripDropDownButton item = Controle<ToolStrip>(f.History, "toolStrip1").Items.OfType<ToolStripDropDownButton>().First(i => (string)i.Tag == racine);
                // The private OnPopup handler is read by reflection and called directly. It fills
                // the drop-down as a click on the arrow would, without showing it.
                EventHandler popup = (EventHandler)typeof(SmartPathBar).GetField("OnPopup", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f.History);
                popup(item, new SmartPathBar.OnPopupArgs(racine, item.DropDownItems));

                // The first folder under the root, e.g. dir "/tmp/abc" with root "/" gives "tmp".
                string premier = dir.Substring(racine.Length).Split(Path.DirectorySeparatorChar)[0];
                item.DropDownItems.Cast<ToolStripItem>().First(i => i.Text == premier).PerformClick();
                // Clicking that entry must bring the active list to root + name, e.g. "/tmp".
                Attendre(() => Gauche(f)._param.lvActif.GetPathActu() == racine + premier);
            });
        }
    }
}
