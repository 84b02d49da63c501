using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MyFinder.interfaces;
using Xunit;
using static MyFinder.Tests.Attente;

namespace MyFinder.Tests
{
    /// <summary>
    /// The Edition menu's selection jobs on a pane of the main window, through FMain.DoAction.
    /// </summary>
    public class SelectionTests
    {
        [Fact]
        public void SauverPuisChargerLaSelection_SelectsTheSavedNames()
        {
            Avec(new[] { "a.txt", "b.doc", "c.txt" }, (f, liste, dir) =>
            {
                string fichier = dir + "_sel.txt";
                File.Delete(fichier);
                try
                {
                    liste.FindByName("sous").Selected = true;
                    liste.FindByName("a.txt").Selected = true;
                    using (Repondre(fichier))
                        f.DoAction(ActionMenu.EnregistrementSelection);
                    Assert.Equal(new[] { "sous", "a.txt" }, File.ReadAllLines(fichier));

                    liste.LvSelectNone();
                    liste.FindByName("c.txt").Selected = true;
                    using (Repondre(fichier))
                        f.DoAction(ActionMenu.RestaureSelectionFichier);
                    Assert.Equal(new[] { "sous", "a.txt" }, liste.GetArrayListOfNameItemSel(true));
                }
                finally
                {
                    File.Delete(fichier);
                }
            });
        }

        [Fact]
        public void SelectionParExtension_SelectsExactlyTheSameExtension()
        {
            // c.doc comes after the selected b.txt: deselecting it is what Mono's virtual list refused
            Avec(new[] { "a.doc", "b.txt", "c.doc", "d.txt" }, (f, liste, dir) =>
            {
                liste.FindByName("b.txt").Selected = true;
                f.DoAction(ActionMenu.SelectionExtension);
                Assert.Equal(new[] { "b.txt", "d.txt" }, liste.GetArrayListOfNameItemSel(true));
            });
        }

        [Fact]
        public void SelectionParAutreExtension_EnModeCases_ChecksTheOtherExtensions()
        {
            // In the basket's tab: Mono's virtual list of a disk tab has no checked indices
            Avec(new[] { "a.doc", "b.txt", "c.doc", "d.txt" }, (f, liste, dir) =>
            {
                foreach (string nom in new[] { "a.doc", "b.txt", "c.doc", "d.txt" })
                    liste.FindByName(nom).Selected = true;
                f.DoAction(ActionMenu.PanierAdd);
                f.DoAction(ActionMenu.PanierAfficher);
                CList panier = Gauche(f).GetListOngletActif();
                Attendre(() => Noms(panier) == "a.doc;b.txt;c.doc;d.txt;");
                // Selection by check boxes (LvSelectionCase of param.xml)
                Gauche(f)._param.LvSelectionCase = true;
                panier.LvParamMaj();
                panier.FindByName("b.txt").Checked = true;

                // Ctrl+Shift+E
                panier.LvSelectExt(false);

                Assert.Equal(new[] { "a.doc", "c.doc" }, panier.GetArrayListOfNameItemSel(true));
            });
        }

        [Fact]
        public void Finaliseurs_LeaveTheControlsAlone()
        {
            // Dispose(false) is what ~CList and ~CFileList run, on the finalizer thread
            Avec(new string[0], (f, liste, dir) =>
            {
                CFileList panneau = Gauche(f);
                foreach (object o in new object[] { liste, panneau })
                    o.GetType().GetMethod("Dispose", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, new object[] { false });
                Assert.False(liste.Listview.IsDisposed);
                Assert.False(panneau.onglet.IsDisposed);
            });
        }

        /// <summary>
        /// The left pane's list, made the active one, on a folder holding only "sous" and fichiers.
        /// The folder stays, emptied: Mono's file dialogs of the rest of the process start in the
        /// last folder one showed, and one that is gone makes them stop on a message.
        /// </summary>
        private static void Avec(string[] fichiers, Action<FMain, CList, string> corps)
        {
            string dir = Path.Combine(Path.GetTempPath(), "MyFinder.SelectionTests");
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
            Directory.CreateDirectory(Path.Combine(dir, "sous"));
            foreach (string nom in fichiers)
                File.WriteAllText(Path.Combine(dir, nom), nom);
            string ancien = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", dir + "_config");
            FMain f = new FMain();
            try
            {
                f.Show();
                CList liste = Gauche(f).GetListOngletActif();
                liste.SetPath(dir, true);
                Attendre(() => Noms(liste) == "..;sous;" + string.Concat(fichiers.Select(n => n + ";")));
                liste.lv_Enter(liste.Listview, EventArgs.Empty);
                liste.LvSelectNone();
                corps(f, liste, dir);
            }
            finally
            {
                f.Close();
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", ancien);
                Directory.Delete(dir, true);
                Directory.CreateDirectory(dir);
                if (Directory.Exists(dir + "_config")) Directory.Delete(dir + "_config", true);
            }
        }
    }
}
