/*
 * Builds a Windows Forms tool strip from the ToolBarCommand list held in CParam.lToolbar, one
 * strip item per command, and keeps strip and list in step. Each command becomes either a
 * separator or a button whose Tag carries the command. The button's image comes from its
 * ActionMenu value, or for external commands from the shell icon of the target file. A right click
 * on a button or the strip opens FEditToolbar and rebuilds everything from the list when the
 * dialog returns OK. Dropping files inserts one external-command button per file before the button
 * under the pointer, or at the end, in both strip and list, so strip index and list index stay
 * equal.
 */
namespace MyFinder {

    public class CToolbar {
        private System.Collections.Generic.List<ToolBarCommand> lCommands = new System.Collections.Generic.List<ToolBarCommand>();
        private System.Windows.Forms.ToolStrip toolBar;
        private CParam param;
        /// <summary>
        /// Shell icon reader, used only for the images of external-command buttons.
        /// </summary>
        private IxlaTra.Fichier.DravolixFileInfoIcon iconListSmall;
        private long toolbar_ID;
        /// <summary>
        /// Kept only to hand to FEditToolbar when the editor is opened.
        /// </summary>
        private System.Windows.Forms.MenuStrip menu;

        public CToolbar(System.Windows.Forms.ToolStrip toolbar, CParam param, System.Windows.Forms.MenuStrip menu) {
            toolbar_ID = System.DateTime.Now.Ticks;
            this.toolBar = toolbar;
            // Hooking the strip itself lets a right click on an empty area open the editor too,
            // not only a click on a button.
            this.toolBar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolBar_MouseDown);
            this.toolBar.ShowItemToolTips = true;
            this.param = param;
            this.menu = menu;
            iconListSmall = new IxlaTra.Fichier.DravolixFileInfoIcon();
            // The height is derived from the configured icon size plus 4 pixels of margin, e.g. 16
            // gives 20.
            this.toolBar.Height = this.param.toolbarSizeIcon + 4;
            // Called last because AddItem needs param and iconListSmall already set.
            this.LoadToolBar();
        }

        /// <summary>
        /// Clears every item before rebuilding from param.lToolbar, which also holds the buttons
        /// added by a drop.
        /// </summary>
        public void LoadToolBar() {

            // Starting from an empty strip makes item i match lToolbar entry i, which
            // button_DragDrop relies on when it inserts at a shared index.
            this.toolBar.Items.Clear();

            foreach (ToolBarCommand c in param.lToolbar) {
               this.AddItem(c);
            }
        }

        public void AddItem(ToolBarCommand command) {
            System.Windows.Forms.ToolStripButton item;
            System.Windows.Forms.ToolStripSeparator separator;

            // A separator still takes one strip slot, so the index match with lToolbar holds; it
            // gets no Tag and no handlers.
            if (command.actionMenu == MyFinder.interfaces.ActionMenu.Separator) {
                separator = new System.Windows.Forms.ToolStripSeparator();
                this.toolBar.Items.Add(separator);
                return;
            }

            // Empty text means a loaded button shows only its image, whereas buttons created by a
            // drop show their title.
            item = new System.Windows.Forms.ToolStripButton("");
            item.ToolTipText = command.titre + "\r\n" + command.tooltips;
            // The struct is boxed into Tag, so the button holds its own copy and later changes to
            // the list entry do not reach it.
            item.Tag = command;
            // Each button gets the drop handlers because the drop events are wired on the buttons,
            // not on the strip.
            item.DragDrop += new System.Windows.Forms.DragEventHandler(this.button_DragDrop);
            item.DragEnter += new System.Windows.Forms.DragEventHandler(this.button_DragEnter);
            item.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button_MouseDown);
            // The image is set before the button is added, using the command's text only for
            // external commands.
            this.ToolbarIconSet(item, command.actionMenu, command.commande);
            this.toolBar.Items.Add(item);
        }

        /// <summary>
        /// Maps each ActionMenu value to a fixed image from menuIcon or the application resources;
        /// a value with no case leaves the button's image as it was, which is none for a new
        /// button.
        /// </summary>
        private void ToolbarIconSet(System.Windows.Forms.ToolStripButton button, MyFinder.interfaces.ActionMenu commande, string commandeExterne) {
            switch (commande) {
                // Several actions share one image, e.g. Decompresser and ExtraireDans both use
                // unzip, and ComparaisonDossier and SynchroniserDossier both use CompareFolder.
                case MyFinder.interfaces.ActionMenu.FichiersDupliques:
                    button.Image = menuIcon.filefind;
                    break;

                case MyFinder.interfaces.ActionMenu.SelectionIdentique:
                    button.Image = menuIcon.selectindentique;
                    break;

                case MyFinder.interfaces.ActionMenu.ListPlugin:
                    button.Image = menuIcon.plugin;
                    break;

                case MyFinder.interfaces.ActionMenu.Imprimer:
                    button.Image = menuIcon.PrintHS;
                    break;

                case MyFinder.interfaces.ActionMenu.EnvoyerVersRacine:
                    button.Image = menuIcon.racine;
                    break;

                case MyFinder.interfaces.ActionMenu.ModeApercu:
                    button.Image = menuIcon.PictureMode;
                    break;

                case MyFinder.interfaces.ActionMenu.NouveauDossier:
                    button.Image = menuIcon.NewFolder;
                    break;

                case MyFinder.interfaces.ActionMenu.NouveauFichier:
                    button.Image = menuIcon.NewFile;
                    break;

                case MyFinder.interfaces.ActionMenu.Propriétés:
                    button.Image = menuIcon.Properties;
                    break;

                case MyFinder.interfaces.ActionMenu.Recherche:
                    button.Image = menuIcon.Search;
                    break;

                case MyFinder.interfaces.ActionMenu.Supprimer:
                    button.Image = menuIcon.Delete;
                    break;

                case MyFinder.interfaces.ActionMenu.ViderDossier:
                    button.Image = menuIcon.ClearFolder;
                    break;

                case MyFinder.interfaces.ActionMenu.Prompt:
                    button.Image = menuIcon.Prompt;
                    break;

                case MyFinder.interfaces.ActionMenu.Compresser:
                    button.Image = menuIcon.compress;
                    break;

                case MyFinder.interfaces.ActionMenu.Decompresser:
                    button.Image = menuIcon.unzip;
                    break;

                case MyFinder.interfaces.ActionMenu.Ouvrir:
                    button.Image = menuIcon.ouvrir;
                    break;

                case MyFinder.interfaces.ActionMenu.OuvrirAvec:
                    button.Image = menuIcon.ouvriravec;
                    break;

                case MyFinder.interfaces.ActionMenu.Editer:
                    button.Image = menuIcon.EditFile;
                    break;

                case MyFinder.interfaces.ActionMenu.Couper:
                    button.Image = menuIcon.Cut;
                    break;

                case MyFinder.interfaces.ActionMenu.Copier:
                    button.Image = menuIcon.Copy;
                    break;

                case MyFinder.interfaces.ActionMenu.Coller:
                    button.Image = menuIcon.Paste;
                    break;

                case MyFinder.interfaces.ActionMenu.ExtraireDans:
                    button.Image = menuIcon.unzip;
                    break;

                case MyFinder.interfaces.ActionMenu.CalculerTailleDossier:
                    button.Image = menuIcon.GetFolderSize;
                    break;

                case MyFinder.interfaces.ActionMenu.Actualiser:
                    button.Image = menuIcon.Refresh;
                    break;

                case MyFinder.interfaces.ActionMenu.CopierListeDroite:
                    button.Image = menuIcon.Copy2right;
                    break;

                case MyFinder.interfaces.ActionMenu.CopierListeGauche:
                    button.Image = menuIcon.Copy2left;
                    break;

                case MyFinder.interfaces.ActionMenu.DeplacerListeGauche:
                    button.Image = menuIcon.DoubleLeftArrowHS;
                    break;

                case MyFinder.interfaces.ActionMenu.DeplacerListeDroite:
                    button.Image = menuIcon.DoubleRightArrowHS;
                    break;

                case MyFinder.interfaces.ActionMenu.ConnecterLecteur:
                    button.Image = menuIcon.ConnectDrive;
                    break;

                case MyFinder.interfaces.ActionMenu.DeconnecterLecteur:
                    button.Image = menuIcon.DisconnectDrive;
                    break;

                case MyFinder.interfaces.ActionMenu.Affichage1panneau:
                    button.Image = menuIcon.Panel1;
                    break;

                case MyFinder.interfaces.ActionMenu.EditerTagsId3:
                    button.Image = menuIcon.EditTag;
                    break;

                case MyFinder.interfaces.ActionMenu.Configuration:
                    button.Image = menuIcon.Config;
                    break;

                case MyFinder.interfaces.ActionMenu.Affichage2panneauPortrait:
                    button.Image = menuIcon.Panel2Portrait;
                    break;

                case MyFinder.interfaces.ActionMenu.Affichage2panneauPaysage:
                    button.Image = menuIcon.Panel2Landscape;
                    break;

                case MyFinder.interfaces.ActionMenu.Affichage3panneau:
                    button.Image = menuIcon.Panel3;
                    break;

                case MyFinder.interfaces.ActionMenu.InverserPanneau:
                    button.Image = menuIcon.InvertPanel;
                    break;

                case MyFinder.interfaces.ActionMenu.AllerRacine:
                    button.Image = menuIcon.GoRoot;
                    break;

                case MyFinder.interfaces.ActionMenu.ToutSelectionner:
                    button.Image = menuIcon.selectall;
                    break;

                case MyFinder.interfaces.ActionMenu.SelectionExtension:
                    button.Image = menuIcon.selectext;
                    break;

                case MyFinder.interfaces.ActionMenu.SelectionInverse:
                    button.Image = menuIcon.selectinvert;
                    break;

                case MyFinder.interfaces.ActionMenu.FermerOnglet:
                    button.Image = menuIcon.CloseTab;
                    break;

                case MyFinder.interfaces.ActionMenu.NouvelOnglet:
                    button.Image = menuIcon.NewTab;
                    break;

                case MyFinder.interfaces.ActionMenu.AllerDossierPrecedent:
                    button.Image = menuIcon.GoLast;
                    break;

                case MyFinder.interfaces.ActionMenu.AllerDossierSuivant:
                    button.Image = menuIcon.GoNext;
                    break;

                case MyFinder.interfaces.ActionMenu.FermerOngletTous:
                    button.Image = menuIcon.CloseAllTab;
                    break;

                case MyFinder.interfaces.ActionMenu.AllerDossierParent:
                    button.Image = menuIcon.GoParentFolder;
                    break;

                case MyFinder.interfaces.ActionMenu.ActualiserLecteur:
                    button.Image = menuIcon.refreshdrive;
                    break;

                case MyFinder.interfaces.ActionMenu.MasquerLecteur:
                    button.Image = menuIcon.HideDriveList;
                    break;

                case MyFinder.interfaces.ActionMenu.RenommerLot:
                    button.Image = menuIcon.rename;
                    break;

                case MyFinder.interfaces.ActionMenu.ComparaisonDossier:
                    button.Image = menuIcon.CompareFolder;
                    break;

                // This entry takes the application's own image from the project resources rather
                // than from menuIcon.
                case MyFinder.interfaces.ActionMenu.AproposDe:
                    button.Image = Properties.Resources.myfinder;
                    break;

                case MyFinder.interfaces.ActionMenu.Aide:
                    button.Image = menuIcon.Help;
                    break;

                case MyFinder.interfaces.ActionMenu.TestMaj:
                    button.Image = menuIcon.AlignTableCellMiddleLeftJustHS;
                    break;

                case MyFinder.interfaces.ActionMenu.VisiterSiteInternet:
                    button.Image = menuIcon.GoWebSite;
                    break;

                case MyFinder.interfaces.ActionMenu.SignalerBugs:
                    button.Image = menuIcon.SendBug;
                    break;

                case MyFinder.interfaces.ActionMenu.EnregistrementLicence:
                    button.Image = menuIcon.EnterKey;
                    break;

                case MyFinder.interfaces.ActionMenu.RaccourcisClavier:
                    button.Image = menuIcon.shortcut;
                    break;

                case MyFinder.interfaces.ActionMenu.EnregistrementSelection:
                    button.Image = menuIcon.saveselection;
                    break;

                case MyFinder.interfaces.ActionMenu.TraitementLot:
                    button.Image = menuIcon.TraitementLot;
                    break;

                case MyFinder.interfaces.ActionMenu.SynchroniserDossier:
                    button.Image = menuIcon.CompareFolder;
                    break;

                case MyFinder.interfaces.ActionMenu.RedimensionnerColonnes:
                    button.Image = menuIcon.RedimColumn;
                    break;

                case MyFinder.interfaces.ActionMenu.CopierVers:
                    button.Image = menuIcon.Copyinfolder;
                    break;

                case MyFinder.interfaces.ActionMenu.DeplacerVers:
                    button.Image = menuIcon.Move2Folder;
                    break;

                case MyFinder.interfaces.ActionMenu.Fractionner:
                    button.Image = menuIcon.Fractionner;
                    break;

                case MyFinder.interfaces.ActionMenu.Recomposer:
                    button.Image = menuIcon.Recomposer;
                    break;

                case MyFinder.interfaces.ActionMenu.CopierChemin:
                    // The three copy-to-clipboard variants, CopierChemin, CopierCheminNom and
                    // CopierNom, are not told apart by image; the tooltip is what separates them.
                    button.Image = menuIcon.Copy;
                    break;

                case MyFinder.interfaces.ActionMenu.CopierCheminNom:
                    button.Image = menuIcon.Copy;
                    break;

                case MyFinder.interfaces.ActionMenu.CopierNom:
                    button.Image = menuIcon.Copy;
                    break;

                case MyFinder.interfaces.ActionMenu.SelectionFichiers:
                    button.Image = menuIcon.selectfile;
                    break;

                case MyFinder.interfaces.ActionMenu.RestaureSelectionFichier:
                    button.Image = menuIcon.LoadSelection;
                    break;

                // These actions explicitly get no image, so their buttons show nothing but an
                // empty face with a tooltip.
                case MyFinder.interfaces.ActionMenu.ExecuterAvecParametre:
                    button.Image = null;
                    break;

                case MyFinder.interfaces.ActionMenu.Renommer:
                    button.Image = menuIcon.rename;
                    break;

                case MyFinder.interfaces.ActionMenu.Aplatir:
                    button.Image = menuIcon.aplatir;
                    break;

                case MyFinder.interfaces.ActionMenu.Raccourcis:
                    button.Image = menuIcon.shortcut1;
                    break;

                case MyFinder.interfaces.ActionMenu.ChangerAttributs:
                    button.Image = menuIcon.attributs;
                    break;

                case MyFinder.interfaces.ActionMenu.ChangerIcone:
                    button.Image = null;
                    break;

                case MyFinder.interfaces.ActionMenu.RedimensionnerImage:
                    button.Image = menuIcon.redimphoto;
                    break;

                case MyFinder.interfaces.ActionMenu.Partager:
                    button.Image = menuIcon.partager;
                    break;

                case MyFinder.interfaces.ActionMenu.EnvoyerVers:
                    button.Image = menuIcon.envoyervers;
                    break;

                // Plugin reuses the batch-processing image rather than the plugin image used by
                // ListPlugin.
                case MyFinder.interfaces.ActionMenu.Plugin:
                    button.Image = menuIcon.TraitementLot;
                    break;


                case MyFinder.interfaces.ActionMenu.ExploreArchive:
                    button.Image = menuIcon.explorearchive;
                    break;

                case MyFinder.interfaces.ActionMenu.ControlerCrc:
                    button.Image = menuIcon.ControlCrc;
                    break;

                case MyFinder.interfaces.ActionMenu.GenererCrc:
                    button.Image = menuIcon.MakeCrc;
                    break;

                case MyFinder.interfaces.ActionMenu.SurveillerDossier:
                    button.Image = menuIcon.logfolder;
                    break;

                case MyFinder.interfaces.ActionMenu.VerrouOngletAsc:
                    button.Image = menuIcon.verrouasc;
                    break;

                case MyFinder.interfaces.ActionMenu.VerrouOngletDesc:
                    button.Image = menuIcon.verroudesc;
                    break;

                case MyFinder.interfaces.ActionMenu.SauvegardeOnglets:
                    button.Image = menuIcon.savetabs;
                    break;

                case MyFinder.interfaces.ActionMenu.AfficherArborescence:
                    button.Image = menuIcon.arbo;
                    break;

                case MyFinder.interfaces.ActionMenu.Crypter:
                    button.Image = menuIcon.crypt;
                    break;
                case MyFinder.interfaces.ActionMenu.Decrypter:
                    button.Image = menuIcon.decrypt;
                    break;
                case MyFinder.interfaces.ActionMenu.EnvoyerVersBureau:
                    button.Image = null;
                    break;

                case MyFinder.interfaces.ActionMenu.OrganiseTabFav:
                    // Like AproposDe, a few entries draw from Properties.Resources instead of
                    // menuIcon.
                    button.Image = MyFinder.Properties.Resources.organizefolder;
                    break;
                case MyFinder.interfaces.ActionMenu.AfficherFichierSysteme:
                    button.Image = MyFinder.menuIcon.fichiersystem;
                    break;
                case MyFinder.interfaces.ActionMenu.AfficherFichierCache:
                    button.Image = MyFinder.Properties.Resources.showhidden;
                    break;
                case MyFinder.interfaces.ActionMenu.Poubelle:
                    button.Image = MyFinder.menuIcon.SendToBin;
                    break;

                case MyFinder.interfaces.ActionMenu.PanierAdd:
                    button.Image = MyFinder.menuIcon.panieradd;
                    break;
                case MyFinder.interfaces.ActionMenu.PanierDel:
                    button.Image = MyFinder.menuIcon.panierdel;
                    break;
                case MyFinder.interfaces.ActionMenu.PanierAfficher:
                    button.Image = MyFinder.menuIcon.panier;
                    break;

                case MyFinder.interfaces.ActionMenu.Quitter:
                    button.Image = MyFinder.menuIcon.quitter;
                    break;

                case MyFinder.interfaces.ActionMenu.CommandeExterne:
                    // Only a path naming an existing file gets an image; a folder path, which
                    // File.Exists rejects, or a missing file leaves the button without one.
                    if (System.IO.File.Exists(commandeExterne)) {

                        // Any exception while reading the shell icon is swallowed and leaves the
                        // button without an image, so one bad path cannot stop the toolbar from
                        // loading.
                        try {
                            if (System.IO.File.Exists(commandeExterne)) {
                                // The small shell icon of the target file is used, the same icon
                                // the file shows in Explorer.
                                button.Image = iconListSmall.GetFileIcon(commandeExterne, IxlaTra.Fichier.DravolixFileInfoIcon.IconSize.Small, false, false, 0, 0, true);
                            } else {
                                button.Image = MyFinder.menuIcon.WarningHS;
                            }

                        } catch (System.Exception) {
                        }

                    }
                    break;
            }

            // With scaling off, each image is drawn at its own size instead of being stretched to
            // the button, which is why the strip height is derived from the icon size.
            button.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;

        }

        /// <summary>
        /// Only the right button is handled here; other clicks pass through untouched.
        /// </summary>
        private void button_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
            if (e.Button == System.Windows.Forms.MouseButtons.Right) {
                // The editor is modal; on OK the strip is rebuilt from param.lToolbar, so it shows
                // the list exactly as it stands after the dialog.
                FEditToolbar fEdit = new FEditToolbar(this.param, this.menu);
                if (fEdit.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                    this.LoadToolBar();
                }
            }
        }

        private void button_DragEnter(object sender, System.Windows.Forms.DragEventArgs e) {
            // Only file-list data is accepted, and always as a copy.
            if (e.Data.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop)) {

                // Holding Shift still offers a copy, since the drop only creates a button and
                // leaves the file where it is.
                if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift) != 0) {
                    e.Effect = System.Windows.Forms.DragDropEffects.Copy;
                    return;
                }

                e.Effect = System.Windows.Forms.DragDropEffects.Copy;
            } else {
                // Refusing other formats means a drop of text or similar never reaches
                // button_DragDrop.
                e.Effect = System.Windows.Forms.DragDropEffects.None;
            }
        }

        private void button_DragDrop(object sender, System.Windows.Forms.DragEventArgs e) {

            if (e.Data.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop)) {


                // The FileDrop data is an array of full paths, one per dropped file or folder.
                string[] S = (System.String[])e.Data.GetData(System.Windows.Forms.DataFormats.FileDrop);

                // Drag coordinates are in screen space, so they are turned into strip coordinates
                // before looking up the item under the pointer.
                System.Drawing.Point p = toolBar.PointToClient(new System.Drawing.Point(e.X, e.Y));
                // Null when the point falls on no item, which sends every new button to the end.
                System.Windows.Forms.ToolStripItem item = toolBar.GetItemAt(p);

                foreach (string path in S) {
                    // The new command goes into param.lToolbar at the same place as its button, so
                    // the next LoadToolBar and the saved settings keep it.
                    ToolBarCommand command = new ToolBarCommand(path, "", System.IO.Path.GetFileName(path), "", MyFinder.interfaces.ActionMenu.CommandeExterne);
                    // The title is set to the file name, and the tooltip is then set to the same
                    // name, so the tooltip carries no second line.
                    command.titre = System.IO.Path.GetFileName(path);
                    command.tooltips = command.titre;


                    // Unlike AddItem, the dropped button shows its title as text, which keeps it
                    // recognisable when no icon can be read.
                    System.Windows.Forms.ToolStripButton newItem = new System.Windows.Forms.ToolStripButton(command.titre);
                    newItem.ToolTipText = command.tooltips;
                    newItem.Tag = command;
                    // The same three handlers as loaded buttons, so a dropped button can itself
                    // accept drops and open the editor.
                    newItem.DragDrop += new System.Windows.Forms.DragEventHandler(this.button_DragDrop);
                    newItem.DragEnter += new System.Windows.Forms.DragEventHandler(this.button_DragEnter);
                    newItem.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button_MouseDown);
                    // The path is passed as the external command, so an existing file gets its
                    // shell icon here.
                    this.ToolbarIconSet(newItem, command.actionMenu, command.commande);


                    // Appending to both strip and list keeps index i of one matching index i of
                    // the other.
                    if (item == null) {
                        this.toolBar.Items.Add(newItem);
                        this.param.lToolbar.Add(command);
                    } else {
                        // The index is looked up again for each path, so files keep their drop
                        // order: with [A, B] and x, y dropped on B, x goes to 1 giving [A, x, B],
                        // then B is at 2 and y goes there giving [A, x, y, B].
                        int index = this.toolBar.Items.IndexOf(item);
                        this.toolBar.Items.Insert(index, newItem);
                        this.param.lToolbar.Insert(index, command);
                    }
                }

                S = null;
            }
        }

        /// <summary>
        /// Forwards strip clicks to the button handler so a right click anywhere on the strip opens
        /// the editor.
        /// </summary>
        private void toolBar_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
            this.button_MouseDown(sender, e);
        }

        /// <summary>
        /// A value type: lToolbar and each button's Tag hold separate copies, so changing a field
        /// of one copy does not change the others.
        /// </summary>
        public struct ToolBarCommand {
            /// <summary>
            /// For external commands this is the path of the target file, which ToolbarIconSet
            /// reads to find the icon.
            /// </summary>
            public string commande;
            public string param;
            public string titre;
            public string tooltips;
            public MyFinder.interfaces.ActionMenu actionMenu;

            public ToolBarCommand(string commande, string param, string titre, string tooltips, MyFinder.interfaces.ActionMenu action) {
                this.commande = commande;
                this.param = param;
                this.titre = titre;
                this.tooltips = tooltips;
                this.actionMenu = action;
            }
        }
    }
}
