/*
 * Checks that asking for updates without AutoUpdater.exe beside the host reports the missing file.
 * While the main window runs TestMaj, a Windows Forms timer polls every 100 ms for an FMessageBox.
 * When one appears, it records the box's single label text and closes it.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MyFinder.interfaces;
using Xunit;

namespace MyFinder.Tests
{
    /// <summary>
    /// ? > Rechercher les mises à jour: FMain starts AutoUpdater.exe beside the program through ShellExecute.
    /// </summary>
    public class UpdateTests
    {
        [Fact]
        public void FMain_TestMaj_WithoutAutoUpdater_ShowsAnError()
        {
            // Under the test host Application.StartupPath is the host's folder, which holds no AutoUpdater.exe
            Assert.False(File.Exists(Path.Combine(Application.StartupPath, "AutoUpdater.exe")));
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            string ancien = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            // Redirects the settings saved on close into a temporary folder.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", dir);
            FMain f = new FMain();
            string message = null;
            Timer t = new Timer { Interval = 100 };
            t.Tick += (s, e) =>
            {
                FMessageBox boite = Application.OpenForms.OfType<FMessageBox>().FirstOrDefault();
                if (boite == null) return;
                // Single expects the box to hold exactly one label.
                message = boite.Controls.OfType<Label>().Single().Text;
                boite.Close();
            };
            try
            {
                f.Show();
                t.Start();
                f.DoAction(ActionMenu.TestMaj);
            }
            finally
            {
                t.Dispose();
                f.Close();
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", ancien);
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
            }
            // The recorded message has to end with the missing file's name.
            Assert.EndsWith("AutoUpdater.exe", message);
        }
    }
}
