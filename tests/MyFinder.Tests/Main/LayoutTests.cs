/*
 * Drives a real FMain window through its menu actions and through mouse and drag events sent to
 * it, then checks the controls, the CParam in memory and, after the window closes, a new CParam
 * that reads back what was saved. The constructor points XDG_CONFIG_HOME at a folder for this
 * instance before the window is built, so the saved settings land there. Dispose closes the
 * window, restores the variable and deletes both folders. Modal dialogs are answered by handlers
 * given to Quand before the action that opens them. The mobile device tests work in the folder
 * named by the mobileDeviceFolder setting and delete it in finally blocks.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MyFinder.interfaces;
using Xunit;
using static MyFinder.Tests.Attente;

namespace MyFinder.Tests
{
    /// <summary>
    /// How the main window is laid out and what it keeps: tabs and panes, the toolbar editor, the
    /// mobile device tab, the licence dialog. Each job runs as the menus run it; what the window
    /// keeps is read back from param.xml after it closes.
    /// </summary>
    public class LayoutTests : IDisposable
    {
        /// <summary>
        /// A unique folder for each instance, and xUnit builds a new instance for each test, so two
        /// tests never share files or saved settings.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "dispotest_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Kept so Dispose can put the variable back; if it was unset this is null, and setting
        /// null removes the variable again.
        /// </summary>
        private readonly string ancien = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        private readonly FMain f;
        private readonly CParam param;

        public LayoutTests()
        {
            Directory.CreateDirectory(dir);
            // Closing saves param.xml: into a temporary folder, not the user's ~/.config
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", dir + "_config");
            f = new FMain();
            f.Show();
            // Gauche(f) is the left pane's CFileList, and its _param is the settings object that
            // the tests read and change in memory.
            param = Gauche(f)._param;
        }

        public void Dispose()
        {
            // A test may already have closed the window so that it saves param.xml, so it is
            // closed here only if it is still open.
            if (!f.IsDisposed)
                f.Close();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", ancien);
            Directory.Delete(dir, true);
            // The config folder may never have been created, and Directory.Delete throws on a
            // missing path, hence the check.
            if (Directory.Exists(dir + "_config")) Directory.Delete(dir + "_config", true);
        }

        private static Panel Panneau(Control c, string nom)
        {
            // Searches the whole subtree of c by name; SingleOrDefault gives null when nothing
            // matches, which the cast lets through, and throws if two controls share the name.
            return (Panel)c.Controls.Find(nom, true).SingleOrDefault();
        }

        [Fact]
        public void OngletsEtPanneaux_NouveauFermeGroupeUnTroisInverse_GardesDansParamXml()
        {
            // The tab count is read first so the checks compare with it rather than with a fixed
            // number.
            CFileList tab = param.tabActif;
            int onglets = tab.onglet.TabCount;
            f.DoAction(ActionMenu.NouvelOnglet);
            Assert.Equal(onglets + 1, tab.onglet.TabCount);
            // The new tab is pointed at dir so the saved group has a known path to look for in
            // lTabFav.
            tab.GetListOngletActif().SetPath(dir, true);

            // The pane's tabs saved as a group under the name typed in the dialog
            Quand(x => x is FInputDialog, d =>
            {
                // Single throws unless the dialog holds exactly one TextBox.
                d.Controls.OfType<TextBox>().Single().Text = "groupe";
                ((FInputDialog)d).AcceptButton.PerformClick();
            });
            f.DoAction(ActionMenu.SauvegardeOnglets);
            Assert.Contains(param.lTabFav, t => t.nomGroupe == "groupe" && t.chemin == dir);
            // Closing the new tab brings the count back to what it was before NouvelOnglet.
            f.DoAction(ActionMenu.FermerOnglet);
            Assert.Equal(onglets, tab.onglet.TabCount);

            // The container of the pane named Gauche, searched below to see which named panes it
            // still holds after each layout change.
            Panel pnDroite = (Panel)f.Controls.Find("Gauche", true)[0].Parent;
            // These references are kept across the layout changes: after InverserPanneau the same
            // objects turn up under swapped names.
            Panel gauche = Panneau(f, "Gauche"), droite = Panneau(f, "Droite");
            f.DoAction(ActionMenu.Affichage1panneau);
            // In the one-pane layout no control named Droite is left in the container, and the
            // left pane fills it.
            Assert.Null(Panneau(pnDroite, "Droite"));
            Assert.Equal(DockStyle.Fill, gauche.Dock);
            f.DoAction(ActionMenu.Affichage2panneauPaysage);
            // Each layout is checked by the docking it leaves: Top for the landscape two-pane
            // layout, then a Bottom pane named Bas for three panes.
            Assert.Equal(DockStyle.Top, gauche.Dock);
            f.DoAction(ActionMenu.Affichage3panneau);
            Assert.Equal(DockStyle.Bottom, Panneau(pnDroite, "Bas").Dock);
            // Inversion swaps names rather than moving the panes: the object first named Gauche is
            // now Droite, and the former right pane is found as Gauche, docked Left.
            f.DoAction(ActionMenu.InverserPanneau);
            Assert.Equal("Droite", gauche.Name);
            Assert.Same(droite, Panneau(pnDroite, "Gauche"));
            Assert.Equal(DockStyle.Left, droite.Dock);

            // A new CParam built after closing reads what was written, so the checks below see
            // saved values, not the object in memory.
            f.Close();
            CParam relu = new CParam();
            // Three is the last layout chosen before closing; the inversion after it leaves the
            // pane count unchanged.
            Assert.Equal(3, relu.NbPanneau);
            Assert.Contains(relu.lTabFav, t => t.nomGroupe == "groupe" && t.chemin == dir);
        }

        [Fact]
        public void GroupesOnglets_UnGroupeQuiFermeLesAutres_MontreSesDossiers()
        {
            // Two favourites share the group name groupe, each with its own folder, so the dialog
            // must list two paths for the group.
            param.lTabFav.Add(new CParam.TTabFav("groupe", dir, CParam.EnumPosition.Aucun, false, true, CFileList.TOnglet.Disque));
            param.lTabFav.Add(new CParam.TTabFav("groupe", dir + "_config", CParam.EnumPosition.Aucun, false, true, CFileList.TOnglet.Disque));
            int chemins = 0;
            bool fermeAutres = false;
            // The handler copies the dialog's state into locals and closes it, so the asserts run
            // after DoAction returns.
            Quand(x => x is FFavorisTab, d =>
            {
                chemins = Controle<ListView>(d, "lvChemin").Items.Count;
                fermeAutres = Controle<CheckBox>(d, "ckFermerAutres").Checked;
                d.Close();
            });
            f.DoAction(ActionMenu.OrganiseTabFav);
            Assert.Equal(2, chemins);
            Assert.True(fermeAutres);
        }

        [Fact]
        public void BarreOutils_EditeurAjouteEtEnleve_LaBarreEtParamXmlSuivent()
        {
            // Found by name anywhere under the window; the cast throws if that control is not a
            // ToolStrip.
            ToolStrip barre = (ToolStrip)f.Controls.Find("tbToolbar", true)[0];
            Quand(x => x is FEditToolbar, d =>
            {
                ListView commandes = (ListView)d.Controls.Find("lvCommande", true)[0];
                ListView barreEditee = (ListView)d.Controls.Find("lvToolbarCommand", true)[0];
                // Rows of lvCommande hold the ActionMenu itself in Tag, while rows of
                // lvToolbarCommand hold a CToolbar.ToolBarCommand, hence the two different
                // lookups; Equals on the enum makes a Tag of another type compare false.
                commandes.Items.Cast<ListViewItem>().Single(i => ActionMenu.NouvelOnglet.Equals(i.Tag)).Selected = true;
                ((Button)d.Controls.Find("btEditTbAjouter", true)[0]).PerformClick();
                // Single requires Supprimer to be on the edited bar exactly once; Valider is
                // pressed after both edits, so the add and the removal are confirmed together.
                barreEditee.Items.Cast<ListViewItem>().Single(i => ((CToolbar.ToolBarCommand)i.Tag).actionMenu == ActionMenu.Supprimer).Selected = true;
                ((Button)d.Controls.Find("btEditTbEnlever", true)[0]).PerformClick();
                ((Button)d.Controls.Find("btEditTbValider", true)[0]).PerformClick();
            });
            // A right click on the toolbar opens its editor
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(barre, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 2, 2, 0) });

            // True when some item on the bar carries a ToolBarCommand for action a; items with any
            // other Tag are skipped by the is check.
            Func<ActionMenu, bool> bouton = a => barre.Items.Cast<ToolStripItem>().Any(b => b.Tag is CToolbar.ToolBarCommand && ((CToolbar.ToolBarCommand)b.Tag).actionMenu == a);
            Assert.True(bouton(ActionMenu.NouvelOnglet));
            Assert.False(bouton(ActionMenu.Supprimer));
            // The edit must reach lToolbar in the saved settings, not only the visible bar, so the
            // window is closed and the settings are read back.
            f.Close();
            CParam relu = new CParam();
            Assert.Contains(relu.lToolbar, c => c.actionMenu == ActionMenu.NouvelOnglet);
            Assert.DoesNotContain(relu.lToolbar, c => c.actionMenu == ActionMenu.Supprimer);
        }

        [Fact]
        public void BarreOutils_FichierDepose_GardeSonBoutonApresLEditeurEtDansParamXml()
        {
            ToolStrip barre = (ToolStrip)f.Controls.Find("tbToolbar", true)[0];
            // Two empty files; only their paths matter, since each button is matched by its
            // command path.
            string programme = Path.Combine(dir, "outil.exe"), autre = Path.Combine(dir, "autre.exe");
            File.WriteAllText(programme, "");
            File.WriteAllText(autre, "");
            // One file dropped on the toolbar's first button, the other on the bar itself
            ToolStripItem cible = barre.Items[0];
            // Two pixels inside the first item's bounds, turned into screen coordinates because
            // DragEventArgs carries X and Y in screen space.
            System.Drawing.Point p = barre.PointToScreen(new System.Drawing.Point(cible.Bounds.X + 2, cible.Bounds.Y + 2));
            // A FileDrop payload with one path, with Copy both allowed and requested; key state 0
            // means no key or mouse button is held.
            DragEventArgs depot = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { programme }), 0, p.X, p.Y, DragDropEffects.Copy, DragDropEffects.Copy);
            // OnDragDrop is protected, so it is reached by reflection; this call delivers the drop
            // to the item, not to the bar.
            typeof(ToolStripItem).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(cible, new object[] { depot });
            // Two pixels in from the bar's right edge, taken as free bar space, so this drop goes
            // to the ToolStrip itself through Control's OnDragDrop.
            p = barre.PointToScreen(new System.Drawing.Point(barre.Width - 2, 2));
            depot = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { autre }), 0, p.X, p.Y, DragDropEffects.Copy, DragDropEffects.Copy);
            typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(barre, new object[] { depot });
            // Buttons are matched by command path here rather than by action.
            Func<string, bool> bouton = c => barre.Items.Cast<ToolStripItem>().Any(b => b.Tag is CToolbar.ToolBarCommand && ((CToolbar.ToolBarCommand)b.Tag).commande == c);
            Assert.True(bouton(programme));
            Assert.True(bouton(autre));

            // A right click on the toolbar, and its editor confirmed with OK
            Quand(x => x is FEditToolbar, d => ((Button)d.Controls.Find("btEditTbValider", true)[0]).PerformClick());
            // The editor is opened and confirmed without changes, and both dropped buttons must
            // still be on the bar afterwards.
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(barre, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 2, 2, 0) });

            Assert.True(bouton(programme));
            Assert.True(bouton(autre));
            f.Close();
            CParam relu = new CParam();
            // Dropped files are saved as CommandeExterne entries whose commande is the full path.
            Assert.Contains(relu.lToolbar, c => c.actionMenu == ActionMenu.CommandeExterne && c.commande == programme);
            Assert.Contains(relu.lToolbar, c => c.actionMenu == ActionMenu.CommandeExterne && c.commande == autre);
        }

        [Fact]
        public void AppareilMobile_OngletListeSonDossier_EtCopieVersLAutrePanneau()
        {
            // The device's storage is the folder named in the tests' App.config
            string appareil = ConfigurationManager.AppSettings["mobileDeviceFolder"];
            // Content on the device: one folder and one text file of 14 bytes.
            Directory.CreateDirectory(Path.Combine(appareil, "photos"));
            File.WriteAllText(Path.Combine(appareil, "doc.txt"), "sur l'appareil");
            try
            {
                CList liste = param.lvActif;
                // The other pane is pointed at dir first, as the copy target.
                liste._filelist.GetOtherPanel().GetListOngletActif().SetPath(dir, true);
                // What the drive list's mobile entry does
                liste.SetPath("**mobile**", true);
                // The names are compared with a trailing semicolon, as in the exact listings
                // elsewhere, so Contains matches a whole name only.
                Attendre(() => Noms(liste).Contains("doc.txt;") && Noms(liste).Contains("photos;"));
                // Once the listing shows up, the list's _clist is a CMobileDevice.
                Assert.IsType<CMobileDevice>(liste._clist);

                // The selection is cleared so that only doc.txt, matched by its row text, is
                // copied.
                liste.LvSelectNone();
                for (int i = 0; i < liste.Listview.Items.Count; i++)
                {
                    if (liste.Listview.Items[i].Text == "doc.txt")
                        liste.Listview.Items[i].Selected = true;
                }
                // Copies toward the side the list is not on; the name of the parent of the list's
                // tab control tells which pane that is.
                f.DoAction(liste._filelist.onglet.Parent.Name == "Gauche" ? ActionMenu.CopierListeDroite : ActionMenu.CopierListeGauche);
                string copie = Path.Combine(dir, "doc.txt");
                // The wait needs the full 14 bytes, so a file still being written does not pass,
                // and the copy dialog must be gone.
                Attendre(() => File.Exists(copie) && new FileInfo(copie).Length == 14 && !Application.OpenForms.OfType<FCopy>().Any());
                Assert.Equal("sur l'appareil", File.ReadAllText(copie));
            }
            finally
            {
                // Every mobile test fills the same device folder, so it is removed whatever the
                // outcome.
                Directory.Delete(appareil, true);
            }
        }

        /// <summary>
        /// The entry nom of liste is copied, or moved, to the other pane, and the copy dialog
        /// closes once the file copie is there.
        /// </summary>
        private void Envoie(CList liste, string nom, bool deplacement, string copie)
        {
            Selectionne(liste, nom);
            // Same side rule as in the first mobile test: a list in Gauche sends to the right
            // pane, otherwise to the left.
            bool gauche = liste._filelist.onglet.Parent.Name == "Gauche";
            f.DoAction(deplacement ? (gauche ? ActionMenu.DeplacerListeDroite : ActionMenu.DeplacerListeGauche) : (gauche ? ActionMenu.CopierListeDroite : ActionMenu.CopierListeGauche));
            // Only the target's presence and the closing of the copy dialog are awaited; the
            // callers then check the content and whether the source is gone.
            Attendre(() => File.Exists(copie) && !Application.OpenForms.OfType<FCopy>().Any());
        }

        [Fact]
        public void AppareilMobile_DeplacerUnDossierVersLAutrePanneau_LeRetireDeLAppareil()
        {
            string appareil = ConfigurationManager.AppSettings["mobileDeviceFolder"];
            Directory.CreateDirectory(Path.Combine(appareil, "album"));
            // A folder holding one file, so the move has to copy the folder's content off the
            // device.
            File.WriteAllText(Path.Combine(appareil, "album", "p.txt"), "photo");
            try
            {
                CList liste = param.lvActif;
                liste._filelist.GetOtherPanel().GetListOngletActif().SetPath(dir, true);
                liste.SetPath("**mobile**", true);
                Attendre(() => Noms(liste).Contains("album;"));

                string copie = Path.Combine(dir, "album", "p.txt");
                Envoie(liste, "album", true, copie);
                Assert.Equal("photo", File.ReadAllText(copie));
                // After the move the folder is gone from the device.
                Assert.False(Directory.Exists(Path.Combine(appareil, "album")));
            }
            finally
            {
                Directory.Delete(appareil, true);
            }
        }

        [Fact]
        public void AppareilMobile_CopierUnDossierVersUnDossierDeLAppareil_GardeSonDossier()
        {
            string appareil = ConfigurationManager.AppSettings["mobileDeviceFolder"];
            Directory.CreateDirectory(Path.Combine(appareil, "album"));
            Directory.CreateDirectory(Path.Combine(appareil, "copies"));
            File.WriteAllText(Path.Combine(appareil, "album", "p.txt"), "photo");
            try
            {
                CList liste = param.lvActif;
                CList autre = liste._filelist.GetOtherPanel().GetListOngletActif();
                autre.SetPath("**mobile**", true);
                // The other pane opens the device, then its folder copies, given as a path from
                // the device root.
                autre.SetPath("/copies", true);
                liste.SetPath("**mobile**", true);
                Attendre(() => Noms(liste).Contains("album;"));

                // The copied folder keeps its name under copies, so the file ends up in
                // copies/album.
                string copie = Path.Combine(appareil, "copies", "album", "p.txt");
                Envoie(liste, "album", false, copie);
                Assert.Equal("photo", File.ReadAllText(copie));
            }
            finally
            {
                Directory.Delete(appareil, true);
            }
        }

        [Fact]
        public void AppareilMobile_DeplacerUnDossierDuDisqueVersLAppareil_LeRetireDuDisque()
        {
            string appareil = ConfigurationManager.AppSettings["mobileDeviceFolder"];
            // Created empty: this test sends to the device rather than reading from it.
            Directory.CreateDirectory(appareil);
            Directory.CreateDirectory(Path.Combine(dir, "envoi"));
            File.WriteAllText(Path.Combine(dir, "envoi", "f.txt"), "fichier");
            try
            {
                CList liste = param.lvActif;
                // Here the device is the target, in the other pane, and dir is the source.
                liste._filelist.GetOtherPanel().GetListOngletActif().SetPath("**mobile**", true);
                liste.SetPath(dir, true);
                Attendre(() => Noms(liste).Contains("envoi;"));

                string copie = Path.Combine(appareil, "envoi", "f.txt");
                Envoie(liste, "envoi", true, copie);
                Assert.Equal("fichier", File.ReadAllText(copie));
                // The move deletes the folder from the disk once it is copied.
                Assert.False(Directory.Exists(Path.Combine(dir, "envoi")));
            }
            finally
            {
                Directory.Delete(appareil, true);
            }
        }

        [Fact]
        public void AppareilMobile_NePasRemplacer_GardeLeFichierDeChaqueCote()
        {
            // The folder envoi and the file doc.txt on both sides, each with its own text
            string appareil = ConfigurationManager.AppSettings["mobileDeviceFolder"];
            string surAppareil = Path.Combine(appareil, "envoi", "f.txt");
            string surDisque = Path.Combine(dir, "envoi", "f.txt");
            Directory.CreateDirectory(Path.Combine(appareil, "envoi"));
            Directory.CreateDirectory(Path.Combine(dir, "envoi"));
            File.WriteAllText(surAppareil, "appareil");
            File.WriteAllText(surDisque, "disque");
            File.WriteAllText(Path.Combine(appareil, "doc.txt"), "appareil");
            File.WriteAllText(Path.Combine(dir, "doc.txt"), "disque");
            param._copyConfirmEcraserFichierExistant = 2;   // Ne pas remplacer
            try
            {
                CList liste = param.lvActif;
                CList autre = liste._filelist.GetOtherPanel().GetListOngletActif();
                autre.SetPath(dir, true);
                liste.SetPath("**mobile**", true);
                // Both lists must show envoi before any send, so each side's listing is ready.
                Attendre(() => Noms(liste).Contains("envoi;") && Noms(autre).Contains("envoi;"));

                // Two sends from the device, a folder and then a file, followed by one from disk
                // to device; each target already exists, so Envoie's wait depends only on the copy
                // dialog closing.
                Envoie(liste, "envoi", false, surDisque);
                Envoie(liste, "doc.txt", false, Path.Combine(dir, "doc.txt"));
                Envoie(autre, "envoi", false, surAppareil);
                // Each file keeps its own side's text, so nothing was overwritten in either
                // direction.
                Assert.Equal("disque", File.ReadAllText(surDisque));
                Assert.Equal("disque", File.ReadAllText(Path.Combine(dir, "doc.txt")));
                Assert.Equal("appareil", File.ReadAllText(surAppareil));
            }
            finally
            {
                Directory.Delete(appareil, true);
            }
        }

        [Fact]
        public void Licence_LeNomEtLeTexteSaisisSontEnregistres()
        {
            // Only what is typed, stored as the dialog stores it; no key is made or checked here.
            // A new word each run: the values of an earlier run stay in the registry.
            string essai = Guid.NewGuid().ToString("N").Substring(0, 5);
            // One of the five blocks is the random word, so the stored text differs from any
            // earlier run.
            string[] blocs = { "TEXTE", "SAISI", essai, "LES5", "BLOCS" };
            Quand(x => x is FEnregistrement, d =>
            {
                d.Controls.Find("tbNom", true)[0].Text = "Nom " + essai;
                // tbBloc1 to tbBloc5 receive blocs[0] to blocs[4].
                for (int i = 0; i < 5; i++)
                    d.Controls.Find("tbBloc" + (i + 1), true)[0].Text = blocs[i];
                // Its message box (Mono's own form) is closed
                Quand(x => x.GetType().Name == "MessageBoxForm", m => m.Close());
                ((Button)d.Controls.Find("ObjBtn_Ok", true)[0]).PerformClick();
            });
            f.DoAction(ActionMenu.EnregistrementLicence);

            // Used here only to read the values back from the program's registry key.
            CNumserie registre = new CNumserie("");
            Assert.Equal("Nom " + essai, registre.LoadFromRegistre("data2", "SOFTWARE\\solneria\\myfinder"));
            // The five blocks are stored joined with no separator under data, and the name under
            // data2.
            Assert.Equal(string.Concat(blocs), registre.LoadFromRegistre("data", "SOFTWARE\\solneria\\myfinder"));
        }
    }
}
