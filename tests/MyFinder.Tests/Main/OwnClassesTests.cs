/*
 * Exercises helper classes directly, without a main window: natural-order string sorting, an
 * encrypt and decrypt round trip with a wrong key that must fail, a binary file copied into the
 * isolated store and read back byte for byte, and icon indexes reused in an ImageList.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IxlaTra.Fichier;
using Xunit;

namespace MyFinder.Tests
{
    /// <summary>
    /// Rules carried by the own classes: natural order, file encryption round trip, icon index reuse,
    /// a file copied into the isolated store.
    /// </summary>
    public class OwnClassesTests
    {
        [Fact]
        public void StringLogicalComparer_SortsNumbersByValueIgnoringCase()
        {
            string[] noms = { "photo10.jpg", "Photo2.jpg", "photo1.jpg", "photo02b.jpg", "album" };
            // Comparer.Create wraps the static Compare so that OrderBy can use it.
            string[] tries = noms.OrderBy(s => s, Comparer<string>.Create(StringLogicalComparer.Compare)).ToArray();

            // photo1 before Photo2 shows that case is ignored, 2 before 10 that numbers compare by
            // value, and photo02b after Photo2 that with equal values the rest of the name
            // decides.
            Assert.Equal(new[] { "album", "photo1.jpg", "Photo2.jpg", "photo02b.jpg", "photo10.jpg" }, tries);
        }

        [Fact]
        public void DravolixCrypto_EncryptThenDecryptWithFCryptKey_GivesFileBack()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                byte[] contenu = new byte[100000];
                // A fixed seed gives the same 100000 bytes on every run.
                new Random(5).NextBytes(contenu);
                string clair = Path.Combine(dir, "a.bin"), crypte = Path.Combine(dir, "a.crypt"), retour = Path.Combine(dir, "a.out");
                File.WriteAllBytes(clair, contenu);
                string cle = "abc".PadRight(8, 'x');   // as FCrypt pads a short key

                DravolixCrypto.EncryptFile(clair, crypte, cle);
                DravolixCrypto.DecryptFile(crypte, retour, cle);

                // Only the encrypted file's first bytes are compared, since its length may differ
                // from the plain file's.
                Assert.NotEqual(contenu, File.ReadAllBytes(crypte).Take(contenu.Length).ToArray());
                Assert.Equal(contenu, File.ReadAllBytes(retour));
                // Decrypting with a wrong eight-character key must throw.
                Assert.ThrowsAny<Exception>(() => DravolixCrypto.DecryptFile(crypte, retour, "zzzzzzzz"));
            }
            finally { Directory.Delete(dir, true); }
        }

        [Fact]
        public void DravolixIsolatedStorage_TransfertOfABinaryFile_KeepsItsBytes()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // A random name in the shared store, removed in finally.
            string nom = Guid.NewGuid().ToString("N") + ".exe";
            DravolixIsolatedStorage coffre = new DravolixIsolatedStorage();
            try
            {
                byte[] contenu = new byte[5000];
                new Random(7).NextBytes(contenu);
                File.WriteAllBytes(Path.Combine(dir, nom), contenu);

                // Transfert returns true once stored, and the entry is then read back by the bare
                // file name.
                Assert.True(coffre.Transfert(Path.Combine(dir, nom), false));

                MemoryStream copie = new MemoryStream();
                using (Stream lu = coffre.GetReader(nom))
                    lu.CopyTo(copie);
                Assert.Equal(contenu, copie.ToArray());
            }
            finally
            {
                coffre.DeleteFile(nom);
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void DravolixFileInfoIcon_ReusesIndexForSameExtensionAndKey()
        {
            using (ImageList il = new ImageList())
            {
                il.ImageSize = new Size(16, 16);
                DravolixFileInfoIcon icones = new DravolixFileInfoIcon(il);
                // CList registers the sort arrows first and relies on indexes 0 and 1
                Assert.Equal(CList.IconSortAsc, icones.AddIcon(new Bitmap(16, 16), "SortAsc"));
                Assert.Equal(CList.IconSortDesc, icones.AddIcon(new Bitmap(16, 16), "SortDesc"));

                int txt = icones.GetIcon("*.txt", DravolixFileInfoIcon.IconSize.Small, true);
                // *.TXT through the longer overload gets the same index as *.txt.
                Assert.Equal(txt, icones.GetIcon("*.TXT", DravolixFileInfoIcon.IconSize.Small, false, false, 0, 0, true));
                Assert.Equal(icones.GetIcon(":ftp:", DravolixFileInfoIcon.IconSize.Small, true), icones.GetIcon(":ftp:", DravolixFileInfoIcon.IconSize.Small, true));
                Assert.NotEqual(txt, icones.GetIcon("*.png", DravolixFileInfoIcon.IconSize.Small, true));
                // Five images: the two arrows, then one each for *.txt, :ftp: and *.png, none of
                // them added twice.
                Assert.Equal(5, il.Images.Count);
            }
        }
    }
}
