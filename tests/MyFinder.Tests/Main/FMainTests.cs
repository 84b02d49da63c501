using System;
using System.IO;
using System.Linq;
using MyFinder.interfaces;
using Xunit;
using static MyFinder.Tests.Attente;

namespace MyFinder.Tests
{
    /// <summary>
    /// The main window as the program starts it: panes listing folders, actions through DoAction.
    /// </summary>
    public class FMainTests
    {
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
                CFileList gauche = Gauche(f);
                CList[] listes = { gauche.GetListOngletActif(), gauche.GetOtherPanel().GetListOngletActif() };

                listes[0].SetPath(dir, true);
                Attendre(() => Noms(listes[0]).Split(';').Contains("a.txt") && Noms(listes[0]).Split(';').Contains("sous"));
                Assert.Contains("a.txt", Noms(listes[0]).Split(';'));
                Assert.Contains("sous", Noms(listes[0]).Split(';'));

                // Both panes in the sub-folder: the active one goes back up, the other stays
                foreach (CList l in listes)
                    l.SetPath(sous, true);
                f.DoAction(ActionMenu.AllerDossierParent);
                Attendre(() => new[] { listes[0].GetPathActu(), listes[1].GetPathActu() }.OrderBy(p => p.Length).SequenceEqual(new[] { dir, sous }));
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
