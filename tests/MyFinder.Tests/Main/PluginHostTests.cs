/*
 * Loads the plug-ins found in the plugins folder beside the test assembly through the Utilities
 * loader, splits them into action and performance kinds, and checks their count and names. It then
 * runs TextLineCount through FPluginLog on a three-line file, reading the result from the log
 * window with a timer because the call blocks while that window is open. Finally it starts
 * CPerformance on a status bar inside a shown form and waits until the date plug-in writes its
 * text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DravolixPluginInterface;
using Xunit;
using static MyFinder.Tests.Attente;

namespace MyFinder.Tests
{
    /// <summary>
    /// The plug-ins as the program joins them: the build's plugins\ folder read by the loader of
    /// FMain.PluginsCharger and FPlugins, an action plug-in run through FPluginLog, the performance
    /// one in the status bar through CPerformance.
    /// </summary>
    public class PluginHostTests
    {
        [Fact]
        public void DossierPlugins_SixPlugins_TextLineCountDansFPluginLog_CompleteDateDansLaBarre()
        {
            // Under the test host Application.StartupPath is the host's folder: plugins\ is the one
            // the build puts beside the tests (MyFinder/plugins.targets)
            string plugins = Path.Combine(Path.GetDirectoryName(typeof(PluginHostTests).Assembly.Location), "plugins");
            // The count is taken on files; the names below are checked on the loaded plug-ins.
            Assert.Equal(6, Directory.GetFiles(plugins).Length);
            List<IDravolixPlugin> actions = new List<IDravolixPlugin>();
            List<IDravolixPluginPerf> perfs = new List<IDravolixPluginPerf>();
            foreach (FileInfo fichier in Utilities.GetPluginFileList(plugins))
            {
                // Each file is asked for both kinds, and the names of performance plug-ins are
                // loaded through GetPluginPerf.
                foreach (string nom in Utilities.GetPlugins(fichier.FullName, PluginType.Unknown))
                    actions.Add(Utilities.GetPlugin(fichier.FullName, nom));
                foreach (string nom in Utilities.GetPlugins(fichier.FullName, PluginType.Performance))
                    perfs.Add(Utilities.GetPluginPerf(fichier.FullName, nom));
            }
            Assert.Equal("BorderPicture;CleanFolder;ClimbFile;ConcatFile;TextLineCount", string.Join(";", actions.Select(x => x.Name).OrderBy(n => n)));
            Assert.Equal("CompleteDate", perfs.Single().Name);

            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            StatusStrip sb = new StatusStrip();
            CPerformance perf = null;
            try
            {
                // FPluginLog opens modally with the plug-in's events: read its last row, then close it
                string fichier = Path.Combine(Directory.CreateDirectory(dir).FullName, "t.txt");
                // Three lines separated by newlines with no final one; the log must report 3.
                File.WriteAllText(fichier, "un\ndeux\ntrois");
                string resultat = null;
                // A Windows Forms timer ticks through the UI message loop, which keeps running
                // while the log window is modal, so a tick can read the window and close it.
                Timer t = new Timer();
                t.Interval = 100;
                t.Tick += delegate
                {
                    FPluginLog log = Application.OpenForms.OfType<FPluginLog>().FirstOrDefault();
                    if (log == null)
                        return;
                    ListView lv = (ListView)log.Controls.Find("lvResultat", true)[0];
                    // The final message is in column 2 of the last row.
                    resultat = lv.Items[lv.Items.Count - 1].SubItems[2].Text;
                    log.Close();
                };
                t.Start();
                new FPluginLog().ExecutePlugin(actions.Find(x => x.Name == "TextLineCount"), new ArrayList { fichier });
                // Stopped once ExecutePlugin returns, that is, after the log window has closed.
                t.Stop();
                Assert.Equal("Traitement terminé : 3 ligne(s)", resultat);

                CParam param = new CParam();
                // A new CParam holding the loaded performance plug-in for CPerformance to run.
                param._lpluginsPerf.AddRange(perfs);
                Form fenetre = new Form();
                fenetre.Controls.Add(sb);
                // The strip sits on a shown form, which finally finds through FindForm and closes.
                fenetre.Show();
                perf = new CPerformance(sb, param);
                perf.Start();
                // The wait ends when some status item shows the date plug-in's text containing
                // semaine.
                Attendre(() => sb.Items.Cast<ToolStripItem>().Any(x => (x.Text ?? "").Contains("semaine")));
                Assert.Contains(sb.Items.Cast<ToolStripItem>(), x => (x.Text ?? "").Contains("semaine"));
            }
            finally
            {
                if (perf != null)
                    perf.Stop();
                // FindForm gives null if the strip was never added to the form, hence the
                // null-conditional call.
                sb.FindForm()?.Close();
                Directory.Delete(dir, true);
            }
        }
    }
}
