using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;
using static MyFinder.Tests.Attente;

namespace MyFinder.Tests
{
    /// <summary>
    /// Tools of the Outils menu, through the form the menu opens, with what FMain.DoAction gives
    /// it: encrypt and decrypt (FCrypt), checksums written (FMd5) then checked (FVerifCrc), ID3
    /// tags written (FTagEdit, its suggestion lists in Id3Bdd).
    /// </summary>
    public class ToolboxTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "outils" + Guid.NewGuid().ToString("N"));
        private readonly CParam param = new CParam();

        public ToolboxTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        private void Crypte(FCrypt.ModeCrypt mode, string fichier, string cle)
        {
            using (FCrypt f = new FCrypt(mode, param))
            {
                f.SetListOfFile(new ArrayList { new TFIC(new FileInfo(fichier)) });
                Controle<TextBox>(f, "tbCle").Text = cle;
                f.Show();
                Controle<Button>(f, "btCryptoValider").PerformClick();
                // Annuler is enabled while the worker runs (lbTermine stays empty without the translation)
                Attendre(() => !Controle<Button>(f, "btCryptoAnnuler").Enabled);
            }
        }

        [Fact]
        public void FCrypt_EncryptIntoCrypt_ThenDecryptIntoDecrypt_GivesTheFileBack()
        {
            byte[] contenu = new byte[50000];
            new Random(7).NextBytes(contenu);
            string clair = Path.Combine(dir, "a.bin");
            File.WriteAllBytes(clair, contenu);
            string crypte = Path.Combine(dir, "Crypt", "a.bin");

            Crypte(FCrypt.ModeCrypt.Crypter, clair, "cle");
            Assert.NotEqual(contenu, File.ReadAllBytes(crypte).Take(contenu.Length).ToArray());
            Crypte(FCrypt.ModeCrypt.Decrypter, crypte, "cle");

            Assert.Equal(contenu, File.ReadAllBytes(Path.Combine(dir, "Crypt", "Decrypt", "a.bin")));
        }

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
            Assert.Equal(new[] { "a.crc", "a.md5", "a.txt", "b.crc", "b.md5", "b.txt" }, Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n));
            File.WriteAllText(b, "Second");

            using (FVerifCrc v = new FVerifCrc(param, new ArrayList { a, b }))
            {
                ListView lv = Controle<ListView>(v, "listView1");
                string statuts = string.Join(";", lv.Items.Cast<ListViewItem>().Select(i => Path.GetFileName(i.Text) + " " + i.SubItems[1].Text));
                Assert.Equal("a.txt OK;a.txt OK;b.txt CORROMPU;b.txt CORROMPU", statuts);
            }
        }

        [Fact]
        public void FTagEdit_Save_WritesTheTagsIntoTheMp3_AndKeepsTheArtistForSuggestion()
        {
            // Ten silent MPEG-1 layer III frames (128 kbit/s, 44.1 kHz), no tag
            List<byte> mp3 = new List<byte>();
            for (int i = 0; i < 10; i++)
                mp3.AddRange(new byte[] { 0xFF, 0xFB, 0x90, 0x64 }.Concat(new byte[413]));
            string fic = Path.Combine(dir, "chanson.mp3");
            File.WriteAllBytes(fic, mp3.ToArray());
            string artiste = "Artiste " + Guid.NewGuid().ToString("N");

            using (FTagEdit f = new FTagEdit(param))
            {
                f.LoadList(new List<string> { fic });
                f.Show();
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
            Assert.Equal(TagLib.TagTypes.Id3v1 | TagLib.TagTypes.Id3v2, t.TagTypes);
            ComboBox suggestions = new ComboBox();
            Id3Bdd bdd = new Id3Bdd(param);
            bdd.LoadData();
            bdd.BuildComboArtiste(suggestions);
            Assert.Contains(artiste, suggestions.Items.Cast<object>().Select(o => o.ToString()));
        }
    }
}
