/*
 * Drives program classes directly on files in a temporary folder that each test instance creates
 * and deletes. The jobs covered are archive extraction, copy with progress, the CFileCopy jobs
 * (paste, rename, delete to the trash, shortcut, launch) and tag reading. Each test writes its
 * input with Ecrit, calls one method, then checks the file system or a control. Results that may
 * arrive after the call returns are polled with Attendre.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;
using static MyFinder.Tests.Attente;

namespace MyFinder.Tests
{
    /// <summary>
    /// Jobs that rest on the stand-ins of stubs/: archives (CUnrar over SharpCompress, CabLib),
    /// tags (UltraID3 over TagLibSharp), shortcuts, and the Windows API library (copy with
    /// progress, shell file operations, starting a program).
    /// </summary>
    public class StubTests : IDisposable
    {
        // docs/ and docs/a.txt ("Bonjour RAR\n"), stored (RAR 2.0 format, made for these tests)
        const string Rar = "UmFyIRoHAM+QcwAADQAAAAAAAABopnTggCQAAAAAAAAAAAADAAAAACFqjloUMAQAAADtQWRvY3Mer3QAgCoADAAAAAwAAAADRIp2KiFqjloUMAoAAACkgWRvY3MvYS50eHRCb25qb3VyIFJBUgrEPXsAQAcA";
        // sous\un.txt ("fichier un\n"), uncompressed cabinet
        const string Cab = "TVNDRgAAAABbAAAAAAAAACwAAAAAAAAAAwEBAAEAAAAAAAAASAAAAAEAAAALAAAAAAAAAAAAjV1bhCAAc291c1x1bi50eHQADmJvSAsACwBmaWNoaWVyIHVuCg==";

        /// <summary>
        /// A new name per instance; xUnit builds one instance per test, so tests never share files.
        /// </summary>
        private string dir = Path.Combine(Path.GetTempPath(), "stub" + Guid.NewGuid().ToString("N"));

        public StubTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Writes the bytes under dir and returns the full path. It creates the parent folder
        /// first, so a name that includes a sub-folder also works.
        /// </summary>
        private string Ecrit(string nom, byte[] contenu)
        {
            string f = Path.Combine(dir, nom);
            Directory.CreateDirectory(Path.GetDirectoryName(f));
            File.WriteAllBytes(f, contenu);
            return f;
        }

        [Theory]
        [InlineData("a.rar", Rar, "docs/a.txt", "Bonjour RAR\n")]
        [InlineData("a.cab", Cab, "sous/un.txt", "fichier un\n")]
        public void FCompress_Uncompress_ExtractsTheArchive(string nom, string archive, string fichier, string texte)
        {
            string arc = Ecrit(nom, Convert.FromBase64String(archive));
            string dest = Path.Combine(dir, "out");
            FCompress f = new FCompress(new CParam());
            string cible = Path.Combine(dest, fichier);

            // The extracted file is polled for rather than read right after this call.
            f.Uncompress(arc, dest);
            // A missing file or folder throws FileNotFoundException or DirectoryNotFoundException,
            // both of which are IOExceptions. So a file that is absent or still locked counts as
            // not ready yet.
            Attendre(() => { try { return File.ReadAllText(cible) == texte; } catch (IOException) { return false; } });
            f.Dispose();

            Assert.Equal(texte, File.ReadAllText(cible));
        }

        [Fact]
        public void FCopy_Copy_FileArrivesWhole()
        {
            // 300000 bytes from seed 3, so every run copies the same data.
            byte[] contenu = new byte[300000];
            new Random(3).NextBytes(contenu);
            string src = Ecrit("src.bin", contenu);
            // The sous folder does not exist yet, so Copy has to create it for the file to arrive.
            string dst = Path.Combine(dir, "sous", "dst.bin");

            using (FCopy f = new FCopy(new CParam()))
            {
                Assert.False(f.Copy(src, dst));   // true would mean an error
            }
            Assert.Equal(contenu, File.ReadAllBytes(dst));
        }

        [Fact]
        public void CFileCopy_Paste_CopiesEveryListedFileIntoTheFolder()
        {
            // No window handle is given.
            CFileCopy copie = new CFileCopy(IntPtr.Zero, new CParam());
            copie.Add(Ecrit("a.txt", Encoding.ASCII.GetBytes("a")));
            copie.Add(Ecrit("b.txt", Encoding.ASCII.GetBytes("bb")));
            string dest = Path.Combine(dir, "dest");
            Directory.CreateDirectory(dest);

            Assert.Equal(0L, copie.Paste(dest, false));

            Assert.Equal("bb", File.ReadAllText(Path.Combine(dest, "b.txt")));
            Assert.True(File.Exists(Path.Combine(dest, "a.txt")));
            // Paste copies rather than moves, so the source stays.
            Assert.True(File.Exists(Path.Combine(dir, "a.txt")));
        }

        [Fact]
        public void CFileCopy_Rename_RenamesTheFile()
        {
            string anc = Ecrit("ancien.txt", new byte[] { 1 });
            string nouv = Path.Combine(dir, "nouveau.txt");

            Assert.Equal(0L, CFileCopy.Rename(anc, nouv));

            Assert.False(File.Exists(anc));
            Assert.True(File.Exists(nouv));
        }

        [Fact]
        public void CFileCopy_Supprime_ToTheBin_MovesTheFilesToTheTrash()
        {
            string a = Ecrit("a.txt", new byte[] { 1 });
            string b = Ecrit("b.txt", new byte[] { 2 });
            // The trash lives under XDG_DATA_HOME/Trash. Pointing that variable into the test
            // folder leaves the user's trash untouched, and the finally block restores it even if
            // Supprime throws.
            string ancien = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(dir, "data"));
            try
            {
                // The two paths are joined into one list with a null character between them; true
                // sends them to the bin.
                new CFileCopy(IntPtr.Zero, new CParam()).Supprime(a + '\0' + b, true);
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", ancien);
            }

            Assert.False(File.Exists(a) || File.Exists(b));
            // Only b.txt is looked for under Trash/files, the folder where the freedesktop trash
            // layout keeps files.
            Assert.True(File.Exists(Path.Combine(dir, "data", "Trash", "files", "b.txt")));
        }

        [Fact]
        public void CFileCopy_Raccourci_WritesAShortcutToTheTarget()
        {
            string cible = Ecrit("doc.txt", new byte[] { 1 });
            Directory.CreateDirectory(Path.Combine(dir, "liens"));

            string lnk = new CFileCopy(IntPtr.Zero, new CParam()).Raccourci(cible, Path.Combine(dir, "liens"));

            // The shortcut takes the target's name with .lnk in place of .txt, inside the given
            // folder.
            Assert.Equal(Path.Combine(dir, "liens", "doc.lnk"), lnk);
            Assert.Equal(cible, CFileCopy.GetShortcutFile(lnk));
        }

        [Fact]
        public void CFileCopy_Execute_StartsTheProgramWithItsParameters()
        {
            string script = Ecrit("prog.sh", Encoding.ASCII.GetBytes("#!/bin/sh\necho \"$1\" > lance.txt\n"));
            // The script needs the execute bit to be started; WaitForExit makes sure chmod has
            // finished first.
            Process.Start("chmod", "+x " + script).WaitForExit();

            Assert.True(new CFileCopy(IntPtr.Zero, new CParam()).Execute(script, "bonjour"));

            string sortie = Path.Combine(dir, "lance.txt");   // written in the program's folder
            // The script writes its first argument plus echo's newline, so "bonjour" arrives as
            // "bonjour\n".
            Attendre(() => File.Exists(sortie) && File.ReadAllText(sortie) == "bonjour\n");
            Assert.Equal("bonjour\n", File.ReadAllText(sortie));
        }

        [Fact]
        public void FTagEdit_LoadList_ShowsTheTagsOfTheFile()
        {
            // Ten silent MPEG-1 layer III frames (128 kbit/s, 44.1 kHz), then an ID3v1 tag
            List<byte> mp3 = new List<byte>();
            for (int i = 0; i < 10; i++)
            {
                // Each frame is the 4-byte header plus 413 zero bytes. An unpadded frame is 144 ×
                // 128000 / 44100 bytes, which rounds down to 417, and 4 + 413 = 417.
                mp3.AddRange(new byte[] { 0xFF, 0xFB, 0x90, 0x64 });
                mp3.AddRange(new byte[413]);
            }
            byte[] tag = new byte[128];
            // ID3v1 layout: "TAG" at 0, a 30-byte title at 3, artist at 33, year at 93, and the
            // genre in the last byte, with 255 meaning none.
            Encoding.ASCII.GetBytes("TAG").CopyTo(tag, 0);
            Encoding.ASCII.GetBytes("Titre").CopyTo(tag, 3);
            Encoding.ASCII.GetBytes("Artiste").CopyTo(tag, 33);
            Encoding.ASCII.GetBytes("1999").CopyTo(tag, 93);
            tag[127] = 255;
            mp3.AddRange(tag);
            string fic = Ecrit("chanson.mp3", mp3.ToArray());

            using (FTagEdit f = new FTagEdit(new CParam()))
            {
                f.LoadList(new List<string> { fic });

                // Find searches nested controls too and takes the first match.
                ListView lv = (ListView)f.Controls.Find("lvFichier", true)[0];
                ListViewItem item = lv.Items[0];
                // Columns 0, 1 and 4 hold the title, artist and year.
                Assert.Equal("Titre", item.SubItems[0].Text);
                Assert.Equal("Artiste", item.SubItems[1].Text);
                Assert.Equal("1999", item.SubItems[4].Text);
            }
        }
    }
}
