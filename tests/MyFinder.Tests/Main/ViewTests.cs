/*
 * Opens the main window with its active list on a temporary folder holding a.txt and sous/b.txt;
 * xUnit builds this anew for each test. The tests drive the preview, tree, export and watch the
 * way the menus do. Selectionne reproduces a user selection on the virtual list, and Sous finds a
 * nested control by type. Dispose closes the window, restores XDG_CONFIG_HOME and deletes both
 * temporary folders.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using MyFinder.interfaces;
using Xunit;
using static MyFinder.Tests.Attente;

namespace MyFinder.Tests
{
    /// <summary>
    /// What the main window shows of a folder: the previews of a pane, the folder tree, the export
    /// of a folder and the watch of a folder, each opened as the menus open it, on files made here.
    /// </summary>
    public class ViewTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "vuetest_" + Guid.NewGuid().ToString("N"));
        private readonly string ancien = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        private readonly FMain f;
        private readonly CParam param;
        private readonly CList liste;

        public ViewTests()
        {
            Directory.CreateDirectory(Path.Combine(dir, "sous"));
            File.WriteAllText(Path.Combine(dir, "a.txt"), "Bonjour");
            File.WriteAllText(Path.Combine(dir, "sous", "b.txt"), "b");
            // Closing saves param.xml: into a temporary folder, not the user's ~/.config
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", dir + "_config");
            f = new FMain();
            f.Show();
            param = Gauche(f)._param;
            // lvActif is the list that actions apply to, so the tests take it instead of picking a
            // pane.
            liste = param.lvActif;
            liste.SetPath(dir, true);
            Attendre(() => Noms(liste).Contains("a.txt;"));
        }

        public void Dispose()
        {
            f.Close();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", ancien);
            Directory.Delete(dir, true);
            if (Directory.Exists(dir + "_config")) Directory.Delete(dir + "_config", true);
        }

        /// <summary>
        /// Searches depth first: each child is tested for type T before its own children are
        /// searched, and the first match wins. Returns null when none is found.
        /// </summary>
        private static T Sous<T>(Control c) where T : Control
        {
            foreach (Control e in c.Controls)
            {
                T t = e as T ?? Sous<T>(e);
                if (t != null)
                    return t;
            }
            return null;
        }

        private void Selectionne(string nom)
        {
            liste.LvSelectNone();
            // Selects every item whose text equals nom. The mouse-up raised next through
            // reflection, needed because OnMouseUp is protected, makes the list report the new
            // selection.
            for (int i = 0; i < liste.Listview.Items.Count; i++)
            {
                if (liste.Listview.Items[i].Text == nom)
                    liste.Listview.Items[i].Selected = true;
            }
            // The list is virtual: it tells of a new selection when the mouse button is released
            typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(liste.Listview, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
        }

        [Fact]
        public void Apercus_TexteEnregistre_HexaEtImageDuFichierSelectionne()
        {
            File.WriteAllBytes(Path.Combine(dir, "b.bin"), new byte[40]);
            using (Bitmap b = new Bitmap(30, 20))
                b.Save(Path.Combine(dir, "c.png"), ImageFormat.Png);
            // Reloaded because b.bin and c.png were written after the constructor listed the
            // folder.
            liste.RefreshList();
            Attendre(() => Noms(liste).Contains("c.png;"));
            // The preview panes sit beside the tab control, so their controls are searched from
            // its parent.
            Control volet = liste._filelist.onglet.Parent;
            ToolStrip boutons = (ToolStrip)volet.Controls.Find("tbApercu", true)[0];

            boutons.Items["tbApercuTexte"].PerformClick();
            Selectionne("a.txt");
            RichTextBox texte = (RichTextBox)volet.Controls.Find("rtLog", true)[0];
            Attendre(() => texte.Text == "Bonjour");
            // Edited and then saved through the text pane's save button; the file must then hold
            // the new text as Encoding.Default bytes.
            texte.Text = "Modifié";
            ((ToolStrip)texte.Parent.Controls.Find("tbAction", true)[0]).Items["tbTextSave"].PerformClick();
            Assert.Equal(Encoding.Default.GetBytes("Modifié"), File.ReadAllBytes(Path.Combine(dir, "a.txt")));

            // 40 bytes are three lines of 16
            boutons.Items["tbApercuHexa"].PerformClick();
            Selectionne("b.bin");
            // Rows 0, 1 and 2 (16 + 16 + 8 bytes) give a scroll bar maximum of 2.
            Attendre(() => Sous<DravolixHexaPreview>(volet).Controls.OfType<VScrollBar>().Single().Maximum == 2);

            boutons.Items["tbApercuImage"].PerformClick();
            Selectionne("c.png");
            PictureBox image = (PictureBox)volet.Controls.Find("pbApercu", true)[0];
            // Waits for the loaded image, recognised by its 30 × 20 size.
            Attendre(() => image.Image != null && image.Image.Size == new Size(30, 20));
        }

        [Fact]
        public void Arborescence_LeDossierChoisiDevientLeCheminDeLaListe()
        {
            // Set up before DoAction opens the tree window; the handler picks sous under the
            // selected node and validates.
            Quand(x => x is FArborescence, d =>
            {
                TreeView arbre = (TreeView)d.Controls.Find("tvTree", true)[0];
                // The tree opens on the list's folder
                arbre.SelectedNode = arbre.SelectedNode.Nodes.Cast<TreeNode>().Single(n => n.Text == "sous");
                ((Button)d.Controls.Find("btValider", true)[0]).PerformClick();
            });
            f.DoAction(ActionMenu.AfficherArborescence);

            // Validating the tree sets the list's folder to sous, whose b.txt then appears in the
            // list.
            Attendre(() => liste.GetPathActu() == Path.Combine(dir, "sous") && Noms(liste).Contains("b.txt;"));
        }

        [Fact]
        public void ExportDossier_EcritLArborescenceEnTexte()
        {
            string sortie = Path.Combine(dir, "export.txt");
            // As the tab's menu opens it; its file dialog (Mono's own form) gets the name, then Open
            FolderExport export = new FolderExport(liste.GetPathActu());
            ((CheckBox)export.Controls.Find("ckExportSubFolder", true)[0]).Checked = true;
            ((RadioButton)export.Controls.Find("rbFormatText", true)[0]).Checked = true;
            // Clicks Exporter once the export window is up; Repondre answers the file dialog that
            // follows with sortie.
            Quand(x => x is FolderExport, d => ((Button)d.Controls.Find("btExporter", true)[0]).PerformClick());
            using (Repondre(sortie))
                export.ShowDialog();

            string n = Environment.NewLine;
            // The expected text is the parent of the exported folder, then one "|-- " line per
            // entry, with the child of sous one level further in after "|   ".
            Assert.Equal(Path.GetDirectoryName(dir) + n + "|-- a.txt" + n + "|-- sous" + n + "|   |-- b.txt" + n, File.ReadAllText(sortie));
        }

        [Fact]
        public void SurveillerDossier_ListeCreationEtRenommage()
        {
            f.DoAction(ActionMenu.SurveillerDossier);
            // Exactly one watch window is expected to be open.
            FEspion espion = Application.OpenForms.OfType<FEspion>().Single();
            try
            {
                ListView lv = (ListView)espion.Controls.Find("lvSpy", true)[0];
                File.WriteAllText(Path.Combine(dir, "sous", "nouveau.txt"), "n");
                // One creation inside sous and one rename at the top level.
                File.Move(Path.Combine(dir, "a.txt"), Path.Combine(dir, "z.txt"));

                // True when some row has the translated event label in column 1, the name in
                // column 2 and the folder in column 3.
                Func<string, string, string, bool> ligne = (ev, nom, chemin) => lv.Items.Cast<ListViewItem>().Any(i =>
                    i.SubItems[1].Text == param._trad.Get(ev) && i.SubItems[2].Text == nom && i.SubItems[3].Text == chemin);
                // The creation is reported with folder sous, so the watch covers sub-folders; the
                // rename row carries the new name z.txt.
                Attendre(() => ligne("labCreation", "nouveau.txt", Path.Combine(dir, "sous")) && ligne("labNom", "z.txt", dir));
            }
            finally
            {
                // Closed in finally so a failed wait does not leave the window open.
                espion.Close();
            }
        }
    }
}
