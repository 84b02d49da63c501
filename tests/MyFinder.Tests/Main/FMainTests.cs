using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MyFinder.interfaces;
using Xunit;

namespace MyFinder.Tests
{
    /// <summary>
    /// The main window as the program starts it: panes listing folders, actions through DoAction.
    /// </summary>
    public class FMainTests
    {
        private static void Attendre()
        {
            for (int i = 0; i < 20; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        private static List<string> Noms(CList liste)
        {
            List<string> noms = new List<string>();
            for (int i = 0; i < liste.Listview.Items.Count; i++)
                noms.Add(liste.Listview.Items[i].Text);
            return noms;
        }

        [Fact]
        public void FMain_PaneListsAFolder_AndDoActionTakesTheActiveListUp()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            string sous = Path.Combine(dir, "sous");
            Directory.CreateDirectory(sous);
            File.WriteAllText(Path.Combine(dir, "a.txt"), "a");
            // Closing saves param.xml and panier.xml: into a temporary folder, not the user's ~/.config
            string ancien = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", dir + "_config");
            FMain f = new FMain();
            try
            {
                f.Show();
                Attendre();
                CFileList gauche = (CFileList)f.Controls.Find("Gauche", true)[0].Tag;
                CList[] listes = { gauche.GetListOngletActif(), gauche.GetOtherPanel().GetListOngletActif() };

                listes[0].SetPath(dir, true);
                Attendre();
                Assert.Contains("a.txt", Noms(listes[0]));
                Assert.Contains("sous", Noms(listes[0]));

                // Both panes in the sub-folder: the active one goes back up, the other stays
                foreach (CList l in listes)
                    l.SetPath(sous, true);
                f.DoAction(ActionMenu.AllerDossierParent);
                Attendre();
                Assert.Equal(new[] { dir, sous }, new[] { listes[0].GetPathActu(), listes[1].GetPathActu() }.OrderBy(p => p.Length));
            }
            finally
            {
                f.Close();
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", ancien);
                Directory.Delete(dir, true);
                if (Directory.Exists(dir + "_config")) Directory.Delete(dir + "_config", true);
            }
        }
    }
}
