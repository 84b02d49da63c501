/*
 * Runs each plug-in through Execute as the host would, with an ArrayList of paths or with a status
 * label, and then checks the files, the label or the event message it leaves. Each test gets its
 * own temporary folder, created in the constructor and removed in Dispose. Plug-ins that open a
 * file dialog are answered through Attente: Repondre fills in a path, Quand clicks Cancel on the
 * modal form. Plug-in events are caught through anonymous handlers to read their message or
 * exception.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ApplicationPlugins;
using DravolixPluginInterface;
using Xunit;

namespace MyFinder.Tests
{
    /// <summary>
    /// Each plug-in run as the host runs it: Execute with an ArrayList of paths, then the result read back
    /// (TextLineCount: PluginHostTests, through FPluginLog).
    /// </summary>
    public class PluginTests : IDisposable
    {
        /// <summary>
        /// A GUID per test instance keeps the folders of different tests apart.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "plugtest_" + Guid.NewGuid().ToString("N"));

        public PluginTests() { Directory.CreateDirectory(dir); }
        public void Dispose() { try { Directory.Delete(dir, true); } catch { } }

        [Fact]
        public void BorderPicture_FramesTheImage()
        {
            // A 40×30 PNG framed in place: the asserted 70×60 shows 30 pixels added to each
            // dimension.
            string file = Path.Combine(dir, "photo.png");
            using (Bitmap bmp = new Bitmap(40, 30)) { bmp.Save(file, System.Drawing.Imaging.ImageFormat.Png); }

            ExecuteResult res = new CBorderPicture().Execute(new ArrayList { file });

            Assert.Equal(ExecuteResult.Ok, res);
            using (Image img = Image.FromFile(file)) { Assert.Equal(new Size(70, 60), img.Size); }
        }

        [Fact]
        public void BorderPicture_KeepsATiffFileInTiff()
        {
            // The frame is written back over the same file, which must still decode as TIFF, not
            // only keep its .tiff name.
            string file = Path.Combine(dir, "photo.tiff");
            using (Bitmap bmp = new Bitmap(40, 30)) { bmp.Save(file, System.Drawing.Imaging.ImageFormat.Tiff); }

            Assert.Equal(ExecuteResult.Ok, new CBorderPicture().Execute(new ArrayList { file }));

            using (Image img = Image.FromFile(file))
            {
                Assert.Equal(new Size(70, 60), img.Size);
                Assert.Equal(System.Drawing.Imaging.ImageFormat.Tiff, img.RawFormat);
            }
        }

        [Fact]
        public void CleanFolder_DeletesEmptySubfoldersOnly()
        {
            // "vide" holds only the empty "vide2", so both must go; "plein" holds a file and
            // stays, as does the root folder passed in.
            Directory.CreateDirectory(Path.Combine(dir, "vide", "vide2"));
            Directory.CreateDirectory(Path.Combine(dir, "plein"));
            File.WriteAllText(Path.Combine(dir, "plein", "a.txt"), "x");
            string message = null;
            CCleanFolder plugin = new CCleanFolder();
            // EventEnd carries the summary message checked at the end.
            plugin.EventEnd += delegate(object s, PluginEventArgs e) { message = e.Message; };

            Assert.Equal(ExecuteResult.Ok, plugin.Execute(new ArrayList { dir }));

            Assert.False(Directory.Exists(Path.Combine(dir, "vide")));
            Assert.True(File.Exists(Path.Combine(dir, "plein", "a.txt")));
            Assert.True(Directory.Exists(dir));
            Assert.Contains("dossier(s) supprimé(s)", message);
        }

        [Fact]
        public void ClimbFile_MovesNestedFilesUpAndKeepsCollisions()
        {
            // deep.txt sits two levels down and has no name clash, so it moves up to the root;
            // a/top.txt would clash with the root's top.txt.
            Directory.CreateDirectory(Path.Combine(dir, "a", "b"));
            File.WriteAllText(Path.Combine(dir, "a", "b", "deep.txt"), "1");
            File.WriteAllText(Path.Combine(dir, "a", "top.txt"), "2");
            File.WriteAllText(Path.Combine(dir, "top.txt"), "original");

            Assert.Equal(ExecuteResult.Ok, new ClimbFile().Execute(new ArrayList { dir }));

            Assert.True(File.Exists(Path.Combine(dir, "deep.txt")));
            // On a clash the existing file keeps its content and the nested file stays where it
            // was.
            Assert.Equal("original", File.ReadAllText(Path.Combine(dir, "top.txt")));
            Assert.True(File.Exists(Path.Combine(dir, "a", "top.txt")));
        }

        [Fact]
        public void CompleteDate_ShowsDateTimeAndWeekInTheStatusLabel()
        {
            using (StatusStrip strip = new StatusStrip())
            {
                ToolStripStatusLabel label = new ToolStripStatusLabel();
                strip.Items.Add(label);

                // The same label is passed as both arguments; the text must hold the current year
                // and the word "semaine".
                ExecuteResult res = new CCompleteDate().Execute(label, label);

                Assert.Equal(ExecuteResult.Ok, res);
                Assert.Contains(DateTime.Now.Year.ToString(), label.Text);
                Assert.Contains("semaine", label.Text);
            }
        }

        [Fact]
        public void ConcatFile_JoinsTheFilesInListOrder_IntoTheFileChosenInTheDialog()
        {
            File.WriteAllText(Path.Combine(dir, "a.txt"), "un");
            File.WriteAllText(Path.Combine(dir, "b.txt"), "deux");
            // Output path the dialog answer gives, in the test folder.
            string sortie = Path.Combine(dir, "sortie.txt");
            // Mono's file dialog opens on the desktop and stops on a message box when that folder is missing
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
            CConcatFile plugin = new CConcatFile();
            string erreur = null;
            // Keeps the exception text so the assertion below shows it if the run fails.
            plugin.EventExceptionOccurred += delegate(object o, PluginEventArgs e) { erreur = e.RaisedException.ToString(); };
            // The plug-in asks for the output file in its dialog
            ExecuteResult res;
            using (Attente.Repondre(sortie))
                res = plugin.Execute(new ArrayList { Path.Combine(dir, "b.txt"), Path.Combine(dir, "a.txt") });

            Assert.True(res == ExecuteResult.Ok, erreur);
            Assert.Equal("deuxun", File.ReadAllText(sortie));
        }

        [Fact]
        public void ConcatFile_DialogClosedWithoutAFile_IsCancelled()
        {
            File.WriteAllText(Path.Combine(dir, "a.txt"), "un");
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
            // The dialog is closed on its Cancel button
            Attente.Quand(f => f.Modal && f.CancelButton != null, f => f.CancelButton.PerformClick());

            Assert.Equal(ExecuteResult.Cancelled, new CConcatFile().Execute(new ArrayList { Path.Combine(dir, "a.txt") }));
        }
    }
}
