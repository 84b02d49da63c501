/*
 * Drives each tool the way a user would: it builds the form or class with the shared CParam and
 * the paths FMain.DoAction would pass, fills its controls by name through Attente.Controle, clicks
 * its button, then checks the files it leaves on disk or what it shows. Each test works in its own
 * temporary folder, created by the constructor and deleted with its contents by Dispose. Where a
 * tool reports through message boxes, FermeLesMessages runs a timer that closes them so the click
 * returns. Background work is awaited with Attente.Attendre, which polls until a condition holds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;
using static MyFinder.Tests.Attente;

namespace MyFinder.Tests
{
    /// <summary>
    /// Tools of the Fichier and Outils menus, through the form or class the menu opens, with what
    /// FMain.DoAction gives it: split and rejoin (FSpit), content compare (FCompareContenu), batch
    /// rename (FRenomme), picture resize and rotation (FPictureResize), the file card (CFiche),
    /// attributes (FAttributs), encrypt and decrypt (FCrypt), checksums written (FMd5) then checked
    /// (FVerifCrc), ID3 tags written (FTagEdit, its suggestion lists in Id3Bdd).
    /// </summary>
    public class ToolTests : IDisposable
    {
        /// <summary>
        /// A fresh GUID per instance, and xUnit makes one instance per test, so no two tests ever
        /// share a folder.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "outils" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// One default CParam, handed to every tool this class builds.
        /// </summary>
        private readonly CParam param = new CParam();

        public ToolTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            // Recursive delete, so the parts, copies and subfolders a test wrote go with the
            // folder.
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Closes each message box the tool shows (Mono's MessageBox is a form of its own).
        /// </summary>
        private static Timer FermeLesMessages()
        {
            // A Windows Forms timer ticks on the UI thread, so it also fires while a modal message
            // box runs its own message loop.
            Timer t = new Timer();
            t.Interval = 200;
            t.Tick += delegate
            {
                // ToList snapshots the open forms first, because closing a form removes it from
                // Application.OpenForms while it is being enumerated.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList())
                    f.Close();
            };
            t.Start();
            return t;
        }

        /// <summary>
        /// 250000 random bytes cut into 100 Ko parts, then rebuilt from the first part after the
        /// source is deleted.
        /// </summary>
        [Fact]
        public void FSpit_100KoParts_ThenRecomposer_GivesTheFileBackUnderItsName()
        {
            byte[] contenu = new byte[250000];
            // A fixed seed gives the same content on every run, so a failure can be reproduced.
            new Random(3).NextBytes(contenu);
            string fic = Path.Combine(dir, "big.bin");
            File.WriteAllBytes(fic, contenu);

            // The using block keeps message boxes closed through both the split and the rebuild,
            // then disposes the timer.
            using (Timer t = FermeLesMessages())
            {
                using (FSpit f = new FSpit(param, fic, ""))
                {
                    f.Show();
                    // Ko counts 1024 bytes, so a part is 102400 bytes.
                    Controle<TextBox>(f, "tbTaille").Text = "100";
                    Controle<ComboBox>(f, "cbTaille").Text = "Ko";
                    Controle<Button>(f, "btValider").PerformClick();
                }
                // 250000 − 2 × 102400 = 45200, so two full parts and a shorter last one, numbered
                // from .000.
                Assert.Equal(new long[] { 102400, 102400, 45200 }, new[] { "big.000", "big.001", "big.002" }.Select(n => new FileInfo(Path.Combine(dir, n)).Length));
                // Deleting the source proves that Recomposer writes it again rather than leaving
                // it untouched.
                File.Delete(fic);

                string part = Path.Combine(dir, "big.000");
                // Recomposer is given the first part and must find its siblings and the original
                // name, big.bin, by itself.
                Assert.True(new FSpit(param, part, "").Recomposer(part));
            }
            Assert.Equal(contenu, File.ReadAllBytes(fic));
        }

        /// <summary>
        /// Fills the size and unit fields the same way the first FSpit test does and runs one split
        /// on fic.
        /// </summary>
        private void Fractionne(string fic, string taille, string unite)
        {
            using (FSpit f = new FSpit(param, fic, ""))
            {
                f.Show();
                Controle<TextBox>(f, "tbTaille").Text = taille;
                Controle<ComboBox>(f, "cbTaille").Text = unite;
                Controle<Button>(f, "btValider").PerformClick();
            }
        }

        /// <summary>
        /// A 1500000-byte file split into parts of 4097 Mo, which is 4,296,015,872 bytes, more than
        /// a 32-bit int can hold.
        /// </summary>
        [Fact]
        public void FSpit_4097MoParts_CutNoFileSmallerThanOnePart()
        {
            string fic = Path.Combine(dir, "big.bin");
            File.WriteAllBytes(fic, new byte[1500000]);

            using (Timer t = FermeLesMessages())
                Fractionne(fic, "4097", "Mo");

            // The file is smaller than one part, so not even a first part may be written.
            Assert.False(File.Exists(Path.Combine(dir, "big.000")));
        }

        /// <summary>
        /// Splitting into 100 Ko parts gives big.000 to big.002; splitting again into 200 Ko parts
        /// rewrites big.000 (204800 bytes) and big.001 (45200 bytes) but leaves the old big.002 on
        /// disk.
        /// </summary>
        [Fact]
        public void FSpit_SplitAgainIntoFewerParts_RecomposerLeavesTheOldLastPartOut()
        {
            byte[] contenu = new byte[250000];
            new Random(5).NextBytes(contenu);
            string fic = Path.Combine(dir, "big.bin");
            File.WriteAllBytes(fic, contenu);

            using (Timer t = FermeLesMessages())
            {
                Fractionne(fic, "100", "Ko");
                Fractionne(fic, "200", "Ko");
                File.Delete(fic);

                string part = Path.Combine(dir, "big.000");
                // If the stale big.002 were appended, the rebuilt file would be longer than the
                // 250000 bytes compared below.
                Assert.True(new FSpit(param, part, "").Recomposer(part));
            }
            Assert.Equal(contenu, File.ReadAllBytes(fic));
        }

        [Fact]
        public void Split_Decomposer_ThenReconstituer_GivesTheFileBack()
        {
            // 2500 bytes cut into 1000-byte parts ends on a 500-byte part; 2000 bytes fills
            // exactly two parts, the case where the size divides evenly.
            foreach (int longueur in new[] { 2500, 2000 })
            {
                // i / 100 makes every byte value mark its position: bytes 0–99 are 0, 100–199 are
                // 1, up to 24 at the end of 2500, so a part put in the wrong place changes the
                // content.
                byte[] contenu = Enumerable.Range(0, longueur).Select(i => (byte)(i / 100)).ToArray();
                string fic = Path.Combine(dir, longueur + ".bin");
                File.WriteAllBytes(fic, contenu);

                using (Timer t = FermeLesMessages())
                {
                    Assert.True(new Split(fic).Decomposer(1000));
                    File.Delete(fic);
                    // Reconstituer starts from the .000 part, here with null as its first argument
                    // and a bare ProgressBar that is never shown.
                    Assert.True(new Split(fic + ".000").Reconstituer(null, new ProgressBar()));
                }
                Assert.Equal(contenu, File.ReadAllBytes(fic));
            }
        }

        /// <summary>
        /// Only the first lines differ: "abcdef" and "abcXYZ" differ in the last three characters,
        /// so the status bar must start with "3 "; comparing a file with itself must start with "0
        /// ".
        /// </summary>
        [Fact]
        public void FCompareContenu_CountsDifferentCharacters_AndACaretMoveSelectsTheLine()
        {
            string a = Path.Combine(dir, "a.txt"), b = Path.Combine(dir, "b.txt");
            File.WriteAllText(a, "abcdef\nligne deux\n");
            File.WriteAllText(b, "abcXYZ\nligne deux\n");

            using (FCompareContenu f = new FCompareContenu(a, b, param))
            {
                f.Show();
                Assert.StartsWith("3 ", ((StatusStrip)f.Controls.Find("statusStrip1", true)[0]).Items["slNbDifference"].Text);
                // Mono raises SelectionChanged again on each selection set by the handler itself
                RichTextBox rt = Controle<RichTextBox>(f, "rtGauche");
                // Puts the caret two characters into the second line, inside "ligne deux".
                rt.SelectionStart = rt.GetFirstCharIndexFromLine(1) + 2;
                // The handler moves the selection to the start of that line and stretches it over
                // the whole line, 10 characters long.
                Assert.Equal(rt.GetFirstCharIndexFromLine(1), rt.SelectionStart);
                Assert.Equal("ligne deux".Length, rt.SelectionLength);
            }
            using (FCompareContenu f = new FCompareContenu(a, a, param))
            {
                f.Show();
                Assert.StartsWith("0 ", ((StatusStrip)f.Controls.Find("statusStrip1", true)[0]).Items["slNbDifference"].Text);
            }
        }

        /// <summary>
        /// "Abc" and "aBd" differ only in case on two characters, so each pane must show its own
        /// file's text, not a case-folded copy.
        /// </summary>
        [Fact]
        public void FCompareContenu_PanesKeepTheCaseOfEachFile()
        {
            string a = Path.Combine(dir, "a.txt"), b = Path.Combine(dir, "b.txt");
            File.WriteAllText(a, "Abc\n");
            File.WriteAllText(b, "aBd\n");

            using (FCompareContenu f = new FCompareContenu(a, b, param))
            {
                f.Show();
                Assert.Equal("Abc", Controle<RichTextBox>(f, "rtGauche").Lines[0]);
                Assert.Equal("aBd", Controle<RichTextBox>(f, "rtDroite").Lines[0]);
            }
        }

        /// <summary>
        /// One folder marked read-only and one writable, opened together, and then Apply clicked
        /// without touching the box.
        /// </summary>
        [Fact]
        public void FAttributs_MixedReadOnly_KeepsEachEntrysOwnFlag()
        {
            // Folders: Mono reads a folder's read-only flag from its owner's write bit
            string ro = Path.Combine(dir, "lecture"), rw = Path.Combine(dir, "ecriture");
            Directory.CreateDirectory(ro);
            Directory.CreateDirectory(rw);
            // On Mono this clears the folder owner's write bit, as the comment above explains.
            File.SetAttributes(ro, FileAttributes.Directory | FileAttributes.ReadOnly);

            using (FAttributs f = new FAttributs(new ArrayList { ro, rw }, param))
            {
                f.Show();
                // With one entry read-only and one not, the box shows Indeterminate, which must
                // mean "leave each as it is".
                Assert.Equal(CheckState.Indeterminate, Controle<CheckBox>(f, "chkAttReadonly").CheckState);
                Controle<Button>(f, "btnAttAppliquer").PerformClick();
            }
            // After Apply, each folder must still have exactly the read-only flag it had before.
            Assert.Equal(FileAttributes.ReadOnly, File.GetAttributes(ro) & FileAttributes.ReadOnly);
            Assert.Equal((FileAttributes)0, File.GetAttributes(rw) & FileAttributes.ReadOnly);
        }

        /// <summary>
        /// Name text "vacances_" followed by a counter that starts at 1; the .txt extension must
        /// still follow a dot.
        /// </summary>
        [Fact]
        public void FRenomme_TextCounterAndExtension_KeepsTheDotBeforeTheExtension()
        {
            string[] fichiers = { Path.Combine(dir, "mer.txt"), Path.Combine(dir, "plage.txt") };
            foreach (string fic in fichiers)
                File.WriteAllText(fic, "x");

            using (FRenomme f = new FRenomme(param, new ArrayList(fichiers), dir))
            {
                f.Show();
                Controle<ComboBox>(f, "cbNom").Text = "vacances_";
                Controle<ComboBox>(f, "cbNom1").Text = "Compteur";
                // tbDebut is the counter's first value, so mer.txt gets 1 and plage.txt gets 2.
                Controle<NumericUpDown>(f, "tbDebut").Value = 1;
                Controle<Button>(f, "btnRenRenommer").PerformClick();
            }

            // The expected names show a counter padded to five digits and the original extension
            // kept.
            Assert.Equal(new[] { "vacances_00001.txt", "vacances_00002.txt" }, Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n));
        }

        /// <summary>
        /// Rotation by 90° with resizing turned off, on a palette GIF and on a JPEG whose header
        /// declares no DPI; each must give a rotated copy named with its new size.
        /// </summary>
        [Fact]
        public void FPictureResize_RotationAlone_TurnsAPaletteGifAndAJpegWithoutDpiIntoCopies()
        {
            string gif = Path.Combine(dir, "img.gif"), jpg = Path.Combine(dir, "photo.jpg");
            using (Bitmap b = new Bitmap(40, 30))
            {
                b.Save(gif, ImageFormat.Gif);
                b.Save(jpg, ImageFormat.Jpeg);
            }
            // JFIF density unit 0: no DPI, which libgdiplus reports as 0 dpi
            byte[] octets = File.ReadAllBytes(jpg);
            octets[13] = 0;
            File.WriteAllBytes(jpg, octets);

            using (FPictureResize f = new FPictureResize(new ArrayList { gif, jpg }, param))
            {
                f.Show();
                Controle<CheckBox>(f, "ckDimension").Checked = false;
                // A 90° turn swaps width and height, so 40×30 becomes 30×40.
                Controle<CheckBox>(f, "ckRotation").Checked = true;
                Controle<RadioButton>(f, "rbRotation90").Checked = true;
                Controle<Button>(f, "btPicDemarrer").PerformClick();
                ListView lv = Controle<ListView>(f, "lvImages");
                // Each row turns PaleGreen when its picture is done and Tomato when it fails; this
                // waits until no row is still pending.
                Attendre(() => lv.Items.Cast<ListViewItem>().All(i => i.BackColor == Color.PaleGreen || i.BackColor == Color.Tomato));
                Assert.All(lv.Items.Cast<ListViewItem>(), i => Assert.Equal(Color.PaleGreen, i.BackColor));
            }

            // The copy's name is the original name, a space and the new width×height, with the
            // same extension.
            foreach (string copie in new[] { "img 30x40.gif", "photo 30x40.jpg" })
                using (Image i = Image.FromFile(Path.Combine(dir, copie)))
                    Assert.Equal(new Size(30, 40), i.Size);
        }

        /// <summary>
        /// A text file named .jpg comes first, so the test checks that its failure neither stops
        /// the run nor marks the PNG after it.
        /// </summary>
        [Fact]
        public void FPictureResize_AFileThatIsNoPicture_ShowsInRedAndTheNextOneIsDone()
        {
            string faux = Path.Combine(dir, "faux.jpg"), png = Path.Combine(dir, "vrai.png");
            File.WriteAllText(faux, "pas une image");
            using (Bitmap b = new Bitmap(40, 30))
                b.Save(png, ImageFormat.Png);

            using (FPictureResize f = new FPictureResize(new ArrayList { faux, png }, param))
            {
                f.Show();
                Controle<TextBox>(f, "tbLargeur").Text = "20";
                Controle<TextBox>(f, "tbHauteur").Text = "15";
                Controle<Button>(f, "btPicDemarrer").PerformClick();
                ListView lv = Controle<ListView>(f, "lvImages");
                Attendre(() => lv.Items.Cast<ListViewItem>().All(i => i.BackColor == Color.PaleGreen || i.BackColor == Color.Tomato));
                // The rows keep the input order: the fake picture is Tomato, the real one
                // PaleGreen.
                Assert.Equal(new[] { Color.Tomato, Color.PaleGreen }, lv.Items.Cast<ListViewItem>().Select(i => i.BackColor));
            }
            Assert.True(File.Exists(Path.Combine(dir, "vrai 20x15.png")));
        }

        /// <summary>
        /// An 8-bit indexed PNG resized from 40×30 to 20×15; the copy must open with the new size.
        /// </summary>
        [Fact]
        public void FPictureResize_Dimension_ResizesAPalettePngIntoACopy()
        {
            string png = Path.Combine(dir, "palette.png");
            // A new Bitmap in this format uses indexed pixels, the palette case named in the test.
            using (Bitmap b = new Bitmap(40, 30, PixelFormat.Format8bppIndexed))
                b.Save(png, ImageFormat.Png);

            using (FPictureResize f = new FPictureResize(new ArrayList { png }, param))
            {
                f.Show();
                Controle<CheckBox>(f, "ckDimension").Checked = true;
                Controle<TextBox>(f, "tbLargeur").Text = "20";
                Controle<TextBox>(f, "tbHauteur").Text = "15";
                Controle<Button>(f, "btPicDemarrer").PerformClick();
                ListViewItem item = Controle<ListView>(f, "lvImages").Items[0];
                Attendre(() => item.BackColor == Color.PaleGreen || item.BackColor == Color.Tomato);
                Assert.Equal(Color.PaleGreen, item.BackColor);
            }

            using (Image i = Image.FromFile(Path.Combine(dir, "palette 20x15.png")))
                Assert.Equal(new Size(20, 15), i.Size);
        }

        /// <summary>
        /// A 20x10 JPEG photo.jpg whose APP1 block holds "Exif", then a little-endian TIFF header
        /// whose first IFD, at 8, ifd writes.
        /// </summary>
        private string JpegAvecExif(Action<BinaryWriter> ifd)
        {
            // exif collects the APP1 payload: the "Exif\0\0" header, then a TIFF block whose
            // offsets count from the "II".
            MemoryStream exif = new MemoryStream();
            BinaryWriter w = new BinaryWriter(exif);
            // "II" marks little-endian byte order and "*\0" is the TIFF magic number 42 in that
            // order.
            w.Write(Encoding.ASCII.GetBytes("Exif\0\0II*\0"));
            // Offset of the first IFD from the TIFF start: 8, right after the 8-byte TIFF header,
            // which is where ifd starts writing.
            w.Write(8);
            ifd(w);
            MemoryStream jpeg = new MemoryStream();
            using (Bitmap b = new Bitmap(20, 10))
                b.Save(jpeg, ImageFormat.Jpeg);
            byte[] image = jpeg.ToArray();
            // A JPEG segment length is a 16-bit big-endian count that includes its own two bytes,
            // hence + 2.
            int longueur = (int)exif.Length + 2;
            string fic = Path.Combine(dir, "photo.jpg");
            // The APP1 segment (marker FF E1, length high byte then low byte, payload) goes right
            // after the two SOI bytes, ahead of the rest of the JPEG.
            File.WriteAllBytes(fic, image.Take(2).Concat(new byte[] { 0xFF, 0xE1, (byte)(longueur >> 8), (byte)longueur }).Concat(exif.ToArray()).Concat(image.Skip(2)).ToArray());
            return fic;
        }

        /// <summary>
        /// The card must read the camera model string and turn Orientation 6 into its text.
        /// </summary>
        [Fact]
        public void CFiche_JpegWithExif_ShowsCameraModelAndOrientation()
        {
            // One IFD with Model and Orientation 6
            string fic = JpegAvecExif(w =>
            {
                // Entry count of the first IFD; each entry that follows is 12 bytes: tag, type,
                // count, then value or offset.
                w.Write((short)2);
                // Model (0x110), type 2 ASCII, 13 characters including the final zero, stored at
                // offset 38 = 8 header + 2 count + 2 × 12 entries + 4 next-IFD bytes.
                w.Write((short)0x110); w.Write((short)2); w.Write(13); w.Write(38);
                // Orientation (0x112), type 3 SHORT, one value; a value of up to 4 bytes sits in
                // the entry itself, and in little-endian order the int 6 starts with the short 6.
                w.Write((short)0x112); w.Write((short)3); w.Write(1); w.Write(6);
                // Next-IFD offset 0 ends the chain, so the string lands at offset 38.
                w.Write(0);
                // 12 characters plus the zero: the 13 declared in the Model entry.
                w.Write(Encoding.ASCII.GetBytes("TestCam X100\0"));
            });

            using (ListView lv = new ListView())
            {
                Assert.True(new CFiche(lv, param).LoadFiche(fic));
                Func<string, string> valeur = nom => lv.Items.Cast<ListViewItem>().First(i => i.Text == nom).SubItems[1].Text;
                Assert.StartsWith("TestCam X100", valeur("Modèle"));
                Assert.StartsWith("The 0th row is the visual right-hand side", valeur("Orientation"));
            }
        }

        [Fact]
        public void ExifMetadata_JpegWithExifTags_ReadsEachAtItsSize()
        {
            // An IFD with YCbCrSubSampling 2,1 and the Exif IFD at 38, which holds
            // ComponentsConfiguration 1,2,3,0, the one-byte FileSource 3 and SceneType 1, and the
            // 16-bit FocalLengthIn35mmFilm 50
            string fic = JpegAvecExif(w =>
            {
                // Two entries in the first IFD, so the Exif IFD again starts at 8 + 2 + 24 + 4 =
                // 38.
                w.Write((short)2);
                // Two SHORT values, 2 and 1, fill the 4-byte value field; here the shorts are
                // written directly, without an int.
                w.Write((short)0x212); w.Write((short)3); w.Write(2); w.Write((short)2); w.Write((short)1);
                // 0x8769 is the pointer to the Exif sub-IFD, one LONG holding its offset, 38.
                w.Write((ushort)0x8769); w.Write((short)4); w.Write(1); w.Write(38);
                w.Write(0);
                // Four entries in the Exif IFD, where ComponentsConfiguration, FileSource,
                // SceneType and FocalLengthIn35mmFilm live.
                w.Write((short)4);
                w.Write((ushort)0x9101); w.Write((short)7); w.Write(4); w.Write(new byte[] { 1, 2, 3, 0 });
                w.Write((ushort)0xA300); w.Write((short)7); w.Write(1); w.Write(3);
                w.Write((ushort)0xA301); w.Write((short)7); w.Write(1); w.Write(1);
                // FocalLengthIn35mmFilm is a SHORT, so only the first two bytes of the int 50 hold
                // its value; reading it at any other size would give the wrong number.
                w.Write((ushort)0xA405); w.Write((short)3); w.Write(1); w.Write(50);
                w.Write(0);
            });

            // Parses the file written above; each property's DisplayValue is its formatted text.
            Exif.ExifMetadata meta = new Exif.ExifMetadata(fic);

            Assert.Equal("YCbCr", meta.ComponentsConfiguration.DisplayValue);
            Assert.Equal("YCbCr4:2:2", meta.YCbCrSubSampling.DisplayValue);
            Assert.Equal("DSC", meta.FileSource.DisplayValue);
            Assert.Equal("A directly photographed image", meta.SceneType.DisplayValue);
            Assert.Equal("50", meta.FocalLengthIn35mmFilm.DisplayValue);
        }

        /// <summary>
        /// The root of the temporary folder's drive, such as "/" on Linux, must still give a card
        /// with a Nom row.
        /// </summary>
        [Fact]
        public void CFiche_DriveRoot_ShowsItsCard()
        {
            using (ListView lv = new ListView())
            {
                Assert.True(new CFiche(lv, param).LoadFiche(Path.GetPathRoot(dir)));
                Assert.Contains(lv.Items.Cast<ListViewItem>(), i => i.Text == "Nom");
            }
        }

        /// <summary>
        /// Runs one encrypt or decrypt of a single file or folder with the given key, then waits
        /// for the background work to finish.
        /// </summary>
        private void Crypte(FCrypt.ModeCrypt mode, string fichier, string cle)
        {
            using (FCrypt f = new FCrypt(mode, param))
            {
                // The list is set before Show, in the way FMain.DoAction hands it over, and the
                // key is typed in before the click.
                f.SetListOfFile(new ArrayList { new TFIC(new FileInfo(fichier)) });
                Controle<TextBox>(f, "tbCle").Text = cle;
                f.Show();
                Controle<Button>(f, "btCryptoValider").PerformClick();
                // Annuler is enabled while the worker runs (lbTermine stays empty without the translation)
                Attendre(() => !Controle<Button>(f, "btCryptoAnnuler").Enabled);
            }
        }

        /// <summary>
        /// Encryption writes into a Crypt folder next to the source and decryption of that output
        /// writes into Crypt/Decrypt, where the original bytes must come back.
        /// </summary>
        [Fact]
        public void FCrypt_EncryptIntoCrypt_ThenDecryptIntoDecrypt_GivesTheFileBack()
        {
            byte[] contenu = new byte[50000];
            new Random(7).NextBytes(contenu);
            string clair = Path.Combine(dir, "a.bin");
            File.WriteAllBytes(clair, contenu);
            string crypte = Path.Combine(dir, "Crypt", "a.bin");

            Crypte(FCrypt.ModeCrypt.Crypter, clair, "cle");
            // Only the first 50000 bytes are compared, whatever the encrypted file's length, to
            // show that the content was changed.
            Assert.NotEqual(contenu, File.ReadAllBytes(crypte).Take(contenu.Length).ToArray());
            Crypte(FCrypt.ModeCrypt.Decrypter, crypte, "cle");

            Assert.Equal(contenu, File.ReadAllBytes(Path.Combine(dir, "Crypt", "Decrypt", "a.bin")));
        }

        /// <summary>
        /// Two files with the same name in different subfolders, and different lengths, must not
        /// overwrite each other in the encrypted or decrypted tree.
        /// </summary>
        [Fact]
        public void FCrypt_AFolderWithTheSameNameInTwoSubfolders_KeepsBothFiles()
        {
            string photos = Path.Combine(dir, "photos");
            Directory.CreateDirectory(Path.Combine(photos, "a"));
            Directory.CreateDirectory(Path.Combine(photos, "b"));
            File.WriteAllText(Path.Combine(photos, "a", "note.txt"), "note A");
            File.WriteAllText(Path.Combine(photos, "b", "note.txt"), "note B, plus longue");

            Crypte(FCrypt.ModeCrypt.Crypter, photos, "cle");
            // Decrypts the encrypted photos folder, so the tree is rebuilt under
            // Crypt/Decrypt/photos.
            Crypte(FCrypt.ModeCrypt.Decrypter, Path.Combine(dir, "Crypt", "photos"), "cle");

            string clair = Path.Combine(dir, "Crypt", "Decrypt", "photos");
            Assert.Equal("note A", File.ReadAllText(Path.Combine(clair, "a", "note.txt")));
            Assert.Equal("note B, plus longue", File.ReadAllText(Path.Combine(clair, "b", "note.txt")));
        }

        /// <summary>
        /// With CRC32 and separate files checked, each source gets its own .md5 and .crc beside it;
        /// after b.txt changes, the check must report it.
        /// </summary>
        [Fact]
        public void FMd5_WritesMd5AndCrcFiles_FVerifCrcFindsTheAlteredFile()
        {
            string a = Path.Combine(dir, "a.txt"), b = Path.Combine(dir, "b.txt");
            File.WriteAllText(a, "premier");
            File.WriteAllText(b, "second");
            using (FMd5 f = new FMd5(param, new ArrayList { a, b }))
            {
                f.Show();
                Controle<CheckBox>(f, "ckCrc32").Checked = true;
                Controle<CheckBox>(f, "ckFicSepare").Checked = true;
                Controle<Button>(f, "btGenerer").PerformClick();
            }
            // Sorted names: the two sources and one .crc and one .md5 per source, named from the
            // source without its extension.
            Assert.Equal(new[] { "a.crc", "a.md5", "a.txt", "b.crc", "b.md5", "b.txt" }, Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n));
            // Same length, one letter's case changed, so only the checksums can reveal the change.
            File.WriteAllText(b, "Second");

            using (FVerifCrc v = new FVerifCrc(param, new ArrayList { a, b }))
            {
                ListView lv = Controle<ListView>(v, "listView1");
                string statuts = string.Join(";", lv.Items.Cast<ListViewItem>().Select(i => Path.GetFileName(i.Text) + " " + i.SubItems[1].Text));
                // Each file shows up twice, once for its MD5 and once for its CRC32; the list is
                // read without Show, so it is already filled by the constructor.
                Assert.Equal("a.txt OK;a.txt OK;b.txt CORROMPU;b.txt CORROMPU", statuts);
            }
        }

        /// <summary>
        /// Writes title, artist and year into an MP3 that has no tag, then reads the file back with
        /// TagLib and checks that the artist has been stored for suggestion.
        /// </summary>
        [Fact]
        public void FTagEdit_Save_WritesTheTagsIntoTheMp3_AndKeepsTheArtistForSuggestion()
        {
            // Ten silent MPEG-1 layer III frames (128 kbit/s, 44.1 kHz), no tag
            List<byte> mp3 = new List<byte>();
            // Each frame is 4 header bytes plus 413 zero bytes = 417, the length of a frame at 128
            // kbit/s and 44.1 kHz without padding (144 × 128000 / 44100, rounded down).
            for (int i = 0; i < 10; i++)
                mp3.AddRange(new byte[] { 0xFF, 0xFB, 0x90, 0x64 }.Concat(new byte[413]));
            string fic = Path.Combine(dir, "chanson.mp3");
            File.WriteAllBytes(fic, mp3.ToArray());
            // A unique artist name, so the suggestion check below cannot pass on data saved by an
            // earlier run.
            string artiste = "Artiste " + Guid.NewGuid().ToString("N");

            using (FTagEdit f = new FTagEdit(param))
            {
                f.LoadList(new List<string> { fic });
                f.Show();
                // Selecting the row loads the file into the fields, before the new values are
                // typed in.
                Controle<ListView>(f, "lvFichier").Items[0].Selected = true;
                Controle<ComboBox>(f, "cbTitre").Text = "Titre neuf";
                Controle<ComboBox>(f, "cbArtiste").Text = artiste;
                Controle<TextBox>(f, "tbAnnee").Text = "2001";
                Controle<Button>(f, "btnTagSave").PerformClick();
                f.Close();
            }

            TagLib.File t = TagLib.File.Create(fic);
            Assert.Equal("Titre neuf", t.Tag.Title);
            Assert.Equal(artiste, t.Tag.FirstPerformer);
            Assert.Equal(2001u, t.Tag.Year);
            // Saving must leave both an ID3v1 and an ID3v2 tag in the file.
            Assert.Equal(TagLib.TagTypes.Id3v1 | TagLib.TagTypes.Id3v2, t.TagTypes);
            ComboBox suggestions = new ComboBox();
            Id3Bdd bdd = new Id3Bdd(param);
            // A fresh Id3Bdd reloads the stored data, so the artist must have been saved, not only
            // kept in the form's memory.
            bdd.LoadData();
            bdd.BuildComboArtiste(suggestions);
            Assert.Contains(artiste, suggestions.Items.Cast<object>().Select(o => o.ToString()));
        }
    }
}
